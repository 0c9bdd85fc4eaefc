using System;
using UnityEngine;

/// <summary>
/// The player's run along the road: each frame Ground.MoveDirection locates the player on the current piece's lane path
/// (or on the next piece, which it then enters; or, where neither finds it, the point of the path it is level with), and
/// the player moves on along that path and sideways to its lane.
/// </summary>
[Serializable]
public class PlayerRunning
{
    // The segment of the lane path the player was last located on, and the way it runs now.
    public TrackInfo groundTrackInfo = new TrackInfo();
    public Vector3 groundMoveDirection = Vector3.forward;
    // The point of the lane path the player is level with (its lane lies beside it).
    public Vector3 splinePosition;

    // How fast the player moves sideways to its lane (units a second); the enemies steer into theirs as fast, scaled by
    // the curve of the squared gap in lane widths.
    public float shiftSpeed = 25f;
    public AnimationCurve shiftCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);

    // The player's side offset from the lane path.
    float shift;

    // The way the player ran this frame, for what keeps pace with it (enemies, bosses); none on a frame it did not run.
    float deltaDistance;
    int deltaFrame = -1;

    public float GetDeltaDistance()
    {
        return deltaFrame == Time.frameCount ? deltaDistance : 0f;
    }

    public void Run(PlayerControl player, float step)
    {
        deltaDistance = step;
        deltaFrame = Time.frameCount;
        // The point of the path the player is level with: where neither piece finds the player (an outer lane past a
        // sharp bend), it moves the player on to the next node; and the player runs on from it, its lane turning with the
        // path.
        Vector3 level = player.trans.position - player.trans.right * shift;
        if (!Locate(player.trans.position))
            Locate(level);

        // On along the segment, and round onto the next one past its end.
        float length = groundTrackInfo.direct.magnitude;
        Vector3 direct = groundTrackInfo.direct / length;
        float along = Vector3.Dot(direct, level - groundTrackInfo.start) + step;
        Vector3 centre;
        if (along <= length)
        {
            groundMoveDirection = direct;
            centre = groundTrackInfo.start + direct * along;
        }
        else
        {
            // Past the end, measured along the next segment once the point is on it (an inner lane at a bend stays
            // located on this segment).
            groundMoveDirection = groundTrackInfo.nextDirect.normalized;
            centre = groundTrackInfo.end + groundMoveDirection * Mathf.Max(along - length, Vector3.Dot(groundMoveDirection, level - groundTrackInfo.end) + step);
        }

        splinePosition = centre;
        shift = Mathf.MoveTowards(shift, player.character.trackId * player.roadWidth, shiftSpeed * Time.deltaTime);
        player.trans.rotation = Quaternion.LookRotation(groundMoveDirection);
        player.trans.position = centre + player.trans.right * shift;
    }

    // The segment of the current piece, or of the next one (then entered), that holds the point.
    bool Locate(Vector3 point)
    {
        GroundManager manager = GroundManager.instance;
        if (manager.curGround.MoveDirection(point, ref groundTrackInfo, true))
            return true;
        Ground next = manager.curGround.nextGround;
        if (next == null || !next.MoveDirection(point, ref groundTrackInfo, true))
            return false;
        manager.EnterGround(next);
        return true;
    }
}
