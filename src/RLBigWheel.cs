using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;

/// <summary>
/// The roulette big-wheel bonus: it is set up from the bonus packet, the winning seat's player
/// spins it (or it spins by itself when the wait runs out), it lands on the server's cell, shows
/// the reward and hands back to the table.
/// </summary>
public class RLBigWheel : MonoBehaviour {

	public N_WheelRot nWheel;
	// The wheel's cells, in the server's cell order.
	public Transform[] wheelCells;
	// Touch area over the wheel; a tap by the winning seat spins it.
	public GameObject bgColliderObj;
	public SkeletonAnimation dealerAni;
	public tk2dTextMesh rewardTxt;
	// Seconds the winning seat has to spin before the wheel spins by itself.
	public byte spinWaitTime;

	RL_BIGWHEELINFO wheelInfo;
	bool isSpinRequested;
	bool isSpinning;

	void Start()
	{
		tk2dUIItem uiItem = bgColliderObj.GetComponent<tk2dUIItem>();
		if (uiItem != null)
			uiItem.OnClick += requestSpin;
	}

	public void initBigWheel(MPSC_RL_BIG_WHEEL_BONUS pck)
	{
		wheelInfo = pck.wheelInfo;
		isSpinRequested = false;
		isSpinning = false;
		nWheel.angle = 0;
		rewardTxt.gameObject.SetActive(false);
		StopCoroutine("spinWaitInterval");
		StartCoroutine("spinWaitInterval");
	}

	public void setBonusMode(bool isOn)
	{
		gameObject.SetActive(isOn);
		if (!isOn)
			StopCoroutine("spinWaitInterval");
	}

	bool isMyWheel
	{
		get { return wheelInfo != null && wheelInfo.cSeat == GlobalData.g_bMySeat; }
	}

	IEnumerator spinWaitInterval()
	{
		yield return new WaitForSeconds(spinWaitTime);
		requestSpin();
	}

	// Only the winning seat asks the server to spin; the server tells every player (OnBigWheelSpin).
	void requestSpin()
	{
		if (!isMyWheel || isSpinRequested)
			return;
		isSpinRequested = true;
		StopCoroutine("spinWaitInterval");
		RouletteManager manager = FindObjectOfType<RouletteManager>();
		MPBT_RL_BIG_WHEEL_SPIN spinPck = new MPBT_RL_BIG_WHEEL_SPIN();
		spinPck.HWord = FPPacketRL.HPD_RL;
		spinPck.LWord = FPPacketRL.MPBT_RL_BIG_WHEEL_SPIN_TAG;
		spinPck.dwTableActionID = manager.dwTableActionID;
		NetworkManager.SendPacketToGame(spinPck);
	}

	/// <summary>
	/// Two full turns and then on to the selected cell, over 5 s.
	/// </summary>
	public void startSpin()
	{
		if (isSpinning)
			return;
		isSpinning = true;
		StopCoroutine("spinWaitInterval");
		bgColliderObj.SetActive(false);
		float oneAngle = 360f / wheelCells.Length;
		nWheel.angle = 0;
		HotweenAnimation.RotRotateTo(nWheel, -720 - (360 - (oneAngle * wheelInfo.bSelectedCell)), 0, 5f, EaseType.EaseOutBack, onRotStop);
	}

	void onRotStop()
	{
		StartCoroutine(onRotStopInterval());
	}

	IEnumerator onRotStopInterval()
	{
		rewardTxt.gameObject.SetActive(true);
		rewardTxt.text = GameManager.Instance.ToStringMoney(wheelInfo.n64Reward, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		yield return new WaitForSeconds(3f);
		isSpinning = false;
		FindObjectOfType<RouletteManager>().onBigWheelEnd();
	}
}
