/*
 * Runs a bonus money-wheel sequence with a W side and an F side, each with a character, a
 * background animation and a spin button. OnEnable resets the layout, then either picks a side
 * from wheelMode after 3 seconds or slides in a choice UI; choosing a side sends a request
 * carrying choice byte 1 or 16 and records tGameType. setMoneyWheel takes the reply, fills the 15
 * slots from its board, and slides the wheel and that side's spin button in. A spin click plays an
 * attack animation, then tweens nWheel to land on the result slot. After the stop, the wheel
 * slides out, both characters return, the object deactivates and hands the stored reply to
 * EQManager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;

public class EQMoneyWheel : MonoBehaviour
{
    public Transform wheelTran;
    public Transform wheelSprPre;

    private EQManager eqManager;
    private EQBGScaler bgScaler;
    public N_WheelRot nWheel;

    public Transform fSpinBt;
    public Transform wSpinBt;
    public GameObject choiceUIObj;
    public Transform wheelUIObj;
    /// <summary>
    /// 1 auto-selects the W side, 16 the F side, and any other value shows the choice UI; these
    /// match the choice bytes passed to sendPacket.
    /// </summary>
    public byte wheelMode = 0;

    public Transform wQTran;
    public Transform fQTran;

    public Transform wChar;
    public GameObject wBg2;

    public Transform fChar;

    public SkeletonAnimation wBgAni;
    public SkeletonAnimation fBgAni;

    public SkeletonAnimation wChaAni;
    public SkeletonAnimation fChaAni;

    /// <summary>
    /// Captured in OnEnable before anything moves, and restored by moveOutChaPos when the wheel
    /// closes.
    /// </summary>
    Vector3 wFirstPos;
    Vector3 fFirstPos;

    /// <summary>
    /// 0 for the W side, 1 for the F side; it picks the sprite-name table in setWheelItem and the
    /// wheel's x position in setMoneyWheel, so it must be set before the reply is handled.
    /// </summary>
    int tGameType = 0;
    public tk2dUIItem[] spinBts;

    public long winMoney = 0;
    /// <summary>
    /// Slot index taken from the reply and passed to startRot when the spin begins.
    /// </summary>
    int resultIndex = 0;
    MPSC_SL65_MONEYWHEEL_RES pck;
    /// <summary>
    /// Spin button of the chosen side, assigned in setMoneyWheel; setWheelPos, the spin clicks and
    /// onRotStopInterval all use it, so they need setMoneyWheel to have run first.
    /// </summary>
    Transform tSpinBt;

    public N_tk2dSpriteFader whiteFader;

    // rot 맞추는 부분
    ObjRotate wheelRot;
    tk2dSprite[] wheelItems;

    /// <summary>
    /// Board byte values from the reply index this table, so they must lie in 0..17 (18 entries);
    /// the F table differs only at index 6.
    /// </summary>
    static string[] wheelWSprNames = new string[]{
        "b_bet_2_i",     "b_bet_3_i",  "b_bet_4_i",    "jackpot",   "b_freespin_5",  "b_bet_15_i",
        "b_bet_30_i",   "b_bet_5_i", "b_freespin_8",   "b_bet_6_i",  "b_0",
        "r_bet_50",    "r_bet_200",    "r_freespin_10",    "r_freespin_15", 
        "r_bet_60",    "r_bet_100", "r_bet_300",  
    };

    static string[] wheelFSprNames = new string[]{
        "b_bet_2_i",     "b_bet_3_i",  "b_bet_4_i",    "jackpot",   "b_freespin_5",  "b_bet_15_i",   
                     "r_bet_30",   "b_bet_5_i", "b_freespin_8",   "b_bet_6_i",  "b_0",
        "r_bet_50",      "r_bet_200",   "r_freespin_10",  "r_freespin_15", "r_bet_60", 
        "r_bet_100", "r_bet_300"
    };

    /// <summary>
    /// On non-4:3 screens the spin buttons go to x -400 and 400 and the wheel UI is scaled by 1.16;
    /// the slots are then built once here, so they exist before any reply arrives.
    /// </summary>
    void Awake()
    {
        if (N_Utils.is4x3Resolution())
        {
        }
        else
        {
            fSpinBt.localPosition = new Vector3(400, -800, fSpinBt.localPosition.z);
            wSpinBt.localPosition = new Vector3(-400, -800, wSpinBt.localPosition.z);
            wheelUIObj.localScale = Vector3.one * 1.16f;
        }

        initWheel();
    }
	// Use this for initialization
	void  Start () {
        // wheelRot is only looked up here, and Start runs after the first OnEnable, which is why
        // OnEnable checks it for null.
        eqManager = FindObjectOfType<EQManager>();
        bgScaler = FindObjectOfType<EQBGScaler>();
        wheelRot = wheelTran.GetComponent<ObjRotate>();
	}

	// Update is called once per frame
	void  Update () {
	}

    /// <summary>
    /// Default 0.75, overwritten in OnEnable from wQTran's x scale and used for both characters
    /// when they return.
    /// </summary>
    float firstScale = .75f;

    /// <summary>
    /// Resets the layout every time the panel is shown: choice UI at y -1000, spin colliders off,
    /// wheel UI above at y 850, spin buttons at y -800, wheel angle zero.
    /// </summary>
    void OnEnable()
    {
        wFirstPos = wQTran.localPosition;
        fFirstPos = fQTran.localPosition;
        firstScale = wQTran.localScale.x;

        choiceUIObj.transform.localPosition = Vector3.down * 1000;
        setActiveBt(false);
        wheelUIObj.localPosition = Vector3.up * 850;

        fSpinBt.localPosition = new Vector3(fSpinBt.localPosition.x, -800, fSpinBt.localPosition.z);
        wSpinBt.localPosition = new Vector3(wSpinBt.localPosition.x, -800, wSpinBt.localPosition.z);
        wheelTran.eulerAngles = Vector3.zero;
        if (wheelRot != null)
            wheelRot.rotSpd = 0;

        // Mode 1 brings the W character in, sends the F character to x 1000, and sends the W
        // choice after 3 seconds without showing the choice UI; mode 16 mirrors this for the F
        // side.
        if (wheelMode == 1)
        {
            moveInWcha();
            if (N_Utils.is4x3Resolution())
                moveOutFCha(new Vector3(1000, -122.1312f, 0f), .75f);
            else
                moveOutFCha(new Vector3(1000, -122.1312f, 0f), .68f);
            StartCoroutine(clickWaterInterval());
        }
        else if (wheelMode == 16)
        {
            moveInFcha();
            if (N_Utils.is4x3Resolution())
                moveOutWCha(new Vector3(-1000, -89.70856f, 0f), .75f);
            else
                moveOutWCha(new Vector3(-1000, -89.70856f, 0f), .68f);
            StartCoroutine(clickFireInterval());
        }
        else
        {
            choiceUIObj.SetActive(true);
            moveInChaPos();
        }
    }

    /// <summary>
    /// The 3-second wait lets the character exit and entry animations play before the request goes
    /// out.
    /// </summary>
    IEnumerator clickWaterInterval()
    {
        yield return new WaitForSeconds(3);
        sendWGameType();
    }

    IEnumerator clickFireInterval()
    {
        yield return new WaitForSeconds(3);
        sendFGameType();
    }


    void moveInChaPos()
    {
        // 캐릭터 위치 셋팅
        StartCoroutine(moveInCharInterval());
    }

    /// <summary>
    /// Both characters enter together; after 3 seconds the choice UI tweens from y -1000 to the
    /// centre over 1 second.
    /// </summary>
    IEnumerator moveInCharInterval()
    {
        // 캐릭터 위치 셋팅
        moveInWcha();
        moveInFcha();

        yield return new WaitForSeconds(3f);

        // 선택 UI 등장
        HotweenAnimation.MoveTo(choiceUIObj.transform, Vector3.zero, 0, 1f, EaseType.EaseOutQuart);
    }

    /// <summary>
    /// The move-out routine is reused with an on-screen target, because it both exits and re-enters
    /// the character.
    /// </summary>
    void moveInWcha()
    {
        if (N_Utils.is4x3Resolution())
            moveOutWCha(new Vector3(-354.9188f, -89.70856f, 0), .75f);
        else
            moveOutWCha(new Vector3(-298.8573f, -146.2506f, 0), .68f);
    }

    void moveInFcha()
    {
        if (N_Utils.is4x3Resolution())
            moveOutFCha(new Vector3(346.3894f, -122.1312f, 0f), .75f);
        else
            moveOutFCha(new Vector3(283.5322f, -160.9f, 0f), .68f);
    }

    void moveOutWCha(Vector3 p_targetPos, float p_scale, N_APICallBackVoid p_callback = null)
    {
        StartCoroutine(moveOutWChaInterval(p_targetPos, p_scale, p_callback));
    }

    /// <summary>
    /// The character rises to y 1400 over 1.5 s with the lose animation, and the 1.6 s wait
    /// outlasts that tween. The holder is then moved and scaled while off screen, the character
    /// drops back with the appear animation, and after another 1.6 s the callback runs, about 3.2 s
    /// in all.
    /// </summary>
    IEnumerator moveOutWChaInterval(Vector3 p_targetPos, float p_scale, N_APICallBackVoid p_callback = null)
    {
        wBg2.SetActive(false);
        HotweenAnimation.MoveTo(wChar, Vector3.up * 1400, 0, 1.5f, EaseType.EaseOutQuart);
        EQManager.sndPlayer.playSound(27);

        wBgAni.AnimationName = "03_lose";
        wBgAni.loop = false;
        wBgAni.Reset();
        
        yield return new WaitForSeconds(1.6f);

        wQTran.localPosition = p_targetPos;
        wQTran.localScale = Vector3.one * p_scale;

        HotweenAnimation.MoveTo(wChar, Vector3.zero, 0, 1.5f, EaseType.EaseOutQuart);
        EQManager.sndPlayer.playSound(15);

        wBgAni.AnimationName = "02_appear";
        wBgAni.loop = false;
        wBgAni.Reset();
        // Removing before adding leaves exactly one subscription even when this routine runs again
        // before the animation completes.
        wBgAni.state.Complete -= wAniComplete;
        wBgAni.state.Complete += wAniComplete;

        yield return new WaitForSeconds(1.6f);

        if (p_callback != null)
            p_callback();
    }

    void moveOutFCha(Vector3 p_targetPos, float p_scale, N_APICallBackVoid p_callback = null)
    {
        StartCoroutine(moveOutFChaInterval(p_targetPos, p_scale, p_callback));
    }

    /// <summary>
    /// Same sequence as the W version, with F sounds and without toggling a second background.
    /// </summary>
    IEnumerator moveOutFChaInterval(Vector3 p_targetPos, float p_scale, N_APICallBackVoid p_callback = null)
    {
        HotweenAnimation.MoveTo(fChar, Vector3.up * 1400, 0, 1.5f, EaseType.EaseOutQuart);
        EQManager.sndPlayer.playSound(28);

        fBgAni.AnimationName = "03_lose";
        fBgAni.loop = false;
        fBgAni.Reset();

        yield return new WaitForSeconds(1.6f);

        fQTran.localPosition = p_targetPos;
        fQTran.localScale = Vector3.one * p_scale;

        HotweenAnimation.MoveTo(fChar, Vector3.zero, 0, 1.5f, EaseType.EaseOutQuart);
        EQManager.sndPlayer.playSound(15);

        fBgAni.AnimationName = "02_appear";
        fBgAni.loop = false;
        fBgAni.Reset();
        fBgAni.state.Complete -= fAniComplete;
        fBgAni.state.Complete += fAniComplete;

        yield return new WaitForSeconds(1.6f);

        if (p_callback != null)
            p_callback();
    }


    /// <summary>
    /// Runs once after the appear animation, unsubscribes itself, switches to the looping idle
    /// animation and re-shows wBg2, which was hidden when the exit began.
    /// </summary>
    public void wAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        wBgAni.state.Complete -= wAniComplete;
        wBgAni.AnimationName = "01_basic";
        wBg2.SetActive(true);
        wBgAni.loop = true;
        wBgAni.Reset();
    }

    public void fAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        fBgAni.state.Complete -= fAniComplete;
        fBgAni.AnimationName = "01_basic";
        fBgAni.loop = true;
        fBgAni.Reset();
    }

    /// <summary>
    /// Hides the choice UI, sends choice 1 and sets tGameType to 0.
    /// </summary>
    void sendWGameType()
    {
        choiceUIObj.SetActive(false);
        sendPacket(1);
        tGameType = 0;
    }

    void sendFGameType()
    {
        choiceUIObj.SetActive(false);
        sendPacket(16);
        tGameType = 1;
    }

    /// <summary>
    /// Sends the F character off to x 1000, switches the background to the W look, then sends the W
    /// choice.
    /// </summary>
    public void clickWater()
    {
        if (N_Utils.is4x3Resolution())
            moveOutFCha(new Vector3(1000, -122.1312f, 0f), .75f);
        else
            moveOutFCha(new Vector3(1000, -122.1312f, 0f), .68f);
        bgScaler.setWaterMode();
        sendWGameType();
    }

    public void clickFire()
    {
        if (N_Utils.is4x3Resolution())
            moveOutWCha(new Vector3(-1000, -89.70856f, 0f), .75f);
        else
            moveOutWCha(new Vector3(-1000, -89.70856f, 0f), .68f);
        bgScaler.setFireMode();
        sendFGameType();
    }

    /// <summary>
    /// Toggling colliders blocks input on every spin button; each entry needs a Collider component.
    /// </summary>
    void setActiveBt(bool p_isActive)
    {
        for (int a = 0; a < spinBts.Length; a++)
        {
            spinBts[a].GetComponent<Collider>().enabled = p_isActive;
        }
    }

    #region MONEY_WHEEL

    /// <summary>
    /// Stores the reply, enables the spin buttons and fills the wheel slots before checking the
    /// result code.
    /// </summary>
    public void setMoneyWheel(MPSC_SL65_MONEYWHEEL_RES p_pck)
    {
        // 데이터 저장

        pck = p_pck;

        setActiveBt(true);
        winMoney = pck.n64GainMoney;
        setWheelItem(pck.bBoard);
        resultIndex = pck.bResult;

        // A result of 255 shows a disconnect popup whose OK returns to the lobby, and the wheel is
        // not shown.
        if (pck.bResult == 255)
        {
            PopupManager.Instance.CreatePopup_Ok("game server disconnected ! ", onDisconnected, false);
        }
        else
        {
            // For the F side the wheel sits at x -191.54 and uses the F button; otherwise it sits
            // at x 191.54 with the W button. Both then tween from y 850 to 0 over 2.5 s, and the
            // button from -800 to -250.
            if (tGameType == 1)
            {
                wheelUIObj.localPosition = new Vector3(-191.54f, 850, 0);
                tSpinBt = fSpinBt;
            }
            else
            {
                wheelUIObj.localPosition = new Vector3(191.54f, 850, 0);
                tSpinBt = wSpinBt;
            }

            // Started by name so StopCoroutine("wheelAniEndTimer") can cancel it from
            // onWheelAniEnd and the spin clicks.
            StartCoroutine("wheelAniEndTimer");

            rillTweeners[1] = HotweenAnimation.MoveTo(wheelUIObj.transform, new Vector3(wheelUIObj.localPosition.x, 0, 0), 0f, 2.5f, EaseType.EaseOutQuad, onWheelAniEnd);
            rillTweeners[0] = HotweenAnimation.MoveTo(tSpinBt.transform, new Vector3(tSpinBt.localPosition.x, -250, tSpinBt.localPosition.z), 0f, 2.5f, EaseType.EaseOutQuad);
        }
    }

    /// <summary>
    /// Fallback for the 2.5 s slide-in: if the tween's end callback has not cancelled this by 3 s,
    /// both tweens are killed and the final positions are set directly.
    /// </summary>
    IEnumerator wheelAniEndTimer()
    {
        yield return new WaitForSeconds(3f);

        if (rillTweeners[0] != null)
            HotweenAnimation.DestoryAnimation(rillTweeners[0]);
        if (rillTweeners[1] != null)
            HotweenAnimation.DestoryAnimation(rillTweeners[1]);

        setWheelPos();
    }
    void setWheelPos()
    {
        wheelUIObj.transform.localPosition = new Vector3(wheelUIObj.localPosition.x, 0, 0);
        tSpinBt.transform.localPosition = new Vector3(tSpinBt.localPosition.x, -250, tSpinBt.localPosition.z);
    }

    public void onWheelAniEnd()
    {
        StopCoroutine("wheelAniEndTimer");
        setWheelPos();
    }

    /// <summary>
    /// Disables the spin buttons so the spin can't start twice, and schedules the wheel spin 1.63 s
    /// later, as the attack animation plays. It stops the fallback timer and kills the button's
    /// slide-in tween so the new 0.5 s tween down to -800 does not compete with it.
    /// </summary>
    public void clickFSpin()
    {
        fChaAni.AnimationName = "02_attack1";
        fChaAni.loop = false;
        fChaAni.Reset();
        fChaAni.state.Complete -= fChaAniComplete;
        fChaAni.state.Complete += fChaAniComplete;
        EQManager.sndPlayer.playSound(24);
        EQManager.sndPlayer.playSound(13, 1);

        setActiveBt(false);
        StartCoroutine(wAttack(1.63f));
        StopCoroutine("wheelAniEndTimer");
        if (rillTweeners[0] != null)
            HotweenAnimation.DestoryAnimation(rillTweeners[0]);

        HotweenAnimation.MoveTo(tSpinBt.transform, new Vector3(tSpinBt.localPosition.x, -800, tSpinBt.localPosition.z), 0f, .5f, EaseType.EaseOutQuart);
    }

    public void clickWSpin()
    {
        wChaAni.AnimationName = "02_attack1";
        wChaAni.loop = false;
        wChaAni.Reset();
        wChaAni.state.Complete -= wChaAniComplete;
        wChaAni.state.Complete += wChaAniComplete;
        

        EQManager.sndPlayer.playSound(23);
        EQManager.sndPlayer.playSound(12, 1);

        setActiveBt(false);
        StartCoroutine(wAttack(1.63f));
        StopCoroutine("wheelAniEndTimer");
        if (rillTweeners[0] != null)
            HotweenAnimation.DestoryAnimation(rillTweeners[0]);

        HotweenAnimation.MoveTo(tSpinBt.transform, new Vector3(tSpinBt.localPosition.x, -800, tSpinBt.localPosition.z), 0f, .5f, EaseType.EaseOutQuart);
    }

    /// <summary>
    /// After the delay a white fade plays and the wheel spin toward resultIndex starts.
    /// </summary>
    IEnumerator wAttack(float p_waitTime)
    {
        yield return new WaitForSeconds(p_waitTime);
        whiteFader.setFadeAni(1, 10);
        startRot(resultIndex);
    }

    public void wChaAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        wChaAni.state.Complete -= wChaAniComplete;
        wChaAni.AnimationName = "01_basic";
        wChaAni.loop = true;
        wChaAni.Reset();
    }

    public void fChaAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        fChaAni.state.Complete -= fChaAniComplete;
        fChaAni.AnimationName = "01_basic";
        fChaAni.loop = true;
        fChaAni.Reset();
    }
    public void onDisconnected()
    {
        NetworkManager.instance.OnGotoCasinoLobby();
    }

    #endregion
    #region ROT_WHEEL
    /// <summary>
    /// Sets the ObjRotate speed to 30 for 0.2 s, then -360, and after 3 s calls stopRot with a
    /// random index from 0 to 14, since the int Range upper bound is exclusive.
    /// </summary>
    IEnumerator rotStart()
    {
        wheelRot.rotSpd = 30;
        yield return new WaitForSeconds(.2f);
        wheelRot.rotSpd = -360;
        yield return 0;
        yield return new WaitForSeconds(3f);
        stopRot(UnityEngine.Random.Range(0, 15));
    }

    IEnumerator rotSpdDown(float minSpd, float downValue)
    {
        float tRotSpd = wheelRot.rotSpd;
        while (tRotSpd < minSpd)
        {
            yield return 0;
            tRotSpd -= downValue;
            wheelRot.rotSpd = tRotSpd;
        }
        wheelRot.rotSpd = minSpd;
    }

    /// <summary>
    /// With d = p_delAngle and T = p_totalAngle, the inner term is -d/T, so the result is 1 -
    /// sqrt(1 - (d/T)^2): 0 at d = 0, 1 at d = T, and for T = 360, d = 180 about 0.134.
    /// </summary>
    float getRotSpdValue(float p_totalAngle, float p_delAngle)
    {
        float a = 1 - Mathf.Sqrt(1 - Mathf.Pow((p_totalAngle - p_delAngle) / p_totalAngle - 1, 2));
        return a;
    }

    /// <summary>
    /// The angle to travel is the current z plus 360 minus the target slot angle; at z = 30 and
    /// index 5 that is 30 + 360 - 120 = 270.
    /// </summary>
    IEnumerator rotStop(int p_index)
    {
        float angleValue = 0;
        float rotValue = wheelTran.localEulerAngles.z;
        Debug.Log("nowRot " + wheelTran.localEulerAngles.z + " targetRot " + (oneAngle * p_index) + " angleValue " + angleValue);
        float moveAngle = wheelTran.localEulerAngles.z + (360 - (oneAngle * p_index));
        float totalAngle = moveAngle;
        float addAngle = 0;

        Debug.Log("moveAngle  " + moveAngle);
        while (wheelRot.rotSpd <= 0.001f)
        {
            yield return new WaitForSeconds(1.0f);

            moveAngle = wheelTran.localEulerAngles.z + (360 - (oneAngle * p_index));
            addAngle += moveAngle;

            Debug.Log(" a Spd " + getRotSpdValue(totalAngle, totalAngle - addAngle));
            wheelRot.rotSpd *= getRotSpdValue(totalAngle, totalAngle - moveAngle);
        }

        wheelRot.rotSpd = 0;

        Debug.Log("rot Stoped ");

        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Index 0 holds the spin button's slide-in tween and index 1 the wheel's slide-in tween.
    /// </summary>
    Tweener[] rillTweeners = new Tweener[3];
    /// <summary>
    /// 24 degrees per slot, since the wheel has 15 slots.
    /// </summary>
    float oneAngle = 24f; // =360/15
    float getNowAngle()
    {
        return 0;
    }

    /// <summary>
    /// Tweens nWheel from 0 to -720 - (360 - 24 * index) over 5 s. For index 5 that is -960, which
    /// is 120 degrees, or 24 * 5, modulo 360: the opposite of the -24 * index rotation given to
    /// that slot in initWheel. EaseOutBack overshoots the end slightly before settling on it.
    /// </summary>
    void startRot(int p_index)
    {
        Debug.Log(" startRot  ");
        Debug.Log(" stopRot  " + wheelWSprNames[p_index]);
        nWheel.angle = 0;
        HotweenAnimation.RotRotateTo(nWheel, -720 - (360 - (oneAngle * p_index)), 0, 5f, EaseType.EaseOutBack, onRotStop);
    }

    void onRotStop()
    {
        StartCoroutine(onRotStopInterval());
    }
    /// <summary>
    /// After a 1.5 s pause, the coin effect shows only for a positive gain. The wheel then slides
    /// back up to y 850 and the button down to -800 while the characters return.
    /// </summary>
    IEnumerator onRotStopInterval()
    {
        yield return new WaitForSeconds(1.5f);

        if (pck.n64GainMoney > 0)
            eqManager.showCointEffect(pck.n64GainMoney);

        // 배경, 캐릭터 복귀

        HotweenAnimation.MoveTo(wheelUIObj.transform, new Vector3(wheelUIObj.transform.localPosition.x, 850, 0), 0f, 2.5f, EaseType.EaseOutQuart);
        HotweenAnimation.MoveTo(tSpinBt.transform, new Vector3(tSpinBt.localPosition.x, -800, tSpinBt.localPosition.z), 0f, 2.5f, EaseType.EaseOutQuart);

        moveOutChaPos();
    }

    /// <summary>
    /// Only the W move gets the close callback; the F move runs the same 3.2 s sequence in
    /// parallel, so both finish together.
    /// </summary>
    void moveOutChaPos()
    {
        // 배경, 캐릭터 위치 변경
        moveOutWCha(wFirstPos, firstScale, onChaMoveEnd);
        moveOutFCha(fFirstPos, firstScale);
    }

    /// <summary>
    /// Deactivating means the next OnEnable resets the layout; the stored reply is passed on to the
    /// manager.
    /// </summary>
    public void onChaMoveEnd()
    {
        this.gameObject.SetActive(false);

        eqManager.onMoneyWheelClose(pck);
    }

    /// <summary>
    /// Started by name so an earlier rotStop can be stopped first and only one runs at a time.
    /// </summary>
    void stopRot(int p_index)
    {
        Debug.Log(" stopRot  " + wheelWSprNames[p_index]);

        StopCoroutine("rotStop");
        StartCoroutine("rotStop", p_index);
    }
    #endregion

    #region INIT_WHEEL
    /// <summary>
    /// Builds 15 slot sprites under wheelTran, slot a rotated by -24 * a degrees and named after
    /// its index.
    /// </summary>
    void initWheel()
    {
        wheelItems = new tk2dSprite[15];

        for (int a = 0; a < 15; a++)
        {
            Transform tTran = Instantiate(wheelSprPre);

            tTran.parent = wheelTran;
            tTran.localPosition = Vector3.zero;
            tTran.localScale = Vector3.one;
            tTran.localEulerAngles = new Vector3(0, 0, -oneAngle * a);

            tTran.name = a.ToString();
            wheelItems[a] = tTran.GetComponent<tk2dSprite>();
        }
    }

    /// <summary>
    /// Each of the first 15 board bytes picks a sprite name from the table chosen by tGameType, so
    /// the board needs at least 15 bytes.
    /// </summary>
    void setWheelItem(byte[] p_wheeItems)
    {
        for (int a = 0; a < 15; a++)
        {
            Debug.Log("p_wheeItems[i] " + a + "  " + p_wheeItems[a]);
            if (tGameType == 0)
                wheelItems[a].spriteId = wheelItems[a].GetSpriteIdByName(wheelWSprNames[p_wheeItems[a]]);
            else
                wheelItems[a].spriteId = wheelItems[a].GetSpriteIdByName(wheelFSprNames[p_wheeItems[a]]);

        }
    }

    #endregion



    /// <summary>
    /// The local pck here is the outgoing request and is separate from the stored reply field of
    /// the same name.
    /// </summary>
    public void sendPacket(byte p_choice)
    {
        MPCS_SL65_MONEYWHEEL_REQ pck = new MPCS_SL65_MONEYWHEEL_REQ();
        pck.HWord = FPPacketSL65.HPD_SL65;
        pck.LWord = FPPacketSL65.MPCS_SL65_MONEYWHEEL_REQ_TAG;

        pck.bChoice = p_choice;

        NetworkManager.SendPacketToGame(pck);
    }
}
