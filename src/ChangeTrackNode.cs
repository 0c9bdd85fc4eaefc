/*
 * When an object tagged Player enters, switches the current ground to track roadID and resets the
 * next map to match.
 */
using UnityEngine;

public class ChangeTrackNode : MonoBehaviour
{
    public int roadID = 1;
    public bool changeMapRandom = false;
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (roadID == 2 && changeMapRandom)
            {
                GroundManager.instance.ChangeMapRandom();
            }
            // With roadID 2 and changeMapRandom set, the random map change has already run before
            // this check.
            if (GroundManager.instance.curGround.curRoadID == roadID)return;
            GroundManager.instance.curGround.SetTrackNode(roadID);
            GroundManager.instance.ResetNextMapByChangeTrack();
        }
    }
}
