/*
 * Holds the shared splines that fish copy their paths from, one per index, each with an optional
 * FishSplineTimeControl at the same index. Awake publishes the instance; Start initialises every
 * non-null spline and then lets its time control overwrite point times; fish read splines through
 * GetSpline. AutoSetSpline rebuilds both arrays from the children of splineParent, using each
 * child's name as its index.
 */
using System;
using System.Collections.Generic;
using HowinGame;
using UnityEngine;

public class FishSplineManager : MonoBehaviour
{
	public static FishSplineManager instance;

	public HowinSpline[] spline;

	public string[] info;

	public FishSplineTimeControl[] timeControl;

	[HowinInspectorButton("自动处理路径", "AutoSetSpline")]
	[HowinInspectorLabel("路径点父对象")]
	public Transform splineParent;

	[HowinInspectorButton("路径位置复位", "SplinePosReset")]
	public bool btn;

	[HowinInspectorLabel("河水一半宽度")]
	public float riverHalfWidth = 5f;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		for (int i = 0; i < spline.Length; i++)
		{
			if (spline[i] != null)
			{
				spline[i].Init();
				// timeControl is read with the same index as spline, so it must be at least as
				// long.
				if (timeControl[i] != null)
				{
					timeControl[i].InitSpline(spline[i]);
				}
			}
		}
	}

	public HowinSpline GetSpline(int ind)
	{
		// A bad index is logged, and the first spline is used instead.
		if (spline.Length == 0 || ind >= spline.Length || spline[ind] == null)
		{
			HowinLog.Error("路径id不存在", ind);
			ind = 0;
		}
		return spline[ind];
	}

	private void AutoSetSpline()
	{
		List<HowinSpline> splines = new List<HowinSpline>();
		List<FishSplineTimeControl> timeControls = new List<FishSplineTimeControl>();
		int splineIndex = 0;
		foreach (Transform item in splineParent)
		{
			// Child names must parse as integers, or int.Parse throws; gaps are filled with null
			// entries, which Start skips and GetSpline replaces with index 0.
			splineIndex = int.Parse(item.name);
			while (splineIndex >= splines.Count)
			{
				splines.Add(null);
				timeControls.Add(null);
			}
			splines[splineIndex] = item.GetComponent<HowinSpline>();
			timeControls[splineIndex] = item.GetComponent<FishSplineTimeControl>();
			if (timeControls[splineIndex] == null)
			{
				// Every listed child ends up with a time control, which is added if missing.
				timeControls[splineIndex] = item.gameObject.AddComponent<FishSplineTimeControl>();
			}
		}
		spline = splines.ToArray();
		timeControl = timeControls.ToArray();
	}

	/// <summary>
	/// Sets the world position of the parent and of each child to zero.
	/// </summary>
	private void SplinePosReset()
	{
		splineParent.position = Vector3.zero;
		foreach (Transform item in splineParent)
		{
			item.position = Vector3.zero;
		}
	}
}
