// What the scenes of the slot machines SG, JB, SeaStory, WA, Panda, Alice and FSB hold alike.
using System;
using UnityEngine;

public static partial class SceneMap
{
    // The reel manager (found by type) and its reels under a holder: a reel sends to its parent's
    // parent (transform.parent.parent.SendMessage), the manager; the manager's rillLines are the
    // reels in order.
    static SceneContent HeldReels<TManager, TReel>(this SceneContent scene, int count, Action<TManager, TReel[]> set)
        where TManager : Component where TReel : Component
    {
        string manager = typeof(TManager).Name;
        for (int i = 0; i < count; i++) scene.Add(manager + "/rills/rillLine" + i, typeof(TReel));
        return scene.Add(manager, typeof(TManager)).Set<TManager>(m => set(m, Reels<TReel>(manager + "/rills", count)));
    }
}
