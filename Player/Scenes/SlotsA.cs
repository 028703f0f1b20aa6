// What the first group's slot machines' scenes share: their bet and line tabs, reels and symbol prefabs.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class SceneMap
{
    // A machine's bet tab and its line (or game type) tab under its object manager's object: radio
    // buttons "bet0".. each with its "RadioBtn" item (the chip label under "Graphics/chip" on the
    // bet tab), and each tab's "bg" (found by name: initToggleBts, setBetListLock). The line tab's
    // buttons are its toggles (ToggleBtns, its serialized toggleBtns).
    static SceneContent BetTabs<T>(this SceneContent scene, string at, int bets, int lines, Action<T, tk2dUIToggleButtonGroup, tk2dUIToggleButtonGroup> set,
        string lineTab = "payLineTabObjs") where T : Component
    {
        scene.Set<T>(o => set(o, GameObject.Find(at + "/betTabObjs").GetComponent<tk2dUIToggleButtonGroup>(), LineToggles(at + "/" + lineTab, lines)));
        scene.Add(at + "/betTabObjs", typeof(tk2dUIToggleButtonGroup)).Add(at + "/betTabObjs/bg");
        for (int i = 0; i < bets; i++) scene.Add(at + "/betTabObjs/bet" + i + "/RadioBtn", typeof(tk2dUIItem)).Add(at + "/betTabObjs/bet" + i + "/RadioBtn/Graphics/chip", typeof(tk2dTextMesh));
        scene.Add(at + "/" + lineTab, typeof(tk2dUIToggleButtonGroup)).Add(at + "/" + lineTab + "/bg");
        for (int i = 0; i < lines; i++) scene.Add(at + "/" + lineTab + "/bet" + i + "/RadioBtn", typeof(tk2dUIItem), typeof(tk2dUIToggleControl));
        return scene;
    }

    static tk2dUIToggleButtonGroup LineToggles(string path, int n)
    {
        var group = GameObject.Find(path).GetComponent<tk2dUIToggleButtonGroup>();
        var toggles = Enumerable.Range(0, n).Select(i => GameObject.Find(path + "/bet" + i + "/RadioBtn")).Select(b => { var t = b.GetComponent<tk2dUIToggleControl>(); t.uiItem = b.GetComponent<tk2dUIItem>(); return t; }).ToArray();
        typeof(tk2dUIToggleButtonGroup).GetField("toggleBtns", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(group, toggles);
        return group;
    }

    // A social machine's six seats under its user manager, user0.. (Find("user" + i)), each with
    // its profile behaviour and the parts the profile finds by path.
    static SceneContent UserSeats(this SceneContent scene, string at, Type profile, params string[] parts)
    {
        for (int i = 0; i < 6; i++)
        {
            scene.Add(at + "/user" + i, profile);
            foreach (string part in parts) scene.Add(at + "/user" + i + "/" + part);
        }
        return scene;
    }

    // A machine's reels path0..: objects of the map, each with its reel behaviour.
    static SceneContent AddReels(this SceneContent scene, string path, int n, params Type[] reel)
    {
        for (int i = 0; i < n; i++) scene.Add(path + i, reel);
        return scene;
    }

    // The scene's reels path0.., each given its index.
    static T[] ReelsAt<T>(string path, int n, Action<T, int> index) where T : Component =>
        Enumerable.Range(0, n).Select(i => { T r = GameObject.Find(path + i).GetComponent<T>(); index(r, i); return r; }).ToArray();

    // N blank symbol prefabs, each with its symbol behaviour given its id.
    static Transform[] SymbolPrefabs<T>(int n, Action<T, int> id) where T : Component =>
        Enumerable.Range(0, n).Select(i => { T s = Resources.Load<T>("symbol" + i); id(s, i); return s.transform; }).ToArray();
}
