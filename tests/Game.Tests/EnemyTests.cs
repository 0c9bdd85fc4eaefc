using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    // A level of the level table played from the start, its cut-scene skipped: the run has just started.
    internal static void PlayLevel(int levelId)
    {
        new GameObject("GameControl").AddComponent<GameControl>();
        LevelModelManager.Instance.SetLevel(levelId);
        GameControl.instance.PlayLevel();
        Engine.Frame();
        Engine.Key(KeyCode.E);
        Engine.Frame();
    }

    // Runs frames until done holds, at most max of them.
    internal static void Until(Func<bool> done, int max = 600)
    {
        for (int i = 0; i < max && !done(); i++)
            Engine.Frame();
        Assert.True(done());
    }

    internal static List<T> Live<T>() where T : UnityEngine.Object
    {
        return new List<T>(UnityEngine.Object.FindObjectsOfType<T>());
    }

    static Vector3 Player { get { return PlayerControl.Instance.trans.position; } }

    static float Ahead(Component c)
    {
        return c.transform.position.z - Player.z;
    }

    [Fact]
    public void TheEnemyPieceSpawnsMinionsThatComeInAndRunAtThePlayerWhoIsStoppedByOneAndTheRestEscape()
    {
        PlayLevel(3);
        Assert.Equal(GameState.Running, Master.GameState);
        // The piece's plan is made from its records: a container and five spawn points.
        Ground piece = GroundManager.instance.curGround.nextGround;
        Assert.Equal("Road_5(Clone)", piece.name);
        EnemyControl[] points = piece.GetComponentsInChildren<EnemyControl>();
        Assert.Equal(5, points.Length);
        Assert.Equal(new Vector3(0, 0, 50), points[0].transform.position);
        Assert.Equal(EnemyControl.EnemyDirType.与主角反向, points[0].dirType);

        // The container sets them all going once the player is within its distance: at 15 before it.
        Until(() => Live<EnemyBase>().Count > 0);
        Assert.Equal(40f - 25f, Player.z, 0);
        List<Enemy> minions = Live<Enemy>();
        Assert.Equal(4, minions.Count);
        Assert.Single(Live<TresureBoxEnemy>());
        Enemy effectIn = minions.Find(e => e.transform.position.x == 0);
        Enemy flyIn = minions.Find(e => e.umbrellaAni.gameObject.activeSelf);
        Enemy fallIn = minions.Find(e => e.transform.position == new Vector3(-5, 6, 45));
        // One comes in after its spawn effect (hidden and not yet a target), one flies in under its umbrella.
        Assert.False(effectIn.enemyAni.gameObject.activeSelf);
        Assert.True(effectIn.effectObj.activeSelf);
        Assert.DoesNotContain(effectIn.gameObject, BulletManager.instance.enemyList);
        Assert.Contains("Fly", flyIn.enemyAni.played);
        Assert.Equal(3, BulletManager.instance.enemyList.Count);

        // In its lane one runs at the player, facing it; one falls in, then turns into the player's lane.
        Until(() => effectIn.enemyAni.IsPlaying("Run"));
        Engine.Frames(2);
        Assert.Contains(effectIn.gameObject, BulletManager.instance.enemyList);
        Assert.Equal(0f, effectIn.transform.position.y, 3);
        Assert.True(Vector3.Angle(Vector3.back, effectIn.transform.forward) < 1f);
        float before = Ahead(effectIn);
        Engine.Frame();
        Assert.Equal(before - 30f / 30, Ahead(effectIn), 2);
        Until(() => Mathf.Abs(fallIn.transform.position.x) < 1e-3f);
        Assert.Equal(0f, fallIn.transform.position.y, 3);
        Until(() => flyIn.enemyAni.played.Contains("Fall"));
        Assert.False(flyIn.umbrellaAni.gameObject.activeSelf);

        // It reaches the player and stops the run, and goes back to its pool; the others run off sideways, even in the air.
        Until(() => !fallIn.gameObject.activeSelf);
        float stoppedAt = DynamicData.RunDistance;
        Engine.Frames(5);
        Assert.Equal(stoppedAt, DynamicData.RunDistance);
        Assert.DoesNotContain(fallIn.gameObject, BulletManager.instance.enemyList);
        Assert.Same(fallIn.gameObject, SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, 3));
        Assert.True(flyIn.transform.position.y > 0);
        foreach (EnemyBase e in Live<EnemyBase>())
            Assert.True(Mathf.Abs(e.transform.forward.x) > 0.99f, e.name + " faces " + e.transform.forward);
    }
}
