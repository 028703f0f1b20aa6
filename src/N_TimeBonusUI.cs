/*
 * Drives the lobby's play-time bonus gauge and collect button. Start asks the server for the bonus
 * state, and ApiTimeBonusInfoCallback stores the remaining time, the type and whether it was
 * already collected. setTimebonusAni then picks the Spine animation and CollectCheck picks the
 * visible state object and the button's click method. The button calls the method whose name is in
 * SendMessageOnClickMethodName, so the state is encoded in that string: OnTimerCouting, OnCollect,
 * OnBeforePlay or OnCompletedToday. While counting, bonusTimer ticks each second against
 * GameManager.Instance.tTimeBonus and switches to the collect state when it reaches zero.
 * Collecting goes through a confirmation popup, PressedCollectOK and ApiTimeBonusCallback.
 */
using Spine.Unity;
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;
using static MGASClient;

public class N_TimeBonusUI : MonoBehaviour
{
	//Time Bonus 남은 시간 
	public tk2dTextMesh timeBonusTime;
	//Time Bonus Gage Ani [01(Before Play)/02(Counting)/03(Collect)/04(Collect Complete)]
	public SkeletonAnimation gageAni;
	public SysFontText rewartTxt1;
	public SysFontText rewartTxt2;
	public tk2dUIItem collectBt;
	//Time Bonus 타입별
	private int iTimeBonusType = 0;
	//타임보너스 수령여부
	bool isReward = false;
	//타임 보너스 남은 시간(timeBonusTime이랑 동기화)
	private int iRemainingTime = 0;
	public GameObject[] timeBonusStateObjs;
	GameObject timerToast;
	public GameObject PanelTimeBonus;

	/// <summary>
	/// Chip amounts saved by CollectCheck and reused by OnCollect, by the timer's final
	/// CollectCheck and by the coin effect after collecting.
	/// </summary>
	private long lRewardChip = 0;
	private long lBonusChip = 0;

	void Start() {
		collectBt.sendMessageTarget = gameObject;
		initTimeBonusUI();
	}

	//Time Bonus UI 초기화
	void initTimeBonusUI() {

		AndroidManager.Instance.mgasclient.Enq (
			MGASElement.Create ()
			.SetController ("/TimeBonusInfo")
				.SetParam (
					new MGASSetParam(
					(MGASElement el) => {
						if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
							return false;
						}
						el.AddURiParam (GlobalData.g_iUSN).AddURiParam (GlobalData.g_strLoginToken);

						return true;
					}
				)
			).SetCallback(ApiTimeBonusInfoCallback)
		);
	}

	IEnumerator bonusTimer() {

		while (true) {
			yield return new WaitForSeconds (1);
		}

	}

	private void ApiTimeBonusInfoCallback(RESULT result, string text)
	{
		if(result == RESULT.SUCCESS) {

			String responseApi = text;
			AndroidManager.Instance.NSLog(string.Format("########################CBApiTimeBonusInfo => {0}", responseApi));

			JSONNode node = JSON.Parse(responseApi);
			if(node == null) {
				Debug.LogWarning("ApiTimeBonusInfoCallback ::: p_Node = null");
				return;
			}

			var s_list = node["List"];

			// With no first entry the user has nothing to count yet, so the gauge shows "01" and
			// the button only shows the before-play toast.
			if (s_list[0] != null) {
				JSONNode item = node["List"][0];
				//"BONUS_TYPE":"1","REMAIN_SECOND":"7154","REWARD_YN":"0","REWARD_CHIP":"626","BONUS_CHIP":"1878"}
				AndroidManager.Instance.NSLog(string.Format("Time Bonus Info type:{0} Second:{1} Reward:{2} Chips:{3}+{4}",
					item["BONUS_TYPE"].Value,
					item["REMAIN_SECOND"].Value,
					item["REWARD_YN"].Value,
					item["REWARD_CHIP"].Value,
					item["BONUS_CHIP"].Value
				));

				iRemainingTime = item["REMAIN_SECOND"].AsInt;
				iTimeBonusType = item["BONUS_TYPE"].AsInt;
				isReward = item["REWARD_YN"].AsBool;
				// A bonus that was already collected clears the saved "timebonus" key and
				// registers no timer. Only an uncollected one is registered with GameManager.
				if(isReward) {
					PlayerPrefs.DeleteKey ("timebonus");
					AndroidManager.Instance.NSLog ("이미 타임 보너스를 받았음....");
				} else {
					AndroidManager.Instance.NSLog ("이미 타임 보너스를 받을수 있음.......");
					GameManager.Instance.RegisterTimeBonus(iTimeBonusType, iRemainingTime);
				AndroidManager.Instance.NSLog(string.Format("Robin Time Bonus Bug Test : {0}", iRemainingTime));
					if (iRemainingTime > 0) {
						// Seconds are turned into milliseconds with a long literal, so 7154
						// becomes 7154000 without any risk of int overflow.
						AndroidManager.Instance.SetTimeBonus (iRemainingTime * 1000L);
					}
				}
				// This must follow the field assignments above, because the animation choice reads
				// iRemainingTime and isReward.
				setTimebonusAni();

				CollectCheck(item["REWARD_CHIP"].AsLong, item["BONUS_CHIP"].AsLong);
			} else {
				// State object 3 with OnBeforePlay matches what setTimebonusAni uses for a
				// collected type 1 or 2 bonus.
				gageAni.state.SetAnimation(0, "01", true);
				N_Utils.setObjActiveInArr(timeBonusStateObjs, 3);
				collectBt.SendMessageOnClickMethodName = "OnBeforePlay";
				PlayerPrefs.DeleteKey ("timebonus");
			}
		} else {
			FailedCBApiTimeBonusInfo();
		}
	}

	/// <summary>
	/// Each bonus type has its own animation set: type 1 uses 02/03/04, type 2 uses 05/06/07 and
	/// type 3 uses 08/09/10, for counting, ready to collect and collected. Only the collected case
	/// also sets the state object and click method. A collected type 3 shows state 2 with
	/// OnCompletedToday, while types 1 and 2 fall back to state 3 with OnBeforePlay. Any other type
	/// changes nothing.
	/// </summary>
	void setTimebonusAni() {

		var ts = GameManager.Instance.tTimeBonus - DateTime.Now;
		if(iTimeBonusType == 1) {
			if(iRemainingTime > 0)
				gageAni.state.SetAnimation(0, "02", true);
			else
				if(!isReward)
					gageAni.state.SetAnimation(0, "03", true);
				else if(isReward) {
					gageAni.state.SetAnimation(0, "04", true);
					N_Utils.setObjActiveInArr(timeBonusStateObjs, 3);
					collectBt.SendMessageOnClickMethodName = "OnBeforePlay";
				} else {
					gageAni.state.SetAnimation(0, "01", true);
					N_Utils.setObjActiveInArr(timeBonusStateObjs, 3);
					collectBt.SendMessageOnClickMethodName = "OnBeforePlay";
				}
		} else if(iTimeBonusType == 2) {
			if(iRemainingTime > 0)
				gageAni.state.SetAnimation(0, "05", true);
			else
				if(!isReward)
					gageAni.state.SetAnimation(0, "06", true);
				else if(isReward) {
					gageAni.state.SetAnimation(0, "07", true);
					N_Utils.setObjActiveInArr(timeBonusStateObjs, 3);
					collectBt.SendMessageOnClickMethodName = "OnBeforePlay";
				} else {
					gageAni.state.SetAnimation(0, "04", true);
					N_Utils.setObjActiveInArr(timeBonusStateObjs, 3);
					collectBt.SendMessageOnClickMethodName = "OnBeforePlay";
				}
		} else if(iTimeBonusType == 3) {
			if(iRemainingTime > 0)
				gageAni.state.SetAnimation(0, "08", true);
			else
				if(!isReward)
					gageAni.state.SetAnimation(0, "09", true);
				else if(isReward) {
					gageAni.state.SetAnimation(0, "10", true);
					N_Utils.setObjActiveInArr(timeBonusStateObjs, 2);
					collectBt.SendMessageOnClickMethodName = "OnCompletedToday";
				} else {
					gageAni.state.SetAnimation(0, "07", true);
					N_Utils.setObjActiveInArr(timeBonusStateObjs, 3);
					collectBt.SendMessageOnClickMethodName = "OnBeforePlay";
				}
		}

	}

	void setReward() {
		timeBonusTime.text = string.Empty;
		// Both reward labels get the same placeholder. The amounts are only shown later, in the
		// collect popup.
		rewartTxt1.Text = 
			rewartTxt2.Text = "$  ?";
	}

	void FailedCBApiTimeBonusInfo()
	{
		AndroidManager.Instance.NSLog("FailedCBApiTimeBonusInfo");
	}

	public void CollectCheck(long rewardChip, long bonusChip)
	{
		AndroidManager.Instance.NSLog(string.Format("CollectCheck NowTime:{0}, BonusTime:{1}", DateTime.Now, GameManager.Instance.tTimeBonus));

		var ts1 = GameManager.Instance.tTimeBonus - DateTime.Now;

		// ts1.Minutes is only the minutes part (0 to 59), not the total minutes.
		AndroidManager.Instance.NSLog(string.Format("Robin Time Bonus Check Now : {0}", ts1.Minutes));
		// Counting needs both a future local deadline and a non-zero server time. When either is
		// gone, an uncollected bonus becomes collectable. A collected one keeps whatever
		// setTimebonusAni chose.
		if (ts1.TotalSeconds > 0 && iRemainingTime > 0) {
			N_Utils.setObjActiveInArr(timeBonusStateObjs, 0);
			collectBt.SendMessageOnClickMethodName = "OnTimerCouting";
	
			// startTimer's first loop step runs at once. Because ts1 is positive and
			// iRemainingTime is non-zero here, that step only draws the time and does not call
			// back into CollectCheck.
			startTimer(ts1);
		} else {
			if (!isReward) {
				collectBt.SendMessageOnClickMethodName = "OnCollect";
				N_Utils.setObjActiveInArr (timeBonusStateObjs, 1);
			}
		}
		setReward ();
		lRewardChip = rewardChip;
		lBonusChip = bonusChip;
	}

	private void startTimer(TimeSpan ts) {
		// Stopping all coroutines keeps a single countdown alive when CollectCheck runs again,
		// though it also stops any other coroutine on this component.
		StopAllCoroutines();
		StartCoroutine(bonusTimer(ts));
	}

	IEnumerator bonusTimer(TimeSpan ts) {

		while (true) {
			if (ts.TotalSeconds <= 0 || iRemainingTime == 0)
				{
					iRemainingTime = 0;

					// With iRemainingTime now 0, CollectCheck takes its collect branch and
					// setTimebonusAni picks the type's ready-to-collect animation.
					CollectCheck(lRewardChip, lBonusChip);

					setTimebonusAni();
					yield break;
				} else {
					timeBonusTime.gameObject.SetActive(true);
					// Only minutes and seconds are shown. Hours are folded into the minutes, so
					// 1:59:14 displays as "119 : 14".
					timeBonusTime.text = string.Format("{0:00} : {1:00}", (int)ts.TotalMinutes, ts.Seconds);
				}
			yield return new WaitForSeconds(1);

			// The remaining time is recomputed from the deadline each second, not subtracted, so a
			// slow frame does not make the display drift.
			ts = GameManager.Instance.tTimeBonus - DateTime.Now;

			// A successful collect during the wait sets iRemainingTime to 0. The loop then stops
			// here without calling CollectCheck, which would put the button back to OnCollect.
			if (iRemainingTime == 0) {
				yield break;
			}
		}

	}

	public void OnTimerCouting() {
		// Any earlier toast is destroyed first, so repeated taps never stack toasts.
		if(timerToast!=null)
			DestroyImmediate(timerToast);
		timerToast = PopupManager.Instance.showToastMsg(StringPack.STRING_TIMEBONUS_COUNTING, 1.0f, 1000);
		AndroidManager.Instance.NSLog("Play Time Bonus counting : chip box visible condition : " + GameObject.Find("tkLobbyManager").GetComponent<N_LobbyManager>().isVisibleLuckyChipBoxConditional);
		if (GameObject.Find("tkLobbyManager").GetComponent<N_LobbyManager>().isVisibleLuckyChipBoxConditional) {
			// Random.Range on floats includes both ends, so the store opens on roughly half of the
			// taps, and only when the lobby's chip-box condition holds.
			if(UnityEngine.Random.Range(0f, 1f) <= 0.5)
				PopupManager.Instance.showStoreWithMode(5);
		}
	}

	public void OnCompletedToday() {
		if(timerToast!=null)
			DestroyImmediate(timerToast);
		timerToast = PopupManager.Instance.showToastMsg(StringPack.STRING_TIMEBONUS_COMPLETED_TODAY, 1.0f, 1000);
		AndroidManager.Instance.NSLog("Play Time Bonus completed : chip box visible condition : " + GameObject.Find("tkLobbyManager").GetComponent<N_LobbyManager>().isVisibleLuckyChipBoxConditional);
		if (GameObject.Find("tkLobbyManager").GetComponent<N_LobbyManager>().isVisibleLuckyChipBoxConditional) {
			if(UnityEngine.Random.Range(0f, 1f) <= 0.5)
				PopupManager.Instance.showStoreWithMode(5);
		}
	}

	public void OnBeforePlay() {
		if(timerToast!=null)
			DestroyImmediate(timerToast);
		timerToast = PopupManager.Instance.showToastMsg(StringPack.STRING_TIMEBONUS_BEFORE_PLAY, 1.0f, 1000);
	}

	public void OnCollect()
	{
		AudioManager.Instance.SetSound(63);
		GameObject cObj = CPopupManager.Instance.ShowPopUp("lobby/TimeBonus");
		// The saved amounts are shown, and PressedCollectOK runs when the user confirms.
		cObj.GetComponent<CPopUpTimeBonus>().Show(lRewardChip, lBonusChip, PressedCollectOK);
	}

	private void PressedCollectOK ()
	{
		AndroidManager.Instance.NSLog ("PressedCollectOK, GlobalData.g_iUSN /: " + GlobalData.g_iUSN);
		AndroidManager.Instance.NSLog ("PressedCollectOK, GlobalData.g_iUSN /: " + GameManager.Instance.iTimeBonusType);

		AndroidManager.Instance.mgasclient.Enq (
			MGASElement.Create ()
			.SetController ("/TimeBonus")
			.SetParam (
				new MGASSetParam (
					(MGASElement el) => {
						if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
							return false;
						}
						// The type sent comes from GameManager.Instance.iTimeBonusType, not from
						// this component's iTimeBonusType.
						el.AddURiParam (GlobalData.g_iUSN).AddURiParam (GlobalData.g_strLoginToken).AddURiParam (GameManager.Instance.iTimeBonusType);

						return true;
					}
				)
			).SetCallback (ApiTimeBonusCallback)
		);
	}

	private void ApiTimeBonusCallback(RESULT result, string text)
	{
		if(result == RESULT.SUCCESS) {
			String responseApi = text;
			AndroidManager.Instance.NSLog(string.Format("CBApiTimeBonusCollect => {0}", responseApi));

			JSONNode node = SimpleJSON.JSON.Parse(responseApi);

			//시간 보너스 체크가 불가능 할 때 
			if (node == null) {
				return;
			}

			string resultCode = string.Empty;

			JSONNode result_code = node["Result"]["PROC_STAT"];
			if(result_code != null)
				resultCode = result_code.Value;

			AndroidManager.Instance.NSLog(string.Format("CBApiTimeBonusCollect 결과 에러코드 => {0}", resultCode));
			//받기수락
			if(resultCode.Equals("00")) {
				AndroidManager.Instance.NSLog("ReceiveApi eState.COLLECT Succes");
				//03.09 잭팟하고 동일하게 버튼 없애야됨
				collectBt.SendMessageOnClickMethodName = string.Empty;
				iRemainingTime = 0;
				isReward = true;
				// With iRemainingTime 0 and isReward true, this shows the type's collected
				// animation, such as "04" for type 1.
				setTimebonusAni();
				PlayerPrefs.DeleteKey ("timebonus");

				var t_data = node["List"];

				if (t_data != null) {
					if (AssignManager.Instance.goPanelTopMenu) {
						// The effect shows reward plus bonus, for example 626 + 1878 = 2504. It
						// only plays when the top menu panel exists, and the review counter and
						// event check happen only in that case too.
						CPopupManager.Instance.showEarnMoneyCoinEff (0, lRewardChip + lBonusChip, 0);
						N_GData.instance.reviewConditionBonusMoney += lRewardChip;
						N_GData.instance.reviewConditionBonusMoney += lBonusChip;
						if (N_GData.instance.isBJEventGamePop) {
							checkBJEvent();
						}
					}

					// Quests 1, 2 and 3 are each checked with 1, whether or not the top menu panel
					// exists.
					QuestManager.Instance.CheckCompleteQuest(1, 1);
					QuestManager.Instance.CheckCompleteQuest(2, 1);
					QuestManager.Instance.CheckCompleteQuest(3, 1);
				}
			} else if (resultCode.Equals("23")) {
				//타임 보너스 시간 도달 전에 다시 들어올때
			}
		}
		else
		{
			FailedCBApiTimeBonusCollect();
		}
	}

	private void checkBJEvent() {
		AndroidManager.Instance.mgasclient.Enq (
			MGASElement.Create ()
			.SetController ("/EventApplicantCheck")
			.SetParam (
				new MGASSetParam(
					(MGASElement el) => {
						if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
							return false;
						}
						el.AddBodyParam ("event_seq", 9).AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam ("login_token", GlobalData.g_strLoginToken);
						return true;
					}
				)
			).SetCallback(ApiEventApplicantCheckCallback)
		);
	}

	private void ApiEventApplicantCheckCallback(RESULT result, string text)
	{
		if(result == RESULT.SUCCESS) {
			String responseApi = text;

			Debug.Log(string.Format("######### checkBJEventApplicantResult => {0}", responseApi));

			// The flag is cleared before parsing, so a collect triggers the event check at most
			// once, even when the reply cannot be parsed.
			N_GData.instance.isBJEventGamePop = false;

			JSONNode node = SimpleJSON.JSON.Parse(responseApi);

			if (node == null) {
				return;
			}

			// PROC_STAT is read at the top level here, unlike the collect reply, which nests it
			// under "Result".
			string resultCode = node["PROC_STAT"].Value;

			switch (resultCode) {
			case "00":
				CPopupManager.Instance.ShowPopUp("lobby/PanelEvent2");
				break;
			case "20":
				break;
			case "28":
				break;
			default :
				break;
			}
		}
	}

	private void FailedCBApiTimeBonusCollect()
	{
		Debug.Log("FailedCBApiTimeBonusCollect");
	}
}
