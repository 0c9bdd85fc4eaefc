/*
 * Produces a random jitter offset that CameraFollow on the same GameObject reads from its
 * shakeOffset field. A shake request stores intensity and length and restarts the timer. Each
 * Update then eases toward a random point on a sphere whose radius follows shakeAmplitudeCurve
 * over normalized time, and writes zero when idle.
 */
using UnityEngine;

public class CameraShakeEffects : MonoBehaviour
{
	private CameraFollow cam = null;
	public AnimationCurve shakeAmplitudeCurve;
	public AnimationCurve distanceAmplitudeCurve;
	
	public int interpolationFrames = 1;
	private bool shaking = false;
	private float timeCounter = 0.0f;
	private float shakeLength = 0.0f;
	private float shakeIntensity = 0.0f;
	
	
	private const int HQ_MAX_SMOOTHNESS_FRAMES = 2;
	private const int LQ_MAX_SMOOTHNESS_FRAMES = 1;
	private Vector3 target;
	private Vector3 tVel;
	
	void Start ()
	{
		cam = this.gameObject.GetComponent<CameraFollow>();
	}
	
	public void HeavyCameraShake (float length)
	{
		// The source is the camera's own position, so the distance factor is always 0 and strength
		// is 1 times distanceAmplitudeCurve at 0.
		ShakeCameraByDistance(transform.position, 200, 1.00f, length);
	}
	
	public void MediumCameraShake (float length)
	{
		ShakeCamera(0.75f, length , true);
	}
	
	public void LightCameraShake (float length)
	{
		ShakeCamera(0.20f, length , true);
	}
	
	public void ShakeCamera (float intensity, float length, bool vibrate = true )
	{
		shaking = true;
		shakeIntensity = intensity;
		shakeLength = length;
		// A new request replaces any running shake instead of adding to it.
		timeCounter = 0.0f;
	}
	
	public void ShakeCameraByDistance (Vector3 source, float maxDistance, float intensity, float length)
	{
		// Example: a source 50 units away with maxDistance 200 gives 0.25; anything 200 or more
		// away clamps to 1.
		float distFactor = Mathf.Clamp01( (transform.position- source).magnitude / maxDistance);
		ShakeCamera(intensity * distanceAmplitudeCurve.Evaluate(distFactor), length, true );
	}
	
	void Update ()
	{
		if (shaking)
		{
			timeCounter+=Time.deltaTime;
			
			float strength = shakeIntensity * shakeAmplitudeCurve.Evaluate(timeCounter / shakeLength);
			// The smooth time is twice the frame time, about 0.033 s at 60 fps, so target nearly
			// reaches each new random point within a frame or two.
			float damping = Time.deltaTime * 2.0f;
			target = Vector3.SmoothDamp(target , Random.onUnitSphere * strength, ref tVel, damping);
			
			if (timeCounter > shakeLength)
			{
				// The final frame still writes its offset; the next Update resets it to zero.
				shaking = false;
			}
			
			cam.shakeOffset = target;
		}
		else
			cam.shakeOffset = Vector3.zero;
	}
}
