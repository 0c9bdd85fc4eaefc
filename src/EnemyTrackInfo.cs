/*
 * Tracks a position along a ground's chain of track nodes as a segment index plus the distance
 * travelled into that segment, together with that segment's start point, direction and length.
 * Clone copies one position into another. The subtraction operator turns two positions into a
 * signed distance along the road, crossing at most one ground boundary.
 */
using UnityEngine;

/// <summary>
/// 敌人轨道点跟踪信息
/// </summary>
public class EnemyTrackInfo
{
    // 当前所在道路
    public Ground curGround;

    // 当前所在道路节点
    public Transform[] curGroundNodes;

    /// <summary>
    /// 当前所在轨道点
    /// </summary>
    public TrackIndexAndOffset trackPoint = new TrackIndexAndOffset();

    /// <summary>
    /// 当前轨道点坐标
    /// </summary>
    public Vector3 start;

    /// <summary>
    /// 当前轨道点方向
    /// </summary>
    public Vector3 moveDir;

    /// <summary>
    /// 当前轨道节点距离
    /// </summary>
    public float wayPointDis;

    /// <summary>
    /// The trackPoint fields are copied one by one, so the two objects keep separate trackPoint
    /// instances and moving one leaves the other alone. curGroundNodes is an array, so both objects
    /// end up referring to the same node array.
    /// </summary>
    public void Clone(EnemyTrackInfo trackInfo)
    {
        trackPoint.curIndex = trackInfo.trackPoint.curIndex;
        trackPoint.deltaDistance = trackInfo.trackPoint.deltaDistance;

        curGround = trackInfo.curGround;
        curGroundNodes = trackInfo.curGroundNodes;

        start = trackInfo.start;
        moveDir = trackInfo.moveDir;
        wayPointDis = trackInfo.wayPointDis;
    }

    /// <summary>
    /// Returns how far t1 is ahead of t2 along the road: positive when t1 is further along,
    /// negative when it is behind. wayPointDis is treated as the current segment's length, so
    /// wayPointDis minus deltaDistance is what is left of that segment.
    /// </summary>
    public static float operator -(EnemyTrackInfo t1, EnemyTrackInfo t2)
    {
        float distance = 0;
        if (t1.curGround == t2.curGround)
        {
            if (t1.trackPoint.curIndex == t2.trackPoint.curIndex)
            {
                distance = t1.trackPoint.deltaDistance - t2.trackPoint.deltaDistance;
            }
            else if (t1.trackPoint.curIndex < t2.trackPoint.curIndex)
            {
                // t1 is behind, so the sum is subtracted. Example: t1 at index 1 with wayPointDis
                // 5 and deltaDistance 2, t2 at index 3 with deltaDistance 1, and segment 2→3 of
                // length 4 give -(5 - 2 + 1) - 4 = -8.
                distance -= t1.wayPointDis - t1.trackPoint.deltaDistance + t2.trackPoint.deltaDistance;
                for (int i = t1.trackPoint.curIndex + 1; i < t2.trackPoint.curIndex; i++)
                {
                    distance -= Vector3.Distance(t1.curGroundNodes[i].position, t1.curGroundNodes[i + 1].position);
                }
            }
            else
            {
                distance += t2.wayPointDis - t2.trackPoint.deltaDistance + t1.trackPoint.deltaDistance;
                for (int i = t2.trackPoint.curIndex + 1; i < t1.trackPoint.curIndex; i++)
                {
                    distance += Vector3.Distance(t1.curGroundNodes[i].position, t1.curGroundNodes[i + 1].position);
                }
            }
        }
        else if (t1.curGround.preGround == t2.curGround)
        {
            // t1在t2前
            // t2 - next + t1
            distance += t2.wayPointDis - t2.trackPoint.deltaDistance + t1.trackPoint.deltaDistance;
            // Adds every segment of t2's ground after t2's own segment up to the last node; the
            // next loop adds t1's whole segments from the start of its ground.
            for (int i = t2.trackPoint.curIndex + 1; i <= t2.curGroundNodes.Length - 2; i++)
            {
                distance += Vector3.Distance(t2.curGroundNodes[i].position, t2.curGroundNodes[i + 1].position);
            }
            for (int i = 0; i < t1.trackPoint.curIndex; i++)
            {
                distance += Vector3.Distance(t1.curGroundNodes[i].position, t1.curGroundNodes[i + 1].position);
            }
        }
        else if (t1.curGround.nextGround == t2.curGround)
        {
            // t2在t1前
            // t1 - next - t2
            distance -= t1.wayPointDis - t1.trackPoint.deltaDistance + t2.trackPoint.deltaDistance;
            for (int i = t1.trackPoint.curIndex + 1; i <= t1.curGroundNodes.Length - 2; i++)
            {
                distance -= Vector3.Distance(t1.curGroundNodes[i].position, t1.curGroundNodes[i + 1].position);
            }
            for (int i = 0; i < t2.trackPoint.curIndex; i++)
            {
                distance -= Vector3.Distance(t2.curGroundNodes[i].position, t2.curGroundNodes[i + 1].position);
            }
        }
        else
        {
            // Only the same ground, or a direct predecessor or successor, is handled. Any other
            // pair yields NaN, and every < or > comparison against NaN is false.
            HowinLog.Error("错误: t1(" + t1.curGround.name + ")和t2(" + t2.curGround.name + ")道路不相连");
            distance = float.NaN;
        }
        return distance;
    }
}
