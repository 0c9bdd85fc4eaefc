/*
 * Moves a point along a chain of grounds, each a polyline of Transform nodes, keeping all progress
 * in the shared EnemyTrackInfo: current ground, its nodes, curIndex as the current segment's start
 * node and deltaDistance as the distance into it. RefreshGroundNode must run after any index or
 * ground change so that start, moveDir and wayPointDis match the new segment. MoveForward and
 * MoveBack update that state and return the displacement, and the lerp methods read it to blend
 * direction and rotation across the segment.
 */
using UnityEngine;

public abstract class MovementBehaviour : MonoBehaviour {

    /// <summary>
    /// Requires curIndex + 1 to be a valid node index, so curIndex may go up to Length - 2.
    /// </summary>
    protected void RefreshGroundNode(EnemyTrackInfo trackInfo)
    {
        trackInfo.start = trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position;
        trackInfo.moveDir = (trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position - trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position).normalized;

        trackInfo.wayPointDis = Vector3.Distance(trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position, trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position);
    }

    /// <summary>
    /// Spends distance segment by segment; for example, with wayPointDis 4, deltaDistance 3 and
    /// distance 2, only 1 is left, so the index advances and the remaining 1 sets deltaDistance to
    /// 1 on the next segment.
    /// </summary>
    protected Vector3 MoveForward(EnemyTrackInfo trackInfo, float distance)
    {
        Vector3 displacement = Vector3.zero;
        while(null != trackInfo.curGround)
        {
            // The comparison is strictly greater, so landing exactly on a segment end moves on to
            // the next segment with deltaDistance 0.
            if (trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance > distance)
            {
                trackInfo.trackPoint.deltaDistance += distance;
                displacement += trackInfo.moveDir * distance;
                break;
            }

            distance -= trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance;
            displacement += trackInfo.moveDir * (trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance);
            if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
            {
                ++trackInfo.trackPoint.curIndex;
                RefreshGroundNode(trackInfo);
                trackInfo.trackPoint.deltaDistance = 0;
            }
            else
            {
                if (null != trackInfo.curGround.nextGround)
                {
                    trackInfo.curGround = trackInfo.curGround.nextGround;
                    // Only the first track node list of each ground is followed.
                    trackInfo.curGroundNodes = trackInfo.curGround.trackNodes[0].nodes;
                    trackInfo.trackPoint.curIndex = 0;
                    RefreshGroundNode(trackInfo);

                    trackInfo.trackPoint.deltaDistance = 0;
                }
                else
                {
                    // At the end of the chain the point stays at the last node, leftover distance
                    // is dropped, and later calls return zero because the loop no longer runs.
                    trackInfo.curGround = null;
                    trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
                }
            }
        }
        return displacement;
    }

    protected Vector3 MoveBack(EnemyTrackInfo trackInfo, float distance)
    {
        Vector3 displacement = Vector3.zero;
        while (null != trackInfo.curGround)
        {
            // Greater or equal, so stopping exactly on a segment start stays on that segment with
            // deltaDistance 0.
            if (trackInfo.trackPoint.deltaDistance >= distance)
            {
                trackInfo.trackPoint.deltaDistance -= distance;
                displacement += trackInfo.moveDir * distance;
                break;
            }

            distance -= trackInfo.trackPoint.deltaDistance;
            displacement += trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
            if(trackInfo.trackPoint.curIndex > 0)
            {
                --trackInfo.trackPoint.curIndex;
                RefreshGroundNode(trackInfo);
                trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
            }
            else
            {
                if(null != trackInfo.curGround.preGround)
                {
                    trackInfo.curGround = trackInfo.curGround.preGround;
                    trackInfo.curGroundNodes = trackInfo.curGround.trackNodes[0].nodes;
                    // Enters the previous ground on its last segment, with deltaDistance at full
                    // length, that is at its end node.
                    trackInfo.trackPoint.curIndex = trackInfo.curGroundNodes.Length -2;
                    RefreshGroundNode(trackInfo);

                    trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
                }
                else
                {
                    trackInfo.curGround = null;
                    trackInfo.trackPoint.deltaDistance = 0;
                }
            }
        }
        return displacement;
    }

    public Vector3 GetDirectionLerp(EnemyTrackInfo trackInfo)
    {
        Vector3 nextDir = GetNextDirection(trackInfo);
        // For example, deltaDistance 1 of wayPointDis 4 turns the direction 25 percent of the way
        // toward the next direction.
        return Vector3.Lerp(trackInfo.moveDir, nextDir, trackInfo.trackPoint.deltaDistance / trackInfo.wayPointDis);
    }

    /// <summary>
    /// Returns the next segment in this ground, else the first segment of the next ground, else the
    /// current direction.
    /// </summary>
    private Vector3 GetNextDirection(EnemyTrackInfo trackInfo)
    {
        if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
        {
            return (trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 2].position - trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position).normalized;
        }
        else
        {
            if (null != trackInfo.curGround && null != trackInfo.curGround.nextGround)
            {
                Transform[] nodes = trackInfo.curGround.nextGround.trackNodes[0].nodes;
                return (nodes[1].position - nodes[0].position).normalized;
            }
            return trackInfo.moveDir;
        }
    }

    public Quaternion GetQuaternionLerp(EnemyTrackInfo trackInfo)
    {
        Quaternion cur = trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].rotation;
        Quaternion next = GetNextQuaternion(trackInfo);
        return Quaternion.Lerp(cur, next, trackInfo.trackPoint.deltaDistance / trackInfo.wayPointDis);
    }

    /// <summary>
    /// Returns the rotation at the current segment's end; on a ground's last segment it uses node 1
    /// of the next ground, or this ground's last node when there is no next ground.
    /// </summary>
    private Quaternion GetNextQuaternion(EnemyTrackInfo trackInfo)
    {
        if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
        {
            return trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].rotation;
        }
        else
        {
            if (null != trackInfo.curGround && null != trackInfo.curGround.nextGround)
            {
                Transform[] nodes = trackInfo.curGround.nextGround.trackNodes[0].nodes;
                return nodes[1].rotation;
            }
            return trackInfo.curGroundNodes[trackInfo.curGroundNodes.Length - 1].rotation;
        }
    }
}
