/*
 * Serializable record pairing an integer id with a float interval value.
 */
using System;

[Serializable]
public class BossCallInterval
{
	public int id;
    public float interval;
}
