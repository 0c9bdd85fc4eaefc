/*
 * Two serializable data holders, FangAnOne and FangAnTwo, each storing two point values plus x, y
 * and z range floats.
 */
using System;
using UnityEngine;
[Serializable]
public class FangAnOne
{
    public float pointScopeStart;
    public float pointScopeEnd;
    public float xRange;
    public float yRange;
    public float zRange;
}

[Serializable]
public class FangAnTwo
{
    public float point1Scope;
    public float point2Scope;
    public float xRange;
    public float yRange;
    public float zRange;
}
