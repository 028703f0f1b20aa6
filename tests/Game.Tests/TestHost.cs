using System;
using System.IO;
using System.Linq;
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
        s_Api = new[] { GlobalDefine._szApiUrlAlphaOrg, GlobalDefine._szApiUrlBetaOrg, GlobalDefine._szApiUrlNeverDieOrg };
    }

    // Where the build points the web API (a test may point it at the servers' stand-in: Clean puts it back).
    static string[] s_Api;

    // The world as the program finds it at its start, for each test to begin in and to leave (see
    // WorldTest): no user logged in or seated, no bet remembered (a level left set takes a machine's spin through the
    // level gauge, which reads basic_info); every object gone, those kept over the loads too, each
    // through its OnDestroy. The NetworkManager's closes the game's links; the AndroidManager,
    // through which a link logs its end, goes last, and its OnDestroy disposes the web client with
    // the pool its requests are drawn from. Left over, that pool fills with the requests that tests
    // leave unanswered, and a later test's requests get none (the start's Initialize never asked, a
    // popup's NRE). No saved prefs; the clock at its rate; the API where the build points it, and the
    // scenes loaded from their packs.
    public static void Clean()
    {
        GlobalDefine._szApiUrlAlpha = GlobalDefine._szApiUrlAlphaOrg = s_Api[0];
        GlobalDefine._szApiUrlBeta = GlobalDefine._szApiUrlBetaOrg = s_Api[1];
        GlobalDefine._szApiUrlNeverDie = GlobalDefine._szApiUrlNeverDieOrg = s_Api[2];
        GlobalDefine._isAssetBundleScene = true;
        GlobalData.SetUserInfo(null);
        GlobalData.g_bMySeat = -1;
        N_GData.instance.defaultBetMoney = 0;
        // An OnDestroy may call a manager up again through its Instance: it goes in the next round.
        for (int round = 0; round < 3; round++)
        {
            GameObject[] roots = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>()
                .Where(go => go.transform.parent == null).OrderBy(go => go.GetComponent<AndroidManager>() != null).ToArray();
            if (roots.Length == 0) break;
            foreach (GameObject go in roots) UnityEngine.Object.DestroyImmediate(go);
        }
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
    }

    // A fresh, empty scene: the scene's objects go (those kept over the loads stay; a scene the
    // map doesn't hold loads nothing).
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

    // A database as the start downloads it beside the player's data folder (basic_info, the quest
    // texts), written by the given SQL; then the sqlite manager the start set up opens it.
    public static void Downloaded(string file, string sql)
    {
        string db = Path.Combine(Path.GetDirectoryName(Application.persistentDataPath), file);
        using (var c = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + db))
        {
            c.Open();
            var cmd = c.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        AndroidManager.Instance.sqlitemanager.Init(file);
    }

    // The game levels the top UI's gauge reads as a spin ends (basic_info, from the CDN): none.
    public static void NoGameLevels() =>
        Downloaded("basic_info", "DROP TABLE IF EXISTS GAME_LEVEL_INFO; CREATE TABLE GAME_LEVEL_INFO (GAME_LEVEL INTEGER, START_POINT INTEGER, END_POINT INTEGER, BONUS_POINT INTEGER);");

    // Runs frames of the given length until the given game time has passed.
    public static void Frames(float seconds, float step = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += step) PlayerLoop.Frame(step);
    }
}

// A test in the game's world: it starts in a clean one, and leaves one for the next (TestHost.Clean).
public abstract class WorldTest : IDisposable
{
    protected WorldTest() => TestHost.Clean();
    public void Dispose() => TestHost.Clean();
}
