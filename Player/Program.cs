// The host: the scene map, typed input on standard input, the game's log switched on; loads the first scene and runs frames.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    static int Main(string[] args)
    {
        var rest = new System.Collections.Generic.List<string>(args);
        int at = rest.IndexOf("--api");
        string api = at >= 0 && at + 1 < rest.Count ? rest[at + 1].TrimEnd('/') : null;
        if (at >= 0) rest.RemoveRange(at, Math.Min(2, rest.Count - at));
        string scene = rest.Count > 0 ? rest[0] : "Splash";
        float seconds = rest.Count > 1 ? float.Parse(rest[1], CultureInfo.InvariantCulture) : 5f;
        Assembly game = Assembly.Load("Game");
        if (api != null) PointApiAt(api);

        SceneMap.Install();
        TypedInput.Read(Console.In);

        Type debug = game.GetType("Debug");
        if (debug != null)
        {
            FieldInfo level = debug.GetField("m_DebugLevel");
            level.SetValue(null, Enum.Parse(level.FieldType, "ON"));
        }

        if (SceneMap.Find(scene) == null)
        {
            Console.WriteLine("Scene '" + scene + "' is not in the scene map (Player/Scenes/).");
            return 1;
        }
        PlayerLoop.LoadScene(scene);
        PlayerLoop.Run(seconds);
        Application.Quit();
        return 0;
    }

    // --api URL points the game's web API (and the fail-over lookup under it) at URL; without it the game keeps its own.
    public static void PointApiAt(string api)
    {
        Type define = Assembly.Load("Game").GetType("GlobalDefine");
        foreach (string f in new[] { "_szApiUrlAlpha", "_szApiUrlBeta", "_szApiUrlAlphaOrg", "_szApiUrlBetaOrg" })
            define.GetField(f).SetValue(null, api);
        foreach (string f in new[] { "_szApiUrlNeverDie", "_szApiUrlNeverDieOrg" })
            define.GetField(f).SetValue(null, api + "/nd.txt");
    }
}
