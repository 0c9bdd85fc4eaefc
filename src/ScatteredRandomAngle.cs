/*
 * Serializable settings for scattered shots, where each entry holds minimum and maximum angle
 * ranges for rotation about the y and x axes.
 */
using UnityEngine;
using System;

[Serializable]
public class ScatteredRandomAngleArray
{
    public ScatteredRandomAngle[] scatteredRangeArray;
}

[Serializable]
public class ScatteredRandomAngle
{
    public ScatteredRandomAngleRange rotate_y;
    public ScatteredRandomAngleRange rotate_x;
}

[Serializable]
public class ScatteredRandomAngleRange
{
    public float minAngle;
    public float maxAngle;
}
