// Sic bo's scene (game type 11): its manager and the objects its code finds by name, path or type.
using System;
using System.Linq;
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent Sicbo = Places(new SceneContent("Sicbo")
        .Add("Sicbo", typeof(SicboManager), typeof(SicboObjectManager)) // the manager takes its SicboObjectManager from its own object
        .Set<SicboManager>(m => m.userProfiles = SeatsOf(6))  // the seats, where chips fly from
        .Inactive<SicboManager>("diceRollBt")                  // the dice box, shown when the dice are to be thrown (its OnEnable sets the throw up)
        .Add("Sicbo/diceRollBt", typeof(DiceGageBtManager))   // the throw: its button "diceBt", its three dice; the dice land on "bottom"
        .Set<DiceGageBtManager>(d => d.diceObjs = new[] { Die(0), Die(1), Die(2) })
        .Add("Sicbo/diceRollBt/diceBt")
        .Add("Sicbo/diceRollBt/dice0", typeof(Dice), typeof(Rigidbody), typeof(BoxCollider))
        .Add("Sicbo/diceRollBt/dice1", typeof(Dice), typeof(Rigidbody), typeof(BoxCollider))
        .Add("Sicbo/diceRollBt/dice2", typeof(Dice), typeof(Rigidbody), typeof(BoxCollider))
        .Add("Sicbo/diceRollBt/bottom", typeof(BoxCollider))  // the box's floor, known to the dice by its name: a die at rest on it ends the throw (Dice.OnCollisionStay); a unit below the dice, wide enough that none rolls off
        .Set<BoxCollider>(f => { f.size = new Vector3(100, 1, 100); f.transform.localPosition = Vector3.down; })
        .Add("Sicbo/sicboHistory", typeof(SicboHistory))      // the dice history: its nine odds texts, one for each STRING_SICBO_DICEODDS_UP
        .Set<SicboHistory>(h => h.upperOddTxts = new SysFontText[9])
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))          // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[33]) // the scene's sounds by index: the table plays up to 32 (the dice gauge's)
        .Add("betTimer", typeof(SicboBetTimer))               // GameObject.Find("betTimer"), its "timeLabel" and "timerBg"
        .Add("betTimer/timeLabel").Add("betTimer/timerBg")
        .Add("labels/min").Add("labels/max")                  // SicboObjectManager.setLabels: GameObject.Find("labels")
        .Add("ChannelInfo")                                   // UpdateChannelInfo: GameObject.Find("ChannelInfo")
        .Add("Users", typeof(SicboUserInfoManager))           // GameObject.Find("Users")
        .Seats(6, typeof(SicboUserProfile), "pic", "name", "myPicAni", "sitAni", "chip", "userAni", "hotPlayer", "mvpPlayer", "fireAni"));

    static Dice Die(int i) => GameObject.Find("Sicbo/diceRollBt/dice" + i).GetComponent<Dice>();

    // initBetBts: the 35 bet places under betBtsObj, each named as ME_BetPlace, with its parts.
    static SceneContent Places(SceneContent scene)
    {
        foreach (string place in Enum.GetNames(typeof(ME_BetPlace)).Where(n => n != "Start" && n != "MAX"))
        {
            string p = "Sicbo/betBtsObj/" + place;
            scene.Add(p + "/ButtonGraphic").Add(p + "/chipSpr").Add(p + "/topLabel").Add(p + "/bottomLabel").Add(p + "/lightSpr", typeof(SicboBtLight));
        }
        return scene;
    }
}
