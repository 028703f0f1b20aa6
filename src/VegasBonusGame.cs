/*
 * Runs a pick-to-reveal bonus round drawn with tk2d text meshes and UI items. Three picks on a 3×4
 * grid reveal chip amounts, one pick among four multiplier buttons reveals the multiplier, and the
 * win is their sum times that multiplier. initBonusGame must supply values and build the buttons
 * first; each button's tk2dUIItem then calls answerClick on this object with itself. currentIndex
 * counts picks and steers answerPro and btObjChange, revealing values in click order rather than
 * by button. The total goes to the callback object once, after ten seconds or earlier through
 * sendCallBack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VegasBonusGame : MonoBehaviour {

    public GameObject               stopBts;
    public GameObject               totalWinObj;
    public GameObject               resultObj;
    public UILabel                  countDownLabel;
    public Transform                titleTran;
    public Transform                gameObj;

    /// <summary>
    /// multiValues[0] is the won multiplier and entries 1 to 3 fill the unpicked multiplier
    /// buttons, so four are needed.
    /// </summary>
    long[]                      multiValues;
    /// <summary>
    /// Chip amounts: entries 0 to 2 are won, entries 3 to 11 fill unpicked grid buttons, so twelve
    /// are needed.
    /// </summary>
    long[]                      answerValues;
    long[]                      ranMultiValues;
    public Spine.Unity.SkeletonAnimation    multiAni;
    public Spine.Unity.SkeletonAnimation    plusAni;
    int                         ranMultiIndex                       = 0;
    public Transform            answerBtPre;
    GameObject                  callBackObj;
    int                         currentValueIndex                   = 0;
    /// <summary>
    /// Set once the result has been handled. The timed send and sendCallBack therefore deliver it
    /// at most once between them.
    /// </summary>
    bool                        isSendResult                        = false;
    public Transform            chipBts;
    public Transform            multiBts;
    /// <summary>
    /// Picks made: 0 to 2 in the chip stage, 3 for the multiplier stage, 4 when finished.
    /// </summary>
    int                         currentIndex                        = 0;
    long                        totalValue                          = 0;

    List<VegasGameBt>           bonusBts                            = new List<VegasGameBt>();
    List<VegasGameBt>           bonusMultiBts                       = new List<VegasGameBt>(); 
    public bool[]               isRollEnds                          = new bool[3];
    public bool[]               isRollBreaks                        = new bool[3];
    long                        rightAnserValue                     = 2000;
    long[]                      currentValues                       = new long[4];

    

    // Use this for initialization
    void Start() {
        VegasSlotManager.sndPlayer.playSound(SoundPlay.SoundType.SFX_BONUS_SOUND1);
        HotweenAnimation.ScaleTo(titleTran, new Vector3(1f, 1f, 1f), 0f, .5f, Holoville.HOTween.EaseType.EaseOutBounce, titleTweenDone);
    }

    void titleTweenDone() {
        HotweenAnimation.MoveTo(titleTran, Vector3.up * 1000f, .5f, 1, Holoville.HOTween.EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(gameObj, Vector3.zero, .5f, 1, Holoville.HOTween.EaseType.AnimationCurve, null);
    }

    /// <summary>
    /// Must run before clicks; short arrays make the build or a later reveal throw
    /// IndexOutOfRangeException.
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
    /// Builds a new array reading p_lArr in the index order from N_Utils.getRandomNumsArr, without
    /// writing the input.
    /// </summary>
    public long[] shuffleLongArr(long[] p_lArr) {
        long[] depsLArr                         = new long[p_lArr.Length];
        int[] randomOrder                       = N_Utils.getRandomNumsArr(p_lArr.Length);

        for (int i = 0; i < randomOrder.Length; i++) {
            depsLArr[i]                         = p_lArr[randomOrder[i]];
        }

        return depsLArr;
    }

    /// <summary>
    /// Randomly reorders the input into ranMultiValues and places p_currentValue in a random one of
    /// three slots. The other two take the first reordered values unequal to it; for current 2 and
    /// order {2, 4, 8, 3}, the result holds 4 and 8 and ranMultiIndex ends at 2.
    /// </summary>
    public long[] makeMultiValueArr(long[] p_multiValues, long p_currentValue) {
        long[] results                          = new long[3];
        int[] randomOrder                       = N_Utils.getRandomNumsArr(p_multiValues.Length);

        ranMultiValues                          = new long[p_multiValues.Length];
        for (int i = 0; i < ranMultiValues.Length; i++) {
            ranMultiValues[i]                   = p_multiValues[randomOrder[i]];
        }
        
        randomOrder                             = N_Utils.getRandomNumsArr(3);
        results[randomOrder[0]]                 = p_currentValue;

        int count                               = 1;
        for (int i = 0; i < ranMultiValues.Length; i++) {
            if (p_currentValue != ranMultiValues[i]) {
                ranMultiIndex                   = i;
                results[randomOrder[count++]]   = ranMultiValues[i];
                if (count >= 3) {
                    break;
                }
            }
        }
        
        return results;
    }

    /// <summary>
    /// Columns at x = -202.77, -67.77, 67.23 and 202.23; chip rows at y = 116.496, -20.254 and
    /// -157.004; the multiplier row at y = 4.
    /// </summary>
    void initAnswerBts() {
        float startX    = -202.77f;
        float startY    = 116.496f;
        float sizeX     = 135f;
        float sizeY     = 136.75f;

        int answerCount = 0;
        for (int i = 0; i < 3; i++) {
            for (int j = 0; j < 4; j++) {
                VegasGameBt                 bt              = new VegasGameBt();
                Transform                   btObj           = Instantiate(answerBtPre);
                btObj.parent                                = chipBts;
                // Setting parent keeps the world scale, so the local scale is reset to one under
                // the new parent.
                btObj.localScale                            = Vector3.one;
                btObj.localPosition                         = new Vector3(startX + (sizeX * j), startY - (sizeY * i), -1f);

                tk2dTextMesh                valueLaebl      = btObj.transform.Find("Label").GetComponent<tk2dTextMesh>();
                // The label "0" marks an unrevealed button for btObjChange.
                valueLaebl.text                             = "0";
                bt.longValue                                = answerValues[answerCount];

                tk2dUIItem                  uiItem          = btObj.GetComponent<tk2dUIItem>();
                bt.uiItem                                   = uiItem;
                bt.uiText                                   = valueLaebl;
                bt.uiItem.sendMessageTarget                 = this.gameObject;
                // The item calls this method by name on this object, so answerClick must keep its
                // name and single tk2dUIItem parameter.
                bt.uiItem.SendMessageOnClickMethodName      = "answerClick";

                btObj.name                  = "answer" + answerCount++;
                bonusBts.Add(bt);
            }
        }

        //  배수버튼
        for (int i = 0; i < 4; i++) {
            VegasGameBt             bt              = new VegasGameBt();
            Transform               btObj           = Instantiate(answerBtPre);
            btObj.parent                            = multiBts;
            btObj.localScale                        = Vector3.one;
            btObj.localPosition                     = new Vector3(startX + (sizeX * i), 4f, -1f);

            tk2dTextMesh            valueLaebl      = btObj.transform.Find("Label").GetComponent<tk2dTextMesh>();
            valueLaebl.text                         = "0";
            // Multiplier labels are drawn three times larger than chip labels.
            valueLaebl.transform.localScale        *= 3f;

            tk2dUIItem              uiItem          = btObj.GetComponent<tk2dUIItem>();
            bt.uiItem                               = uiItem;
            bt.uiText                               = valueLaebl;
            bt.uiItem.sendMessageTarget             = this.gameObject;
            bt.uiItem.SendMessageOnClickMethodName  = "answerClick";

            
            btObj.name              = "multiBt" + i;
            bonusMultiBts.Add(bt);
        }

        multiBts.gameObject.SetActive(false);
    }

    void showTotalWin() {
        // Example: chips 50, 150 and 300 with multiplier 3 give 500 * 3 = 1500.
        totalValue = (currentValues[0] + currentValues[1] + currentValues[2]) * currentValues[3];
        totalWinObj.transform.Find("winMoney").GetComponent<tk2dTextMesh>().text    = GameManager.Instance.ToStringMoney(totalValue, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        totalWinObj.SetActive(true);
        HotweenAnimation.MoveTo(resultObj.transform, Vector3.up * 28f, 0, 1f, Holoville.HOTween.EaseType.AnimationCurve, null);
        StartCoroutine(callBackInterval());
    }

    /// <summary>
    /// Waits ten seconds, then sends the result unless sendCallBack already did.
    /// </summary>
    IEnumerator callBackInterval() {
        yield return new WaitForSeconds(10f);
        if (isSendResult) { 
            yield break;
        }

        if (callBackObj) {
            callBackObj.SendMessage("bounsGameResult", totalValue);
        }
        isSendResult    = true;
    }

    /// <summary>
    /// Stops the timed send and any running reveal, then sends unless already sent. The flag is set
    /// even when there is no callback object.
    /// </summary>
    public void sendCallBack() {
        StopAllCoroutines();
        if (isSendResult) { 
            return;
        }
        if (callBackObj) {
            callBackObj.SendMessage("bounsGameResult", totalValue);
        }
        isSendResult    = true;
    }
    
    public void answerClick(tk2dUIItem p_item) {
        VegasSlotManager.sndPlayer.playSound(SoundPlay.SoundType.SFX_COMMON_CLICK);
        answerPro(p_item);
    }

    void answerPro(tk2dUIItem p_item) {
        if (currentIndex >= 4) { 
            return;
        }
        
        p_item.BroadcastMessage("spriteFadeOut");
        p_item.BroadcastMessage("startRotate");
        // Turning off only the clicked item's collider stops further clicks on it.
        p_item.GetComponent<Collider>().enabled = false;
        
        long accInitAnser = 0;
        // Sum of won chips so far, at most three: pick 1 shows answerValues[0] and later picks add
        // the next, up to the first three.
        for (int i = 0; i <= currentIndex && i < 3; i++) {
            accInitAnser += answerValues[i];
        }
        
        resultObj.transform.Find("winChip").GetComponent<tk2dTextMesh>().text    = GameManager.Instance.ToStringMoney(accInitAnser, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);

        tk2dTextMesh answerLabel        = p_item.transform.Find("Label").GetComponent<tk2dTextMesh>();
        // Shows the next value in sequence whatever item was clicked, then advances currentIndex.
        answerLabel.text                = GameManager.Instance.ToStringMoney(answerValues[currentIndex++], GameManager.eMoneyPrintType.MONEY_TYPE_BONUS);
        answerLabel.color               = Color.yellow;

        if (currentIndex == 3) {
            StartCoroutine(btObjChange());
        }
        else if (currentIndex == 4) {
            // The multiplier pick replaces the answerValues[3] text with the won multiplier.
            answerLabel.text            = multiValues[0].ToString();
            resultObj.transform.Find("multiLabel").GetComponent<tk2dTextMesh>().text = "X " + multiValues[0];
            StartCoroutine(btObjChange());
        }
    }

    IEnumerator btObjChange() {
        // Chip stage: disables all grid colliders, waits, reveals the nine unpicked buttons with
        // answerValues 3 to 11 two frames apart, then swaps in the multiplier row.
        if (currentIndex == 3) {
            for (int i = 0; i < bonusBts.Count; i++) {
                bonusBts[i].uiItem.GetComponent<Collider>().enabled    = false;
            }

            yield return new WaitForSeconds(1f);

            int tIndex                                                      = 3;
            for (int i = 0; i < bonusBts.Count; i++) {
                yield return 0;
                yield return 0;
                if (bonusBts[i].uiText.text                                == "0") {
                    bonusBts[i].uiText.text                                = GameManager.Instance.ToStringMoney(answerValues[tIndex++], GameManager.eMoneyPrintType.MONEY_TYPE_BONUS);
                }
                bonusBts[i].uiItem.BroadcastMessage("spriteFadeOut");
                bonusBts[i].uiItem.BroadcastMessage("startRotate");
            }

            yield return new WaitForSeconds(1f);
            
            multiBts.gameObject.SetActive(true);
            // Parked above so the tween slides it in while the grid slides down.
            multiBts.localPosition = Vector3.up * 1000f;

            HotweenAnimation.MoveTo(chipBts.transform, Vector3.down * 1000f, .5f, 1, Holoville.HOTween.EaseType.AnimationCurve, null);
            HotweenAnimation.MoveTo(multiBts.transform, Vector3.zero, .5f, 1f, Holoville.HOTween.EaseType.AnimationCurve, null);
        }
        else if (currentIndex == 4) {
            // Multiplier stage: reveals multiValues 1 to 3 on the unpicked buttons, hides
            // multiBts' parent and shows the total.
            for (int i = 0; i < bonusMultiBts.Count; i++) {
                bonusMultiBts[i].uiItem.GetComponent<Collider>().enabled = false;
            }

            yield return new WaitForSeconds(1f);

            int tIndex = 1;
            for (int i = 0; i < bonusMultiBts.Count; i++) {
                yield return 0;
                yield return 0;
                if (bonusMultiBts[i].uiText.text == "0") {
                    bonusMultiBts[i].uiText.text = multiValues[tIndex++].ToString();
                }
                bonusMultiBts[i].uiItem.BroadcastMessage("spriteFadeOut");
                bonusMultiBts[i].uiItem.BroadcastMessage("startRotate");
            }
            
            yield return new WaitForSeconds(1f);

            multiBts.parent.gameObject.SetActive(false);

            showTotalWin();
        }
    }

    // Update is called once per frame
    void Update() {

    }

}

/// <summary>
/// Pairs a tk2d item with its text mesh and, for chip buttons, the value assigned at build time.
/// </summary>
class VegasGameBt {
    public tk2dUIItem                  uiItem;
    public tk2dTextMesh                uiText;
    public long                     longValue;

}                          
