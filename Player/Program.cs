// The host: maps scene names to the game's root behaviours, switches the game's log on, loads a scene and runs frames.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "Splash";
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 5f;
        Assembly game = Assembly.Load("Game");

        // A scene stands as one object with the game's behaviour of the scene's name; the loading
        // scene's name differs from its class (CAssetBundleManager sets CMiddleSceneLoader.nextSceneName
        // and then loads "middleLoadingScene").
        PlayerLoop.SceneRoot = name =>
        {
            Type t = game.GetType(name == "middleLoadingScene" ? "CMiddleSceneLoader" : name);
            return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) ? t : null;
        };

        Type debug = game.GetType("Debug");
        if (debug != null)
        {
            FieldInfo level = debug.GetField("m_DebugLevel");
            level.SetValue(null, Enum.Parse(level.FieldType, "ON"));
        }

        if (PlayerLoop.SceneRoot(scene) == null)
        {
            Console.WriteLine("Scene '" + scene + "': its root behaviour is not in the Game assembly yet (left out of the build).");
            return 1;
        }
        PlayerLoop.LoadScene(scene);
        PlayerLoop.Run(seconds);
        Application.Quit();
        return 0;
    }
}
