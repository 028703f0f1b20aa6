// Bingo's scene (pack Bingo, game type 13): BingoManager and the managers it finds by type.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent Bingo = new SceneContent("Bingo")
        .Add("Bingo", typeof(BingoManager))
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                  // BingoManager.Awake: FindObjectOfType(typeof(N_SoundPlayer))
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[92])    // the scene's sound list: bingo plays 0 to 91 (playBGM(82) in Start)
        .Add("BingoObjManager", typeof(BingoObjManager))              // BingoManager, BingoBoardManager: FindObjectOfType<BingoObjManager>()
        .Set<BingoObjManager>(o =>
        {
            // The card-count choices (one to four cards, initSelCards), their two level locks, and the
            // result's line for each card (showResultInterval).
            o.selCardAnis = new Spine.Unity.SkeletonAnimation[FPDefineBG.BG_MAX_BOARDS_COUNT];
            o.cardSelLockObjs = new GameObject[2];
            o.bingoTxts = new tk2dTextMesh[FPDefineBG.BG_MAX_BOARDS_COUNT];
            o.rewardTxts = new N_UITKTextNumUpdater[FPDefineBG.BG_MAX_BOARDS_COUNT];
            o.resultBoardCards = new GameObject[FPDefineBG.BG_MAX_BOARDS_COUNT];
            // The card count's and the bet's choices: "board0".."board3" (the bet's by initButtons; the
            // count's named alike, as no line names them).
            o.boardSelectGroup = Toggles("BingoObjManager/boardSelectGroup", 4, "board");
            o.boardBetSelectGroup = Toggles("BingoObjManager/boardBetSelectGroup", 4, "board");
        })
        .Add("BingoObjManager/boardSelectGroup").Open().Add("BingoObjManager/boardBetSelectGroup").Open() // their buttons stand blank (Toggles, Slots.cs)
        .Add("BingoBoardManager", typeof(BingoBoardManager))          // BingoManager.Awake: FindObjectOfType(typeof(BingoBoardManager))
        .Set<BingoBoardManager>(m => m.boards = new BingoBoard[FPDefineBG.BG_MAX_BOARDS_COUNT]) // the four cards
        .Add("BingoUserManager", typeof(BingoUserManager));           // BingoManager.Awake: FindObjectOfType(typeof(BingoUserManager))
}
