/*
 * Unity component that turns a child SegmentGeneratorEditorBehavior into road objects under
 * itself, either on Start or from the context menu, and can remove them again in the editor.
 * isCreated stops a second build. In play mode the source behaviour is destroyed; in the editor it
 * is only deactivated, so DeleteRoadMode can turn it back on.
 */
using UnityEngine;

public class RoadModelGenerator : MonoBehaviour {
	[HideInInspector]
	public bool isCreated;
	SegmentGeneratorEditorBehavior behavior;
	void Start () {
		CreateRoadModel();
	}
	
	[ContextMenu("CreateRoadModel")]
	public void CreateRoadModel()
	{
		// isCreated is set before the search, so even when no behaviour is found, later calls do
		// nothing until DeleteRoadMode clears it.
		if(isCreated)
			return ;
		isCreated = true;
		
		behavior = GetComponentInChildren<SegmentGeneratorEditorBehavior>();
		if(behavior != null)
		{
			// Any earlier model child is removed first, so rebuilding does not stack a second set
			// of chunks.
			Transform model = transform.Find("model");
			if (model)
			{
				DestroyImmediate(model.gameObject);
			}
			
			model = new GameObject("model").transform;
			model.parent = transform;
			//initialized the model's position and rotation
			model.localPosition = behavior.transform.localPosition;
			model.localRotation = behavior.transform.localRotation;
			model.localScale = behavior.transform.localScale;
			RoadModelConfig.CreateChunkFromSegmentGenerator(behavior.segmentGenerator, transform, model);
		if(Application.isPlaying)
			DestroyImmediate(behavior.gameObject);
		else
			behavior.gameObject.SetActive(false);
		}
		
	}
	
	[ContextMenu("DeleteRoadMode")]
	public void DeleteRoadMode()
	{
		// DeleteRoadMode only runs outside play mode, and only when this instance has stored a
		// behaviour from CreateRoadModel.
		if(Application.isPlaying || behavior == null)
			return;
		isCreated = false;
		{
			Obstacles obs = GetComponent<Obstacles>();
			if (obs != null)
			{
				if(obs.obstacle != null)
				{
					for(int i=0; i < obs.obstacle.Length; i++)
						if(obs.obstacle[i] != null)
							DestroyImmediate(obs.obstacle[i]);
					obs.obstacle = null;
				}
				if(obs.build != null)
				{
					for(int i=0; i < obs.build.Length; i++)
						if(obs.build[i] != null)
							DestroyImmediate(obs.build[i]);
					obs.build = null;
				}
				DestroyImmediate(obs);
			}
		}
		
		{
			Ground ground = GetComponent<Ground>();
			if (ground != null) 
			{
				// Point_A and Point_B sit under root rather than under model, so they are
				// destroyed separately. The middle points go when model is destroyed.
				DestroyImmediate(ground.trackNode[0].gameObject);
				DestroyImmediate(ground.trackNode[1].gameObject);
				DestroyImmediate(ground);
			}
			Spline spline = GetComponent<Spline>();
			if (spline != null) DestroyImmediate(spline);
			if (transform.Find("model")) DestroyImmediate(transform.Find("model").gameObject);
		}
		behavior.gameObject.SetActive(true);
	}
}
