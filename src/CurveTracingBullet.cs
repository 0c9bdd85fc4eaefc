/*
 * Builds a randomised curve path from a shooter to a target and moves a bullet along it by elapsed
 * time. Initalize must run first to create the path. Each frame, either UpateBulletTarget, which
 * drags the end point onto the moving target, or UpdateBulletDirection, which keeps the path
 * fixed, advances the shared lifeTime. CheckPathOver reports when that time has passed the path's
 * end.
 */
using UnityEngine;
using ZPStudio;
using System;

[Serializable]
public class CurveTracingBullet
{
    public AnimationCurve speedChangeCurve = null;
    public float scope = 30f;

    public FangAnOne one;

    public FangAnTwo two;

    private CurvePath mPath = null;
    private float lifeTime = 0f;

    public void Initalize(Vector3 selfPos, Vector3 targetPos, float flySpeed)
    {
        lifeTime = 0f;

        float dis = Vector3.Distance(targetPos, selfPos);
        // Travel time follows the straight-line distance; for example, 20 units at speed 10 gives
        // 2 seconds.
        float time = dis / flySpeed;

        Vector3[] paths= null;
        // Close targets get one bend point at a random fraction between pointScopeStart and
        // pointScopeEnd; farther ones get two at fixed fractions, each jittered by up to plus or
        // minus the axis ranges.
        if(dis < scope)
        {
            paths = new Vector3[3];
            paths[1] = Vector3.Lerp(selfPos, targetPos,
                UnityEngine.Random.Range(one.pointScopeStart, one.pointScopeEnd));
            paths[1].x += one.xRange * UnityEngine.Random.Range(-1f, 1f);
            paths[1].y += one.yRange * UnityEngine.Random.Range(-1f, 1f);
            paths[1].z += one.zRange * UnityEngine.Random.Range(-1f, 1f);
        }
        else
        {
            paths = new Vector3[4];
            paths[1] = Vector3.Lerp(selfPos, targetPos, two.point1Scope);
            paths[1].x += two.xRange * UnityEngine.Random.Range(-1f, 1f);
            paths[1].y += two.yRange * UnityEngine.Random.Range(-1f, 1f);
            paths[1].z += two.zRange * UnityEngine.Random.Range(-1f, 1f);

            paths[2] = Vector3.Lerp(selfPos, targetPos, two.point2Scope);
            paths[2].x += two.xRange * UnityEngine.Random.Range(-1f, 1f);
            paths[2].y += two.yRange * UnityEngine.Random.Range(-1f, 1f);
            paths[2].z += two.zRange * UnityEngine.Random.Range(-1f, 1f);
        }

        paths[0] = selfPos;
        paths[paths.Length - 1] = targetPos;

        mPath = new CurvePath(time, paths, speedChangeCurve);
    }

    public Vector3 UpateBulletTarget(Vector3 targetPos, float dt)
    {
        lifeTime += dt;

        /// 目标
        mPath.AdjustEndPoint(targetPos);

        /// 位置
        return mPath.GetPositionAtTime(lifeTime);
    }

    public Vector3 UpdateBulletDirection(float dt)
    {
        lifeTime += dt;

        return mPath.GetPositionAtTime(lifeTime);
    }

    public bool CheckPathOver()
    {
        return mPath.IsOver(lifeTime);
    }
}
