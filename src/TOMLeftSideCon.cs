/*
 * Shows the free spin gauge as a row of filled boxes on a Spine animation, reading FreeSpin_Gauge
 * from the scene's TOMSlotManager. On enable it copies the gauge into TempFreeSpin_Gauge and jumps
 * straight to the looping clip for the current count. initLeftSideInfo plays the fill clip for box
 * idx + 1 and switches to the loop clip once the gauge is no higher than that box; counts of six
 * or more share the six-box loop.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class TOMLeftSideCon : MonoBehaviour
{
    public SkeletonAnimation leftAni;

    TOMSlotManager slotMgr;    

    void Start()
    {
        leftAni.enabled = true;
    }

    void Update()
    {

    }

    void Awake()
    {        
        // Looked up in Awake, which runs before OnEnable, so OnEnable can already read the gauge.
        slotMgr = FindObjectOfType<TOMSlotManager>();
    } 

    void OnEnable()
    {
        slotMgr.TempFreeSpin_Gauge = slotMgr.FreeSpin_Gauge;
        StartLeftSideAnimationinit();
    }

    public void initLeftSideInfo(int idx)
    {                
        StartLeftSideAnimation(idx);
    }

    void StartLeftSideAnimation(int idx)
    {        
        StartCoroutine(StartAni(idx));
    }

    IEnumerator StartAni(int idx)
    {
        if (idx == 2)
           QuestManager.Instance.CheckCompleteQuest(Quest.eACTION.TOM_SPIN_GAUGE_3_1STEP_CLEAR, 1);
        // idx is zero-based: idx 2 plays "3box", and that same index also reports the three-box
        // quest action.
        leftAni.state.SetAnimation(0, string.Format("{0}{1}", (idx + 1), "box"), false);
        TOMSlotManager.sndPlayer.playSound(15, 1f);
        yield return new WaitForSeconds(1.5f);
                    
        // When the gauge is already past this box, the non-looping fill clip stays current.
        if (slotMgr.FreeSpin_Gauge <= (idx + 1))
        {
            StopAni();
        }
    }

    public void StopAni()
    {
        if (slotMgr.FreeSpin_Gauge >= 6)
        {
            leftAni.state.SetAnimation(0, string.Format("{0}{1}", 6, "box_loop"), true);
        }
        else
        {
            leftAni.state.SetAnimation(0, string.Format("{0}{1}", (int)slotMgr.FreeSpin_Gauge, "box_loop"), true);
        }
    }    

    void StartLeftSideAnimationinit()
    {
        Debug.Log("LeftSideInfo Gauge : " + slotMgr.FreeSpin_Gauge );
        // A gauge of 0 plays "idle" once; the else-if chain below starts anew, so 0 matches none
        // of its branches.
        if (slotMgr.FreeSpin_Gauge == 0)
        {
            leftAni.state.SetAnimation(0, "idle", false);
        }
        if (slotMgr.FreeSpin_Gauge == 1)
        {
            leftAni.state.SetAnimation(0, "1box_loop", true);
        }
        else if (slotMgr.FreeSpin_Gauge == 2)
        {
            leftAni.state.SetAnimation(0, "2box_loop", true);
        }        
        else if (slotMgr.FreeSpin_Gauge == 3)
        {
            leftAni.state.SetAnimation(0, "3box_loop", true);
        }        
        else if (slotMgr.FreeSpin_Gauge == 4)
        {
            leftAni.state.SetAnimation(0, "4box_loop", true);
        }
        else if (slotMgr.FreeSpin_Gauge == 5)
        {
            leftAni.state.SetAnimation(0, "5box_loop", true);
        }
        else if (slotMgr.FreeSpin_Gauge >= 6)
        {
            leftAni.state.SetAnimation(0, "6box_loop", true);
        }
    }
}
