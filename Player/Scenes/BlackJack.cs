// Blackjack's scene (pack BlackJack, game type 12): BJManager and what it finds by name, path and type.
using System.Linq;
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent BlackJack = new SceneContent("BlackJack")
        .Add("BlackJack", typeof(BJManager), typeof(N_SoundPlayer))    // BJManager.Start: GetComponent<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[56])    // the scene's sound list: BJManager plays 0 to 55 (playBGM(0) in Start)
        .Set<BJManager>(m =>
        {
            // Its five chips (their slots and buttons, Start and setBetChipAble take 5) and three betting areas.
            Serialized(m, "chipsPos", new Transform[5]);
            Serialized(m, "chipsBtns", new Transform[5]);
            Serialized(m, "BettingArea", new[] { 0, 1, 2 }.Select(i => GameObject.Find("BlackJack/BettingArea" + i).transform).ToArray());
        })
        .Add("BlackJack/BettingArea0/BetArea", typeof(BJBetArea))     // onTableInfo: BettingArea[i].Find("BetArea").GetComponent<BJBetArea>()
        .Set<BJBetArea>(BetArea)
        .Add("BlackJack/BettingArea1/BetArea", typeof(BJBetArea))
        .Set<BJBetArea>(BetArea)
        .Add("BlackJack/BettingArea2/BetArea", typeof(BJBetArea))
        .Set<BJBetArea>(BetArea)
        .Add("BJDealerAni", typeof(BJDealerAni))                       // BJManager.Awake: FindObjectOfType<BJDealerAni>()
        .Add("ChannelInfo")                                            // onTableInfo: GameObject.Find("ChannelInfo")
        .Add("tk2dCamera/PlaceYourBets")                               // Start: GameObject.Find("/tk2dCamera/PlaceYourBets")
        .Add("tk2dCamera/NewDummy/16x9")                               // Start: the deck and the trash at 16:9 (the Player's screen)
        .Add("tk2dCamera/TrashDummy/16x9")
        .Add("tk2dCamera/Users", typeof(BJUserManager))                // Start: GameObject.Find("/tk2dCamera/Users").GetComponent<BJUserManager>()
        .Set<BJUserManager>(u => u.profiles = new BJUserProfile[FPDefineBJ.BJ_MAX_SEAT]) // one profile a seat
        .Add("tk2dCamera/DealerArea/FirstDeal/0/pos")                  // onFirstCardInfo: the dealer's two cards
        .Add("tk2dCamera/DealerArea/FirstDeal/1/pos")
        .Add("tk2dCamera/DealerArea/Play/playpos/2/0")                 // onDealerCardInfo: playpos.Find("2/0"), ("2/1"), ("2/s")
        .Add("tk2dCamera/DealerArea/Play/playpos/2/1")
        .Add("tk2dCamera/DealerArea/Play/playpos/2/s")
        .Add("tk2dCamera/DealerArea/Result")                           // onDealerCardInfo: the dealer's cards go there
        .Add("tk2dCamera/getchipspos")                                 // BJBetArea: GameObject.Find("/tk2dCamera/getchipspos")
        .Add("tk2dCamera/lostchipspos");                               // BJBetArea.ChipAni: GameObject.Find("/tk2dCamera/lostchipspos")

    // A betting area's two hands (the second after a split) and its three places (pos[0] unsplit, 1 and 2 split).
    static void BetArea(BJBetArea a)
    {
        a.bundles = new BJBundle[FPDefineBJ.BJ_MAX_SPLIT_COUNT];
        Serialized(a, "pos", new Transform[3]);
    }
}
