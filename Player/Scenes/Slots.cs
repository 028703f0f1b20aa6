// The slot machines' scenes: the parts several of them lay out alike.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class SceneMap
{
    // Objects path0.., each with the behaviour T (a machine's reels, a pool of its effects).
    static SceneContent Numbered<T>(this SceneContent scene, string path, int count) where T : Component
    {
        for (int i = 0; i < count; i++) scene.Add(path + i, typeof(T));
        return scene;
    }

    // The behaviours T of the objects path0.., in order, each given its index where the code
    // reads one (a reel's rillLineIndex).
    static T[] FindNumbered<T>(string path, int count, Action<T, int> index = null) where T : Component =>
        Enumerable.Range(0, count).Select(i => { T c = GameObject.Find(path + i).GetComponent<T>(); index?.Invoke(c, i); return c; }).ToArray();

    // A pool's effects, hidden: the code takes the first hidden one and shows it.
    static T[] Hidden<T>(string path, int count) where T : Component => FindNumbered<T>(path, count, (e, i) => e.gameObject.SetActive(false));

    // The reel manager (found by type) and its reels under a holder: a reel sends to its parent's
    // parent (transform.parent.parent.SendMessage), the manager; the manager's rillLines are the
    // reels in order.
    static SceneContent HeldReels<TManager, TReel>(this SceneContent scene, int count, Action<TManager, TReel[]> set)
        where TManager : Component where TReel : Component
    {
        string manager = typeof(TManager).Name;
        return scene.Numbered<TReel>(manager + "/rills/rillLine", count)
            .Add(manager, typeof(TManager)).Set<TManager>(m => set(m, FindNumbered<TReel>(manager + "/rills/rillLine", count)));
    }

    // A table's six seats (the path of each, by its number), each with its profile behaviour and
    // the parts the profile finds by path.
    static SceneContent Seats<T>(this SceneContent scene, Func<int, string> seat, params string[] parts) where T : Component
    {
        for (int i = 0; i < 6; i++)
        {
            scene.Add(seat(i), typeof(T));
            foreach (string part in parts) scene.Add(seat(i) + "/" + part);
        }
        return scene;
    }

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

    static tk2dUIToggleButtonGroup LineToggles(string path, int n, string button = "bet")
    {
        var group = GameObject.Find(path).GetComponent<tk2dUIToggleButtonGroup>();
        var toggles = Enumerable.Range(0, n).Select(i => GameObject.Find(path + "/" + button + i + "/RadioBtn")).Select(b => { var t = b.GetComponent<tk2dUIToggleControl>(); t.uiItem = b.GetComponent<tk2dUIItem>(); return t; }).ToArray();
        Serialized(group, "toggleBtns", toggles);
        return group;
    }

    // A machine's pay table popup (TPopup) under its object manager's object (T at path at), as its
    // payTable, hidden until showPayTable shows it: its pages (and their toggles, where it has them),
    // which its code turns by a running index; its other parts stand blank, its arrays as many as its
    // code reads (Open), and set what it reads by a running index.
    static SceneContent PayTable<T, TPopup>(this SceneContent scene, string at, int pages, Action<TPopup> set = null) where T : Component where TPopup : Component =>
        scene.Add(at + "/payTable", typeof(TPopup)).Open().Set<TPopup>(p =>
        {
            Serialized(GameObject.Find(at).GetComponent<T>(), "payTable", p.gameObject);
            p.gameObject.SetActive(false);
            foreach (FieldInfo f in new[] { "pages", "tgl_Page" }.Select(typeof(TPopup).GetField).Where(f => f != null))
                f.SetValue(p, Array.CreateInstance(f.FieldType.GetElementType(), pages));
            set?.Invoke(p);
        });

    // N blank symbol prefabs, each with its symbol behaviour given its id.
    static Transform[] SymbolPrefabs<T>(int n, Action<T, int> id) where T : Component =>
        Enumerable.Range(0, n).Select(i => { T s = Resources.Load<T>("symbol" + i); id(s, i); return s.transform; }).ToArray();

    // An inspector value of a private [SerializeField] field.
    static void Serialized(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
}
