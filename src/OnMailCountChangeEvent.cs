/*
 * Game event under a fixed tag that carries the new mail count.
 */
using UnityEngine;

public class OnMailCountChangeEvent : GameEvent
{
	public const string EVT_TAG = "OnMailCountChangeEvent";

	public  int curCount = -1;

	public OnMailCountChangeEvent(int count) : base(EVT_TAG)
	{
		curCount = count;
	}
}
