/*
 * Serializable pair of a time and a speed value.
 */
using UnityEngine;

[System.Serializable]
public class BossTimeLineData
{
    public float time;
    public float speed;
}
