// Baccarat's scene (game type 51): its manager and the objects its code finds by name, path or type.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent Baccarat = new SceneContent("Baccarat")
        .Add("Baccarat", typeof(BaccaratManager), typeof(BaccaratObjManager)) // the manager takes its BaccaratObjManager from its own object
        .Set<BaccaratObjManager>(o => o.gameTxts = new GameObject[3]) // the deal's three result banners (player, banker, tie), shown by index
        .Add("Baccarat/betBtsObj/B_PLAYER/topLabel").Add("Baccarat/betBtsObj/B_PLAYER/bottomLabel") // initBetBts: each bet place a child named as FPDefineBC.ME_Button, with its two labels
        .Add("Baccarat/betBtsObj/B_BANKER/topLabel").Add("Baccarat/betBtsObj/B_BANKER/bottomLabel")
        .Add("Baccarat/betBtsObj/B_TIE/topLabel").Add("Baccarat/betBtsObj/B_TIE/bottomLabel")
        .Add("Baccarat/betBtsObj/B_PLAYER_PAIR/topLabel").Add("Baccarat/betBtsObj/B_PLAYER_PAIR/bottomLabel")
        .Add("Baccarat/betBtsObj/B_BANKER_PAIR/topLabel").Add("Baccarat/betBtsObj/B_BANKER_PAIR/bottomLabel")
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))            // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[31]) // the scene's sounds by index: Start plays music 0 (playBGM has no range check), the table plays up to 30
        .Add("betTimer", typeof(BaccaratBetTimer))              // GameObject.Find("betTimer"), its "timeLabel" and "timerBg"
        .Add("betTimer/timeLabel").Add("betTimer/timerBg")
        .Add("cardShower", typeof(BCCardShower))                // FindObjectOfType<BCCardShower>()
        .Set<BCCardShower>(c => { c.cardTrans = new Transform[6]; c.cardSprs = new tk2dSprite[6]; c.numLight = new Spine.Unity.SkeletonAnimation[2]; c.cardAniPres = new Transform[2]; c.boardAniObjs = new GameObject[5]; }) // the deal's six cards (player 0-2, banker 3-5), the totals' two lights, the two flip animations and the five board effects, as the deal indexes them
        .Add("labels/min").Add("labels/max")                    // BaccaratObjManager.setLabels: GameObject.Find("labels")
        .Add("ChannelInfo")                                     // UpdateChannelInfo: GameObject.Find("ChannelInfo")
        .Add("Users", typeof(BCUserManager))                    // GameObject.Find("Users")
        .Seats(12, typeof(BCUserProfile), "pic", "name", "myPicAni", "sitAni", "chip", "userAni", "hotPlayer", "mvpPlayer", "fireAni");
}
