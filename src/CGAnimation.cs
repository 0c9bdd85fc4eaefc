/*
 * Runs a short intro sequence. StartCG spawns a prop on the player's ship and a temporary enemy,
 * then hands off straight to OverCG. OverCG puts the game into play state, forces camera 2 on,
 * attaches the skybox camera and disables this component. While the component is enabled, Update
 * advances a clock, plays the shark sound once, eases camera 2 toward its main position and lets E
 * skip the sequence. The cameraOpen coroutine switches cameras on a timer and can also end the
 * sequence through BeginGame.
 */
using UnityEngine;
using System.Collections;

public class CGAnimation : MonoBehaviour {
	public ShipsControl shipsControl;
	public RowingBoatControl rowing_BoatControl;
	public GameControl rowing_Control;
	private bool checkShark = false;
	public Transform Boat;
	public GameObject Player;
	public GameObject PlayerProp;
	public GameObject EnemyTemp;
	public GameObject EnemyTempPos;
	public GameObject EnemyMian;

	[System.Serializable]
	public class allScriptState
	{
		public Healthy healthy;
		public HumansAnims[] humansAnims;
		public EnemyFollow enemyFollow;
		public CameraFollowSc cameraFollow;

		public allScriptState()
		{
		}
	}

	public float time;

	public RoadLine FirstPlace_RoadLine;

	private bool CGover;
	private Vector3 TargetPos;
	private Vector3 normalDirection;
	private float speed_Move =15f;
	private float dis;
	private Quaternion RotTemp;
	public float MinDis = 1f;

	public void StartCG()
	{
		checkShark = true;
		Player = shipsControl.gameObject;
		// The PlayerProp and EnemyTemp fields are overwritten with the spawned instances, so later
		// Destroy calls remove the copies and not the prefabs.
		PlayerProp = GameObject.Instantiate (PlayerProp, Player.transform.position, Player.transform.rotation);
		EnemyTemp = GameObject.Instantiate (EnemyTemp, EnemyTempPos.transform.position, EnemyTempPos.transform.rotation);

		if (PlayerProp) 
			PlayerProp.transform.parent = Player.transform;

		speed_Move = rowing_BoatControl.Speed_Move;

		OverCG ();
	}

	void CheckSharkAnim()
	{
		// checkShark is cleared once the "Start" clip passes 80% of its length, so the sound plays
		// only once per StartCG.
		if (checkShark && EnemyTemp.GetComponent<Animation>().IsPlaying("Start") && EnemyTemp.GetComponent<Animation>()["Start"].normalizedTime >= 0.8f)
		{
			checkShark = false;
			if(MusicManager.instance != null) MusicManager.instance.PlaySharkOutoffWater();
		}
	}

	void Update () {
		time += Time.deltaTime;

		CheckSharkAnim ();

		if (!CGover)
			CameraAnim ();

		if (Input.GetKeyDown (KeyCode.E))
			OverCG ();
	}

	IEnumerator cameraOpen(float t,int id)
	{
		yield return new WaitForSeconds (t);
			
		for (int i = 0; i < Cameras.Length; i++) 
		{
			Cameras [i].enabled = false;
		}
		Cameras [id].enabled = true;

		if (id == 1) 
		{
		
			yield return new WaitForSeconds (0.2f);
			Time.timeScale = 0.2f;
			// WaitForSeconds counts scaled time, so 0.4 seconds at a time scale of 0.2 lasts about
			// 2 real seconds of slow motion.
			yield return new WaitForSeconds (0.4f);
			Time.timeScale = 1;
			if(PlayerProp.gameObject != null) Destroy (PlayerProp.gameObject);

			BeginGame ();
		}
		if (id == 2) {
			

			CameraFollowSc.self.StartCoroutine ("EnemyClose");
			yield return new WaitForSeconds (3f);
		}
		if (SkyBoxCamera)
			SkyBoxSet ();
	}

	void CameraAnim()
	{
		
		// The lerp factor grows as time passes 10. At time 10.5 with a 0.02 s frame it is 0.02 ×
		// 0.5 × 4 = 0.04, so the camera closes in faster each frame.
		if(Cameras[2].enabled && time>=10f) Cameras [2].transform.position = Vector3.Lerp (Cameras [2].transform.position, MianCameraPos.position, Time.deltaTime * (time - 10f) * 4);

	}

	void SkyBoxSet()
	{
		for (int i = 0; i < Cameras.Length; i++) 
		{
			if (Cameras [i].enabled && SkyBoxCamera) 
			{
				// With zero local offset, the skybox camera follows whichever camera is enabled.
				// If several are enabled, the last one in the array wins.
				SkyBoxCamera.parent = Cameras [i].transform;
				SkyBoxCamera.localPosition = Vector3.zero;
				SkyBoxCamera.localRotation = Quaternion.identity;
			}
		}
	}

	void BeginGame()
	{

		foreach (HumansAnims data in AllScriptState.humansAnims)
		{
			if (data != null)
				data.HumansState = humansState.Game;
		}

		AllScriptState.enemyFollow.EnemyState = humansState.Game;
		// The temporary enemy is removed after a one-second delay rather than at once.
		Destroy (EnemyTemp,1f);
		GameControl.instance.StartGame ();

	}

	public int ScenePoint;
	public Camera[] Cameras;
	public Transform MianCameraPos;
	public Transform SkyBoxCamera;
	public allScriptState AllScriptState;

	public void OverCG()
	{
		// Setting time to 8 puts the clock two seconds before CameraAnim's 10-second threshold.
		time = 8;
		Time.timeScale = 1;
		BeginGame ();
		// Stops a pending cameraOpen from calling BeginGame again or changing the time scale.
		StopAllCoroutines ();
		Cameras [0].enabled = false;
		Cameras [1].enabled = false;
		Cameras [2].enabled = true;
		if(PlayerProp.gameObject != null) Destroy (PlayerProp.gameObject);
		System.GC.Collect ();
		if (SkyBoxCamera)
			SkyBoxSet ();
		// Disabling the component stops Update, which ends the camera easing, the shark check and
		// the skip key.
		this.enabled = false;
		HowinLog.Log ("跳过CG");
	}
}
