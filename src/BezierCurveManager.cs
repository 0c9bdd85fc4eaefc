/*
 * Exposes a BezierUtil array through one static instance, set in Awake or found by scene path on
 * first access.
 */
using UnityEngine;

public class BezierCurveManager : MonoBehaviour
{
	private static BezierCurveManager instance;
	public BezierUtil[] bezier;
	public static BezierCurveManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.Find("Managers/BezierCurveManager").GetComponent<BezierCurveManager>();
			}
			return instance;
		}
	}
	private void Awake()
	{
		instance = this;
	}
}
