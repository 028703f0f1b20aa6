/*
 * Runs a double-or-nothing screen: the panel slides in, and the player picks the left or right
 * gate or collects. The choice is sent to the game server, and the gate animations hold until the
 * server's reply arrives before showing success or failure. bResult is the handshake between them:
 * each gate click sets it to 100, and waitForResult polls every frame until setResult stores the
 * server's value. winMoney is overwritten by each reply and decides both the result branch and the
 * amounts shown. A win resets the gates for another round, while a loss or a collect runs uiOut,
 * which slides the panel away and reports winMoney to GalaxySlotManager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GalaxyDoubleUp : MonoBehaviour {
    public GalaxySlotManager gsManager;

    public Transform allUIObj;
    public Transform uiObj;
    public Spine.Unity.SkeletonAnimation leftTxtAni, rightTxtAni;
    public GameObject gateBtObj;
    public N_SpineButton collectBt;

    public Spine.Unity.SkeletonAnimation leftGateAni, rightGateAni;
    Vector3 leftGateFirstPos, rightGateFirstPos;

    public N_UITKTextNumUpdater winchip;
    public N_UITKTextNumUpdater challengeChip;

    public long winMoney;
    bool isLeftGate;

    public Transform txtObj;

    /// <summary>
    /// The value 100 means "reply pending"; setResult stores any other value the server sends,
    /// except 0xff.
    /// </summary>
    byte bResult;

    void Awake() {
        gsManager = FindObjectOfType<GalaxySlotManager>();
        // Gate start positions are captured once so that every round can restore them.
        leftGateFirstPos = leftGateAni.transform.localPosition;
        rightGateFirstPos = rightGateAni.transform.localPosition;
    }

    void Start() {
        
    }

    void Update() {
        
    }

    void OnEnable() {
        GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.DOUBLEUP);
        initUI();
    }

    void initUI() {
        StartCoroutine(initInterval());
    }

    void setMoneyTxt() {
        winchip.setLabelLongTextTween(winMoney, 0, 0.4f);
        // The challenge amount is always double the current win, e.g. 500 shows 1000.
        challengeChip.setLabelLongTextTween(winMoney * 2, 0, 0.4f);
    }

    /// <summary>
    /// Parks the panel 1200 units up and resets the text and gates. It keeps the gate buttons and
    /// collect disabled during the 1 s slide-in, then enables them and fills in the amounts.
    /// </summary>
    IEnumerator initInterval() {
        txtObj.localPosition = new Vector3(0, 0, txtObj.localPosition.z);

        allUIObj.localPosition = Vector3.up * 1200;

        leftGateAni.transform.localPosition = leftGateFirstPos;
        rightGateAni.transform.localPosition = rightGateFirstPos;
        leftGateAni.transform.localScale = Vector3.one;
        rightGateAni.transform.localScale = Vector3.one;

        // Yielding 0 waits one frame.
        yield return 0;

        gateBtObj.SetActive(false);

        collectBt.setBtIndex(1);

        N_Utils.playSpinAni(leftTxtAni, "gate_1_idle");
        N_Utils.playSpinAni(rightTxtAni, "gate_2_idle");

        N_Utils.playSpinAni(leftGateAni, "idle");
        N_Utils.playSpinAni(rightGateAni, "idle");

        HotweenAnimation.MoveTo(allUIObj, Vector3.zero, 0f, 1, EaseType.Linear);

        yield return new WaitForSeconds(1);

        gateBtObj.SetActive(true);
        collectBt.setBtIndex(0);

        setMoneyTxt();
    }

    /// <summary>
    /// The statements after SetActive(false) still run, because no yield follows them in this step.
    /// </summary>
    IEnumerator uiOut() {
        HotweenAnimation.MoveTo(allUIObj, Vector3.up * 1200, 0f, 1, EaseType.Linear);

        yield return new WaitForSeconds(1);

        // After a collect this passes the won amount; after a loss it passes the non-positive
        // amount from the reply.
        gsManager.onDoubleUpClose(winMoney);

        gameObject.SetActive(false);

        winMoney = 0;
        winchip.longValue = 0;
        winchip.originalValue = 0;
        challengeChip.longValue = 0;
        challengeChip.originalValue = 0;
    }

    public void clickLeftGate() {
        GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.DOUBLEUP_SELECT);

        // Setting the pending marker before sending keeps waitForResult from acting on the
        // previous round's reply.
        bResult = 100;

        isLeftGate = true;

        gateBtObj.SetActive(false);

        collectBt.setBtIndex(1);

        N_Utils.playSpinAni(leftTxtAni, "gate_1_select", false);
        N_Utils.playSpinAni(rightTxtAni, "gate_2_noselect", false);

        // 0 means the left gate, 1 means the right gate.
        sendPacket(0);

        StartCoroutine(leftGateOpen());
    }

    public void clickRightGate() {
        GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.DOUBLEUP_SELECT);

        bResult = 100;

        isLeftGate = false;

        gateBtObj.SetActive(false);

        collectBt.setBtIndex(1);

        N_Utils.playSpinAni(leftTxtAni, "gate_1_noselect", false);
        N_Utils.playSpinAni(rightTxtAni, "gate_2_select", false);
        sendPacket(1);

        StartCoroutine(rightGateOpen());
    }

    /// <summary>
    /// The coin effect plays only for a positive win, but the panel always closes.
    /// </summary>
    public void clickCollect() {
        collectBt.setBtIndex(1);

        if(winMoney > 0) {
            gsManager.showCointEffect(winMoney);
        }

        StartCoroutine(uiOut());
    }

    /// <summary>
    /// The text slides away and the other gate plays no_select. After 1 s the chosen gate moves to
    /// x = 0, 50 units higher and scaled to 1.5, while the other gate is pushed to x = 1000;
    /// rightGateOpen mirrors this.
    /// </summary>
    IEnumerator leftGateOpen() {
        HotweenAnimation.MoveTo(txtObj, new Vector3(0, 1200, txtObj.localPosition.z), 0f, 1, EaseType.Linear);

        N_Utils.playSpinAni(rightGateAni, "no_select", false);

        yield return new WaitForSeconds(1);

        HotweenAnimation.MoveTo(leftGateAni.transform, new Vector3(0, leftGateAni.transform.localPosition.y + 50, leftGateAni.transform.localPosition.z), 0f, 1, EaseType.Linear);
        HotweenAnimation.ScaleTo(leftGateAni.transform, Vector3.one * 1.5f, 0f, 1, EaseType.Linear);
        HotweenAnimation.MoveTo(rightGateAni.transform, new Vector3(1000, rightGateAni.transform.localPosition.y, rightGateAni.transform.localPosition.z), 0f, 1, EaseType.Linear);

        yield return new WaitForSeconds(1);

        StartCoroutine(waitForResult());
    }

    IEnumerator rightGateOpen() {
        HotweenAnimation.MoveTo(txtObj, new Vector3(0, 1200, txtObj.localPosition.z), 0f, 1, EaseType.Linear);

        N_Utils.playSpinAni(leftGateAni, "no_select", false);

        yield return new WaitForSeconds(1);

        HotweenAnimation.MoveTo(rightGateAni.transform, new Vector3(0, rightGateAni.transform.localPosition.y + 50, rightGateAni.transform.localPosition.z), 0f, 1, EaseType.Linear);
        HotweenAnimation.ScaleTo(rightGateAni.transform, Vector3.one * 1.5f, 0f, 1, EaseType.Linear);
        HotweenAnimation.MoveTo(leftGateAni.transform, new Vector3(-1000, leftGateAni.transform.localPosition.y, leftGateAni.transform.localPosition.z), 0f, 1, EaseType.Linear);

        yield return new WaitForSeconds(1);

        StartCoroutine(waitForResult());
    }

    IEnumerator waitForResult() {
        // If setResult received 0xff, bResult stays at 100 and this loop keeps waiting while the
        // disconnect popup is shown.
        while (bResult == 100) {
            yield return null;
        }

        // Success or failure is chosen by winMoney > 0, not by the value of bResult.
        if (isLeftGate) {
            if (winMoney > 0) {
                N_Utils.playSpinAni(leftGateAni, "success", false);
            }
            else {
                N_Utils.playSpinAni(leftGateAni, "fail", false);
            }
        }
        else {
            if (winMoney > 0) {
                N_Utils.playSpinAni(rightGateAni, "success", false);
            }
            else {
                N_Utils.playSpinAni(rightGateAni, "fail", false);
            }
        }
        // Both branches wait 5 s in total before resultSetUI (0.7 + 2.3 + 2 on a win, 0.5 + 2.5 +
        // 2 on a loss); only a win reports quest 124.
        if (winMoney > 0) {
            yield return new WaitForSeconds(0.7f);

            GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.DOUBLEUP_WIN);

            yield return new WaitForSeconds(2.3f);

            QuestManager.Instance.CheckCompleteQuest(124, 1);
        }
        else {
            yield return new WaitForSeconds(0.5f);

            GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.DOUBLEUP_LOSE);

            yield return new WaitForSeconds(2.5f);
        }

        yield return new WaitForSeconds(2);

        StartCoroutine(resultSetUI());
    }

    /// <summary>
    /// On a win, the gates and text return over 1 s, the amounts refresh from the new winMoney, and
    /// the buttons re-enable for another round; otherwise the screen closes.
    /// </summary>
    IEnumerator resultSetUI() {
        if (winMoney > 0) {
            N_Utils.playSpinAni(leftGateAni, "idle");
            N_Utils.playSpinAni(rightGateAni, "idle");

            N_Utils.playSpinAni(leftTxtAni, "gate_1_idle");
            N_Utils.playSpinAni(rightTxtAni, "gate_2_idle");

            HotweenAnimation.MoveTo(txtObj, new Vector3(0, 0, txtObj.localPosition.z), 0, 1, EaseType.Linear);

            HotweenAnimation.MoveTo(rightGateAni.transform, rightGateFirstPos, 0f, 1, EaseType.Linear);
            HotweenAnimation.MoveTo(leftGateAni.transform, leftGateFirstPos, 0f, 1, EaseType.Linear);
            HotweenAnimation.ScaleTo(rightGateAni.transform, Vector3.one, 0f, 1, EaseType.Linear);
            HotweenAnimation.ScaleTo(leftGateAni.transform, Vector3.one, 0f, 1, EaseType.Linear);

            yield return new WaitForSeconds(1);

            setMoneyTxt();

            gateBtObj.SetActive(true);
            collectBt.setBtIndex(0);
        }
        else {
            StartCoroutine(uiOut());
        }
    }

    public void setResult(MPSC_SL68_DOUBLE_BONUS_RES pck) {
        Debug.Log(" MPSC_SL68_DOUBLE_BONUS_RES " + pck.n64GainMoney);
        // winMoney is assigned before the 0xff check, so it takes the reply's value even on a
        // disconnect.
        winMoney = pck.n64GainMoney;

        if (pck.bResult == 0xff) {
            PopupManager.Instance.CreatePopup_Ok("game server disconnected ! " , onDisconnected);
            return;
        }
        
        bResult = pck.bResult;
    }

    public void onDisconnected() {
        NetworkManager.instance.OnGotoCasinoLobby();
    }

    /// <summary>
    /// Builds the request with the SL68 header words and the gate choice, then sends it to the game
    /// server.
    /// </summary>
    public void sendPacket(byte p_choice) {
        MPCS_SL68_DOUBLE_BONUS_REQ packet = new MPCS_SL68_DOUBLE_BONUS_REQ();

        packet.HWord = FPPacketSL68.HPD_SL68;
        packet.LWord = FPPacketSL68.MPCS_SL68_DOUBLE_BONUS_REQ_TAG;

        packet.bChoice = p_choice;

        NetworkManager.SendPacketToGame(packet);
    }
}
