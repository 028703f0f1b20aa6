// What the scenes of the slot machines that wait for their start (SG, JB, SeaStory, WA, Panda, Alice, FSB) hold alike.
using System;
using System.Linq;
using UnityEngine;

public static partial class SceneMap
{
    // The reel manager (found by type) and its reels under a holder: a reel sends to its parent's
    // parent (transform.parent.parent.SendMessage), the manager; the manager's rillLines are the
    // reels in order.
    static SceneContent Reels<TManager, TReel>(this SceneContent scene, int count, Action<TManager, TReel[]> set)
        where TManager : Component where TReel : Component
    {
        string manager = typeof(TManager).Name;
        for (int i = 0; i < count; i++) scene.Add(manager + "/rills/rill" + i, typeof(TReel));
        return scene.Add(manager, typeof(TManager))
            .Set<TManager>(m => set(m, Enumerable.Range(0, count).Select(i => m.transform.Find("rills/rill" + i).GetComponent<TReel>()).ToArray()));
    }

    // The same objects for each of count numbered parts (a seat, a row).
    static SceneContent Each(this SceneContent scene, int count, Func<SceneContent, int, SceneContent> add)
    {
        for (int i = 0; i < count; i++) scene = add(scene, i);
        return scene;
    }
}
