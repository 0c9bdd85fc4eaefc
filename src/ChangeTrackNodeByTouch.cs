/*
 * Adjusts the player's route through a junction. On entry it clears the player's turn input. While
 * the player stays inside and gives the matching turn, the current ground, and the next map ground
 * if there is one, switch to lane roadID. The player's lane is then set, and a random map change
 * is started if changeMapRandom is set.
 */
using UnityEngine;

public class ChangeTrackNodeByTouch : MonoBehaviour {

	public int roadID = 1;
	public TurnDir turnInput;

	public Transform[] points;

	public bool changeMapRandom;

	/// <summary>
	/// Cached in OnTriggerEnter, so OnTriggerStay relies on entry having run first.
	/// </summary>
	PlayerControl playerControl;
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			playerControl = PlayerControl.Instance;
			playerControl.character.turnInput = TurnDir.None;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (GroundManager.instance.curGround.curRoadID == roadID)
				return;

			if (playerControl.character.turnInput == turnInput)
			{
				GroundManager.instance.curGround.SetTrackNode(roadID);
				if (GroundManager.instance.nextMapGround != null)
				{
					GroundManager.instance.nextMapGround.SetTrackNode(roadID);
				}

				int selected = -1;
				// Scans from the last point down to the first and keeps the highest index at or
				// behind the player. For example, if only points 0 and 1 are behind, selected is 1
				// and trackId becomes -1. If none are behind, selected stays -1 and trackId
				// becomes 1.
				for (int i = points.Length - 1; i >= 0; i--)
				{
					if (Vector3.Dot(playerControl.trans.forward, points[i].position - playerControl.trans.position) <= 0)
					{
						selected = i;
						break;
					}
				}

				playerControl.character.trackId = - selected;

				if (changeMapRandom)
				{
					GroundManager.instance.ChangeMapRandom();
				}
			}

		}
	}
}
