/*
 * Defines a road segment that holds one or more lanes of track nodes (trackNodes) and keeps one as
 * the active path (trackNode). For that path it precomputes segment lengths and flags for sharp
 * flat turns. MoveDirection turns a position into the segment, direction and progress along it.
 * Grounds are chained through preGround and nextGround. Reset must run before MoveDirection so
 * that trackNode and roadBreakPoint exist. SetOldFlag starts polling that hides or recycles the
 * ground once the player is far enough from its end.
 */
using UnityEngine;
using System;
using ZP.Track;
		
public enum BuildLoadType
{
	固定建筑,
	建筑池,
	Student,
	LoadByPositionPeriod,
}
public class Ground : MonoBehaviour {

	/// <summary>
	/// Lane spacing shared by all grounds, used for the gizmo quads and for the hit width in
	/// MoveDirection.
	/// </summary>
	public static float RoadWidth = 5f;
	public static int serchNum;
	[HideInInspector]
	public bool isSpline = false;
	public bool isOld = false;
	public bool isInScene = false;
	/// <summary>
	/// The first segment MoveDirection checks; SetTrackInfo moves it forward and Reset returns it
	/// to 0, so lookups never go back along the path.
	/// </summary>
	private int startNodeId = 0;

	public BuildLoadType buildLoadType;
	public float moveSpeed;

	public int roadID = 1;
	public int preRoadID = 1;
	public int defaultRoadID = 1;

	public int sceneID = 1;

	public Transform start;

	public Transform[] trackNode;

	public GroundTrackNode[] trackNodes;

	public Ground preGround;
	public Ground nextGround;

	/// <summary>
	/// Entry i is true when nodes i, i+1 and i+2 make a sharp flat turn; the last two entries
	/// always stay false.
	/// </summary>
	private bool[] roadBreakPoint;

	/// <summary>
	/// Set to -1 in Awake so the first SetTrackNode call with a valid ID always rebuilds the path.
	/// </summary>
	public int curRoadID;

	public bool keepRoadID;

	public int obstacleID;
	public int buildID;

	public bool isDefaultChanged;

	public bool isStartPos;

	public float roadWidth;

	public int SceneID;
	public int SceneMapId;

	public string key;

	public float[] trackDistance;

	[HideInInspector]
	public Collider boxCollider;
	private Mesh mesh;
	private Vector3[] vertices;

	void Awake()
	{
		curRoadID = -1;
		// Names like "Road_3" (or its clone "Road_3(Clone)") pick roadWidth entry 2.
		if(name.StartsWith("Road_")) roadWidth = GroundManager.Instance.roadWidth[int.Parse(name.Split('_', '(')[1]) - 1];
	}

	/// <summary>
	/// Because SetTrackNode assigns the lane's nodes array by reference, setting these also writes
	/// into that lane's array.
	/// </summary>
	public Transform StartPoint
	{
		set{trackNode[0] = value;}
		get{return trackNode[0];}
	}

	public Transform EndPoint
	{
		set{trackNode[trackNode.Length - 1] = value;}
		get{return trackNode[trackNode.Length - 1];}
	}

	/// <summary>
	/// Falls back to the child Point_A when no lanes are set, otherwise gives the first node of
	/// lane defaultRoadID, which is 1-based.
	/// </summary>
	public Transform DefaultStartPoint
	{
		get
		{
			if(trackNodes == null || trackNodes.Length == 0)
			{
				return transform.FindChild("Point_A");
			}
			else
				return trackNodes[defaultRoadID - 1].nodes[0];
		}
	}

	public Transform DefaultEndPoint
	{
		get
		{
			if(trackNodes == null || trackNodes.Length == 0)
			{
				return transform.FindChild("Point_B");
			}
			else
			{
				return trackNodes[defaultRoadID - 1].nodes[trackNodes[defaultRoadID - 1].nodes.Length - 1];
			}
		}
	}

	/// <summary>
	/// The parameter hides the field of the same name, so the field defaultRoadID is not changed
	/// here.
	/// </summary>
	public void Reset(int defaultRoadID)
	{
		startNodeId = 0;
		isInScene = true;

		if(keepRoadID)
		{
			roadID = preRoadID;
		}
		else
		{
			roadID = defaultRoadID;
		}

		SetTrackNode(roadID);
	}

	/// <summary>
	/// Valid IDs run from 1 to trackNodes.Length. The path is rebuilt only when the lane changes,
	/// and with isDefaultChanged the new lane also becomes the default.
	/// </summary>
	public void SetTrackNode(int roadID)
	{
		if(trackNodes != null && trackNodes.Length >= roadID && roadID > 0)
		{
			if(curRoadID != roadID)
			{
				curRoadID = roadID;
				if(isDefaultChanged)
				{
					defaultRoadID = roadID;
				}
				trackNode = trackNodes[roadID - 1].nodes;

				roadBreakPoint = new bool[trackNode.Length];
				// The loop stops two short of the end so that i+2 stays in range. For example, 5
				// nodes give flags for indices 0 to 2.
				for(int i = 0; i < roadBreakPoint.Length - 2; i++)
				{
					roadBreakPoint[i] = IsBreakPoint(trackNode[i].position, trackNode[i+1].position, trackNode[i+2].position);
				}
			}
		}
		else
		{
			// A new array starts with nulls, so both ends are filled from the Point_A and Point_B
			// children.
			trackNode = new Transform[2];
			if(StartPoint == null)
				StartPoint = transform.FindChild("Point_A");
			if(EndPoint == null)
				EndPoint = transform.FindChild("Point_B");
			HowinLog.Error("路径点配置错误或路径ID无效！ RoadID:" + roadID);
		}

		// Recomputed on every call, one length per segment; for example, 4 nodes give 3 distances.
		trackDistance = new float[trackNode.Length - 1];

		for(int i = 0; i < trackDistance.Length; i++)
		{
			trackDistance[i] = Vector3.Distance(trackNode[i].position, trackNode[i+1].position);
		}
	}

	public bool IsSpline()
	{
		return isSpline;
	}

	/// <summary>
	/// Run from the editor context menu. It empties or creates the SplinePoints child and samples
	/// the spline at evenly spaced times to build trackNode. For example, a Duration of 5.7 gives 5
	/// nodes at times 0, 1.425, 2.85, 4.275 and 5.7.
	/// </summary>
	[ContextMenu("CreateSplineNode")]
	public void CreateSplineNode()
	{
		SplineController splineController = GetComponent<SplineController>();
		splineController.Setup(false);

		Transform modelSplinePoints = transform.FindChild("SplinePoints");
		if (modelSplinePoints == null)
		{
			GameObject modelSplinePointsGO = new GameObject();
			modelSplinePointsGO.transform.parent = this.transform;
			modelSplinePointsGO.transform.localPosition = Vector3.zero;
			modelSplinePointsGO.transform.localRotation = Quaternion.identity;
			modelSplinePointsGO.name = "SplinePoints";
			modelSplinePoints = modelSplinePointsGO.transform;
		}
		while (modelSplinePoints.childCount > 0)
		{
			// Always removes child 0, because each destroy shortens the child list at once.
			DestroyImmediate(modelSplinePoints.GetChild(0).gameObject);
		}

		int count = (int) splineController.Duration;

		trackNode = new Transform[count];

		for (int i = 0; i < count; i++)
		{
			float time = i * 1f / (count - 1);
			Vector3 nodePositon = splineController.getPointAtTime(time * splineController.Duration);

			//角度方向
			Quaternion quaternion = splineController.GetQuaternionAtTime(time * splineController.Duration);

			GameObject splinePointGO = new GameObject();
			splinePointGO.transform.position = nodePositon;
			splinePointGO.transform.rotation = quaternion;
			splinePointGO.transform.parent = modelSplinePoints;

			splinePointGO.name = "point" + (i + 1);

			trackNode[i] = splinePointGO.transform;
		}
	}

	/// <summary>
	/// Draws every lane, with the red channel set to the lane index divided by the lane count.
	/// </summary>
	void OnDrawGizmos()
	{
		if(trackNodes != null)
		{
			for(int i = 0; i < trackNodes.Length; i++)
			{
				DrawTrackNode(trackNodes[i].nodes, (float)i / (float)trackNodes.Length);
			}
		}
	}

	/// <summary>
	/// An empty lane draws a magenta line between the ends. Otherwise each segment gets a line and
	/// a yellow up marker, and a quad is drawn over one or two segments. At a break point a
	/// single-segment quad is drawn and the next segment is skipped.
	/// </summary>
	private void DrawTrackNode(Transform[] trackNode, float c)
	{
		if(trackNode.Length == 0)
		{
			if(StartPoint && EndPoint)
			{
				Gizmos.color = Color.magenta;
				Gizmos.DrawLine(StartPoint.position, EndPoint.position);
				GroundUtil.DrawQuad(StartPoint, EndPoint, RoadWidth);
			}
		}
		else
		{
			Color _c = new Color(c, 0.5f, 0.5f, 1);
			for(int i = 0; i < trackNode.Length - 1; i++)
			{
				if(trackNode[i] != null && trackNode[i+1] != null)
				{
					Debug.DrawLine(trackNode[i].position, trackNode[i+1].position, _c);
					Vector3 up = Vector3.Cross(trackNode[i+1].position - trackNode[i].position, trackNode[i].right).normalized;
					Gizmos.color = Color.yellow;
					Gizmos.DrawLine(trackNode[i].position, trackNode[i].position + up * 4);

					if(i == 0)
					{
						Gizmos.DrawIcon(trackNode[i].position, "TargetPosition_A.png", true);
					}

					if(i == trackNode.Length - 2){
						GroundUtil.DrawQuad(trackNode[i].position, trackNode[i+1], RoadWidth);
						Gizmos.DrawIcon(trackNode[i+1].position, "TargetPosition_B.png");
					}
					else{
						if(trackNode[i+2] != null){
							if(!IsBreakPoint(trackNode[i].position, trackNode[i+1].position, trackNode[i+2].position)){
								GroundUtil.DrawQuad(trackNode[i].position, trackNode[i+1].position, trackNode[i+2].position, RoadWidth);
							}
							else{
								GroundUtil.DrawQuad(trackNode[i].position, trackNode[i+1], RoadWidth);
								i = i + 1;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// True when both rises are under 1 unit and the direction turns more than 85 degrees. For
	/// example, (0,0,0), (0,0,10), (10,0,10) turns 90 degrees and counts. Descents count as under 1
	/// whatever their size.
	/// </summary>
	private bool IsBreakPoint(Vector3 A, Vector3 B, Vector3 C)
	{
		if(B.y - A.y < 1 && C.y - B.y < 1 && Vector3.Angle(B - A, C - B) > 85)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Only the first call made while not old starts the polling, which runs every 0.1 seconds.
	/// </summary>
	public void SetOldFlag(bool isOld)
	{
		if(!this.isOld)
		{
			this.isOld = isOld;
			InvokeRepeating("CheckOutScene", 0, 0.1f);
		}
	}

	private void CheckOutScene()
	{
		// A squared distance over 100 means the player is more than 10 units from the end point.
		if(Vector3.SqrMagnitude(PlayerControl.Instance.trans.position - EndPoint.position) > 100)
		{
			HideGround();
			CancelInvoke ("CheckOutScene");
		}
	}

	/// <summary>
	/// Unlinks the next ground. FirstPlace is destroyed; any other ground is marked out of scene
	/// and handed to its Obstacles component or to the asset pool, and its fish group is hidden.
	/// </summary>
	private void HideGround()
	{
		if (nextGround != null) {
			nextGround.preGround = null;
			nextGround = null;
		}
		if(gameObject == GroundManager.instance.FirstPlace)
		{
			Destroy(gameObject);
		}
		else
		{
			isInScene = false;
			if(GetComponent<Obstacles>() != null)
			{
				GetComponent<Obstacles>().OnDisableObstacle();
			}
			else
				AssetManager.instance.addObject(gameObject, true);
			FishGroup fishGroup = GetComponentInChildren<FishGroup>(true);
			if(fishGroup != null)
			{
				fishGroup.HideFishLevelGroup(obstacleID);
			}
		}
		isOld = false;
	}

	/// <summary>
	/// Checks segments from startNodeId onward and fills trackInfo for the first match. The first
	/// and last segments use a single-segment quad; the others use a quad over two segments unless
	/// both i and i+1 are break points. The hit half-width is 1.5 lanes, for example 7.5 with a
	/// RoadWidth of 5.
	/// </summary>
	public bool MoveDirection(Vector3 pos, ref TrackInfo trackInfo, bool changeStartNode)
	{
		// The road holds three lanes RoadWidth apart: the outer ones lie half a lane inside its edge.
		float halfWidth = RoadWidth * 1.5f;
		for(int i = startNodeId; i < trackNode.Length - 1; i++)
		{
			if((i == 0 && GroundUtil.IsPointInQuad(pos, trackNode[0], trackNode[1], halfWidth)) || 
			   (i == trackNode.Length - 2 && GroundUtil.IsPointInQuad(pos, trackNode[i].position, trackNode[i + 1], halfWidth)))
			{
				SetTrackInfo(i, pos, ref trackInfo, changeStartNode);
				return true;
			}

			if(i != trackNode.Length - 2)
			{
				if(roadBreakPoint[i] && roadBreakPoint[i+1])
				{
					if(GroundUtil.IsPointInQuad(pos, trackNode[i].position, trackNode[i+1], halfWidth))
					{
						SetTrackInfo(i, pos, ref trackInfo, changeStartNode);
						return true;
					}
				}
				else if(GroundUtil.IsPointInQuad(pos, trackNode[i].position, trackNode[i+1].position, trackNode[i+2].position, halfWidth))
				{
					SetTrackInfo(i, pos, ref trackInfo, changeStartNode);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// nextDirect comes from the following segment, or from the next ground's first segment, or
	/// else repeats direct. percent is the projection divided by the segment length; for example, 4
	/// units along a 10-unit segment gives 0.4. Leaving a break-point segment recalculates the
	/// player's lane.
	/// </summary>
	private void SetTrackInfo(int id, Vector3 pos, ref TrackInfo trackInfo, bool changeStartNode)
	{
		trackInfo.direct = trackNode[id+1].position - trackNode[id].position;
		trackInfo.start = trackNode[id].position;
		trackInfo.end = trackNode[id+1].position;

		trackInfo.id = id;

		if(!(id + 2 < trackNode.Length))
		{
			if(nextGround == null)
				trackInfo.nextDirect = trackInfo.direct;
			else
				trackInfo.nextDirect = nextGround.trackNode[1].position - nextGround.trackNode[0].position;
		}
		else
			trackInfo.nextDirect = trackNode[id+2].position - trackNode[id+1].position;

		float distance = Vector3.Distance(trackInfo.start, trackInfo.end);

		float alongDistance = Vector3.Dot(trackInfo.direct.normalized, pos - trackInfo.start);

		trackInfo.percent = alongDistance / distance;

		if(changeStartNode)
		{
			if(startNodeId != id)
			{
				if(roadBreakPoint[startNodeId])
				{
					ResetTrackID(pos, trackInfo);
				}
				startNodeId = id;
			}
		}
	}

	/// <summary>
	/// Works on the ground plane. The sign comes from the y of the cross product, and the size is
	/// the distance times the sine of the angle, which is the sideways distance from the track
	/// line. That is divided by half the player road width, truncated and clamped. With a width of
	/// 5, offsets of 3, 2 and -6 give 1, 0 and -1.
	/// </summary>
	public void ResetTrackID(Vector3 pos, TrackInfo trackInfo)
	{
		Vector3 v = pos - trackInfo.start;
		Vector3 projPlane = new Vector3(trackInfo.direct.x, 0, trackInfo.direct.z);
		v.y = 0;
		float lr = Vector3.Cross(v, trackInfo.direct).y > 0 ? -1 : 1;
		float offset = v.magnitude * Mathf.Sin(Vector3.Angle(v, projPlane) * Mathf.PI / 180f) * lr;

		int trackId = (int)(offset / (PlayerControl.Instance.roadWidth * 0.5f));
		PlayerControl.Instance.character.trackId = Mathf.Clamp(trackId, -1, 1);
	}
}
