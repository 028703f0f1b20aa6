/*
 * Runs a double-or-nothing bonus round. Each time the object is enabled it slides two characters
 * and the coin and bottom UI into view, and shows the stake held in winMoney next to its doubled
 * value. A click on one of two toggles sends choice 0 or 1 to the game server and starts the coin
 * animation. setResult stores the reply's result and the new winMoney, and onCoinAniComplete plays
 * the outcome, then either re-arms the toggles for another round or closes. Closing hands winMoney
 * to EQManager and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using Spine.Unity;

public class EQDoubleUp : MonoBehaviour
{
    public EQCoinAniCon coinAniCon;
    private EQObjManager objManager;
    private EQManager eqManager;

    public tk2dUIToggleControl[] togglBts;

    public GameObject[] toggleAnis;
    public GameObject[] toggleSprs;

    public N_UITKTextNumUpdater betTxt;
    public tk2dTextMesh winTxt;
    /// <summary>
    /// Amount at stake; setResult overwrites it from the server reply, and moveOutCharInterval
    /// resets it to 0 after reporting it.
    /// </summary>
    public long winMoney;

    public Transform wQTran;
    public Transform fQTran;

    public Transform wChar;
    public GameObject wBg2;
    public Transform fChar;
    public GameObject uiObj;

    public SkeletonAnimation wBgAni;
    public SkeletonAnimation fBgAni;
    public SkeletonAnimation wChaAni;
    public SkeletonAnimation fChaAni;

    public Transform coinTran;
    public Transform bottomUITran;

    private Vector3 wFirstPos;
    private Vector3 fFirstPos;
    /// <summary>
    /// Overwritten on every intro with wQTran's x scale, and later used to restore both wQTran and
    /// fQTran on exit.
    /// </summary>
    private float firstScale = 0.75f;

    public tk2dUIItem collectBt;

    void Awake()
    {
        objManager = FindObjectOfType<EQObjManager>();
        eqManager = FindObjectOfType<EQManager>();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    bool isWater;
    byte spinResult;
    /// <summary>
    /// Runs on every activation, and moveOutCharInterval deactivates the object, so each new round
    /// replays the full intro.
    /// </summary>
    void OnEnable()
    {
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_OPEN);
        moveInChaPos();
        initGame();
    }

    private void initGame()
    {
        setMoneyTxt();
        togglBts[0].IsOn = true;
        togglBts[1].IsOn = true;
        setTogglAni(true);
        setToggleCollActive(true);
    }

    private void moveInChaPos()
    {
        StartCoroutine(moveInCharInterval());
    }
    /// <summary>
    /// Captures the start positions and scale before the resolution-specific layout replaces them,
    /// so moveOutCharInterval can put them back.
    /// </summary>
    IEnumerator moveInCharInterval()
    {
        coinTran.localPosition = Vector3.up * 600f;
        bottomUITran.localPosition = Vector3.down * 600f;

        wFirstPos = wQTran.localPosition;
        fFirstPos = fQTran.localPosition;
        firstScale = wQTran.localScale.x;
        wBg2.SetActive(false);

        HotweenAnimation.MoveTo(wChar, Vector3.up * 1400f, 0f, 1.5f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(fChar, Vector3.up * 1400f, 0f, 1.5f, EaseType.AnimationCurve, null);
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_OBJ_IN);
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_OBJ_IN_2);
        wBgAni.state.SetAnimation(0, "03_lose", false);
        fBgAni.state.SetAnimation(0, "03_lose", false);
        yield return new WaitForSeconds(1.6f);

        // Two layouts are chosen by aspect ratio, with scale 0.75 on 4:3 and 0.68 otherwise.
        if (N_Utils.is4x3Resolution())
        {
            //4:3
            wQTran.localPosition = new Vector3(-321.54f, -111.50f, 0);
            fQTran.localPosition = new Vector3(301.1f, -143.9f, 0);
            wQTran.localScale = Vector3.one * 0.75f;
            fQTran.localScale = Vector3.one * 0.75f;
        }
        else
        {
            //16:9
            wQTran.localPosition = new Vector3(-379.7f, -111.50f, 0);
            fQTran.localPosition = new Vector3(367.1f, -143.9f, 0);
            wQTran.localScale = Vector3.one * 0.68f;
            fQTran.localScale = Vector3.one * 0.68f;
        }

        HotweenAnimation.MoveTo(wChar, Vector3.zero, 0f, 1.5f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(fChar, Vector3.zero, 0f, 1.5f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(coinTran, Vector3.zero, 0f, 1.5f, EaseType.EaseOutBounce, null);
        HotweenAnimation.MoveTo(bottomUITran, Vector3.zero, 0f, 1.5f, EaseType.EaseOutBounce, null);
        EQManager.sndPlayer.playSound((int)EQSEType.COIN_IN);

        wBgAni.state.SetAnimation(0, "02_appear", false);
        // Removing the handler before adding it keeps it subscribed only once, however often the
        // intro replays.
        wBgAni.state.Complete -= wAniComplete;
        wBgAni.state.Complete += wAniComplete;
        fBgAni.state.SetAnimation(0, "02_appear", false);
        fBgAni.state.AddAnimation(0, "01_basic", true, 0f);

        yield return new WaitForSeconds(1.6f);
    }

    /// <summary>
    /// Unsubscribes itself, so it reacts only to the first animation to complete after an appear.
    /// It then shows wBg2 and loops the idle animation.
    /// </summary>
    public void wAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        wBgAni.state.Complete -= wAniComplete;
        wBg2.SetActive(true);
        wBgAni.state.SetAnimation(0, "01_basic", true);
    }

    private void setToggleCollActive(bool p_isActive)
    {
        // Also toggles collectBt's collider, so one call locks or unlocks every input on this
        // screen.
        for (int i = 0; i < togglBts.Length; i++)
        {
            togglBts[i].uiItem.GetComponent<Collider>().enabled = p_isActive;
        }
        collectBt.GetComponent<Collider>().enabled = p_isActive;
    }
    private void setTogglAni(bool p_isActive)
    {
        // Indexes toggleAnis and toggleSprs by togglBts' length, so both arrays need at least that
        // many entries.
        for (int i = 0; i < togglBts.Length; i++)
        {
            toggleAnis[i].SetActive(p_isActive);
            toggleSprs[i].SetActive(!p_isActive);
        }
    }

    public void startCoinAni()
    {
        isWater = !isWater;
    }
    /// <summary>
    /// A bResult of 255 is treated as a disconnect: it shows a popup and leaves spinResult
    /// unchanged. For any other value, 0 stops the spin with true and everything else stops it with
    /// false. winMoney is taken from the packet in every case.
    /// </summary>
    public void setResult(MPSC_SL65_DOUBLE_BONUS_RES pck)
    {
        Debug.Log(" MPSC_SL65_DOUBLE_BONUS_RES " + pck.n64GainMoney);
        winMoney = pck.n64GainMoney;

        if (pck.bResult == 255)
        {
            PopupManager.Instance.CreatePopup_Ok("game server disconnected ! "
                                          , onDisconnected);
        }
        else
        {
            if (pck.bResult == 0)
            {
                coinAniCon.stopSpin(true);
            }
            else
            {
                coinAniCon.stopSpin(false);
            }
            spinResult = pck.bResult;
        }
    }

    public void onDisconnected()
    {
        NetworkManager.instance.OnGotoCasinoLobby();
    }

    /// <summary>
    /// The doubled label shows the next possible win, so winMoney 500 displays 1000.
    /// </summary>
    private void setMoneyTxt()
    {
        betTxt.setLabelLongTextTween(winMoney, 0f, 0.7f);
        winTxt.text = GameManager.Instance.ToStringMoney(winMoney * 2L);
    }

    public void onCoinAniComplete()
    {
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_RESULT);
        StartCoroutine(coinResultInterval());
    }
    /// <summary>
    /// A spinResult of 0 plays the win animation on the w character and the lose animation on the f
    /// character, and any other value does the reverse. After 3.3 s plus 1.6 s, a zero winMoney
    /// ends the round. Otherwise a quest count is added and the toggles are re-armed for another
    /// double.
    /// </summary>
    IEnumerator coinResultInterval()
    {
        if (spinResult == 0)
        {
            playWAni("06_win");
            EQManager.sndPlayer.playSound((int)EQSEType.BONUS_WIN);
            EQManager.sndPlayer.playSound((int)EQSEType.BONUS_WIN_2);


            playFAni("05_lose");
        }
        else
        {
            playWAni("05_lose");
            EQManager.sndPlayer.playSound((int)EQSEType.BONUS_LOSE);
            EQManager.sndPlayer.playSound((int)EQSEType.BONUS_LOSE_2);

            playFAni("06_win");
        }

        setMoneyTxt();

        yield return new WaitForSeconds(3.3f);

        yield return new WaitForSeconds(1.6f);

        if (winMoney == 0)
        {
            clickCollection();
        }
        else
        {
            QuestManager.Instance.CheckCompleteQuest((int)ENUM_QUEST_ACTION_TYPE.QUEST_PLAY_ADD_CNT, 1);
            initGame();
        }
    }

    /// <summary>
    /// Disables every input right away so only one choice can be sent per round. It then leaves
    /// toggle 0 on and switches toggle 1 to its static sprite before sending choice 0.
    /// </summary>
    public void onWaterClick()
    {
        playWAni("02_attack1");

        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_WIFE);
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_WIFE_2, 1f);

        // The coin animation starts 1.63 s later, after the attack animation, inside wAttack.
        StartCoroutine(wAttack(1.63f));
        setToggleCollActive(false);
        coinAniCon.spinTIme = 2f;

        togglBts[0].IsOn = true;
        togglBts[1].IsOn = false;
        toggleAnis[1].SetActive(false);
        toggleSprs[1].SetActive(true);

        sendPacket(0);
    }
    /// <summary>
    /// Mirrors onWaterClick for choice 1. It uses the same wAttack delay and leaves toggle 1 on.
    /// </summary>
    public void onFireClick()
    {
        playFAni("02_attack1");
      
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_HUSBAND);
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_HUSBAND_2, 1f);

        StartCoroutine(wAttack(1.63f));
        setToggleCollActive(false);
        coinAniCon.spinTIme = 2f;


        togglBts[0].IsOn = false;
        togglBts[1].IsOn = true;
        toggleAnis[0].SetActive(false);
        toggleSprs[0].SetActive(true);

        sendPacket(1);
    }

    /// <summary>
    /// The attack or result animation plays once, then the character returns to looping "01_basic".
    /// </summary>
    public void playWAni(string p_aniName)
    {
        wChaAni.state.SetAnimation(0, p_aniName, false);
        wChaAni.state.AddAnimation(0, "01_basic", true, 0f);
    }
    public void playFAni(string p_aniName)
    {
        fChaAni.state.SetAnimation(0, p_aniName, false);
        fChaAni.state.AddAnimation(0, "01_basic", true, 0f);
    }

    /// <summary>
    /// Toggles wBg2 along with the animation. Only the appear path re-subscribes wAniComplete,
    /// which loops the idle animation afterwards.
    /// </summary>
    public void playWBgAni(bool pIsAppear)
    {
        wBg2.SetActive(pIsAppear);
        wBgAni.state.SetAnimation(0, pIsAppear ? "02_appear" : "03_lose", false);
        if (pIsAppear)
        {
            wBgAni.state.Complete -= wAniComplete;
            wBgAni.state.Complete += wAniComplete;
        }
    }
    public void playFBgAni(bool pIsAppear)
    {
        fBgAni.state.SetAnimation(0, pIsAppear ? "02_appear" : "03_lose", false);
        if (pIsAppear)
        {
            fBgAni.state.AddAnimation(0, "01_basic", true, 0f);
        }
    }

    public N_tk2dSpriteFader whiteFader;
    /// <summary>
    /// Waits for the attack animation to finish, flashes the white fader, and then tells coinAniCon
    /// to start spinning.
    /// </summary>
    IEnumerator wAttack(float p_waitTime)
    {
        yield return new WaitForSeconds(p_waitTime);
        whiteFader.setFadeAni(1, 10);
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_CLICK);
        coinAniCon.startCoinAni();
    }

    /// <summary>
    /// Sends the choice byte (0 or 1 from the click handlers); the reply arrives through setResult.
    /// </summary>
    public void sendPacket(byte p_choice)
    {
        NetworkManager.SendPacketToGame(new MPCS_SL65_DOUBLE_BONUS_REQ()
        {
            HWord = FPPacketSL65.HPD_SL65,
            LWord = FPPacketSL65.MPCS_SL65_DOUBLE_BONUS_REQ_TAG,
            bChoice = p_choice,
        });
    }
    public void clickCollection()
    {
        // The buttons stay off while the round closes; the next OnEnable turns them on again.
        setToggleCollActive(false);
        // The coin effect is shown only for a positive amount.
        if (winMoney > 0)
        {
            eqManager.showCointEffect(winMoney);
        }
        StartCoroutine(moveOutCharInterval());
    }
    /// <summary>
    /// Slides everything out, then after 1.6 s restores the captured layout and slides the
    /// characters back to their origin. After another 1.6 s it deactivates the object. winMoney is
    /// reported to EQManager before it is reset, so the manager receives the final amount.
    /// </summary>
    IEnumerator moveOutCharInterval()
    {
        wBg2.SetActive(false);
        HotweenAnimation.MoveTo(wChar, Vector3.up * 1400f, 0f, 1.5f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(fChar, Vector3.up * 1400f, 0f, 1.5f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(coinTran, Vector3.up * 600f, 0f, 1.5f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(bottomUITran, Vector3.down * 600f, 0f, 1.5f, EaseType.AnimationCurve, null);
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_OBJ_IN);
        EQManager.sndPlayer.playSound((int)EQSEType.BONUS_OBJ_IN_2);

        wBgAni.state.SetAnimation(0, "03_lose", false);
        fBgAni.state.SetAnimation(0, "03_lose", false);

        yield return new WaitForSeconds(1.6f);
        wQTran.localPosition = wFirstPos;
        wQTran.localScale = Vector3.one * firstScale;
        fQTran.localPosition = fFirstPos;
        fQTran.localScale = Vector3.one * firstScale;

        HotweenAnimation.MoveTo(wChar, Vector3.zero, 0f, 1.5f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(fChar, Vector3.zero, 0f, 1.5f, EaseType.AnimationCurve, null);
        wBgAni.state.SetAnimation(0, "02_appear", false);
        wBgAni.state.Complete -= wAniComplete;
        wBgAni.state.Complete += wAniComplete;
        fBgAni.state.SetAnimation(0, "02_appear", false);
        fBgAni.state.AddAnimation(0, "01_basic", true, 0f);
        EQManager.sndPlayer.playSound((int)EQSEType.COIN_IN);
        yield return new WaitForSeconds(1.6f);
        gameObject.SetActive(false);
        eqManager.onDoubleUpClose(winMoney);
        winMoney = 0;
    }
    
}
