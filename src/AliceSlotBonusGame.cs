/*
 * Runs a three-round red-or-black bonus game. Enabling the object plays an intro coroutine that
 * swaps the slot background for the bonus scene, slides the UI in, counts the chip display up to
 * the bet and then shows the choice buttons. Each click on red or black sends the next step packet
 * at once and plays a reveal. The outcome comes from the bWinResult flag of the packet given to
 * setPck, not from the click, so the suit colour shown matches the choice only on a win. A win
 * doubles the chip display and a loss leaves it unchanged. After the third round closeBonusGame
 * plays the exit, deactivates the object and hands the final chip value to the slot manager.
 */
using UnityEngine;
using System.Collections;

public class AliceSlotBonusGame : MonoBehaviour {
    AliceSlotManager slotManager;

    public GameObject choiceTxtObj;
    public GameObject selectBtObj;

    /// <summary>
    /// Resting position of gameUITran, computed once in Start. The intro places the UI 200 units
    /// below it and tweens it back up.
    /// </summary>
    Vector3 gameUIFirstPos;

    public Transform winTxtPre;
    public Transform loseTxtPre;
    public Transform perfectTxtPre;

    public Transform gameUITran;
    public Transform bottomCameraAnchor;

    public Spine.Unity.SkeletonAnimation mainBgAni;
    public Spine.Unity.SkeletonAnimation bonusGameBgAni;
    public Spine.Unity.SkeletonAnimation bonusSelectBtAni;
    public Spine.Unity.SkeletonAnimation bonusSoldierAni;
    public Spine.Unity.SkeletonAnimation bonusQueenAni;

    /// <summary>
    /// Result packet stored by setPck. Its bonusInfo supplies the starting bet and one win flag per
    /// round, read at nowGameIndex.
    /// </summary>
    MPSC_SL82_BONUS_RESULT pck;

    public N_UITKTextNumUpdater winChipTxt;
    public tk2dTextMesh lastChanceTxt;

    int _nowGameIndex;
    /// <summary>
    /// Counts wins in this activation only, because the intro resets it. closeBonusGame needs 3, so
    /// a perfect finish needs all three rounds played since enabling.
    /// </summary>
    int winCnt;

    /// <summary>
    /// Step byte sent to the server. sendNextStep adds 10 per choice, so a resumed step of 11 is
    /// sent as 21 on the next click.
    /// </summary>
    byte nowStep = 0;
    public Transform winChipLightPre;

    public Spine.Unity.SkeletonAnimation lightEff;

    /// <summary>
    /// Indexed by a random 0 or 1 for diamond or heart, or by that plus 2 for spade or clover. Both
    /// arrays must keep this order, with the red suits first.
    /// </summary>
    static string[] soldierDisappearAniNames = new string[] { "disappear_dia", "disappear_heart", "disappear_spade", "disappear_clover" };
    static string[] soldierShowAniNames = new string[] { "result_dia", "result_heart", "result_spade", "result_clover" };

    void Awake() {
        slotManager = FindObjectOfType<AliceSlotManager>();
    }

    // Use this for initialization
    void Start() {
        // Parenting to the camera anchor and zeroing x and y places the UI on the anchor. Setting
        // parent back keeps that world position, so the stored local position follows the anchor.
        gameUITran.parent = bottomCameraAnchor;
        gameUITran.localPosition = new Vector3(0f, 0f, gameUITran.localPosition.z);
        gameUITran.parent = this.transform;

        gameUIFirstPos = new Vector3(gameUITran.localPosition.x, gameUITran.localPosition.y, -2f);
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Every activation replays the whole intro, so enabling the object again after closeBonusGame
    /// deactivates it starts a fresh bonus.
    /// </summary>
    void OnEnable() {
        initGame();
    }

    void initGame() {
        StartCoroutine(initGameInterval());
    }

    /// <summary>
    /// Must be called before the intro reaches the bet tween, about one second after enabling,
    /// because that tween and every reveal read pck. The tens digit of bBonusStep picks the round
    /// to resume: a step of 21 resumes at index 2 with nowStep 21, while 0 or 1 starts at index 0
    /// with nowStep 1.
    /// </summary>
    public void setPck(MPSC_SL82_BONUS_RESULT p_pck) {
        pck = p_pck;

        if (p_pck.bonusInfo.bBonusStep > 1)
        {
            nowStep = p_pck.bonusInfo.bBonusStep;
        }
        else
        {
            nowStep = 1;
        }

        nowGameIndex = p_pck.bonusInfo.bBonusStep / 10;
    }

    /// <summary>
    /// Setting the index also refreshes the remaining-chances label to 3 minus the index, so index
    /// 1 shows 2. A negative remainder leaves the label as it was.
    /// </summary>
    int nowGameIndex
    {
        get { return _nowGameIndex; }
        set
        {
            _nowGameIndex = value;

            int temp = 3 - _nowGameIndex;

            if (temp >= 0)
            {
                lastChanceTxt.text = temp.ToString();
            }
        }
    }

    IEnumerator initGameInterval() {

        AliceSlotManager.sndPlayer.stopBGM();

        transform.localPosition = Vector3.forward * 100f;
        winCnt = 0;

        bonusSoldierAni.gameObject.SetActive(false);
        bonusSelectBtAni.gameObject.SetActive(false);
        lightEff.gameObject.SetActive(false);

        bonusQueenAni.gameObject.SetActive(true);

        winChipTxt.setLabelLongWithOrigin(0L);

        selectBtObj.gameObject.SetActive(false);

        gameUITran.gameObject.SetActive(false);
        choiceTxtObj.gameObject.SetActive(false);

        // Starting 200 units below the resting spot lets the later MoveTo slide the UI up into
        // place over one second.
        gameUITran.localPosition = gameUIFirstPos + Vector3.down * 200f;

        AliceSlotManager.sndPlayer.playSound(15);

        mainBgAni.state.SetAnimation(0, "change_motion", false);

        // Waits one frame between the transition animation and the bonus background animation.
        yield return 0;

        bonusGameBgAni.state.SetAnimation(0, "bonus_bg2", false);

        yield return new WaitForSeconds(1f);

        mainBgAni.gameObject.SetActive(false);

        bonusQueenAni.state.SetAnimation(0, "appear_1", false);
        bonusGameBgAni.state.SetAnimation(0, "bonus_bg", false);

        bonusSoldierAni.gameObject.SetActive(true);
        bonusSelectBtAni.gameObject.SetActive(true);

        AliceSlotManager.sndPlayer.playSound(16);

        bonusSelectBtAni.state.SetAnimation(0, "appear_1", false);

        bonusSelectBtAni.state.AddAnimation(0, "waiting_idle", true, 0f);

        bonusSoldierAni.state.SetAnimation(0, "appear_1", false);

        bonusSoldierAni.state.AddAnimation(0, "waiting_idle", true, 0f);

        gameUITran.gameObject.SetActive(true);
        HotweenAnimation.MoveTo(gameUITran
            , gameUIFirstPos
            , 0f, 1f, Holoville.HOTween.EaseType.Linear);

        // Counts the chip display from 0 up to the bet over 0.7 seconds, and this is the value
        // each win doubles.
        winChipTxt.setLabelLongTextTween(pck.bonusInfo.n64BetMoney
            , 0f, 0.7f);

        AliceSlotManager.sndPlayer.playSound(8);

        yield return new WaitForSeconds(1.33f);

        // Started by name so that StopCoroutine with the same string can halt it in the reveal and
        // close coroutines, because Unity stops a string-started coroutine only by its name.
        StartCoroutine("queenFaceEvneRex");

        yield return new WaitForSeconds(0.5f);

        choiceTxtObj.gameObject.SetActive(true);

        // The buttons appear 2.83 seconds after enabling (1 + 1.33 + 0.5).
        selectBtObj.SetActive(true);
    }

    /// <summary>
    /// Plays a short q_idle2 every 2 to 5 seconds, with the delay picked afresh each time, and
    /// loops until it is stopped by name.
    /// </summary>
    IEnumerator queenFaceEvneRex()
    {
        bonusQueenAni.state.SetAnimation(0, "q_idle", false);

        while (true)
        {
            yield return new WaitForSeconds(Random.Range(2f, 5f));

            bonusQueenAni.state.SetAnimation(0, "q_idle2", false);
            bonusQueenAni.state.AddAnimation(0, "q_idle", false, 0f);
        }
    }

    /// <summary>
    /// Hides the buttons until showOneGameResultInterval shows them again. The step packet is sent
    /// in the same frame and does not wait for the reveal.
    /// </summary>
    public void onClickRed() {

        choiceTxtObj.gameObject.SetActive(false);
        selectBtObj.SetActive(false);

        AliceSlotManager.sndPlayer.playSound(1);

        StartCoroutine(selectRedInterval());

        sendNextStep();
    }

    void sendNextStep()
    {
        // This local pck is the outgoing step packet. It hides the result field of the same name
        // inside this method.
        MPCS_SL82_BONUS_STEP pck = new MPCS_SL82_BONUS_STEP();
        pck.HWord = FPPacketSL82.HPD_SL82;
        pck.LWord = FPPacketSL82.MPCS_SL82_BONUS_STEP_TAG;

        nowStep += 10;

        pck.bBonusStep = nowStep;

        slotManager.addSendPackQueue(pck);
    }

    /// <summary>
    /// On a win the soldier reveals a random red suit and on a loss a random black one. The round
    /// index only advances later, in showOneGameResultInterval, so both reads of bWinResult here
    /// see the same round.
    /// </summary>
    IEnumerator selectRedInterval()
    {
        bonusSelectBtAni.state.SetAnimation(0, "select_red", false);

        yield return new WaitForSeconds(0.5f);

        int ranNum = Random.Range(0, 2);

        if (pck.bonusInfo.bWinResult[nowGameIndex] == 1)
        {
            AliceSlotManager.sndPlayer.playSound(17);
            bonusSoldierAni.state.SetAnimation(0, soldierShowAniNames[ranNum], false);

            yield return new WaitForSeconds(1f);

            // The idle loop is stopped so it cannot replace the success pose during the result. It
            // is restarted 1.4 seconds later.
            StopCoroutine("queenFaceEvneRex");
            AliceSlotManager.sndPlayer.playSound(20);
            bonusQueenAni.state.SetAnimation(0, "q_success", false);
            bonusQueenAni.state.AddAnimation(0, "q_idle2", true, 0f);

            showOneGameResult();

            yield return new WaitForSeconds(1.4f);

            StartCoroutine("queenFaceEvneRex");

            // Quest 480 progresses once for each won round.
            QuestManager.Instance.CheckCompleteQuest(480, 1);

            AliceSlotManager.sndPlayer.playSound(16);
            bonusSoldierAni.state.SetAnimation(0, soldierDisappearAniNames[ranNum], false);
        }
        else
        {
            AliceSlotManager.sndPlayer.playSound(17);
            bonusSoldierAni.state.SetAnimation(0, soldierShowAniNames[ranNum+2], false);

            yield return new WaitForSeconds(1f);

            StopCoroutine("queenFaceEvneRex");
            AliceSlotManager.sndPlayer.playSound(19);
            bonusQueenAni.state.SetAnimation(0, "q_fail", false);
            bonusQueenAni.state.AddAnimation(0, "q_idle2", true, 0f);

            showOneGameResult();

            yield return new WaitForSeconds(1.4f);

            StartCoroutine("queenFaceEvneRex");

            AliceSlotManager.sndPlayer.playSound(16);
            bonusSoldierAni.state.SetAnimation(0, soldierDisappearAniNames[ranNum+2], false);
        }

        yield return new WaitForSeconds(1.2f);
    }

    public void onClickBlack() {
        choiceTxtObj.gameObject.SetActive(false);
        selectBtObj.SetActive(false);

        AliceSlotManager.sndPlayer.playSound(1);

        StartCoroutine(selectBlackInterval());

        sendNextStep();
    }

    /// <summary>
    /// Mirrors selectRedInterval with the colours swapped: a win reveals spade or clover, and a
    /// loss reveals diamond or heart.
    /// </summary>
    IEnumerator selectBlackInterval()
    {
        bonusSelectBtAni.state.SetAnimation(0, "select_black", false);

        yield return new WaitForSeconds(0.5f);

        int ranNum = Random.Range(0, 2);

        if (pck.bonusInfo.bWinResult[nowGameIndex] == 1)
        {
            AliceSlotManager.sndPlayer.playSound(17);
            bonusSoldierAni.state.SetAnimation(0, soldierShowAniNames[ranNum+2], false);

            yield return new WaitForSeconds(1f);

            StopCoroutine("queenFaceEvneRex");
            AliceSlotManager.sndPlayer.playSound(20);
            bonusQueenAni.state.SetAnimation(0, "q_success", false);
            bonusQueenAni.state.AddAnimation(0, "q_idle2", true, 0f);

            showOneGameResult();

            yield return new WaitForSeconds(1.4f);

            StartCoroutine("queenFaceEvneRex");

            QuestManager.Instance.CheckCompleteQuest(480, 1);

            AliceSlotManager.sndPlayer.playSound(16);
            bonusSoldierAni.state.SetAnimation(0, soldierDisappearAniNames[ranNum+2], false);
        }
        else
        {
            AliceSlotManager.sndPlayer.playSound(17);
            bonusSoldierAni.state.SetAnimation(0, soldierShowAniNames[ranNum], false);

            yield return new WaitForSeconds(1f);

            StopCoroutine("queenFaceEvneRex");
            AliceSlotManager.sndPlayer.playSound(19);
            bonusQueenAni.state.SetAnimation(0, "q_fail", false);
            bonusQueenAni.state.AddAnimation(0, "q_idle2", true, 0f);

            showOneGameResult();

            yield return new WaitForSeconds(1.4f);

            StartCoroutine("queenFaceEvneRex");

            AliceSlotManager.sndPlayer.playSound(16);
            bonusSoldierAni.state.SetAnimation(0, soldierDisappearAniNames[ranNum], false);
        }

        yield return new WaitForSeconds(1.2f);
    }

    void showOneGameResult()
    {
        StartCoroutine(showOneGameResultInterval());
    }

    /// <summary>
    /// Runs alongside the reveal coroutine that started it and advances the round 3 seconds after
    /// it starts (1.4 + 1.6).
    /// </summary>
    IEnumerator showOneGameResultInterval()
    {
        if (pck.bonusInfo.bWinResult[nowGameIndex] == 1)
        {
            Transform winObj = Instantiate(winTxtPre);
            winObj.parent = this.transform;
            winObj.localPosition = Vector3.back * 2.5f;
            winCnt++;


            //원형불 만든 칩텍 수치 이펙트
            Transform winChipEff = Instantiate(winChipLightPre);
            winChipEff.parent = winChipTxt.transform;
            winChipEff.localPosition = Vector3.back * 0.001f;
            //원형불 만든 칩텍 수치 이펙트


            winChipTxt.setLabelLongTextTween(winChipTxt.originalValue * 2L
                , 0f, 0.7f);

            yield return new WaitForSeconds(1.4f);
        }
        else
        {
            Transform loseObj = Instantiate(loseTxtPre);
            loseObj.parent = this.transform;
            loseObj.localPosition = Vector3.back * 2.5f;

            yield return new WaitForSeconds(1.4f);
        }

        yield return new WaitForSeconds(1.6f);

        // Also updates the chances label through the property setter.
        nowGameIndex++;

        // The third round ends the game. Any earlier index replays the select and soldier
        // entrances and shows the buttons again after 1.35 seconds.
        if (nowGameIndex == 3)
        {
            StartCoroutine(closeBonusGame());
        }
        else
        {
            AliceSlotManager.sndPlayer.playSound(23);
            bonusSelectBtAni.state.SetAnimation(0, "appear_1", false);

            bonusSelectBtAni.state.AddAnimation(0, "waiting_idle", true, 0f);

            bonusSoldierAni.state.SetAnimation(0, "appear_2", false);

            bonusSoldierAni.state.AddAnimation(0, "waiting_idle", true, 0f);
            yield return new WaitForSeconds(1.35f);

            choiceTxtObj.gameObject.SetActive(true);
            selectBtObj.SetActive(true);
        }

    }

    IEnumerator closeBonusGame()
    {
        // The perfect text appears only when all three rounds were won in this activation, and it
        // is destroyed after 1.833 seconds.
        if (winCnt == 3)
        {
            QuestManager.Instance.CheckCompleteQuest(481, 1);

            Transform perfectObj = Instantiate(perfectTxtPre);
            perfectObj.parent = transform;
            perfectObj.localPosition = Vector3.back * 2.5f;

            yield return new WaitForSeconds(1.833f);
            Destroy(perfectObj.gameObject);
        }

        StopCoroutine("queenFaceEvneRex");

        lightEff.gameObject.SetActive(true);
        lightEff.state.SetAnimation(0, "bonus_change", false);
        AliceSlotManager.sndPlayer.playSound(15);

        yield return new WaitForSeconds(0.7f);

        mainBgAni.gameObject.SetActive(true);
        mainBgAni.state.SetAnimation(0, "idle", false);

        transform.localPosition = Vector3.forward * 1000f;

        yield return new WaitForSeconds(0.28f);

        // Resets the bonus animations to their entry poses so the next activation starts from
        // them.
        bonusGameBgAni.state.SetAnimation(0, "bonus_bg2", false);
        bonusSelectBtAni.state.SetAnimation(0, "appear_1", false);
        bonusSoldierAni.state.SetAnimation(0, "appear_1", false);
        bonusQueenAni.state.SetAnimation(0, "appear_0", false);

        yield return 0;

        lightEff.state.SetAnimation(0, "bonus_change", false);

        // The following call still runs, because deactivation stops this coroutine only at its
        // next yield. It hands the final chip value to the slot manager.
        gameObject.SetActive(false);
        slotManager.bonusResultClose(winChipTxt.originalValue);
    }
}
