/*
 * Runs a three-swing batting bonus round from a server result packet. setPck must store bonusInfo
 * before setStep is called, because every step reads its reward arrays. setStep moves through
 * steps 1, 11 and 21; each one shows zone buttons, and onClickZone starts the swinging gauge and,
 * half a second later, a ten-second countdown. A gauge click or the end of the countdown runs
 * gageClickPro, which sends the next step packet and starts hitInterval to reveal that step's
 * reward and advance the step. Step 31 runs closeGameInterval, which totals all rewards and hands
 * them to the slot manager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class SGBonusGame : MonoBehaviour {

	SGSlotManager slotManager;
	SGSlotObjManager objManager;

	/// <summary>
	/// Reward arrays indexed by swing 0..2: a present type of 2 is counted as free spins, any other
	/// type as pack times dwBetMoney in cash.
	/// </summary>
	MS_SL77_BONUS_INFO bonusInfo;
	/// <summary>
	/// Holds 1, 11, 21 or 31; gageClickPro and hitInterval branch on it to pick the packet step and
	/// the next step.
	/// </summary>
	int nowStep;

	public Transform batterTran;
	public N_UITKTextNumUpdater winMoney;
	public tk2dTextMesh freeSpinTxt;

	public GameObject zoneBtObj;

	public Transform gageBtObj;
	public tk2dUIItem gageUIItem;

	public Spine.Unity.SkeletonAnimation zoneAni;
	public Spine.Unity.SkeletonAnimation gageBtAni;
	public Spine.Unity.SkeletonAnimation[] useBallAnis;

	/// <summary>
	/// Balls still unused; each hit shows one fewer ball through initBalls(lastBall - 1).
	/// </summary>
	int lastBall;

	/// <summary>
	/// Gauge turn speed in degrees per second; at 30 each 90-degree half swing takes three seconds.
	/// </summary>
	public float rotSpd = 30;
	public Transform gageMask;
	/// <summary>
	/// Gauge strength from 0 to 1, set in upGage from how far the gauge has turned, e.g. an angle
	/// of 315 gives (360 - 315) / 90 = 0.5.
	/// </summary>
	public float upPow;
	public tk2dTextMesh powTxt;

	AudioSource gageSnd;
	int selectedHitPos;

	/// <summary>
	/// Index 0 is the idle loop; indices 1-3 play for cash rewards and 4-9 for free-spin rewards
	/// (see playBgAniWithReward).
	/// </summary>
	static string[] bgAniNames = new string[]{"idle", "f_s", "l_s", "r_s", "f_h", "l_h", "r_h", "f_h_perfect", "l_h_perfect", "r_h_perfect"};

	public Spine.Unity.SkeletonAnimation bgAni;
	public Spine.Unity.SkeletonAnimation batterAni;

	public GameObject[] modeTxtObjs;
	public Transform[] rewardObjs;
	// Use this for initialization
	void Awake () {
		slotManager = GameObject.FindObjectOfType<SGSlotManager>();
		objManager = GameObject.FindObjectOfType<SGSlotObjManager>();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setPck(MPSC_SL77_BONUS_RESULT pck)
	{
		bonusInfo = pck.bonusInfo;
	}
	
	/// <summary>
	/// Steps 11 and 21 also re-show the totals through the previous swing. Any other value only
	/// stores nowStep.
	/// </summary>
	public void setStep(int p_step)
	{
		nowStep = p_step;
		
		if(nowStep == 1)
		{
			lastBall = 3;

			initGame();
		}
		else if(nowStep == 11)
		{
			lastBall = 2;
			
			initStep();

			setStepReward(0);
		}
		else if(nowStep == 21)
		{
			lastBall = 1;
			
			initStep();

			setStepReward(1);
		}
		else if(nowStep == 31)
		{
			closeBonusGame();
		}
	}

	public void initGame()
	{
		StartCoroutine(initGameInterval());
	}

	/// <summary>
	/// Resets the gauge at once, while initStepInterval plays the zone animations and shows the
	/// zone buttons after half a second.
	/// </summary>
	public void initStep()
	{
		StartCoroutine(initStepInterval());
		
		powTxt.text = "10";
		gageMask.localEulerAngles = Vector3.zero;
		gageBtObj.localScale = Vector3.one;
		
		// The gauge button stays unclickable until a zone is picked and gageBtActiveInterval
		// enables it.
		gageUIItem.GetComponent<Collider>().enabled = false;

		batterAni.state.SetAnimation(0, "idle", true);
		initBalls(lastBall);
		
		gageBtAni.state.SetAnimation(0, "btn_push_disable", true);
		
		batterTran.localPosition = new Vector3(0, 0, batterTran.localPosition.z);
	}

	IEnumerator initStepInterval()
	{
		zoneAni.gameObject.SetActive(true);
		gageBtObj.gameObject.SetActive(true);
		
		bgAni.state.SetAnimation(0, bgAniNames[0], true);
		
		zoneAni.state.SetAnimation(0, "disable", false);
		zoneAni.state.AddAnimation(0, "zoom_in", false, 0);
		zoneAni.state.AddAnimation(0, "zoom_idle", true, 0);
		
		N_Utils.setObjActiveInArr(modeTxtObjs, 0);
		
		yield return new WaitForSeconds(0.5f);
		
		zoneBtObj.SetActive(true);
	}
	
	/// <summary>
	/// First-step intro: after two seconds the zone scales in and the batter slides from x = -500
	/// to 0 over one second; the gauge appears half a second later, and another half second on
	/// initStepInterval shows the zones.
	/// </summary>
	IEnumerator initGameInterval()
	{
		initBalls(useBallAnis.Length);
		
		winMoney.setLabelLongWithOrigin(0);
		freeSpinTxt.text = "00";
		
		batterTran.gameObject.SetActive(false);
		
		N_Utils.setObjActiveInArr(modeTxtObjs, -1);

		bgAni.state.SetAnimation(0, bgAniNames[0], true);
		
		gageBtObj.gameObject.SetActive(false);
		zoneAni.gameObject.SetActive(false);

		objManager.gameTxtHideTime = 1;
		yield return new WaitForSeconds(2f);
		
		zoneAni.gameObject.SetActive(true);
		zoneAni.state.SetAnimation(0, "disable", false);
		
		HotweenAnimation.ScaleFromTo(zoneAni.transform, Vector3.zero, Vector3.one, 0, 0.2f, EaseType.Linear, null);
		
		batterTran.gameObject.SetActive(true);
		batterAni.state.SetAnimation(0, "idle", true);
		HotweenAnimation.MoveFromTo(batterTran, new Vector3(-500, 0, batterTran.localPosition.z), new Vector3(0, 0, batterTran.localPosition.z), 0, 1, EaseType.Linear, null);
		
		yield return new WaitForSeconds(0.5f);
			
		gageBtObj.gameObject.SetActive(true);
		
		gageUIItem.GetComponent<Collider>().enabled = false;
		
		powTxt.text = "10";
		gageMask.localEulerAngles = Vector3.zero;
		gageBtObj.localScale = Vector3.one;
		
		
		gageBtAni.state.SetAnimation(0, "btn_push_disable", true);
		HotweenAnimation.ScaleFromTo(gageBtObj, Vector3.zero, Vector3.one, 0, 0.2f, EaseType.Linear, null);
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(initStepInterval());
		yield return 0;
	}
	
	/// <summary>
	/// The first p_activeIndex balls show idle, the rest used; e.g. 2 of 3 leaves ball 2 used, and
	/// 0 or less marks every ball used.
	/// </summary>
	public void initBalls(int p_activeIndex)
	{
		for(int i = 0; i < useBallAnis.Length; i++)
		{
			if(i < p_activeIndex)
			{
				useBallAnis[i].state.SetAnimation(0, "bonusball_idle", true);
			}
			else
			{
				useBallAnis[i].state.SetAnimation(0, "bonusball_used", true);
			}
		}
	}
	
	/// <summary>
	/// Stopping by name first keeps only one upGage running; the string form is needed so
	/// gageClickPro can stop it by name too.
	/// </summary>
	public void startGageRoll()
	{	
		StopCoroutine("upGage");
		StartCoroutine("upGage");
	}
	
	/// <summary>
	/// Shows whole seconds rounded up, e.g. 9.3 left reads "10"; when time runs out it shows "0"
	/// and fires the hit as if the button were clicked.
	/// </summary>
	IEnumerator gageTimer()
	{
		float gageTime = 10;
		
		while(gageTime > 0)
		{
			gageTime -= Time.deltaTime;
			yield return 0;
			powTxt.text = "" + ((int)gageTime + 1);
		}
		
		powTxt.text = "0";
		
		gageClickPro();
	}
	
	/// <summary>
	/// Swings the gauge forever until stopped. Unity reads Euler z back in 0..360, so the clockwise
	/// swing shows as z falling from 360 toward 270 and ends once z drops below 270; the return
	/// swing ends once z wraps past 0 into (0, 90). The gauge sound restarts on each full swing.
	/// </summary>
	IEnumerator upGage()
	{
		while(true)
		{
			gageSnd = SGSlotManager.sndPlayer.playSound(23);
			
			while(true)
			{
				yield return 0;
				
				gageMask.Rotate(Vector3.forward * -rotSpd * Time.deltaTime);
				
				if(gageMask.localEulerAngles.z < 0)
				{
					if(gageMask.localEulerAngles.z > -90)
					{
						upPow = gageMask.localEulerAngles.z / -90;
					}
				}
				
				if(gageMask.localEulerAngles.z < 360)
				{
					if(gageMask.localEulerAngles.z > 270)
					{
						upPow = (360 - gageMask.localEulerAngles.z) / 90;
					}
				}
				
				if(gageMask.localEulerAngles.z < -90)
				{
					break;
				}
				
				if(gageMask.localEulerAngles.z > 90)
				{
					if(gageMask.localEulerAngles.z < 270)
					{
						break;
					}
				}
			}
			
			while(true)
			{
				yield return 0;
				
				gageMask.Rotate(Vector3.forward * rotSpd * Time.deltaTime);
				
				if(gageMask.localEulerAngles.z < 0)
				{
					if(gageMask.localEulerAngles.z > -90)
					{
						upPow = gageMask.localEulerAngles.z / -90;
					}
				}
				
				if(gageMask.localEulerAngles.z < 360)
				{
					if(gageMask.localEulerAngles.z > 270)
					{
						upPow = (360 - gageMask.localEulerAngles.z) / 90;
					}
				}
				
				if(gageMask.localEulerAngles.z > 0)
				{
					if(gageMask.localEulerAngles.z < 90)
					{
						break;
					}
				}
				
				if(gageMask.localEulerAngles.z > 180)
				{
					if(gageMask.localEulerAngles.z > 360)
					{
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The clicked item's name must parse as an integer: 0 selects top, 1 middle, anything else
	/// low; int.Parse throws on a non-numeric name.
	/// </summary>
	public void onClickZone(tk2dUIItem p_item)
	{
		SGSlotManager.sndPlayer.playSound(1);
		zoneBtObj.SetActive(false);
		
		selectedHitPos = int.Parse(p_item.name);
		
		if(selectedHitPos == 0)
		{
			zoneAni.state.SetAnimation(0, "top_select", false);
		}
		else if(selectedHitPos == 1)
		{
			zoneAni.state.SetAnimation(0, "midle_select", false);
		}
		else
		{
			zoneAni.state.SetAnimation(0, "low_select", false);
		}

		StartCoroutine("gageBtActiveInterval");
		
		// The swing starts from zero so upGage's first loop begins at the top of its range.
		gageMask.localEulerAngles = Vector3.zero;
		
		gageBtAni.state.SetAnimation(0, "btn_push_on", true);

		N_Utils.setObjActiveInArr(modeTxtObjs, 1);

		startGageRoll();
	}

	IEnumerator gageBtActiveInterval()
	{
		HotweenAnimation.ScaleFromTo(gageBtObj, Vector3.one, Vector3.one * 1.2f, 0, 0.5f, EaseType.Linear, null);
		
		yield return new WaitForSeconds(0.5f);

		gageUIItem.GetComponent<Collider>().enabled = true;
		
		StartCoroutine("gageTimer");
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so free spins pick index 4-9 and cash picks
	/// 1-3.
	/// </summary>
	void playBgAniWithReward(byte p_reward)
	{
		if(p_reward == 2)
		{
			int aniIndex = Random.Range(4, bgAniNames.Length);
		
			bgAni.state.SetAnimation(0, bgAniNames[aniIndex], false);
		}
		else
		{
			SGSlotManager.sndPlayer.playSound(20, 3.5f);
			
			int aniIndex = Random.Range(1, 4);
			
			bgAni.state.SetAnimation(0, bgAniNames[aniIndex], false);
		}
	}

	public void onClickGageBt()
	{
		SGSlotManager.sndPlayer.playSound(1);
		
		gageClickPro();
	}
	
	/// <summary>
	/// Runs from a button click or from gageTimer; stopping the named coroutines ends the swing
	/// and, on a click, keeps the timer from firing a second hit.
	/// </summary>
	void gageClickPro()
	{
		if(gageSnd != null)
		{
			gageSnd.Stop();
		}
		
		N_Utils.setObjActiveInArr(modeTxtObjs, -1);

		gageUIItem.GetComponent<Collider>().enabled = false;

		zoneAni.gameObject.SetActive(false);
		gageBtObj.gameObject.SetActive(false);
		
		StopCoroutine("upGage");
		StopCoroutine("gageBtActiveInterval");
		StopCoroutine("gageTimer");
		
		batterAni.state.SetAnimation(0, "hit", false);

		SGSlotManager.sndPlayer.playSound(12, 1.5f);
		SGSlotManager.sndPlayer.playSound(10, 1.6f);
		
		// Swings from steps 1, 11 and 21 send packet steps 10, 20 and 30; any other step sends 30
		// and reveals reward 0.
		MPSC_SL77_BONUS_STEP step = new MPSC_SL77_BONUS_STEP();
		step.HWord = FPPacketSL77.HPD_SL77;
		step.LWord = FPPacketSL77.MPCS_SL77_BONUS_STEP_TAG;
		
		int pckIndex = 0;
		
		if(nowStep == 1)
		{
			pckIndex = 0;
			step.bBonusStep = 10;
			
			playBgAniWithReward(bonusInfo.bPresentType[0]);
		}
		else if(nowStep == 11)
		{
			pckIndex = 1;
			
			step.bBonusStep = 20;
			
			playBgAniWithReward(bonusInfo.bPresentType[1]);
		}
		else if(nowStep == 21)
		{
			pckIndex = 2;
			step.bBonusStep = 30;
			
			playBgAniWithReward(bonusInfo.bPresentType[2]);
		}
		else
		{
			step.bBonusStep = 30;
		}
		
		initBalls(lastBall - 1);
		
		slotManager.addSendPackQueue(step);
		
		StartCoroutine(hitInterval(pckIndex));
	}

	/// <summary>
	/// Waits four seconds for the hit, announces the result, then shows the reward object at type -
	/// 1 (type 1 uses rewardObjs[0], type 2 rewardObjs[1]) and updates the running totals before
	/// moving to the next step.
	/// </summary>
	IEnumerator hitInterval(int p_step)
	{
		yield return new WaitForSeconds(4f);
		
		if(bonusInfo.bPresentType[p_step] == 2)
		{
			GameObject.FindObjectOfType<SGSlotObjManager>().showGameTxt(2, 1f);
			SGSlotManager.sndPlayer.playSound(13, 0.3f);
			SGSlotManager.sndPlayer.playSound(14, 0.3f);
		}
		else
		{
			GameObject.FindObjectOfType<SGSlotObjManager>().showGameTxt(1, 1f);
		}
		
		yield return new WaitForSeconds(2);
		
		N_Utils.setTranActiveInArr(rewardObjs, bonusInfo.bPresentType[p_step] - 1);
		
		// Free spins show the raw pack count; cash shows the pack multiplied by the bet money.
		if(bonusInfo.bPresentType[p_step] == 2)
		{
			QuestManager.Instance.CheckCompleteQuest(219, 1);
			rewardObjs[bonusInfo.bPresentType[p_step] - 1].Find("reward").GetComponent<tk2dTextMesh>().text = "" + bonusInfo.bPresentPack[p_step];
		}
		else
		{
			rewardObjs[bonusInfo.bPresentType[p_step] - 1].Find("reward").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(bonusInfo.bPresentPack[p_step] * bonusInfo.dwBetMoney);
		}
		
		SGSlotManager.sndPlayer.playSound(22);
		
		HotweenAnimation.MoveFromTo(rewardObjs[bonusInfo.bPresentType[p_step] - 1], Vector3.down * 100, Vector3.zero, 0, 0.3f, EaseType.Linear, null);
		HotweenAnimation.AlphaFromTo(rewardObjs[bonusInfo.bPresentType[p_step] - 1].Find("reward").GetComponent<tk2dTextMesh>(), 0, 1, 0, 0.3f, EaseType.Linear, 0, LoopType.Yoyo);
		HotweenAnimation.AlphaFromTo(rewardObjs[bonusInfo.bPresentType[p_step] - 1].Find("bg").GetComponent<tk2dSprite>(), 0, 1, 0, 0.3f, EaseType.Linear, 0, LoopType.Yoyo);
		
		rewardObjs[bonusInfo.bPresentType[p_step] - 1].Find("effAni").GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
		
		setStepReward(p_step);
		
		yield return new WaitForSeconds(2f);
		
		if(nowStep == 1)
		{
			setStep(11);
		}
		else if(nowStep == 11)
		{
			setStep(21);
		}
		else if(nowStep == 21)
		{
			setStep(31);
		}
		else
		{
			closeBonusGame();
		}
	}
	
	/// <summary>
	/// Sums swings 0..p_step; e.g. types {1, 2, 1}, packs {5, 3, 10}, bet 100 and p_step 1 give
	/// cash 500 and free spins "03".
	/// </summary>
	void setStepReward(int p_step)
	{
		int freespinCount = 0;
		long winCash = 0;
		
		for(int i = 0; i < p_step + 1; i++)
		{
			if(bonusInfo.bPresentType[i] == 2)
			{
				freespinCount += bonusInfo.bPresentPack[i];
			}
			else
			{
				winCash += bonusInfo.bPresentPack[i] * bonusInfo.dwBetMoney;
			}
		}
		
		winMoney.setLabelLongTextTween(winCash, 0, 0.7f, false);
		
		freeSpinTxt.text = string.Format("{0:00}", freespinCount);
	}
	
	public void closeBonusGame()
	{
		StartCoroutine(closeGameInterval());
	}

	/// <summary>
	/// Totals every entry of bPresentType, not only swings already shown, then reports them and
	/// hides the bonus object.
	/// </summary>
	IEnumerator closeGameInterval()
	{
		yield return new WaitForSeconds(0.5f);

		int gainFreespin = 0;
		long gainMoney = 0;
		
		for(int i = 0; i < bonusInfo.bPresentType.Length; i++)
		{
			if(bonusInfo.bPresentType[i] == 2)
			{
				gainFreespin += bonusInfo.bPresentPack[i];
			}
			else
			{	
				gainMoney += bonusInfo.bPresentPack[i] * bonusInfo.dwBetMoney;
			}
		}

		bgAni.state.SetAnimation(0, bgAniNames[0], true);
		
		slotManager.bonusResultClose(gainMoney, gainFreespin);
		
		this.gameObject.SetActive(false);
	}
}
