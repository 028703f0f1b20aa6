// The cosmic-wild slot machine's scene (game type 84, CosmicWildSlotManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent CosmicSlot = new SceneContent("CosmicSlot")
        .Add("CosmicWildSlotManager", typeof(CosmicWildSlotManager), typeof(CosmicWildSlotObjManager)) // the root; its ObjManager by GetComponent
        // The spin button lights one of six states (setSpinBt 0..5), the auto-spin list has four
        // counts, each bet tab its gauge (bGauge, which no line fills: maxBetClick's setMaxbetBall
        // and setDgauge index it by tab).
        .Set<CosmicWildSlotObjManager>(o => { o.spinBts = new GameObject[6]; o.autoSpinBts = new GameObject[2]; o.autoSpinListItems = new Transform[4]; o.bGauge = new byte[4]; })
        .BetTab<CosmicWildSlotObjManager>("CosmicWildSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("CosmicWildConstellationManager", typeof(CosmicWildConstellationManager)) // FindObjectOfType: the star signs
        .Add("CosmicWildSocialManager", typeof(CosmicWildSocialManager))           // FindObjectOfType
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => { s.soundClips = new AudioClip[18]; s.arrAudioStraightBgm = new AudioClip[1]; }) // its sounds by index (0..17), its music played in turn
        .Add("CosmicWildRillManager", typeof(CosmicWildRillManager))                // FindObjectOfType
        // The three reels and the wild reel (the reel named rillLine3; a reel tells its manager,
        // its parent's parent, of its marks); the manager gives each its index. Each cell is the
        // one symbol prefab with its picture set by id.
        .Set<CosmicWildRillManager>(m => m.rillLines = FindNumbered<CosmicWildRillLine>("CosmicWildRillManager/rillObj/rillLine", 4))
        .Numbered<CosmicWildRillLine>("CosmicWildRillManager/rillObj/rillLine", 4)
        .Add("CosmicWildUserManager", typeof(CosmicWildUserManager))               // FindObjectOfType: the user list
        .Seats<CosmicWildUserProfile>(i => "CosmicWildUserManager/userObj/user" + i, "profile/pic", "profile/name", "profile/account", "profile/myBg"); // Find("userObj").Find("user" + i)
}
