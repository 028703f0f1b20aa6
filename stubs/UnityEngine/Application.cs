// Stand-in for Unity's Application, PlayerPrefs, Screen, LayerMask and Resources: paths in a folder, prefs in a file, level loads through the player loop, blank placeholders for assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static bool s_Quitting;
        // The player's data folder: UNITY_PLAYER_DATA, else PlayerData/ under the working folder.
        static readonly string s_Root = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_PLAYER_DATA") ?? "PlayerData");

        public static string persistentDataPath { get { var p = Path.Combine(s_Root, "persistent"); Directory.CreateDirectory(p); return p; } }
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability =>
            System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName => PlayerLoop.s_LoadedScene;
        // Only a web player has a source page.
        public static string srcValue => "";

        public static void Quit()
        {
            if (s_Quitting) return;
            s_Quitting = true;
            PlayerLoop.SendAll("OnApplicationQuit");
        }
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        public static bool CanStreamedLevelBeLoaded(string levelName) => PlayerLoop.CanLoad(levelName);
        public static void LoadLevel(string name) => PlayerLoop.RequestLoad(name, false, null);
        public static void LoadLevelAdditive(string name) => PlayerLoop.RequestLoad(name, true, null);
        public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); PlayerLoop.RequestLoad(name, false, op); return op; }
        // Without build settings, a level index loads the scene named by that number (the host's scene map resolves it).
        public static AsyncOperation LoadLevelAsync(int index) => LoadLevelAsync(index.ToString(CultureInfo.InvariantCulture));
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { var op = new AsyncOperation(); PlayerLoop.RequestLoad(name, true, op); return op; }
    }

    // Kept in persistentDataPath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" line each, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, (char kind, string value)> s_Prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, (char kind, string value)> Prefs
        {
            get
            {
                if (s_Prefs != null) return s_Prefs;
                s_Prefs = new Dictionary<string, (char, string)>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) s_Prefs[Unescape(p[0])] = (p[1][0], Unescape(p[2]));
                    }
                return s_Prefs;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, char kind, string value) { Prefs[key] = (kind, value); Save(); }
        static string Get(string key, char kind) => Prefs.TryGetValue(key, out var v) && v.kind == kind ? v.value : null;

        static void Save() =>
            File.WriteAllLines(FilePath, Prefs.Select(p => Escape(p.Key) + "\t" + p.Value.kind + "\t" + Escape(p.Value.value)));

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
    }

    public static class LayerMask
    {
        static readonly string[] s_Builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        // Only Unity's built-in layers exist; the game's named layers came with its project settings.
        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Builtin, layerName);
    }

    // No assets are shipped: a load gives a blank placeholder of the asked type; an untyped load a blank prefab (a GameObject).
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance) => Placeholder(systemTypeInstance, path.Substring(path.LastIndexOf('/') + 1));
        public static Object[] FindObjectsOfTypeAll(Type type) =>
            GameObject.s_All.SelectMany(g => g.m_Components.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_Done = true };

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return GameObject.Asset(name);
            if (typeof(Component).IsAssignableFrom(type)) return type.IsAbstract ? null : GameObject.Asset(name).GetComponent(type);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = name };
            if (type == typeof(Material)) return new Material(Shader.Find("Default")) { name = name };
            var o = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? (Object)Activator.CreateInstance(type, true) : (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            o.name = name;
            return o;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // A fixed-size screen.
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
