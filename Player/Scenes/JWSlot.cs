// The journey-to-the-west slot machine's scene (game type 76, JWManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent JourneyToTheWestSlot = BoardTiles(new SceneContent("JourneyToTheWestSlot")
        .Add("JWManager", typeof(JWManager), typeof(JWObjManager))                  // the root; its ObjManager by GetComponent
        .Inactive<JWManager>("bonusGameObj")  // a WW bonus game the manager declares and never uses (enabled, it starts its intro)
        // The spin button lights one of six states (setSpinBt 0..5), the auto-spin list has four counts.
        .Set<JWObjManager>(o => { o.spinBts = new GameObject[6]; o.autoSpinBts = new GameObject[2]; o.autoSpinListItems = new Transform[4]; })
        .BetTab<JWObjManager>("JWManager", (o, bets) => o.betTabObjs = bets)
        .Add("JWUserManager", typeof(JWUserManager))                                // FindObjectOfType
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[27])                  // the machine's sounds, played by index (0..26)
        .Add("JWBigGame", typeof(JWBigGame))                                        // FindObjectOfType: the big chance game
        // The board game (FindObjectOfType) and the parts its Awake finds by path.
        .Add("JWBonusMode", typeof(JWBonusMode))
        .Add("JWBonusMode/parent/roll/rollBtn")
        .Add("JWBonusMode/parent/board/cha/stopEff")
        .Add("JWBonusMode/parent/bigPopup/txt")
        .Add("JWBonusMode/parent/bigPopup/txt_bg")
        .Add("JWBonusMode/parent/onemorePopup/txt")
        .Add("JWBonusMode/parent/onemorePopup/txt_bg")
        .Add("JWRillManager", typeof(JWRillManager))                                // FindObjectOfType
        // The five reels (a reel tells its manager, its parent's parent, of its marks), each
        // knowing its index, and a mark prefab per symbol id (the first five loaded from the pack).
        .Set<JWRillManager>(m =>
        {
            m.rillLines = FindNumbered<JWRillLine>("JWRillManager/rillObj/rill", 5, (r, i) => r.rillLineIndex = i);
            m.symbolMarkPre = new Transform[FPDefineSL76.SL76_MARK_IN_WHEEL];
        })
        .Numbered<JWRillLine>("JWRillManager/rillObj/rill", 5));

    // The board game's sixteen tiles (parent/board/<i>, each with its count) and the marks the
    // character stands on (parent/emptyPosInfo/<i>), found by index as a bet's position is shown.
    static SceneContent BoardTiles(SceneContent scene)
    {
        for (int i = 0; i < FPDefineSL76.SL76_NUM_OF_BOARD_TILE; i++)
            scene.Add("JWBonusMode/parent/board/" + i + "/cnt").Add("JWBonusMode/parent/emptyPosInfo/" + i);
        return scene;
    }
}
