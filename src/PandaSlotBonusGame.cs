/*
 * Runs a pick-a-box bonus round. setResult stores the bonus packet, sets up three bombs and sets
 * how many boxes may be opened, and it must be called before any click counts. Enabling the object
 * resets boxes, bomb icons and totals, then plays the intro banner. Each click reveals the next
 * prize in click order: money is added to the winnings, and a factor is multiplied into the
 * multiplier. An empty prize uses up a bomb. When the pick quota or the bombs run out, the
 * remaining boxes are revealed and a perfect or game-over banner is shown. The object then hides
 * and reports winnings times multiplier to the slot manager.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Holoville.HOTween;

public class PandaSlotBonusGame : MonoBehaviour
{
    public delegate void PandaSlotCallBackVoid();
    /// <summary>
    /// Set by checkEnd after its delay. Until then, either end condition may start the end
    /// sequence.
    /// </summary>
    bool sent = false;

    PandaSlotManager slotManager;
    PandaSlotObjManager objManager;

    public GameObject startBG_MSG;
    public GameObject endBG_MSG;

    long _gainMoney = 0;
    /// <summary>
    /// The setter refreshes the winnings label on every assignment, including the += in
    /// totalMoneyUpdateInterval.
    /// </summary>
    long gainMoney
    {
        get { return _gainMoney; }
        set { 
            _gainMoney = value;
            winningsText.text = GameManager.Instance.ToStringMoney(_gainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
    }

    long _multi = 0;
    /// <summary>
    /// The setter shows the value with an x prefix, e.g. 3 becomes "x3". It is reset to 1 per round
    /// so that factors multiply correctly.
    /// </summary>
    long multi
    {
        get { return _multi; }
        set
        {
            _multi = value;
            multipleText.text = "x" + _multi.ToString();
        }
    }
    int failCnt = 0;


    public PandaBonusBox[] rewardBoxes;
    public SkeletonAnimation[] bombsCnt;
    public tk2dTextMesh winningsText;
    public tk2dTextMesh multipleText;
    public Transform bombPos;
    public Transform pandaBomb;

    int bombCnt = 0;
    /// <summary>
    /// Counts down once per click. totalOpenableBoxCnt - remainOpenableBoxCount is the packet index
    /// of the next prize: with 5 openable and 2 opened, the index is 2.
    /// </summary>
    int remainOpenableBoxCount = 0;
    int totalOpenableBoxCnt = 0;

    MS_SL81_BONUS_INFO pck;

    /// <summary>
    /// Holds banner and bomb tweens so the next round's intro can destroy any still running.
    /// </summary>
    Tweener[] tweeners = new Tweener[5];

    void Awake()
    {
        slotManager = GameObject.FindObjectOfType<PandaSlotManager>();
        objManager = GameObject.FindObjectOfType<PandaSlotObjManager>();
    }

    void Start()
    {
    }

    void Update()
    {

    }


    /// <summary>
    /// Each activation starts a fresh round and pauses the background music for it.
    /// </summary>
    void OnEnable()
    {
        PandaSlotManager.sndPlayer.BGMPause();
        PandaSlotManager.sndPlayer.playSound(11);
        showRewardBoxes();
    }


    void showRewardBoxes()
    {
        if (rewardBoxes != null)
        {
            foreach (PandaBonusBox box in rewardBoxes)
                box.Reset();
        }

        // Restores every bomb icon to its looping first animation, because bombAni switches icons
        // to the one-shot "bomb" animation and hides them.
        for (int i = 0; i < bombsCnt.Length; ++i)
        {
            bombsCnt[i].gameObject.SetActive(true);
            bombsCnt[i].AnimationName = PandaBonusBox.aniNames[0];
            bombsCnt[i].loop = true;
            bombsCnt[i].Reset();
        }
        
        failCnt = 0;
        gainMoney = 0;
        multi = 1;
        sent = false;
        winningsText.text = GameManager.Instance.ToStringMoney(0, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        multipleText.text = "x1";
        StartCoroutine(StartGameMSG());
    }

    IEnumerator StartGameMSG()
    {

        for (int i = 0; i < tweeners.Length; ++i)
        {
            if (tweeners[i] != null)
                HotweenAnimation.DestoryAnimation(tweeners[i]);
            tweeners[i] = null;
        }

        // The banner pops down from 3.5x toward 0.95x and settles at normal size. It holds for two
        // seconds, then slides off to the right.
        yield return new WaitForSeconds(0.2f);

        startBG_MSG.gameObject.SetActive(true);
        startBG_MSG.transform.localPosition = Vector3.back*50;
        tweeners[0] = HotweenAnimation.ScaleFromTo(startBG_MSG.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0.0f, 0.1f, EaseType.Linear, null, 0, LoopType.Yoyo);
        tweeners[1] = HotweenAnimation.ScaleTo(startBG_MSG.transform, Vector3.one, 0.16f, 0.05f, EaseType.Linear);
        yield return new WaitForSeconds(2f);
        tweeners[2] = HotweenAnimation.MoveTo(startBG_MSG.transform, Vector3.right * 1200, 0.0f, 0.5f, EaseType.Linear);
        yield return new WaitForSeconds(0.5f);

    }

    void OnClickBox(tk2dUIItem item)
    {
        // Ignores clicks before setResult and after the pick quota is used up.
        if (remainOpenableBoxCount == 0)
            return;

        PandaBonusBox box = item.gameObject.GetComponent<PandaBonusBox>();

        if (box.IsOpen() || totalOpenableBoxCnt - remainOpenableBoxCount < 0)
            return;

        PandaSlotManager.sndPlayer.playSound(12);
        long boxMoney = 0;
        // Type 1 is money, bet times pack value: a bet of 100 with pack 5 gives 500. Type 2 passes
        // the pack value as a multiplier factor. Any other type leaves boxMoney at 0.
        if (pck.bPresentType[totalOpenableBoxCnt - remainOpenableBoxCount] == 1)
        {
            boxMoney = pck.dwBetMoney * pck.bPresentPack[totalOpenableBoxCnt - remainOpenableBoxCount];
            StartCoroutine(totalMoneyUpdateInterval(boxMoney));
        }
        else if (pck.bPresentType[totalOpenableBoxCnt - remainOpenableBoxCount] == 2)
        {
            boxMoney = pck.bPresentPack[totalOpenableBoxCnt - remainOpenableBoxCount];
            StartCoroutine(totalMultiUpdateInterval(boxMoney));
        }

        box.Open(pck.bPresentType[totalOpenableBoxCnt - remainOpenableBoxCount], boxMoney, true);

        // Any zero boxMoney counts as a bomb hit while bombs remain.
        if (boxMoney == 0 && bombCnt > 0)
        {
            // The clone is parented to the box to take its position, then moved to the box's
            // parent so it can fly to bombPos in that space. It is destroyed after 3.5 seconds.
            Transform temp = Transform.Instantiate(pandaBomb);
            GameObject.Destroy(temp.gameObject, 3.5f);
            temp.parent = box.transform;
            temp.localPosition = Vector3.back;
            temp.gameObject.SetActive(true);
            temp.parent = box.transform.parent;
            
            tweeners[3] = HotweenAnimation.MoveTo(temp, bombPos.localPosition, 0.9f, 1.0f, EaseType.Linear);

            StartCoroutine(bombAni());
        }


        // Decremented only after the prize index above has been read, so the next click gets the
        // next prize.
        remainOpenableBoxCount--;

        if (!sent && remainOpenableBoxCount == 0)
        {
            StartCoroutine(checkEnd());
        }
    }

    IEnumerator bombAni()
    {
        // Decremented at once so a quick second hit takes the next icon (3 gives icon 2, then 1,
        // then 0). idx keeps this icon for hiding after the wait.
        bombCnt--;
        int idx = bombCnt;

        bombsCnt[bombCnt].AnimationName = "bomb";
        bombsCnt[bombCnt].loop = false;

        bombsCnt[bombCnt].Reset();
        yield return new WaitForSeconds(1.5f);
        PandaSlotManager.sndPlayer.playSound(15);
        bombsCnt[idx].gameObject.SetActive(false);
        // Losing the last bomb ends the round even if picks remain.
        if (!sent && bombCnt <= 0)
        {
            Debug.Log("bomb count : " + bombCnt + " /// check END");
            StartCoroutine(checkEnd());
        }
    }

    IEnumerator checkEnd()
    {
        yield return new WaitForSeconds(1.133f);
        sent = true;
        StartCoroutine(showAllBox(rewardBoxes, totalOpenableBoxCnt, true, onRewardAllShowed));
    }

    public void onRewardAllShowed()
    {
        StartCoroutine(CloseGameAni());
    }

    /// <summary>
    /// Fills each unopened box, in array order, with packet prizes starting at openedIndex.
    /// checkEnd passes totalOpenableBoxCnt, so these prizes come after the pickable ones. The false
    /// flag marks the reveals as shown only.
    /// </summary>
    IEnumerator showAllBox(PandaBonusBox[] boxes, int openedIndex, bool p_isBet = false, PandaSlotCallBackVoid p_callBack = null)
    {        
        yield return new WaitForSeconds(2f);

        for (int i = 0; i < boxes.Length; i++)
        {
            if (!boxes[i].IsOpen())
            {
                if (pck.bPresentType[openedIndex] == 1)
                {
                    // Money prizes are computed in long, bet times pack value, as in OnClickBox.
                    boxes[i].Open(pck.bPresentType[openedIndex], (long)pck.dwBetMoney * (long)pck.bPresentPack[openedIndex], false);
                }
                else
                {
                    boxes[i].Open(pck.bPresentType[openedIndex], pck.bPresentPack[openedIndex], false);
                }
                openedIndex++;
            }
        }

        yield return new WaitForSeconds(1f);

        if (p_callBack != null)
            p_callBack();

    }


    IEnumerator totalMoneyUpdateInterval(long p_boxMoney)
    {
        // The delay lets the box's open animation show before the label changes.
        yield return new WaitForSeconds(0.3f);
        gainMoney += p_boxMoney;
    }

    IEnumerator totalMultiUpdateInterval(long p_boxMoney)
    {
        yield return new WaitForSeconds(0.3f);
        multi *= p_boxMoney;
    }

    IEnumerator CloseGameAni()
    {
        yield return new WaitForSeconds(0.5f);
        // All bombs used means game over. Otherwise the round is perfect and advances the
        // perfect-bonus quest.
        if (bombCnt <= 0)
        {
            endBG_MSG.GetComponent<SkeletonAnimation>().AnimationName = "gameover";
            PandaSlotManager.sndPlayer.playOneSound((int)PandaSlotManager.SOUND_TYPE.VOICE_BONUS_FAIL, 1.6f);
        }
        else
        {
            endBG_MSG.GetComponent<SkeletonAnimation>().AnimationName = "perfect";
            QuestManager.Instance.CheckCompleteQuest(QuestManager.QUEST_KINDTYPE.TYPE_PANDA_BONUSPERFECT, 1);
            PandaSlotManager.sndPlayer.playOneSound((int)PandaSlotManager.SOUND_TYPE.VOICE_BONUS_PERFECT, 1.6f);
        }
        endBG_MSG.SetActive(true);

        yield return new WaitForSeconds(1.84f);
        endBG_MSG.GetComponent<SkeletonAnimation>().Reset();
        endBG_MSG.SetActive(false);

        if (rewardBoxes != null)
        {
            foreach (PandaBonusBox box in rewardBoxes)
                box.Reset();
        }

        PandaSlotManager.sndPlayer.pauseBGMPlay();
        this.gameObject.SetActive(false);

        // The payout is winnings times multiplier, e.g. 500 × 3 = 1500.
        slotManager.bonusResultClose(gainMoney* multi, 0);
    }

    public void setResult(MPSC_SL81_BONUS_RESULT p_pck)
    {
        // Every round starts with three bombs, and the pick quota comes from the packet's present
        // count.
        bombCnt = 3;
        pck = p_pck.bonusInfo;
        remainOpenableBoxCount = pck.bPresentCnt;
        totalOpenableBoxCnt = remainOpenableBoxCount;
        Debug.LogWarning("BonusGame : totalOpenableBoxCnt : " + totalOpenableBoxCnt + " //  remainOpenableBoxCount : " + remainOpenableBoxCount);
    }
}
