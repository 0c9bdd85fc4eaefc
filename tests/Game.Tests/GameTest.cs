using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene and an empty data folder for each test, and the point check the tests share (Near).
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

    // The two points lie within the distance of each other.
    protected static void Near(Vector3 expected, Vector3 actual, float within = 1e-3f)
    {
        Assert.True((expected - actual).magnitude < within, "expected " + expected + " but was " + actual);
    }
}
