using System;

/// <summary>
/// A frame of a clip that something happens at (a boss's hand lets go, its shield comes up): the frame of so many, as
/// a time into the clip.
/// </summary>
[Serializable]
public class AnimationKeyFrame
{
    public int keyFrame;
    public int totalFrame = 1;

    public float GetKeyFrameTime(float clipLength)
    {
        return clipLength * keyFrame / totalFrame;
    }
}
