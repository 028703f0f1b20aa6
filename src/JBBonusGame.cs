/*
 * Runs one pick-a-box bonus round each time the object is enabled. OnEnable resets state, lays out
 * the boxes with input off, and shows a timed "choose" message before turning input on. setResult
 * stores the server's bet and multiples. A click pays bet times the first multiple, hides the
 * other boxes and moves the picked one to the center to open. CloseGameAni counts the prize up,
 * disables the object and reports the total to the slot manager.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Holoville.HOTween;

public class JBBonusGame : MonoBehaviour
{
	private Vector3 dragonFirstPos;

	private Vector3 firstDragonScale;

	public Transform[] boxes;

	private JBBonusBox[] rewardBoxes;

	public N_UITKTextNumUpdater bonusGameTxt;

	public GameObject chooseMsg;

	public Transform centerPos;

	public Transform[] boxInitPos;

	private int remainOpenableBoxCount;

	private JBSlotManager slManager;

	private bool sent;

	public delegate void BGameCallBackVoid();

	private int totalOpenableBoxCnt;
	private int freeSpinCnt;

	private long betMoney;
	private long boxMoney;
	
	private int boxNum;

	private MS_SL78_BONUS_INFO pck;

	private long gainMoney;

	public Transform explosionParticle;
	public Transform moveToParticle;

	private byte[] multipleNum = new byte[4];

	/// <summary>
	/// Slots 0 to 2 hold the message tweens and slots 3 to 4 hold the picked box's tweens. All are
	/// destroyed at the start of the next round.
	/// </summary>
	private Tweener[] tweeners = new Tweener[5];
	private object oncloselock = new object();

	void Awake()
	{
		rewardBoxes = new JBBonusBox[boxes.Length];
		for (int i = 0; i < boxes.Length; i++)
		{
			rewardBoxes[i] = boxes[i].GetComponent<JBBonusBox>();
		}

	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnEnable()
	{
		if (slManager == null) slManager = FindObjectOfType<JBSlotManager>();
		initGame();
	}

	private void initGame()
	{
		sent = false;
		gainMoney = 0;

		bonusGameTxt.setLabelLongWithOrigin(slManager.getBeansMoney());

		for (int i = 0; i < boxes.Length; i++)
		{
			boxes[i].gameObject.SetActive(false);
		}

		StartCoroutine(AniInterval());
		StartCoroutine(SysMsgInterval());
	}

	/// <summary>
	/// Boxes are restored to their start positions and scale. Colliders are turned off again after
	/// Reset, so no box can be picked before the message ends.
	/// </summary>
	IEnumerator AniInterval()
	{
		yield return new WaitForSeconds(0.2f);
		
		remainOpenableBoxCount = 0;

		Debug.Log("remainOpenableBoxCount - AniInterval : " + remainOpenableBoxCount);

		for (int i = 0; i < boxes.Length; i++)
		{
			boxes[i].gameObject.SetActive(true);
			boxes[i].localPosition = boxInitPos[i].localPosition;
			boxes[i].localScale = Vector3.one;
			rewardBoxes[i].Reset();
			boxes[i].GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// The 8.2 s wait is followed by the message pop, 1.2 s on screen and a 0.5 s slide. Only after
	/// that are box colliders enabled.
	/// </summary>
	IEnumerator SysMsgInterval()
	{
		for (int i = 0; i<tweeners.Length;i++)
		{
			if (tweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(tweeners[i]);
			}
			tweeners[i] = null;
		}

		yield return new WaitForSeconds(8.2f);

		JBSlotManager.sndPlayer.playSound(16);

		chooseMsg.gameObject.SetActive(true);
		chooseMsg.transform.localPosition = Vector3.back*50;

		tweeners[0] = HotweenAnimation.ScaleFromTo(chooseMsg.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0f, 0.1f, EaseType.Linear, null, 0, LoopType.Yoyo);
		tweeners[1] = HotweenAnimation.ScaleTo(chooseMsg.transform, Vector3.one, 0.16f, 0.05f, EaseType.Linear, null);

		yield return new WaitForSeconds(1.2f);

		tweeners[2] = HotweenAnimation.MoveTo(chooseMsg.transform, Vector3.right*1200, 0f, 0.5f, EaseType.Linear, null);
		
		yield return new WaitForSeconds(0.5f);

		for (int i = 0; i < boxes.Length; i++)
		{
			boxes[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// The sent flag lets showAllBox start only once per round.
	/// </summary>
	IEnumerator OnOpenBoxAni(tk2dUIItem item)
	{
		Debug.Log("remainOpenableBoxCount - AniInterval : " + remainOpenableBoxCount);

		lock (oncloselock)
		{
			if (!sent && remainOpenableBoxCount == 1)
			{
				sent = true;
				StartCoroutine(showAllBox(item, rewardBoxes, onRewardAllShowed));
			}
		}

		yield return 0;
	}

	/// <summary>
	/// The parameter boxes hides the Transform field with the same name. Other boxes play
	/// "noselect" and are hidden 0.335 s later. The picked box moves to the center at 1.5x scale
	/// over 1 s and opens with the first multiple after 1.4 s. The callback runs 1.833 s after
	/// that.
	/// </summary>
	IEnumerator showAllBox(tk2dUIItem item, JBBonusBox[] boxes, BGameCallBackVoid p_callBack = null)
	{
		JBBonusBox ani = item.gameObject.GetComponent<JBBonusBox>();
		yield return new WaitForSeconds(0.1f);

		for (int i = 0; i < boxes.Length; i++)
		{
			if (boxes[i].boxNum != boxNum)
			{
				boxes[i].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "noselect", false);
				StartCoroutine("NonSelectBox", boxes[i]);
			}
		}

		yield return new WaitForSeconds(0.2f);

		remainOpenableBoxCount++;

		tweeners[3] = HotweenAnimation.MoveTo(ani.transform, centerPos.localPosition, 0f, 1f, EaseType.Linear, null);
		tweeners[4] = HotweenAnimation.ScaleTo(ani.transform, Vector3.one * 1.5f, 0f, 1f, EaseType.Linear, null);
		
		yield return new WaitForSeconds(1.4f);

		ani.Open(multipleNum[0], true);

		yield return new WaitForSeconds(1.833f);

		if (p_callBack != null)
			p_callBack();
	}

	IEnumerator NonSelectBox(JBBonusBox box)
	{
		yield return new WaitForSeconds(0.335f);
		box.gameObject.SetActive(false);
	}

	/// <summary>
	/// Must arrive before a click, because OnClickBox reads betMoney and multipleNum[0] from here.
	/// </summary>
	public void setResult(MPSC_SL78_BONUS_RESULT p_pck)
	{
		pck = p_pck.bonusInfo;

		betMoney = pck.dwBetMoney;
		multipleNum = pck.bPresentPack;

		Debug.LogWarning("OnClickBox -> pbonusInfo.dwBetMoney : " + betMoney);
		for (int i=0;i<multipleNum.Length;i++)
		{
			Debug.LogWarning("OnClickBox -> pbonusInfo.bPresentPack [" + i + "] : " + multipleNum[i]);
		}
	}

	/// <summary>
	/// All colliders are turned off at once, so a second click is not possible. Example: bet 1000
	/// and first multiple 3 give a box prize of 3000, which is added to gainMoney.
	/// </summary>
	private void OnClickBox(tk2dUIItem item)
	{
		for (int i=0;i<boxes.Length;i++)
		{
			boxes[i].GetComponent<BoxCollider>().enabled = false;
		}

		JBBonusBox box = item.gameObject.GetComponent<JBBonusBox>();

		boxNum = box.boxNum;

		JBSlotManager.sndPlayer.playSound(17);

		boxMoney = 0;
		boxMoney = betMoney * multipleNum[0];

		Debug.Log("Jack Beans Bonus Game bet Money Saved : " + betMoney);
		Debug.Log("Jack Beans Bonus 1st Select Multiple : " + multipleNum[0]);

		gainMoney += boxMoney;
		
		remainOpenableBoxCount = 1;

		Debug.Log("remainOpenableBoxCount - AniInterval : " + remainOpenableBoxCount);

		StartCoroutine(OnOpenBoxAni(item));
	}

	public void onRewardAllShowed()
	{
		StartCoroutine(CloseGameAni());
	}

	/// <summary>
	/// The label counts up to boxMoney over 1 s. The object is then disabled, and gainMoney, the
	/// round total, is reported to the slot manager.
	/// </summary>
	IEnumerator CloseGameAni()
	{
		yield return new WaitForSeconds(1.4f);
		chooseMsg.gameObject.SetActive(false);

		yield return new WaitForSeconds(0.6f);
		bonusGameTxt.setLabelLongTextTween(boxMoney, 0.0f, 1f, false);

		yield return new WaitForSeconds(2.0f);
		gameObject.SetActive(false);

		JBSlotManager.sndPlayer.playSound(14);
		slManager.bonusResultClose(gainMoney);
	}
}
