/*
 * Runs a three-box gift popup. InitEventBox stores the three amounts and lays out their labels.
 * ShowAnimation, an override of the base popup's show coroutine, shows the amounts, hides them,
 * shuffles the boxes and then turns touch on. SelectGiftBox sends the pick to the server; on a
 * "00" reply the picked box opens, and its label tween calls SelectAnimation(false) to open the
 * other two, whose tweens show the collect button. EndSpecailDayBox applies the server balance
 * and, like each error path, asks the lobby for its next popup before closing; InitEventBox has to
 * run first, as it fills the sound player, animation array and label heights the rest uses.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class SpecialDayFree : CPopupBase {
	[SerializeField] private GameObject[] arrGoBox;				// 오른쪽부터
	[SerializeField] private tk2dSprite sprMainText;
	[SerializeField] private SysFontText sysfDate;
	[SerializeField] private tk2dTextMesh[] arrSysfBoxGold;
	[SerializeField] private GameObject goCollectBtn;

	/// <summary>
	/// Amounts in the order passed to InitEventBox; index 0 is also the reward sent to the server
	/// and shown on the picked box, while indices 1 and 2 go to the two boxes left unpicked.
	/// </summary>
	private long[] arrLmonies = new long[3];

	/// <summary>
	/// Filled only at the end of ShowAnimation, just before touch turns on, so no pick can reach
	/// SelectAnimation while it is still empty.
	/// </summary>
	private Spine.Unity.SkeletonAnimation[] arrSkaBoxAni;
	private long lEarnMoney;
	private string strUpText;

	/// <summary>
	/// Label heights read in InitEventBox before any tween moves the labels: the picked label later
	/// rises to label 1's height and the others return to label 0's.
	/// </summary>
	private float selectedFontPosY, unselectedFontPosY;

	private N_SoundPlayer sndPlayer;

	private long lAccountReal;
	/// <summary>
	/// 1-based box number (SPECIALDAY_BOX value + 1); 0 until a box is picked, and a button name
	/// outside the three cases keeps the previous value.
	/// </summary>
	private int nSelectItemNum = 0;

	public void InitEventBox(long _lBoxChip1, long _lBoxChip2, long _lBoxChip3 , string _strText) {
		sndPlayer = gameObject.GetComponent<N_SoundPlayer>();
		arrSkaBoxAni = new Spine.Unity.SkeletonAnimation[arrGoBox.Length];
		for (int i = 0; i < arrGoBox.Length; ++i) {
			arrGoBox [i].GetComponent<BoxCollider> ().enabled = false;			// Touch OFf			// 안해주면 박스 놓치는 버그
		}

		// 이벤트 1등 보상금(100% 보상)
		lEarnMoney = _lBoxChip1;


		arrLmonies [0] = _lBoxChip1;
		arrLmonies [1] = _lBoxChip2;
		arrLmonies [2] = _lBoxChip3;

		for (int i = 0; i < arrSysfBoxGold.Length; ++i) {
			arrSysfBoxGold[i].text = GameManager.Instance.ToStringMoney(arrLmonies[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		// Read here because ShowAnimation later shrinks the labels and moves them to y -50, losing
		// their scene positions.
		unselectedFontPosY = arrSysfBoxGold[0].transform.localPosition.y;
		selectedFontPosY = arrSysfBoxGold [1].transform.localPosition.y;
		sysfDate.Text = _strText;

		// Hidden during the shuffle; ShowAnimation shows it when touch turns on and SelectGiftBox
		// hides it again once a pick is made.
		this.sprMainText.gameObject.SetActive (false);
	}
	protected override IEnumerator ShowAnimation () {
		windowObj.transform.localScale = Vector3.one;

		yield return new WaitForSeconds (0.1f);
		HotweenAnimation.MoveTo(windowObj.transform, new Vector3(0f, 0f, -1f), 0f, 0.8f, EaseType.EaseInSine);
		yield return new WaitForSeconds (1.0f);

		// Loops over arrGoBox but indexes arrSysfBoxGold, so there has to be a label for each box.
		for (int i = 0; i < arrGoBox.Length; ++i) {
			arrSysfBoxGold [i].gameObject.SetActive (true);
		}

		yield return new WaitForSeconds (2.0f);

		for (int i = 0; i < arrGoBox.Length; ++i) {
			// Each call shrinks all three labels to zero over 0.5s while they drop to y -50; they
			// stay hidden until SetText scales one back to 1.
			FontScaleBetween (false);			// off
			HotweenAnimation.MoveTo (arrSysfBoxGold [i].transform, new Vector3 (0f, -50f, -5f), 0f, 1.1f, EaseType.EaseInSine);
		}

		sndPlayer.playSound ((byte)SPECIALDAY_SND.ShuffleMoving);

		// Waits out the 1.1s label move, then five steps pair boxes with target slots; the last
		// Set of each box names its own slot, so every box ends where it started.
		yield return new WaitForSeconds (1.1f);
		arrGoBox [(int)SPECIALDAY_BOX.Left].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Middle);
		arrGoBox [(int)SPECIALDAY_BOX.Middle].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Left);
		sndPlayer.playSound ((byte)SPECIALDAY_SND.BoxMoving);

		yield return new WaitForSeconds (0.6f);
		arrGoBox [(int)SPECIALDAY_BOX.Left].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Right);
		arrGoBox [(int)SPECIALDAY_BOX.Right].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Middle);
		sndPlayer.playSound ((byte)SPECIALDAY_SND.BoxMoving);

		yield return new WaitForSeconds (0.6f);
		arrGoBox [(int)SPECIALDAY_BOX.Left].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Left);
		arrGoBox [(int)SPECIALDAY_BOX.Middle].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Right);
		sndPlayer.playSound ((byte)SPECIALDAY_SND.BoxMoving);

		yield return new WaitForSeconds (0.6f);
		arrGoBox [(int)SPECIALDAY_BOX.Left].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Middle);
		arrGoBox [(int)SPECIALDAY_BOX.Middle].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Middle);
		sndPlayer.playSound ((byte)SPECIALDAY_SND.BoxMoving);

		yield return new WaitForSeconds (0.42f);
		arrGoBox [(int)SPECIALDAY_BOX.Left].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Left);
		arrGoBox [(int)SPECIALDAY_BOX.Right].GetComponent<SpecialDayBoxMoveEffect> ().Set ((int)SPECIALDAY_BOXMOVEORDER.Right);
		sndPlayer.playSound ((byte)SPECIALDAY_SND.AfterAlign);

		yield return new WaitForSeconds (0.42f);

		// Each box needs a child named BoxAni with a SkeletonAnimation; colliders go on only after
		// its idle loop is set.
		for (int i = 0; i < arrGoBox.Length; ++i) {
			arrSkaBoxAni[i] = arrGoBox[i].transform.FindChild("BoxAni").GetComponent<Spine.Unity.SkeletonAnimation>();
			arrSkaBoxAni[i].AnimationName = "idle";
			arrSkaBoxAni[i].timeScale = 1f;
			arrSkaBoxAni[i].loop = true;
			arrSkaBoxAni[i].Reset();
			arrGoBox [i].GetComponent<BoxCollider> ().enabled = true;
		}

		this.sprMainText.gameObject.SetActive (true);
	}

	public void SelectGiftBox(tk2dUIItem _tkClickItem) {												// 플레이어가 상자를 선택함.
		// Maps the clicked button's name to a 1-based box number, e.g. "Middle_Gift" gives Middle
		// + 1.
		string tmpTkItemName = _tkClickItem.name;
		switch (tmpTkItemName) {
		case "Left_Gift":
			nSelectItemNum = (int)SPECIALDAY_BOX.Left + 1;
			break;
		case "Middle_Gift":
			nSelectItemNum = (int)SPECIALDAY_BOX.Middle + 1;
			break;
		case "Right_Gift":
			nSelectItemNum = (int)SPECIALDAY_BOX.Right + 1;
			break;
		}

		// Touch goes off at once so no second tap can send another request while this one is
		// pending.
		for (int i = 0; i < arrGoBox.Length; ++i) {
			arrGoBox [i].GetComponent<BoxCollider> ().enabled = false;			// Touch OFf
		}

		this.sprMainText.gameObject.SetActive (false);

		// Sends lEarnMoney, which is always the first amount, not the box number; the delegate
		// returns false without adding the body when the user number is 0 or the login token is
		// empty. The reply arrives in ApiSpecialDayFreeBoxCheckCallback.
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
			.SetController(@"Payment/PaymentLoginBox/v1")
			.SetParam(delegate (MGASClient.MGASElement el)
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
				el.AddBodyParam("usn", GlobalData.g_iUSN).
				AddBodyParam("login_token", GlobalData.g_strLoginToken).
				AddBodyParam("boxChip", lEarnMoney);
				return true;
			})
			.SetCallback(ApiSpecialDayFreeBoxCheckCallback)
			.SetTimeout(10)
			.SetRetryCount(2));
	}

	private void ApiSpecialDayFreeBoxCheckCallback(MGASClient.RESULT result, string text) {
		// A non-zero transport result or an unreadable reply closes the popup and moves to the next lobby popup.
		if (0 == (int)result) {
			Debug.Log ("ApiSpecialDayFreeBoxCheckCallback :: ResponseApi => " + text);
			SimpleJSON.JSONNode resData = SimpleJSON.JSONNode.Parse (text);

			if (resData != null) {
				string resultCode = string.Empty;
				SimpleJSON.JSONNode thisData = resData["Result"]["PROC_STAT"];
				if(thisData != null) resultCode = thisData.Value;
				Debug.Log("ApiLuckyChipBoxCheckCallback :: Result Code => " + resultCode);
				// Only "00" counts as success: the balance in List.AccountReal is kept for
				// EndSpecailDayBox and the picked box opens; any other code closes the popup the
				// same way.
				if ("00".Equals (resultCode)) {
					lAccountReal = resData ["List"] ["AccountReal"].AsLong;
					//여기서 결과를 보여준다.
					SelectAnimation (true);		// Effect를 보여준다.
				}else if ("22".Equals(resultCode)) {					// 누적 진행 중
					closeByError();
				}else if ("41".Equals(resultCode)) {					// 현재 이벤트 기간이 아님(종료됸을시)
					closeByError();
				}else{
					closeByError();
				}
			} else {
				closeByError();
			}
		} else {
			closeByError();
		}
	}

	void closeByError() {
		FindObjectOfType<CasinoLobby> ().showNextOrderPop ();

		Close ();
	}

	/// <summary>
	/// Runs twice per pick: with true from the server callback to open only the picked box, then
	/// with false from that label's tween to open the rest. Example with Middle picked
	/// (nSelectItemNum 2): the false pass skips i 1 and starts SetText(1, 1) and SetText(3, 2), so
	/// Left shows arrLmonies[1] and Right shows arrLmonies[2].
	/// </summary>
	private void SelectAnimation(bool _isSelectBox) {
        int order = 0;
        for (int i = 0; i < arrSkaBoxAni.Length; ++i) {
            if (_isSelectBox) {
                if ((nSelectItemNum - 1) == i) {	// 내가 선탹한 상자
                    arrSkaBoxAni[i].AnimationName = "select";
                    arrSkaBoxAni[i].loop = false;
                    arrSkaBoxAni[i].Reset ();

					StartCoroutine(SetText (nSelectItemNum));

                    break;
                }
            } else {
                if ((nSelectItemNum - 1) == i) {	// 내가 선탹한 상자
                    continue;
                }
                arrSkaBoxAni[i].AnimationName = "noselect";
                arrSkaBoxAni[i].loop = false;
                arrSkaBoxAni[i].Reset ();

                StartCoroutine(SetText (i + 1 ,++order));
            }
        }

		if (_isSelectBox) {
			sndPlayer.playSound ((byte)SPECIALDAY_SND.Selected);
		} else {
			sndPlayer.playOneDumpSound ((byte)SPECIALDAY_SND.NotSelected, 0.5f);
		}
	}


	/// <summary>
	/// order is -1 and unused for the picked box; for the others it is 1 or 2 and indexes
	/// arrLmonies.
	/// </summary>
	private IEnumerator SetText(int _nTextBoxNum,int order = -1) {

		// The label reappears 1s after its box animation starts, restarting from local zero.
		yield return new WaitForSeconds (1.0f);

		arrSysfBoxGold [_nTextBoxNum - 1].transform.localPosition = Vector3.zero;

		if (_nTextBoxNum == nSelectItemNum) {
			// The picked label gets a larger text scale (0.6 against 0.5) and full colour, rises
			// to selectedFontPosY, and its tween's completion opens the other boxes.
			arrSysfBoxGold[_nTextBoxNum - 1].text = GameManager.Instance.ToStringMoney(lEarnMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			arrSysfBoxGold [_nTextBoxNum - 1].scale = new Vector3 (0.6f, 0.6f, 0.6f);
			FontScaleBetween (true, _nTextBoxNum);			// on
			HotweenAnimation.MoveTo (arrSysfBoxGold [_nTextBoxNum - 1].transform, new Vector3 (0f, selectedFontPosY, -5f), 0f, 0.5f, EaseType.EaseInSine, () => {
				SelectAnimation (false);
			});

		} else {
			arrSysfBoxGold[_nTextBoxNum - 1].text = GameManager.Instance.ToStringMoney(arrLmonies[order], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			arrSysfBoxGold[_nTextBoxNum - 1].color = new Color(0.5f, 0.5f, 0.5f);
			arrSysfBoxGold [_nTextBoxNum - 1].scale = new Vector3 (0.5f, 0.5f, 0.5f);
			FontScaleBetween (true, _nTextBoxNum);			// on
			HotweenAnimation.MoveTo (arrSysfBoxGold [_nTextBoxNum - 1].transform, new Vector3 (0f, unselectedFontPosY, -5f), 0f, 0.5f, EaseType.EaseInSine, () => {
				// Both unpicked labels end here, so the collect button is set active twice, the
				// second time with no further change.
				goCollectBtn.SetActive(true);
			});
		}
	}

	public void EndSpecailDayBox() {
		// With lEarnMoney 0 neither the balance nor the coin effect changes; otherwise the balance
		// becomes the server's AccountReal and the effect only displays lEarnMoney, so the top
		// menu is refreshed afterwards.
		if (lEarnMoney > 0) {
			GlobalData.SetUserAccount (lAccountReal);													// Update
			CPopupManager.Instance.showEarnMoneyCoinEffNoMoneyUpdate (0, lEarnMoney);						// 획득한 보상금VIEW
			GlobalData.updateTopMenuMoney();
		}

		FindObjectOfType<CasinoLobby> ().showNextOrderPop ();

		Close ();
	}

	private void FontScaleBetween(bool _isSizeUp, int _nFontPos = 0) {			// 0이면 3개다  0이 아니면 해당 인덱스만.
		// 사이징할때
		if (_isSizeUp && _nFontPos == 0) {
			for (int i = 0; i < 3; ++i) {
				HotweenAnimation.ScaleTo (arrSysfBoxGold [i].transform, new Vector3 (1f, 1f, 1f), 0f, 0.3f, EaseType.AnimationCurve);
			}
		}else if (_isSizeUp && _nFontPos != 0) {
			HotweenAnimation.ScaleTo (arrSysfBoxGold [_nFontPos - 1].transform, new Vector3 (1f, 1f, 1f), 0f, 0.3f, EaseType.AnimationCurve);
		}

		// 줄일때
		if (_isSizeUp == false) {
			for (int i = 0; i < 3; ++i) {
				HotweenAnimation.ScaleTo (arrSysfBoxGold [i].transform, new Vector3 (0f, 0f, 0f), 0f, 0.5f, EaseType.AnimationCurve);
			}
		}

	}
}
