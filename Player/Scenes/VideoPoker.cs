// Video poker's scene (pack VideoPoker, game type 15): VideoPokerManager, its VideoPokerObjManager and what they find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent VideoPoker = VideoPokerSeats(new SceneContent("VideoPoker")
        .Add("VideoPoker", typeof(VideoPokerManager), typeof(VideoPokerObjManager)) // VideoPokerManager.Awake: GetComponent<VideoPokerObjManager>()
        .Set<VideoPokerManager>(m =>
        {
            // The five cards' places and their hold and release buttons (firstCardSettings, initHoldBts).
            m.startCardPos = new Transform[FPDefineVP.VP_TABLE_CARD_SIZE];
            m.endCardPos = new Transform[FPDefineVP.VP_TABLE_CARD_SIZE];
            m.activeHoldBts = new GameObject[FPDefineVP.VP_TABLE_CARD_SIZE];
            m.deactiveHoldBts = new GameObject[FPDefineVP.VP_TABLE_CARD_SIZE];
        })
        .Set<VideoPokerObjManager>(o =>
        {
            o.mainBts = new GameObject[6];                               // the bottom buttons' six sets, switched by setmainBt (0 to 5)
            o.betTabObjs = Toggles("VideoPoker/betTabObjs", 4, "bet");      // the bet and hand tabs' choices "bet0".."bet3" (initToggleBts)
            o.handTabObjs = Toggles("VideoPoker/handTabObjs", 4, "bet");
        })
        .Add("VideoPoker/betTabObjs").Open().Add("VideoPoker/handTabObjs").Open() // their buttons stand blank (Toggles, Slots.cs)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                     // VideoPokerManager.Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[15])       // the scene's sound list: video poker plays 0 to 14 (playBGM(2) in Start)
        .Add("VideoPokerUserManager", typeof(VideoPokerUserManager)));   // VideoPokerManager.Awake: FindObjectOfType<VideoPokerUserManager>()

    // The six seats under the user manager (initUserProfiles: Find("user" + i)), each holding the
    // parts its profile finds in Start ("profile/pic", "profile/name", ...).
    static SceneContent VideoPokerSeats(SceneContent scene)
    {
        for (int i = 0; i < FPDefineVP.VP_MAX_SEAT; i++)
            scene.Add("VideoPokerUserManager/user" + i, typeof(VideoPokerUserProfile)).Open();
        return scene;
    }
}
