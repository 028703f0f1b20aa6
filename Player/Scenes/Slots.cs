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

    // A machine's bet tab and its line (or game type) tab under its object manager's object, each
    // a toggle group of radio buttons "bet0".. (or as the code names them): each button's
    // "RadioBtn" holds its item and the group's toggle, which its click selects (ToggleBtns, its
    // serialized toggleBtns); the rest (a button's chip label, each tab's "bg") stands blank.
    static SceneContent BetTabs<T>(this SceneContent scene, string at, int bets, int lines, Action<T, tk2dUIToggleButtonGroup, tk2dUIToggleButtonGroup> set,
        string lineTab = "payLineTabObjs", string button = "bet") where T : Component
    {
        scene.Set<T>(o => set(o, Toggles(at + "/betTabObjs", bets, button), Toggles(at + "/" + lineTab, lines, button)));
        return scene.Add(at + "/betTabObjs").Open().Add(at + "/" + lineTab).Open();
    }

    // A machine's bet tab alone (its lines fixed): its four buttons, as above.
    static SceneContent BetTab<T>(this SceneContent scene, string at, Action<T, tk2dUIToggleButtonGroup> set) where T : Component
    {
        scene.Set<T>(o => set(o, Toggles(at + "/betTabObjs", 4, "bet")));
        return scene.Add(at + "/betTabObjs").Open();
    }

    static tk2dUIToggleButtonGroup Toggles(string path, int n, string button)
    {
        var tab = GameObject.Find(path);
        var toggles = Enumerable.Range(0, n).Select(i => tab.transform.Find(button + i + "/RadioBtn")).Select(b => { var t = b.GetComponent<tk2dUIToggleControl>(); t.uiItem = b.GetComponent<tk2dUIItem>(); return t; }).ToArray();
        var group = tab.GetComponent<tk2dUIToggleButtonGroup>();
        Serialized(group, "toggleBtns", toggles);
        return group;
    }

    // A machine's pay table popup (TPopup) under its object manager's object (T at path at), as its
    // payTable, hidden until showPayTable shows it: its pages (and their toggles, where it has them),
    // which its code turns by a running index; its other parts stand blank (Open), and set gives each
    // other array that its code reads by a running index as many as it reads.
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
