/*
 * Builds road objects from a segment description. CreateChunkFromSegmentGenerator takes the
 * segment's chunks in order and starts each one at the transformed last waypoint of the one
 * before. It creates a "model"+n child with a TrackChunkBehavior for every chunk and gathers the
 * interpolated waypoints into one list. That list then becomes waypoint GameObjects and a Ground
 * component on root, plus a linear Spline when requested. Obstacle and build groups are created
 * inactive under root and listed on an Obstacles component. CreateFishMode separately adds a
 * FishGroup under root.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadModelConfig {
	public static void CreateChunkFromSegmentGenerator(Segment segment, Transform root, Transform parent)
	{
		segment.Init(0);
		List<TrackWaypoint> waypoints = new List<TrackWaypoint>();
		int numChunks = 0;
		TrackChunk lastChunk = null;
		
		// This running pose starts at the parent's origin and is moved to each chunk's end as the
		// loop goes on.
		Vector3 currentChunkPosition = Vector3.zero;
		Quaternion currentChunkRotation = Quaternion.identity;
		while(segment.HasNextChunk())
		{
			TrackChunk nextChunk = segment.GetNextChunk();
			// A null chunk, or one with fewer than two waypoints, ends the whole build. Model
			// objects made so far stay, but no waypoints, Ground or obstacles are created.
			if (nextChunk == null)
			{
				HowinLog.Error("Segment generator returned a null chunk!!");
				return;
			}
			if (nextChunk.waypoints.Length < 2)
			{
				HowinLog.Error("Chunk waypoints length < 2");
				return;
			}
			
			// The interpolation resolution comes from the material registered for this chunk's
			// track type.
			nextChunk.Init(TrackMaterialFactory.Instance.GetMaterial(nextChunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);
			nextChunk.segment = segment;
			
			if (lastChunk != null)
			{
				// At this point the current pose still belongs to the previous chunk, so the end
				// waypoint is moved from that chunk's local frame into parent space. Its position
				// and forward then become this chunk's pose, which is why this step must happen
				// before the model is created.
				TrackWaypoint end = lastChunk.LastWaypoint();
				end.Transform(currentChunkPosition, currentChunkRotation);
				currentChunkPosition = end.position;
				currentChunkRotation = Quaternion.LookRotation(end.forward, Vector3.up);
			}
			
			// The pre-increment numbers the chunk objects from model1.
			Transform model = CreateModelObject(parent, ++numChunks, currentChunkPosition, currentChunkRotation);
			
			TrackChunkBehavior chunkBehavior = model.gameObject.AddComponent<TrackChunkBehavior>();
			chunkBehavior.Init(nextChunk, TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.STRAIGHT), null, model.gameObject);
			
			// Only the first chunk adds its index-0 point; every chunk, including the first, then
			// adds points from index 1.
			if (numChunks == 1)
			{
				waypoints.Add(nextChunk.interpolatedWaypoints[0]);
			}
			
			for (int interpolationStepIndex = 1; interpolationStepIndex < nextChunk.interpolatedWaypoints.Length; ++interpolationStepIndex)
			{
				// Each kept point records its chunk's pose so that GetWaypointPosition can map it
				// into parent space later. Example: pose (0,0,10) with identity rotation and a
				// local point (0,0,3) gives (0,0,13).
				nextChunk.interpolatedWaypoints[interpolationStepIndex].ModelPosition = currentChunkPosition;
				nextChunk.interpolatedWaypoints[interpolationStepIndex].ModelRotation = currentChunkRotation;
				waypoints.Add(nextChunk.interpolatedWaypoints[interpolationStepIndex]);
			}
			
			// Water chunks get a ground wave tied to the follow camera, so CameraFollow.Instance
			// must exist when a water chunk is built.
			if (nextChunk.trackType == TrackMaterialType.WATER) 
			{
				chunkBehavior.AddGroundWave (CameraFollow.Instance.cam);
			}
			
			lastChunk = nextChunk;
		}
		
		// This holder has an identity transform under parent, so the intermediate points' local
		// values equal parent-space values.
		Transform trackpos = new GameObject ("WayPoints").transform;
		trackpos.parent = parent;
		trackpos.localPosition = Vector3.zero;
		trackpos.localRotation = Quaternion.identity;
		trackpos.localScale = Vector3.one;

        GameObject startTransForRoad =null;
		
		if(segment is SegmentSequence)
		{
			startTransForRoad = new GameObject("start");
			startTransForRoad.transform.parent = root;
			// Like Point_A, the start marker is mapped from parent space into root space by
			// rotating with parent.localRotation and then adding parent.localPosition.
			startTransForRoad.transform.localPosition = parent.localRotation * (segment as SegmentSequence).chunks[0].startPosition.position + parent.localPosition;
			startTransForRoad.transform.localRotation = parent.localRotation * GetWaypointRotation(waypoints[0]);
		}

		bool isSpline = false;
		if(segment is SegmentSequence)
		{
			isSpline = (segment as SegmentSequence).useSpline;
		}
		
		// This is the default for segments that are not a SegmentSequence; only a SegmentSequence
		// supplies its own load type, spline flag and start marker.
		BuildLoadType bloadType = BuildLoadType.LoadByPositionPeriod;
		if(segment is SegmentSequence)
		{
			bloadType = (segment as SegmentSequence).buildLoadType;
		}
        Ground ground = CreateWayPointsGameObject(waypoints.ToArray(), root, parent, trackpos, isSpline, bloadType);
        // Ground.start stays null for every segment type other than SegmentSequence.
        ground.start = startTransForRoad != null ? startTransForRoad.transform : null;
		
		CreateObstacles(segment, root);
		
	}
	
	static Transform CreateModelObject(Transform parent, int id, Vector3 position, Quaternion rotation)
	{
		Transform model = new GameObject("model" + id).transform;
		model.parent = parent;
		model.localPosition = position;
		model.localRotation = rotation;
		model.localScale = Vector3.one;
		return model;
	}
	
	/// <summary>
	/// The first and last points go under root, placed in the model's frame, so they stay when model
	/// is deleted; the middle points go under the WayPoints holder in its local space.
	/// </summary>
	static Ground CreateWayPointsGameObject(TrackWaypoint[] wayPoints, Transform root, Transform model, Transform parent , bool isSpline, BuildLoadType buildLoadType)
	{
		// In the caller, the model argument is the chunks' parent and the parent argument is the
		// WayPoints holder.
		Transform[] wayPointTransforms = new Transform[wayPoints.Length];
		for (int i = 0; i < wayPoints.Length; ++i)
		{
			GameObject waypoint ;
			if(i == 0)
			{
				waypoint=	new GameObject("Point_A");
				waypoint.transform.parent = root;
				// Rotating by model.localRotation and then adding model.localPosition converts a
				// model-space position into root-local space. Example: identity rotation, model at
				// (5,0,0) and a point at (0,0,2) give (5,0,2).
				waypoint.transform.localPosition = model.localRotation * GetWaypointPosition(wayPoints[i]) + model.localPosition;
				waypoint.transform.localRotation = model.localRotation * GetWaypointRotation(wayPoints[i]);
			}else if( i == wayPoints.Length -1)
			{
				waypoint=	new GameObject("Point_B");
				waypoint.transform.parent = root;
				waypoint.transform.localPosition = model.localRotation * GetWaypointPosition(wayPoints[i]) + model.localPosition;
				waypoint.transform.localRotation = model.localRotation * GetWaypointRotation(wayPoints[i]);
			}else
			{
				// Middle points are named by their index in the combined list, so they run from
				// point_1 to point_(n-2).
				waypoint=	new GameObject("point_"+i);
				waypoint.transform.parent = parent ;
				waypoint.transform.localPosition = GetWaypointPosition(wayPoints[i]) ;
				waypoint.transform.localRotation = Quaternion.Euler(GetWaypointRotation(wayPoints[i]).eulerAngles );
			}
			waypoint.transform.localScale = Vector3.one;
			wayPointTransforms[i] = waypoint.transform;
		}
		
		Ground ground = root.gameObject.AddComponent<Ground>();
		ground.trackNodes = new GroundTrackNode[1];
		ground.trackNodes[0] = new GroundTrackNode();
		ground.trackNodes[0].nodes = wayPointTransforms;
		
		// The two entries are the end points. With a single waypoint, only Point_A is created and
		// both entries refer to it.
		ground.trackNode = new Transform[2];
		ground.trackNode[0]=wayPointTransforms[0];
		ground.trackNode[1]= wayPointTransforms[wayPointTransforms.Length - 1];
		
		
		if (isSpline)
		{
			Spline spline = root.gameObject.AddComponent<Spline>();
			spline.nodes = wayPointTransforms;
			spline.splineCurveType = Spline.SplineCurveType.Linear;
		}
		
		// This checks for any Spline on root, so a Spline that is already there also sets
		// isSpline, even when the flag passed in is false.
		ground.isSpline = (root.gameObject.GetComponent<Spline>()) ? true:false;
		ground.buildLoadType = buildLoadType;
		
		return ground;
	}
	
	static Vector3 GetWaypointPosition(TrackWaypoint waypoint)
	{
		// The point's chunk pose is applied to its chunk-local position: rotation first, then
		// translation.
		return waypoint.ModelRotation * waypoint.position + waypoint.ModelPosition;
	}
	
	static Quaternion GetWaypointRotation(TrackWaypoint waypoint)
	{
		return waypoint.ModelRotation * waypoint.rotation;
	}
	
	/// <summary>
	/// Every obstacle group and build group gets its own holder under root, numbered from 1. The
	/// holder is filled and then deactivated, so none of the groups is visible after the build.
	/// </summary>
	static void CreateObstacles(Segment segment,Transform root)
	{
		//create Obstacles
		ObstacleGroupData[] obstaclesGroupList = segment.GetObstacles();
		List<GameObject> obstacleGroupObjList = new List<GameObject>();
		if ( obstaclesGroupList != null)
		{	
			for(int i=0; i < obstaclesGroupList.Length; i++)
			{
				GameObject obstacleGroupObj = new GameObject( ("障碍方案" + (i+1)) );
				obstacleGroupObj.transform.parent = root;
				obstacleGroupObj.transform.localPosition = Vector3.zero;
				obstacleGroupObj.transform.localRotation = Quaternion.identity;
				obstacleGroupObj.transform.localScale = Vector3.one;
				ObstacleGroup obstacleGroup = obstacleGroupObj.AddComponent<ObstacleGroup>();
				obstacleGroup.CreateObstacleGroup(obstaclesGroupList[i],true);
				obstacleGroupObj.SetActive(false);
				obstacleGroupObjList.Add(obstacleGroupObj);
			}
		}
		//create Builds
		BuildGroupData[] buildGroupList = segment.GetBuilds();
		List<GameObject> buildGroupObjList = new List<GameObject>();
		if ( buildGroupList != null)
		{	
			for(int i=0; i < buildGroupList.Length; i++)
			{
				
				GameObject buildGroupObj = new GameObject( "装饰方案" + (i+1));
				buildGroupObj.transform.parent = root;
				buildGroupObj.transform.localPosition = Vector3.zero;
				buildGroupObj.transform.localRotation = Quaternion.identity;
				buildGroupObj.transform.localScale = Vector3.one;
				BuildGroup buildGroup = buildGroupObj.AddComponent<BuildGroup>();
				buildGroup.CreateBuildGroup( buildGroupList[i] );
				buildGroupObj.SetActive(false);
				buildGroupObjList.Add(buildGroupObj);
			}
			
		}
		
		// The Obstacles component is only touched when at least one group exists. An existing one
		// is reused, and its arrays are replaced.
		if ( (obstacleGroupObjList.Count+buildGroupObjList.Count) >0 )
		{
			Obstacles objNode = root.gameObject.GetComponent<Obstacles>();
			if (objNode == null)
			{
				objNode = root.gameObject.AddComponent<Obstacles>();
			}	
			objNode.obstacle = obstacleGroupObjList.ToArray() ;
			objNode.build = buildGroupObjList.ToArray() ;  
		}
	}
	
	/// <summary>
	/// The fish holder sits at root's origin with identity rotation and unit scale.
	/// </summary>
	public static void CreateFishMode(Transform root, FishGroupData data)
	{
		GameObject fishObj = new GameObject("Fishes");
		fishObj.transform.parent=root;
		fishObj.transform.localPosition= Vector3.zero;
		fishObj.transform.localRotation = Quaternion.identity;
		fishObj.transform.localScale = Vector3.one;
		FishGroup objNode = fishObj.AddComponent<FishGroup>();
		objNode.SetFishGroupData(data, false);
	}
	
}
