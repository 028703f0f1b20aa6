/*
 * Runs the dragon box-picking bonus round. OnEnable resets the scene, drops the dragon in and
 * slides the boxes into place. setResult must supply the server packet before clicks count,
 * because OnClickBox takes rewards from bPresentType and bPresentMultiply in the order the boxes
 * are picked, not by which box was clicked. Each pick uses one chance and one openable slot. Once
 * the last slot is used, showAllBox runs once to reveal the remaining boxes from the later packet
 * entries and then calls onRewardAllShowed, whose CloseGameAni hides the round and passes the
 * gathered money and free-spin count to the slot manager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;
using Spine.Unity;

public class GDBonusGame : MonoBehaviour
{
	/// <summary>
	/// 드래곤
	/// </summary>
	public Transform dragonAni;

	private Vector3 dragonFirstPos;
	private Vector3 firstDragonScale;

	private GDSlotManager slManager;
	
	/// <summary>
	/// 알컨테이너
	/// </summary>
	public Transform ballsTran;

	/// <summary>
	/// 10개의 상자
	/// </summary>
	public Transform[] boxes;//.. 실제 보이게 되는 상자
	private GDBonusBox[] rewardBoxes;//숨겨져있는 상자
	private Vector3[] boxFirstPos;

	/// <summary>
	/// Holds the off-screen positions, indexed like boxes, so it needs at least as many entries as
	/// boxes because initGame and CloseGameAni index it per box.
	/// </summary>
	public Vector3[] boxOutPos;//4/3
	/// <summary>
	/// 보너스게임 텍스트
	/// </summary>
	public GameObject bonusGameTxt;

	/// <summary>
	/// Guards showAllBox so it starts only once per round, even though every click schedules its
	/// own OnOpenBoxAni.
	/// </summary>
	private bool sent;
	
	public tk2dTextMesh chanceTxt;
	private int _nowChanceCnt;

	/// <summary>
	/// remainOpenableBoxCount counts down from bPresentTotalCnt, and totalOpenableBoxCnt minus it
	/// is the index of the next packet entry; for example, a total of 5 with 3 remaining gives
	/// entry 2.
	/// </summary>
	private int remainOpenableBoxCount;
	private int totalOpenableBoxCnt;
	private int freeSpinCnt;

	private MPSC_SL74_BONUS_RESULT pck;

	public Transform popA;
	public GameObject popABlock;
	public GameObject[] popAChild;

	private long gainMoney;

	private object oncloselock = new object();

	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void Awake()
	{
		boxFirstPos = new Vector3[boxes.Length];
		rewardBoxes = new GDBonusBox[boxes.Length];
		dragonFirstPos = dragonAni.localPosition;
		firstDragonScale = dragonAni.localScale;

		for(int i=0;i<boxes.Length;i++)
		{
			boxFirstPos[i]=boxes[i].localPosition;
			rewardBoxes[i] = boxes[i].GetComponent<GDBonusBox>();
		}
	}

	void OnEnable()
	{
		if(slManager == null)
		{
			slManager = GameObject.FindObjectOfType<GDSlotManager>();
		}
		initGame();
	}

	void initGame()
	{
		popA.gameObject.SetActive(false);
		popABlock.SetActive(false);

		sent = false;
		gainMoney = 0;
		freeSpinCnt = 0;

		ballsTran.localPosition = Vector3.back;
		// The dragon starts 1000 units above its home and falls back into place over 2 seconds.
		dragonAni.localPosition = dragonFirstPos + Vector3.up*1000;
		dragonAni.localScale = firstDragonScale;
		ballsTran.localScale = Vector3.one;
		HotweenAnimation.MoveTo(dragonAni,dragonFirstPos,0,2,EaseType.AnimationCurve);
		for(int i=0;i<boxes.Length;i++)
		{
			boxes[i].localPosition = boxOutPos[i];
			boxes[i].gameObject.SetActive(false);
		}

		StartCoroutine(ballAniInterval());
		StartCoroutine(ReadyForGameAni());
	}

	IEnumerator ReadyForGameAni()
	{
		GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.GAME_READY);
		bonusGameTxt.SetActive(true);
		yield return new WaitForSeconds(2f);
		bonusGameTxt.SetActive(false);
	}

	IEnumerator ballAniInterval()
	{
		// The boxes stay hidden during the 2-second intro text, then appear one at a time every
		// 0.1 s, each reset to its closed idle state.
		yield return new WaitForSeconds(2);

		for(int i=0;i<boxes.Length;i++)
		{
			boxes[i].gameObject.SetActive(true);
			rewardBoxes[i].Reset();
			HotweenAnimation.MoveTo(boxes[i],boxFirstPos[i],0,0.1f,EaseType.AnimationCurve);
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator OnOpenBoxAni(tk2dUIItem item)
	{
		//1.8s delay ,lock
		yield return new WaitForSeconds(1.833f);

		lock(oncloselock)
		{	
			// This check runs 1.833 s after a click, so the last picked box's open animation can
			// play before the rest are revealed.
			if(!sent&&remainOpenableBoxCount == 0)
			{
				sent = true;
				// totalOpenableBoxCnt is passed as the starting packet index, so the unopened
				// boxes take the entries that follow the ones the clicks used.
				StartCoroutine(showAllBox(rewardBoxes,pck.bonusInfo.bPresentType,pck.bonusInfo.bPresentMultiply, totalOpenableBoxCnt, onRewardAllShowed));
			}
		}
		yield return 0;
	}

	IEnumerator showAllBox(GDBonusBox[] boxes, byte[] type, byte[] result, int openedIndex, BGameCallBackVoid p_callBack = null)
	{
		yield return new WaitForSeconds(2f);

		for(int i=0;i<boxes.Length;i++)
		{
			if(!boxes[i].IsOpen())
			{
				// openedIndex moves forward only for boxes that are still closed. The amount
				// passed is bet times multiplier for every type, but an unselected box shows it
				// only as money text and never sends chances.
				boxes[i].Open(type[openedIndex],(long)pck.bonusInfo.dwBetMoney*result[openedIndex++], false);
			}
		}

		yield return new WaitForSeconds(3f);

		if(p_callBack != null)
		{
			p_callBack();
		}
	}

	public delegate void BGameCallBackVoid();


	int nowChanceCnt
	{
		set
		{
			_nowChanceCnt = value;
			chanceTxt.text = _nowChanceCnt.ToString();
		}
		get
		{
			return _nowChanceCnt;
		}
	}

	public void setResult(MPSC_SL74_BONUS_RESULT p_pck)
	{
		pck = p_pck;
		nowChanceCnt = pck.bonusInfo.bPresentBaseCnt;
		remainOpenableBoxCount = pck.bonusInfo.bPresentTotalCnt;
		totalOpenableBoxCnt = remainOpenableBoxCount;
	}
	
	void OnClickBox(tk2dUIItem item) //클릭시 라운드수 감소시킬것
	{
		// Clicks are ignored when no chances remain or when the box is already open.
		if(nowChanceCnt == 0)
		{
			return;
		}

		GDBonusBox box = item.gameObject.GetComponent<GDBonusBox>();

		if(box.IsOpen() || totalOpenableBoxCnt - remainOpenableBoxCount < 0)
		{
			return;
		}

		GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.BOX_CLICK);

		long boxMoney = 0;
		// Type 0 is money, worth bet times multiplier and added to gainMoney; for example, a bet
		// of 100 with multiplier 5 adds 500. Type 1 adds the multiplier as free spins. Any other
		// type passes the multiplier to the box, which forwards it as chances.
		if(pck.bonusInfo.bPresentType[totalOpenableBoxCnt - remainOpenableBoxCount] == 0)
		{
			boxMoney = (long)pck.bonusInfo.dwBetMoney * pck.bonusInfo.bPresentMultiply[totalOpenableBoxCnt - remainOpenableBoxCount];
			gainMoney += boxMoney;
		}
		else if(pck.bonusInfo.bPresentType[totalOpenableBoxCnt - remainOpenableBoxCount] == 1)
		{
			boxMoney = pck.bonusInfo.bPresentMultiply[totalOpenableBoxCnt - remainOpenableBoxCount];
			freeSpinCnt += (int) boxMoney;
			showPopA(true);
		}
		else
		{
			boxMoney = pck.bonusInfo.bPresentMultiply[totalOpenableBoxCnt - remainOpenableBoxCount];
			QuestManager.Instance.CheckCompleteQuest(195, 1);
			showPopA(false);
		}

		Debug.Log("MPSC_SL71_BONUS_RESULT boxMoney "+boxMoney+"  type "+pck.bonusInfo.bPresentType[totalOpenableBoxCnt - remainOpenableBoxCount]);

		box.Open(pck.bonusInfo.bPresentType[totalOpenableBoxCnt - remainOpenableBoxCount], boxMoney, true);
		// The counters drop only after Open, so every index above still points at this pick's
		// entry.
		remainOpenableBoxCount--;
		nowChanceCnt--;

		StartCoroutine(OnOpenBoxAni(item));
	}

	public void showPopA(bool p_isFreeSpin)
	{
		popABlock.SetActive(true);
		StartCoroutine(showPopAInterval(p_isFreeSpin));
	}

	IEnumerator showPopAInterval(bool p_isFreeSpin)
	{
		yield return new WaitForSeconds(1);

		popA.gameObject.SetActive(true);
		// The popup appears at the centre, shrinks from 5x to normal size in 0.3 s, holds for 1.5
		// s, then slides to x 912 and hides, and popABlock stays active for the whole sequence.
		popA.transform.localPosition = new Vector3(0,0,popA.transform.localPosition.z);
		popA.GetComponent<SkeletonAnimation>().state.SetAnimation(0,"01",false);
		popA.localScale = new Vector3(5f,5f,0);
		HotweenAnimation.ScaleTo(popA,new Vector3(1f,1f,1f),0f,0.3f, EaseType.EaseInCirc);
		
		if(p_isFreeSpin)
		{
			N_Utils.setObjActiveInArr(popAChild,0);
		}else
		{
			N_Utils.setObjActiveInArr(popAChild,1);
		}

		yield return new WaitForSeconds(0.3f);

		popA.GetComponent<SkeletonAnimation>().state.SetAnimation(0,"02",true);

		yield return new WaitForSeconds(1.5f);
		HotweenAnimation.MoveTo(popA.transform,new Vector3(912f,0f,popA.transform.localPosition.z),0f,0.2f,EaseType.AnimationCurve);

		yield return new WaitForSeconds(0.2f);

		popA.gameObject.SetActive(false);
		popABlock.SetActive(false);
	}

	public void addChance(byte p_chance)
	{
		nowChanceCnt += p_chance;
	}

	public void onRewardAllShowed()
	{
		StartCoroutine(CloseGameAni());
	}

	IEnumerator CloseGameAni()
	{
		yield return new WaitForSeconds(0.5f);
		HotweenAnimation.ScaleTo(dragonAni,Vector3.one * 2f,0,1,EaseType.AnimationCurve);
		HotweenAnimation.MoveTo(dragonAni,dragonFirstPos + Vector3.up*1600,0,1f,EaseType.AnimationCurve);

		for(int i=0;i<boxes.Length;i++)
		{
			HotweenAnimation.MoveTo(boxes[i],boxOutPos[i],0,0.3f,EaseType.AnimationCurve);
		}

		yield return new WaitForSeconds(1.1f);

		// Deactivating the object means its next activation reruns OnEnable and initGame for a
		// fresh round.
		gameObject.SetActive(false);

		slManager.bonusResultClose(gainMoney, freeSpinCnt);
	}
}
