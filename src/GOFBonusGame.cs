/*
 * Runs a pick-a-box bonus round whose prizes come from a server packet. Enabling the object slides
 * the board down, stops the music and resets every prize slot and box, with clicks disabled until
 * bonusGamePacketCheck stores the packet. Each click reveals the next bPresentType entry in pick
 * order, so the box chosen never changes the prize. BonusGameSelectEffect then flies a particle to
 * the next free slot of that prize row. After bApplyCnt picks, EndGame reveals the rest, slides
 * the board away and hands bRewardType to the slot manager.
 */
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;


/// <summary>
/// 금붕어 파티 개발 - 보너스 처리 (버튼 부분 처리)
/// </summary>
public class GOFBonusGame : MonoBehaviour
{

    GOFSlotManager slotManager;
    GOFSlotObjManager objManager;

    public Transform BonusGameBGObj;
    private Vector3 BonusGameBGOriginPos;

    private MPSC_SL90_BONUS_INFO infoPck;

    /// <summary>
    /// Next free slot in each prize row; OnEnable resets all four to 0, and the reset loops cover
    /// slots 0 to 2 of each row.
    /// </summary>
    private int obj0Cnt = 0;
    private int obj1Cnt = 1;
    private int obj2Cnt = 2;
    private int obj3Cnt = 3;

    public GameObject[] matchObj0;
    public GameObject[] matchObj1;
    public GameObject[] matchObj2;
    public GameObject[] matchObj3;

    /// <summary>
    /// Boxes are looked up by their GameObject name, so each clickable box object must be named
    /// with its index as a plain integer.
    /// </summary>
    public SkeletonAnimation[] selectBtns;

    public Transform bonusEff;

    /// <summary>
    /// -1 marks an unpicked box, and a picked box stores its own index; selectBtns must not be
    /// longer than these 12 entries.
    /// </summary>
    private int[] collectBtnCheck = new int[12];

    private int clickBtn = -1;

    /// <summary>
    /// Index of the next bPresentType entry; it advances once per pick and, in EndGame, once per
    /// unpicked box.
    /// </summary>
    private int presentPackCnt = 0;

    private void OnEnable()
    {
        this.slotManager = GameObject.FindObjectOfType<GOFSlotManager>();
        this.objManager = GameObject.FindObjectOfType<GOFSlotObjManager>();

        // -36.4 is the board's shown Y; EndGame later sends it up to 490.
        float bonusY = -36.4f;
        BonusGameBGOriginPos = BonusGameBGObj.localPosition;
        HotweenAnimation.MoveTo(BonusGameBGObj,
        new Vector3(BonusGameBGObj.localPosition.x, bonusY, BonusGameBGObj.localPosition.z),
            0f, 1.500f, EaseType.EaseInBack, null);

        GOFSlotManager.sndPlayer.stopBGM();
        GOFSlotManager.sndPlayer.playSound(7);

        for (int i = 0; i < 3; i++)
        {
            matchObj0[i].SetActive(false);
            matchObj1[i].SetActive(false);
            matchObj2[i].SetActive(false);
            matchObj3[i].SetActive(false);

            matchObj0[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj0[i].GetComponent<SkeletonAnimation>().Reset();
            matchObj1[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj1[i].GetComponent<SkeletonAnimation>().Reset();
            matchObj2[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj2[i].GetComponent<SkeletonAnimation>().Reset();
            matchObj3[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj3[i].GetComponent<SkeletonAnimation>().Reset();
        }

        this.obj0Cnt = 0;
        this.obj1Cnt = 0;
        this.obj2Cnt = 0;
        this.obj3Cnt = 0;

        this.clickBtn = -1;
        this.presentPackCnt = 0;

        for( int i=0; i< this.selectBtns.Length ; i++)
        {
            this.selectBtns[i].AnimationName = "idle";
            this.selectBtns[i].loop = true;
            this.selectBtns[i].Reset();
            // Colliders stay off until bonusGamePacketCheck runs, so no click can read infoPck
            // before it is set.
            this.selectBtns[i].GetComponent<BoxCollider>().enabled = false;
        }

        for( int i=0; i<this.collectBtnCheck.Length ; i++)
        {
            this.collectBtnCheck[i] = -1;
        }
    }


    /// <summary>
    /// Stores the packet that every later click reads, then enables every box; the logging loop
    /// reads 12 bPresentType entries.
    /// </summary>
    public void bonusGamePacketCheck(MPSC_SL90_BONUS_INFO pck)
    {
        infoPck = pck;

        Debug.Log("MS_SL90_BONUS_INFO   bApplyCnt = " + pck.bonusInfo.bApplyCnt);

        for( int i=0;i<12;i++)
        {
            Debug.Log("MS_SL90_BONUS_INFO   bPresentType = " + pck.bonusInfo.bPresentType[i]);
        }

        Debug.Log("MS_SL90_BONUS_INFO   n64BetMoney = " + pck.bonusInfo.n64BetMoney);


        for( int i=0; i< this.selectBtns.Length; i++)
        {
            this.selectBtns[i].GetComponent<BoxCollider>().enabled = true;
        }
    }


    /// <summary>
    /// All boxes are disabled first, so a second click cannot start another reveal before this one
    /// finishes. Prize type 1 plays win_10, 2 win_5, 3 win_3 and any other value win_1, each
    /// followed by its looping variant.
    /// </summary>
    private void OnClickBox(tk2dUIItem item)
    {
        GOFSlotManager.sndPlayer.playSound(15);

        for( int i=0; i< this.selectBtns.Length; i++)
        {
            this.selectBtns[i].GetComponent<BoxCollider>().enabled = false;
        }

        // 가져 갈 수 있는 패킷의 종류임

        if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 1)    //  100
        {
            selectBtns[int.Parse(item.name)].state.SetAnimation(0, "win_10", false);
            selectBtns[int.Parse(item.name)].state.AddAnimation(0, "win_10_loop", true, 0.0f);
        }
        else if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 2)   //  50
        {
            selectBtns[int.Parse(item.name)].state.SetAnimation(0, "win_5", false);
            selectBtns[int.Parse(item.name)].state.AddAnimation(0, "win_5_loop", true, 0.0f);
        }
        else if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 3)   //  30
        {
            selectBtns[int.Parse(item.name)].state.SetAnimation(0, "win_3", false);
            selectBtns[int.Parse(item.name)].state.AddAnimation(0, "win_3_loop", true, 0.0f);
        }
        else  //  10
        {
            selectBtns[int.Parse(item.name)].state.SetAnimation(0, "win_1", false);
            selectBtns[int.Parse(item.name)].state.AddAnimation(0, "win_1_loop", true, 0.0f);
        }

        // Marking the box as taken keeps it from being re-enabled and from getting a no_ animation
        // in EndGame.
        this.collectBtnCheck[int.Parse(item.name)] = int.Parse(item.name);

        this.clickBtn = int.Parse(item.name);

        // The clicked box's transform is where the particle starts.
        StartCoroutine("BonusGameSelectEffect", item.gameObject.transform);

    }

    /// <summary>
    /// Timing: 1.1 s for the win animation, then a particle that lives 1.15 s, then 1.2 s more
    /// before the slot lights up.
    /// </summary>
    private IEnumerator BonusGameSelectEffect(Transform buttonTransform)
    {
        yield return new WaitForSeconds(1.1f);

        Transform tpaticleObj = Instantiate(bonusEff);
        Destroy(tpaticleObj.gameObject, 1.15f);
        // Changing a transform's parent keeps its world position, so the 1.0 s move starts 50
        // units in front of the box and ends on the slot.
        tpaticleObj.parent = buttonTransform;
        tpaticleObj.localPosition = Vector3.back * 50.0f;

        GOFSlotManager.sndPlayer.playSound(16);
        
        if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 1)    //  100
        {
            tpaticleObj.parent = matchObj0[obj0Cnt].transform.parent;
            HotweenAnimation.MoveTo(tpaticleObj,
            matchObj0[obj0Cnt].transform.localPosition,
            0f, 1.0f,
            EaseType.Linear, null);
        }
        else if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 2)//  50
        {
            tpaticleObj.parent = matchObj1[obj1Cnt].transform.parent;
            HotweenAnimation.MoveTo(tpaticleObj,
            matchObj1[obj1Cnt].transform.localPosition,
            0f, 1.0f,
            EaseType.Linear, null);
        }
        else if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 3)   //  30
        {
            tpaticleObj.parent = matchObj2[obj2Cnt].transform.parent;
            HotweenAnimation.MoveTo(tpaticleObj,
            matchObj2[obj2Cnt].transform.localPosition,
            0f, 1.0f,
            EaseType.Linear, null);
        }
        else     //  10
        {
            tpaticleObj.parent = matchObj3[obj3Cnt].transform.parent;
            HotweenAnimation.MoveTo(tpaticleObj,
            matchObj3[obj3Cnt].transform.localPosition,
            0f, 1.0f,
            EaseType.Linear, null);
        }

        yield return new WaitForSeconds(1.2f);

        GOFSlotManager.sndPlayer.playSound(17);

        // Type 1 fills row 0, type 2 row 1, type 3 row 2 and type 4 row 3, and that row's counter
        // moves on. Example: a second type-2 pick lights matchObj1[1].
        switch (infoPck.bonusInfo.bPresentType[presentPackCnt])
        {
            case 1:     // 100
                matchObj0[obj0Cnt].SetActive(true);
                matchObj0[obj0Cnt].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "10_free", false);
                matchObj0[obj0Cnt].GetComponent<SkeletonAnimation>().state.AddAnimation(0,"10_free_loop", true, 0.0f);
                obj0Cnt++;
                break;
            case 2:     // 50
                matchObj1[obj1Cnt].SetActive(true);
                matchObj1[obj1Cnt].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "5_free", false);
                matchObj1[obj1Cnt].GetComponent<SkeletonAnimation>().state.AddAnimation(0,"5_free_loop", true, 0.0f);
                obj1Cnt++;
                break;
            case 3:     // 30
                matchObj2[obj2Cnt].SetActive(true);
                matchObj2[obj2Cnt].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "3_free", false);
                matchObj2[obj2Cnt].GetComponent<SkeletonAnimation>().state.AddAnimation(0, "3_free_loop", true, 0.0f);
                obj2Cnt++;
                break;
            case 4:     // 10
                matchObj3[obj3Cnt].SetActive(true);
                matchObj3[obj3Cnt].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "1_free", false);
                matchObj3[obj3Cnt].GetComponent<SkeletonAnimation>().state.AddAnimation(0, "1_free_loop", true, 0.0f);
                obj3Cnt++;
                break;
        }

        // Example: with bApplyCnt 3, the third pick leaves presentPackCnt at 3 and ends the round;
        // before that, only boxes still at -1 get their colliders back.
        presentPackCnt++;

        if(infoPck.bonusInfo.bApplyCnt <= presentPackCnt )
        {
            StartCoroutine("EndGame");
        }
        else
        {
            for (int i = 0; i < this.selectBtns.Length; i++)
            {
                if (this.collectBtnCheck[i] == -1)
                {
                    this.selectBtns[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Unpicked boxes, scanned in index order, take the remaining bPresentType entries. Example:
    /// with 12 boxes and 3 picks, entries 3 to 11 go to the nine unpicked boxes as no_10, no_5,
    /// no_3 or no_1.
    /// </summary>
    IEnumerator EndGame()
    {
        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < this.selectBtns.Length; i++)
        {
            if (this.collectBtnCheck[i] == -1)
            {
                if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 1)
                {
                    selectBtns[i].state.SetAnimation(0, "no_10", false);
                }
                else if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 2)
                {
                    selectBtns[i].state.SetAnimation(0, "no_5", false);
                }
                else if (infoPck.bonusInfo.bPresentType[presentPackCnt] == 3)
                {
                    selectBtns[i].state.SetAnimation(0, "no_3", false);
                }
                else
                {
                    selectBtns[i].state.SetAnimation(0, "no_1", false);
                }

                presentPackCnt++;
            }
        }

        yield return new WaitForSeconds(1.8f);

        Debug.Log("BonusGame End");
        // The flag is set before the board leaves, while bonusResultClose runs about 2.6 s later,
        // after the 2.0 s wait and three 0.2 s clean-up steps.
        this.slotManager.bPlayBonusGame = true;

        HotweenAnimation.MoveTo(BonusGameBGObj,
        new Vector3(BonusGameBGObj.localPosition.x, 490f, BonusGameBGObj.localPosition.z),
            0f, 1.500f, EaseType.Linear, null);

        yield return new WaitForSeconds(2.0f);

        // Slots are reset to nothing and hidden one index at a time, 0.2 s apart, so they
        // disappear in three steps.
        for (int i = 0; i < 3; i++)
        {
            matchObj0[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj0[i].GetComponent<SkeletonAnimation>().Reset();
            matchObj1[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj1[i].GetComponent<SkeletonAnimation>().Reset();
            matchObj2[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj2[i].GetComponent<SkeletonAnimation>().Reset();
            matchObj3[i].GetComponent<SkeletonAnimation>().AnimationName = "nothing";
            matchObj3[i].GetComponent<SkeletonAnimation>().Reset();
            yield return new WaitForSeconds(0.200f);

            matchObj0[i].SetActive(false);
            matchObj1[i].SetActive(false);
            matchObj2[i].SetActive(false);
            matchObj3[i].SetActive(false);
        }

        this.slotManager.bonusResultClose( infoPck.bonusInfo.bRewardType );
    }

}
