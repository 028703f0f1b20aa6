using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game keeps its state in statics and singletons, as Unity does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestHost
{
    // Before any test touches the engine: the player's data folder (PlayerPrefs, persistent data)
    // is a fresh temp folder, and scenes load from the Player's scene map, as the Player loads them.
    [ModuleInitializer]
    internal static void Init()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_PLAYER_DATA", dir);
        SceneMap.Install();
    }

    // A fresh, empty scene: the objects of the last test are gone (a scene the map doesn't hold loads nothing).
    public static void NewScene()
    {
        PlayerLoop.LoadScene("(empty)");
    }

    // The managers the start (ClientInfo_Request) sets up, for tests of lobby parts that use them.
    public static void Started()
    {
        if (AndroidManager.Instance.mgasclient != null) return;
        GlobalDefine.Initialize();
        AndroidManager.Instance.Initialize();
    }

    // Runs frames of the given length until the given game time has passed.
    public static void Frames(float seconds, float step = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += step) PlayerLoop.Frame(step);
    }
}
