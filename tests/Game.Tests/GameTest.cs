using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene and an empty data folder for each test, and what the tests share: the start, UI clicks and looks, Near.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Engine.Reset();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }

    // The start with the run started, one frame in: the first pieces laid and the player at the start of the first.
    protected static PlayerControl StartRunning()
    {
        new GameObject("GameControl").AddComponent<GameControl>();
        GameControl.instance.StartGame();
        Engine.Frame();
        return PlayerControl.Instance;
    }

    // The start, then the role screen on the current role (the start's own open may show a role to unlock).
    protected static void StartOnRoleScreen()
    {
        PaymentTests.StartGame();
        UIMain.Show(false);
    }

    // A UI click, taken the next frame.
    protected static void Click(string path)
    {
        Engine.Click(path);
        Engine.Frame();
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    // The two points lie within the distance of each other.
    protected static void Near(Vector3 expected, Vector3 actual, float within = 1e-3f)
    {
        Assert.True((expected - actual).magnitude < within, "expected " + expected + " but was " + actual);
    }
}
