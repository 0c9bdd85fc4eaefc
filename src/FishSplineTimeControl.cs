/*
 * Overwrites the times of a spline's non-control points, in order, with the entries of timeList.
 * An empty timeList leaves the spline as it is; otherwise timeList needs at least as many entries
 * as there are non-control points.
 */
using System.Collections.Generic;
using HowinGame;
using UnityEngine;

public class FishSplineTimeControl : MonoBehaviour
{
	public float[] timeList;

	public void InitSpline(HowinSpline spline)
	{
		if (timeList.Length != 0)
		{
			List<HowinSplinePointVO> pointList = spline.logic.pointList;
			int timeIndex = 0;
			float[] pointTimes = new float[pointList.Count];
			for (int i = 0; i < pointList.Count; i++)
			{
				if (!pointList[i].isControl)
				{
					pointList[i].time = timeList[timeIndex];
					timeIndex++;
				}
				pointTimes[i] = pointList[i].time;
			}
		}
	}
}
