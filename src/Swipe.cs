/*
 * Holds a swipe's start and end positions with their times.
 */
using UnityEngine;

public class Swipe
{
    public Vector3 end;
    public float endTime;
    public Vector3 start;
    public float startTime;
}
