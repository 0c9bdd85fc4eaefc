/*
 * Serializable settings grouping a throw mode, track type and throw type with distance, speeds and
 * duration.
 */
using System;

[Serializable]
public class CommonBossThrowTrackData
{
	public ThrowMode throwMode;

	public EnemyControl.TrackType trackType;

	public CommonBossThrowType throwType;

    public float distance;

	public float startSpeed;

	public float runSpeed;

	public float duration;
}
