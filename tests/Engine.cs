// Each test starts on an empty engine with a new, empty PlayerPrefs file; the engine is one
// static world, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Directory.CreateDirectory(Folder);
        EngineHost.Reset();
        EngineHost.PrefsFolder = Folder;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(Folder, true);
    }
}
