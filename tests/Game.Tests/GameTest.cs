using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene and an empty data folder for each test.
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
}
