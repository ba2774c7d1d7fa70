// Each test starts as a new launch of the program would: an empty engine, a new, empty
// PlayerPrefs file, and the game's static fields as they were before any test ran. The engine is
// one static world, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    static readonly List<(FieldInfo field, object value)> Statics = FreshStatics();

    static List<(FieldInfo, object)> FreshStatics()
    {
        Type[] types = typeof(SystemControl).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
        foreach (Type t in types)
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        }
        return types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
    }

    protected EngineTest()
    {
        foreach ((FieldInfo field, object value) in Statics)
        {
            field.SetValue(null, value);
        }
        Directory.CreateDirectory(Folder);
        EngineHost.Reset();
        EngineHost.PrefsFolder = Folder;
    }

    protected static SystemControl Sys { get { return SystemControl.Instance; } }
    protected static Transform Runner { get { return Sys.Trans_Player; } }
    protected static Player RunnerPlayer { get { return Runner.GetComponent<Player>(); } }

    /// <summary>A command typed to the host.</summary>
    protected static void Do(string command)
    {
        Host.Program.Command(command);
    }

    /// <summary>Runs frames until done, for at most the given game seconds.</summary>
    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += EngineHost.FrameTime)
        {
            if (done()) return true;
            EngineHost.Frame();
        }
        return done();
    }

    /// <summary>Runs until done, turning the open way (left first) at junctions, jumping the small
    /// barriers and the water and sliding under the bars that `show` sees ahead.</summary>
    protected static bool Play(Func<bool> done, float seconds, bool jumpWater = true)
    {
        return RunUntil(() =>
        {
            if (done()) return true;
            bool normal = Sys.CurrentState == GameState.Normal;
            string show = normal ? Host.Program.Show() : "";
            if (normal && RunnerPlayer.enableDirection) { Do("swipe " + (MapUpdate.Instance.go_NexeLeftRoad != null ? "left" : "right")); Do("wait 1"); }
            else if (show.Contains("ahead: SMALLBARRIER in 3") || (jumpWater && show.Contains("ahead: WATER in 3"))) Do("swipe up");
            else if (show.Contains("ahead: BARRIER in 3")) Do("swipe down");
            return false;
        }, seconds);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(Folder, true);
    }
}
