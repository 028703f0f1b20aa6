/*
 * Runs a pick-to-reveal bonus round. Three picks on a 3×4 grid of chip buttons reveal chip
 * amounts, one pick on a row of four multiplier buttons reveals the multiplier, and the win is the
 * chip sum times that multiplier. initBonusGame must supply the values and build the buttons
 * before any click. The field currentIndex then counts picks and steers answerPro and the
 * btObjChange coroutine through both stages, revealing values in click order whichever button is
 * pressed. The total is sent to the callback object by message, after ten seconds or at once
 * through sendCallBack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class N_SocialBonusGame : MonoBehaviour {
    
    public GameObject                        lineBGPre;
    public GameObject                        lineBGContent;

    public GameObject                        stopBts;
    public GameObject                        totalWinObj;
    public GameObject                        resultObj;
    public UILabel                           countDownLabel;
    public Transform                         titleTran;
    public Transform                         gameObj;

    /// <summary>
    /// multiValues[0] is the multiplier the player wins, and entries 1 to 3 fill the unpicked
    /// multiplier buttons, so at least four entries are needed.
    /// </summary>
    long[]                      multiValues;
    /// <summary>
    /// Chip amounts. Entries 0 to 2 are the three won picks and entries 3 to 11 fill the nine
    /// unpicked grid buttons, so twelve entries are needed.
    /// </summary>
    long[]                      answerValues;
    long[]                      ranMultiValues;
    public Spine.Unity.SkeletonAnimation    multiAni;
    public Spine.Unity.SkeletonAnimation    plusAni;
    int                         ranMultiIndex                       = 0;
    public GameObject                        answerBtPre;
    /// <summary>
    /// May be null, in which case no result message is sent.
    /// </summary>
    GameObject                  callBackObj;
    int                         currentValueIndex                   = 0;
    public GameObject                        chipBts;
    public GameObject                        multiBts;
    /// <summary>
    /// Number of picks made: 0 to 2 while choosing chips, 3 once the multiplier row is up, and 4
    /// when the round is over and clicks are ignored.
    /// </summary>
    int                         currentIndex                        = 0;
    long                        totalValue                          = 0;

    List<N_BonusGameBt>         bonusBts                            = new List<N_BonusGameBt>();
    List<N_BonusGameBt>         bonusMultiBts                       = new List<N_BonusGameBt>(); 
    public bool[]               isRollEnds                          = new bool[3];
    public bool[]               isRollBreaks                        = new bool[3];
    long                        rightAnserValue                     = 2000;
    /// <summary>
    /// Win inputs fixed at init, the three won chips and the won multiplier, read by showTotalWin.
    /// </summary>
    long[]                      currentValues                       = new long[4];

    // Use this for initialization
    void Start() {
        initBgLine();
        HotweenAnimation.ScaleTo(titleTran, new Vector3(1f, 1f, 1f), 0f, .5f, Holoville.HOTween.EaseType.EaseOutBounce, titleTweenDone);
    }

    void titleTweenDone() {
        // Slides the title out and brings the game panel to its local origin once the title bounce
        // ends.
        HotweenAnimation.MoveTo(titleTran, Vector3.up * 1000f, .5f, 1, Holoville.HOTween.EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(gameObj, Vector3.zero, .5f, 1, Holoville.HOTween.EaseType.AnimationCurve, null);
    }

    /// <summary>
    /// Must run before any click, since answerPro and btObjChange index answerValues and
    /// multiValues directly. With fewer than 12 chips or 4 multipliers, the build or a reveal
    /// throws IndexOutOfRangeException.
    /// </summary>
    public void initBonusGame(long[] chips, long[] p_multiValues, GameObject p_callbackObj = null) {
        callBackObj         = p_callbackObj;
        answerValues        = chips;
        multiValues         = p_multiValues;

        currentValues[0]    = chips[0];
        currentValues[1]    = chips[1];
        currentValues[2]    = chips[2];
        currentValues[3]    = p_multiValues[0];

        initAnswerBts();
    }

    /// <summary>
    /// Returns a new array whose element i is p_lArr[order[i]], with order taken from
    /// N_Utils.getRandomNumsArr; the input array itself is not written.
    /// </summary>
    public long[] shuffleLongArr(long[] p_lArr) {
        long[] depsLArr                         = new long[p_lArr.Length];
        int[] order                             = N_Utils.getRandomNumsArr(p_lArr.Length);

        for (int i = 0; i < order.Length; i++) {
            depsLArr[i]                         = p_lArr[order[i]];
        }

        return depsLArr;
    }

    /// <summary>
    /// Copies the input into ranMultiValues in random order, puts p_currentValue in a random one of
    /// three slots, and fills the other two with the first reordered values that differ from it.
    /// Example: current 3 and reordered {5, 3, 10, 2} give 5 and 10, with ranMultiIndex ending at
    /// 2. A slot left without a differing value stays 0.
    /// </summary>
    public long[] makeMultiValueArr(long[] p_multiValues, long p_currentValue) {
        long[] results                          = new long[3];
        int[] order                             = N_Utils.getRandomNumsArr(p_multiValues.Length);

        ranMultiValues                          = new long[p_multiValues.Length];
        for (int i = 0; i < ranMultiValues.Length; i++) {
            ranMultiValues[i]                   = p_multiValues[order[i]];
        }
        
        order                                   = N_Utils.getRandomNumsArr(3);
        results[order[0]]                       = p_currentValue;

        int count                               = 1;
        for (int i = 0; i < ranMultiValues.Length; i++) {
            if (p_currentValue != ranMultiValues[i]) {
                ranMultiIndex                   = i;
                results[order[count++]]         = ranMultiValues[i];
                if (count >= 3) {
                    break;
                }
            }
        }
        
        return results;
    }

    /// <summary>
    /// Columns sit at x = -215, -71.5, 72 and 215.5, and chip rows at y = 163, 4 and -155. The
    /// multiplier row reuses the columns at y = 4, and every button calls answerClick.
    /// </summary>
    void initAnswerBts() {
        float startX    = -215f;
        float startY    = 163f;
        float sizeX     = 143.5f;
        float sizeY     = 160f -1f  ;

        int answerCount = 0;
        for (int i = 0; i < 3; i++) {
            for (int j = 0; j < 4; j++) {
                N_BonusGameBt bt        = new N_BonusGameBt();
                GameObject btObj        = NGUITools.AddChild(chipBts, answerBtPre);
                btObj.transform.localPosition = new Vector3(startX + (sizeX * j), startY - (sizeY * i), 0);

                UILabel valueLaebl      = btObj.transform.Find("Label").GetComponent<UILabel>();
                // The label "0" marks an unrevealed button, and btObjChange uses it to find the
                // buttons the player did not pick.
                valueLaebl.text         = "0";
                // Only chip buttons get longValue; multiplier buttons keep 0.
                bt.longValue            = answerValues[answerCount];
                
                UIButton uiBt           = btObj.GetComponent<UIButton>();
                bt.uiButton             = uiBt;
                bt.uiLabel              = valueLaebl;
                EventDelegate ed        = new EventDelegate(this, "answerClick");
                uiBt.onClick.Add(ed);

                btObj.name              = "answer" + answerCount++;
                bonusBts.Add(bt);
            }
        }

        //  배수버튼
        for (int i = 0; i < 4; i++) {
            N_BonusGameBt bt        = new N_BonusGameBt();
            GameObject btObj        = NGUITools.AddChild(multiBts, answerBtPre);
            btObj.transform.localPosition = new Vector3( startX + (sizeX * i ), 4f, 0);

            UILabel valueLaebl = btObj.transform.Find("Label").GetComponent<UILabel>();
            valueLaebl.fontSize = 80;
            valueLaebl.text = "0";

            UIButton uiBt = btObj.GetComponent<UIButton>();
            EventDelegate ed = new EventDelegate(this, "answerClick");
            uiBt.onClick.Add(ed);
            bt.uiButton = uiBt;
            bt.uiLabel = valueLaebl;

            btObj.name          = "multiBt" + i;
            bonusMultiBts.Add(bt);
        }

        // The multiplier row stays hidden until the third chip pick.
        multiBts.SetActive(false);
    }

    /// <summary>
    /// Places 12 line copies 51 units apart, from x = -281 to x = 280.
    /// </summary>
    void initBgLine() {

        float startX    = -281f;
        float sizeX     = 51f;

        for (int i = 0; i < 12; i++) {
            GameObject btObj = NGUITools.AddChild(lineBGContent, lineBGPre);
            btObj.transform.localPosition = new Vector3(startX + (sizeX * i), 0, 0);
        }
    }

    void showTotalWin() {
        // Example: chips 100, 200 and 300 with multiplier 5 give (100 + 200 + 300) * 5 = 3000.
        totalValue = (currentValues[0] + currentValues[1] + currentValues[2]) * currentValues[3];
        totalWinObj.transform.Find("winMoney").GetComponent<UILabel>().text    = GameManager.Instance.ToStringMoney(totalValue, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        totalWinObj.SetActive(true);
        totalWinObj.BroadcastMessage("startFadeIn", 1f);
        HotweenAnimation.MoveTo(resultObj.transform, Vector3.zero, 0, 1f, Holoville.HOTween.EaseType.AnimationCurve, null);
        StartCoroutine(callBackInterval());
    }

    IEnumerator callBackInterval() {
        yield return new WaitForSeconds(10f);

        if (callBackObj) {
            callBackObj.SendMessage("bounsGameResult", totalValue);
        }
    }

    public void sendCallBack() {
        // Cancels the pending ten-second send so the result goes out now. Called before
        // showTotalWin, it sends a totalValue of 0 and also stops any reveal still running.
        StopAllCoroutines();
        if (callBackObj) {
            callBackObj.SendMessage("bounsGameResult", totalValue);
        }
    }
    
    public void answerClick() {
        AudioManager.Instance.SetSound(AudioManager.eGameSound.SOUND_BTN_NORMAL_CLICK);
        answerPro();
    }

    void answerPro() {
        if (currentIndex >= 4) { 
            return;
        }
        
        // UIButton.current is the button whose click is being dispatched, so only that button is
        // flipped and disabled against a second pick.
        UIButton.current.BroadcastMessage("spriteFadeOut");
        UIButton.current.BroadcastMessage("startRotate");
        UIButton.current.enabled = false;
        
        long accInitAnser = 0;
        // Running chip sum shown as winChip, capped at three terms. Pick 1 shows answerValues[0],
        // pick 2 the first two summed, and pick 3 and the multiplier pick the first three.
        for (int i = 0; i <= currentIndex && i < 3; i++) {
            accInitAnser += answerValues[i];
        }
        
        resultObj.transform.Find("winChip").GetComponent<UILabel>().text    = GameManager.Instance.ToStringMoney(accInitAnser, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);

        UILabel answerLabel                 = UIButton.current.transform.Find("Label").GetComponent<UILabel>();
        // Shows the next value in sequence regardless of which button was hit, then advances
        // currentIndex.
        answerLabel.text                    = GameManager.Instance.ToStringMoney(answerValues[currentIndex++], GameManager.eMoneyPrintType.MONEY_TYPE_BONUS);
        answerLabel.color                   = Color.yellow;

        if (currentIndex == 3) {
            StartCoroutine(btObjChange());
        }
        else if (currentIndex == 4) {
            // On the multiplier pick, the label just set from answerValues[3] is replaced by the
            // winning multiplier multiValues[0].
            answerLabel.text                = multiValues[0].ToString();
            resultObj.transform.Find("multiLabel").GetComponent<UILabel>().text = "X " + multiValues[0];
            StartCoroutine(btObjChange());
        }
    }

    IEnumerator btObjChange() {
        // Chip stage: locks the grid, waits a second, then reveals the nine unpicked buttons with
        // answerValues 3 to 11, two frames apart, flipping every button.
        if (currentIndex == 3) {
            for (int i = 0; i < bonusBts.Count; i++) {
                bonusBts[i].uiButton.enabled    = false;
            }

            yield return new WaitForSeconds(1f);

            int tIndex                                                      = 3;
            for (int i = 0; i < bonusBts.Count; i++) {
                yield return 0;
                yield return 0;
                if (bonusBts[i].uiLabel.text                                == "0") {
                    bonusBts[i].uiLabel.text                                = GameManager.Instance.ToStringMoney(answerValues[tIndex++], GameManager.eMoneyPrintType.MONEY_TYPE_BONUS);
                }
                bonusBts[i].uiButton.BroadcastMessage("spriteFadeOut");
                bonusBts[i].uiButton.BroadcastMessage("startRotate");
            }

            yield return new WaitForSeconds(1f);
            
            multiBts.SetActive(true);
            // Parked 1000 units up so the tween below slides it in while the grid slides down.
            multiBts.transform.localPosition = Vector3.up * 1000f;

            HotweenAnimation.MoveTo(chipBts.transform, Vector3.down * 1000f, .5f, 1, Holoville.HOTween.EaseType.AnimationCurve, null);
            HotweenAnimation.MoveTo(multiBts.transform, Vector3.zero, .5f, 1f, Holoville.HOTween.EaseType.AnimationCurve, null);
        }
        else if (currentIndex == 4) {
            // Multiplier stage: the same reveal with multiValues 1 to 3 on the three unpicked
            // buttons, then the button area is hidden and the total shown.
            for (int i = 0; i < bonusMultiBts.Count; i++) {
                bonusMultiBts[i].uiButton.enabled = false;
            }

            yield return new WaitForSeconds(1f);

            int tIndex = 1;
            for (int i = 0; i < bonusMultiBts.Count; i++) {
                yield return 0;
                yield return 0;
                if (bonusMultiBts[i].uiLabel.text == "0") {
                    bonusMultiBts[i].uiLabel.text = multiValues[tIndex++].ToString();
                }
                bonusMultiBts[i].uiButton.BroadcastMessage("spriteFadeOut");
                bonusMultiBts[i].uiButton.BroadcastMessage("startRotate");
            }
            
            yield return new WaitForSeconds(1f);

            multiBts.transform.parent.gameObject.SetActive(false);

            showTotalWin();
        }
    }

    // Update is called once per frame
    void Update() {

    }

}

/// <summary>
/// Pairs a button with its label and, for chip buttons, the value assigned at build time.
/// </summary>
class N_BonusGameBt {
    public UIButton                 uiButton;
    public UILabel                  uiLabel;
    public long                     longValue;

}                          
