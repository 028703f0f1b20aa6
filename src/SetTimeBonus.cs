/*
 * Runs a timed-bonus popup: it asks the server for the bonus status, decides whether the bonus is
 * idle, counting down or ready to collect, and on collect claims it and refreshes the player's
 * money display. RequestTimeBonusInfo queues a /TimeBonusInfo call whose callback either clears
 * the saved "timebonus" preference or registers the bonus with GameManager, fills the reward
 * labels and calls CollectCheck. CollectCheck starts the SetTimeCheck countdown or goes straight
 * to COLLECT. The callbacks, the countdown and ShowTimeBonusPopup all share the state field; the
 * popup reads it to pick which of the three content panels to show. OnCollect queues /TimeBonus,
 * and its callback resets the state and closes the popup when the claim succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using SimpleJSON;
using static MGASClient;

public class SetTimeBonus : MonoBehaviour {
	/// <summary>
	/// The numeric values 0, 1 and 2 double as indexes into goContents, so their order must match
	/// the three content objects.
	/// </summary>
	private enum eState {
		NONE,
		TIME,
		COLLECT
	}

	public GameObject objTimeBonusPopup;
	public GameObject objAlphaCollision;
	public UIButton btnCollect;

	/// <summary>
	/// goContents needs at least three entries (idle, countdown, collect panels); labelContents
	/// needs at least seven, since indexes 3, 5 and 6 are written here.
	/// </summary>
	public GameObject[] goContents;
	public UILabel[] labelContents;

	private eState state;

	public GameObject goBtnTimeBonus;

	/// <summary>
	/// The reward is kept as decimal text so SetTimeCheck can turn it back into a number with
	/// long.Parse; it is set only when the info callback finds a matching bonus entry.
	/// </summary>
	protected string sReward;
	protected string sCount;

	protected bool bSendTime;

	public UILabel labelTime;
	public UISprite spriteCollect;

	#region 클릭 이벤트
	public void OnClickTimeBonusBtn() {
		Debug.Log ("SetTimeBonus::OnClickTimeBonusBtn");

		ShowTimeBonusPopup ();
	}
	#endregion

	#region API Response
	/// <summary>
	/// The parameter lambda returns false and adds nothing when the user number is zero or the
	/// login token is empty; otherwise it appends the user number and then the token as URI
	/// segments.
	/// </summary>
	public void RequestTimeBonusInfo() {
		AndroidManager.Instance.mgasclient.Enq(
			MGASElement.Create().SetController("/TimeBonusInfo")
			.SetParam(new MGASSetParam((el)=>{
				if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
				return true;		
			}))
			.SetCallback(ApiTimeBonusInfoCallback)
		);
	}
	#endregion

	#region 팝업 및 보너스 체크
	/// <summary>
	/// The popup grows from 0.1 to full scale over 0.2 seconds. Its content depends on state at
	/// call time, which stays NONE until a callback or CollectCheck changes it.
	/// </summary>
	public void ShowTimeBonusPopup() {
		objAlphaCollision.SetActive (true);
		objTimeBonusPopup.SetActive (true);
		objTimeBonusPopup.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);

		HotweenAnimation.ScaleTo (objTimeBonusPopup.transform, new Vector3 (1, 1, 1), 0.0f, 0.2f, Holoville.HOTween.EaseType.Linear);

		// This activates the panel whose index equals the state's numeric value; the branches
		// below then set all three panels and the collect button explicitly.
		goContents [state.GetHashCode()].SetActive (true);

		if (state == eState.NONE) {
			goContents [0].SetActive (true);
			goContents [1].SetActive (false);
			goContents [2].SetActive (false);
			btnCollect.isEnabled = false;
		} else if (state == eState.TIME) {
			goContents [0].SetActive (false);
			goContents [1].SetActive (true);
			goContents [2].SetActive (false);
			btnCollect.isEnabled = false;
		} else {
			goContents [0].SetActive (false);
			goContents [1].SetActive (false);
			goContents [2].SetActive (true);
			btnCollect.isEnabled = true;
		}
	}

	public void ClosePopup() {
		objAlphaCollision.SetActive (false);
		objTimeBonusPopup.SetActive (false);
	}

	/// <summary>
	/// The request carries the user number and token, plus GameManager's current bonus type as an
	/// extra URI parameter.
	/// </summary>
	public void OnCollect() {
		AndroidManager.Instance.mgasclient.Enq(
			MGASElement.Create().SetController("/TimeBonus")
			.SetParam(new MGASSetParam((el)=>{
				if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
				return true;		
			}))
			.AddURiParam(GameManager.Instance.iTimeBonusType)
			.SetCallback(ApiTimeBonusCallback)
		);
	}

	/// <summary>
	/// For example, a bonus time 150 seconds ahead of now gives a positive span, so the state
	/// becomes TIME and the countdown starts; a bonus time at or before now goes straight to
	/// COLLECT and shows the collect marker.
	/// </summary>
	public void CollectCheck() {
		Debug.Log (string.Format ("CollectCheck NowTime:{0}, BonusTime:{1}", DateTime.Now, GameManager.Instance.tTimeBonus));
		TimeSpan ts = GameManager.Instance.tTimeBonus - DateTime.Now;
		Debug.Log (string.Format ("Gartatia Time Bonus Check Now : {0}", ts.Minutes));

		if (ts.TotalSeconds > 0) {
			state = eState.TIME;
			// The coroutine is started by its name string, and each following tick is started the
			// same way.
			StartCoroutine ("SetTimeCheck", ts);
		} else {
			state = eState.COLLECT;
			spriteCollect.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Refreshes once a second by starting a new copy of itself after each wait, rather than
	/// looping. The label shows minutes and seconds; hours are folded into the minutes.
	/// </summary>
	private IEnumerator SetTimeCheck(TimeSpan ts) {
		// A span of zero or less switches to the collect panel and enables the button. The reward
		// label is parsed again from sReward, so sReward must hold integer text by this point.
		if (ts.TotalSeconds <= 0) {
			state = eState.COLLECT;
			labelTime.gameObject.SetActive (false);
			spriteCollect.gameObject.SetActive (true);
			btnCollect.isEnabled = true;

			goContents [0].SetActive (false);
			goContents [1].SetActive (false);
			goContents [2].SetActive (true);

			labelContents [5].text = GameManager.Instance.ToStringMoney (long.Parse(sReward), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			labelContents [6].text = sCount + " / " + 3;
		} else {
			state = eState.TIME;
			labelTime.gameObject.SetActive (true);
			// Hours fold into the minutes: a span of 1 h 5 min 7 s gives TotalMinutes 65.1, so the
			// label reads "65 : 07".
			labelTime.text = string.Format ("{0:00} : {1:00}", (int)ts.TotalMinutes, ts.Seconds);
			labelContents [3].text = string.Format ("{0:00} : {1:00}", (int)ts.TotalMinutes, ts.Seconds);

			yield return new WaitForSeconds (1.0f);

			// The remaining time is worked out again from GameManager's bonus time on each tick
			// instead of subtracting one second, so frame delays and changes to tTimeBonus are
			// picked up.
			ts = GameManager.Instance.tTimeBonus - DateTime.Now;

			StartCoroutine ("SetTimeCheck", ts);
		}
	}
	#endregion

	#region Callback
	/// <summary>
	/// Only the first element of the response is read, for the remaining seconds, the bonus type
	/// and the already-rewarded flag.
	/// </summary>
	private void ApiTimeBonusInfoCallback(RESULT result, string text) {
		if(result == RESULT.SUCCESS) {
			Debug.Log(string.Format("CBApiTimeBonusInfo => {0}", text));
			var jNode = JSON.Parse(text);
			if(jNode == null) return;

			int iRemainSec = jNode[0]["REMAIN_SECOND"].AsInt;
			int iType = jNode[0]["BONUS_TYPE"].AsInt;
			bool bReward = jNode[0]["REWARD_YN"].AsBool;

			// An already-claimed bonus goes back to the idle state and drops the saved preference;
			// no countdown starts.
			if (bReward) {
				state = eState.NONE;
				PlayerPrefs.DeleteKey ("timebonus");
			} else {
				GameManager.Instance.RegisterTimeBonus (iType, iRemainSec) ;

				TIME_BONUS timeBonus = null;
				// The whole list is scanned, so if several entries share the type the last one
				// wins; if none match, the reward labels stay unchanged.
				foreach (TIME_BONUS tmpTimeBonus in ClientInfo.Instance._client_info.TIMEBONUS_LIST) {
					if (tmpTimeBonus.bonus_type == iType) {
						timeBonus = tmpTimeBonus;
					}
				}

				if (timeBonus != null) {
					// The shown count is the type minus one, out of 3; for example, type 2
					// displays "1 / 3".
					sCount = (iType - 1).ToString ();

					long lReward = AndroidManager.Instance.sqlitemanager.GetTimeBonus (iType);
					sReward = lReward.ToString ();
					labelContents [5].text = GameManager.Instance.ToStringMoney (lReward, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
					labelContents [6].text = sCount + " / " + 3;
				}

				Debug.Log(string.Format("Gartatia Time Bonus Bug Test : {0}", iRemainSec));
				if(iRemainSec > 0) {
					// Remaining seconds are passed on in milliseconds, for example 90 s becomes
					// 90000; nothing is passed when the value is zero or less.
					AndroidManager.Instance.SetTimeBonus(iRemainSec * 1000L);
				}

				// This runs last, after GameManager has been given the type and the remaining
				// seconds.
				CollectCheck ();
			}
		} else {
			FailedCBApiTimeBonusInfo();
		}
	}
	private void FailedCBApiTimeBonusInfo() {
		Debug.Log("FailedCBApiTimeBonusInfo");
	}


	/// <summary>
	/// Success needs a PROC_STAT of "00" under Result; any other code, or a missing node, only
	/// logs, and the popup stays as it is.
	/// </summary>
	private void ApiTimeBonusCallback(RESULT result, string text) {
		if(result == RESULT.SUCCESS) {
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
			var jNode = JSON.Parse(text);
			if(jNode == null) return;

			string proc_stat = string.Empty;
			var node_proc_stat = jNode["Result"]["PROC_STAT"];
			if(node_proc_stat != null) proc_stat = node_proc_stat.Value;
			Debug.Log(string.Format("CBApiTimeBonusCollect 결과 에러코드 => {0}", proc_stat));
			if(proc_stat.Equals("00")) {
				Debug.Log("ReceiveApi eState.COLLECT Succes");
				state = eState.NONE;
				PlayerPrefs.DeleteKey ("timebonus");
				var node_list = jNode["List"];
				if(node_list != null) {
					spriteCollect.gameObject.SetActive (false);

					// The account is updated from the List node before the top-menu money
					// animation reads GlobalData.g_lTotAccount.
					GlobalData.SetUserAccount(node_list["AccountReal"].AsLong, node_list[0]["AccountSeqNo"].AsInt);
					if(AssignManager.Instance.goPanelTopMenu) {
						PassCoin pass = new PassCoin();
						pass.lEarn = GlobalData.g_lTotAccount;
						pass.lTotalBet = 10;
						// The animation lasts getChipCnt(pass) × 0.05 + 0.5 seconds; for example,
						// a count of 10 gives 1.0 s.
						AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount , PanelTopUIMenu.getChipCnt(pass) * 0.05f + 0.5f) ;
						AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().StartCoroutine("CoinEffect", pass);
					}

					// The popup closes only when the response has a List node.
					ClosePopup ();
				}
			}
		} else {
			FailedCBApiTimeBonusCollect();
		}
	}
	private void FailedCBApiTimeBonusCollect() {
		Debug.Log("FailedCBApiTimeBonusCollect");
	}
	#endregion
}
