/*
 * Places two objects on either side of the player, shifted along the player's track by distance
 * and facing the track direction. After each enable, each object also follows its own Bezier
 * curve, offset and turned along it, until that curve's finished callback clears its flag. Logic
 * does all of this per call and advances curve time by Time.deltaTime.
 */
using UnityEngine;

public class CatFollowManager : MovementBehaviour
{
	public static CatFollowManager instance;
	[HideInInspector]
	public GameObject cat1;
	[HideInInspector]
	public GameObject cat2;
	public BezierUtil curveLeft;
	public BezierUtil curveRight;
	public float distance;
	/// <summary>
	/// Stays true until the curve's finished callback fires; while true, Logic applies that curve's
	/// offset and turn.
	/// </summary>
	private bool showCurveLeft;
	private bool showCurveRight;
	private float curTime;
	/// <summary>
	/// Last sampled curve point; subtracting it from the new point gives the heading fed to
	/// LookRotation.
	/// </summary>
	private Vector3 preLeftPos;
	private Vector3 preRightPos;
	private void Awake()
	{
		instance = this;
		this.curveLeft.Init(Space.Self);
		this.preLeftPos = this.curveLeft.GetPointAtDistance(0f);
		this.curveLeft.OnFinished(new BezierUtil.OnBezierFinished(this.OnLeftFinished));
		this.curveRight.Init(Space.Self);
		this.preRightPos = this.curveRight.GetPointAtDistance(0f);
		this.curveRight.OnFinished(new BezierUtil.OnBezierFinished(this.OnRightFinished));
	}
	private void OnEnable()
	{
		this.showCurveLeft = true;
		this.showCurveRight = true;
		// Resetting time and previous points replays both curves from their start on every enable.
		this.curTime = 0f;
		this.preLeftPos = this.curveLeft.GetPointAtDistance(0f);
		this.preRightPos = this.curveRight.GetPointAtDistance(0f);
	}
	private void OnLeftFinished(BezierUtil bezier)
	{
		this.showCurveLeft = false;
	}
	private void OnRightFinished(BezierUtil bezier)
	{
		this.showCurveRight = false;
	}
	public void Logic()
	{
		EnemyTrackInfo playerTrackInfo = PlayerControl.Instance.playerTrackInfo;
		Vector3 followPos = PlayerControl.Instance.trans.position;
		// The sign of distance picks the track direction: positive moves ahead, negative moves
		// back by its magnitude, and zero leaves the player position.
		if (this.distance > 0f)
		{
			followPos += this.MoveForward(playerTrackInfo, this.distance);
		}
		else if (this.distance < 0f)
		{
			followPos -= this.MoveBack(playerTrackInfo, -this.distance);
		}
		Vector3 direction = this.GetDirectionLerp(playerTrackInfo);
		// LookRotation(direction) times right is the unit vector to the right of the track, so
		// with roadWidth 2 the two objects stand 4 units apart.
		this.cat1.transform.position = followPos - Quaternion.LookRotation(direction) * Vector3.right * PlayerControl.Instance.roadWidth;
		this.cat1.transform.forward = direction;
		this.cat2.transform.position = followPos + Quaternion.LookRotation(direction) * Vector3.right * PlayerControl.Instance.roadWidth;
		this.cat2.transform.forward = direction;
		if (this.showCurveLeft || this.showCurveRight)
		{
			// One timer, used as the curve distance for both sides, keeps running until both
			// curves finish.
			this.curTime += Time.deltaTime;
			if (this.showCurveLeft)
			{
				Vector3 leftPoint = this.curveLeft.GetPointAtDistance(this.curTime);
				Quaternion leftTurn = Quaternion.LookRotation(leftPoint - this.preLeftPos);
				this.preLeftPos = leftPoint;
				// The curve point is rotated into the object's frame and added on top of the side
				// position set above.
				this.cat1.transform.position += this.cat1.transform.rotation * leftPoint;
				this.cat1.transform.rotation *= leftTurn;
			}
			if (this.showCurveRight)
			{
				Vector3 rightPoint = this.curveRight.GetPointAtDistance(this.curTime);
				Quaternion rightTurn = Quaternion.LookRotation(rightPoint - this.preRightPos);
				this.preRightPos = rightPoint;
				this.cat2.transform.position += this.cat2.transform.rotation * rightPoint;
				this.cat2.transform.rotation *= rightTurn;
			}
		}
	}
}
