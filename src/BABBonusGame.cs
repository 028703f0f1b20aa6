/*
 * Runs a bonus round in two stages whose outcome is fixed in advance by the result packet passed
 * to setResult. Enabling the object resets its state and slides in the character picker. One pick
 * reveals the heart count, the other character boxes are filled from the same packet, and the
 * hearts fly to the bottom bar. The reward boxes then slide in, and each click pays bet money
 * times the next stored multiplier in click order, not by which box was clicked, while a zero
 * payout breaks one heart. When no openable boxes remain, the rest are revealed, a win or
 * game-over line shows, and the total goes back to the slot manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;


/// <summary>
/// 챕터 곰돌이 보너스
/// </summary>
public class BABBonusGame : MonoBehaviour 
{
	
	/// <summary>
	/// Set once the final reveal has started, so box animations that finish later do not start it
	/// again; ReadyForGameAni clears it.
	/// </summary>
	private bool sent = false;

	/// <summary>
	/// Callback that showAllBox runs after every box has been revealed, used to chain the next
	/// stage.
	/// </summary>
	public delegate void BABCallBackVoid ();				// BABCallBackVoid 

	public GameObject	rewardUIObj;						// Object - 보상 박스 UI
	public GameObject	charUIObj;							// Object - 히로인 선택 UI
	private BABSlotManager	slManager;						// BABSlotManager - 슬롯 매니저
	public Transform	bonusGameCameraAnchor;				// Transform - 카메라 Anchor
	public Transform	bottomUI;							// Transform - 하단 UI 객체

	public BABBonusBox[]	rewardBoxes;					// BABBonusBox[] - 보상 상자 UI
	public BABBonusBox[]	charBoxs;						// BABBonusBox[] - 히로인 선택 상자 UI
	public tk2dSprite		bgObj;							// tk2dSprite - 보너스 게임용 BG

	public GameObject	chooseRoseTxt;						// GameObject - 보상 상자 선택 대사
	public GameObject	wonderfullTxt;						// GameObject - 보너스 당첨 대상
	public GameObject	gameOverTxt;						// GameObject - 보너스 실패 대사
	public GameObject	chooseCharTxt;						// GameObject - 히로인 선택 대사
	public Transform[] heartTrans;							// Transform[] - 하트 UI 

	/// <summary>
	/// Bonus result set by setResult; click handlers and reveals read hearts, multipliers and bet
	/// money from it, so it must be set before the player can click.
	/// </summary>
	private MPSC_SL71_BONUS_RESULT pck;						// MPSC_SL71_BONUS_RESULT - 환산된 결과 PCK

	private Vector3[] boxFirstPos = new Vector3[5];			// Vector3[] - 보상 상자 첫 위치
	private bool isCharOpend = false;						// Bool - Char UI에서 캐릭터 선택했는가

	private int totalHeartCnt = 0;							// Int - 곰돌이에 출몰하는 총 하트갯수
	/// <summary>
	/// Index of the rightmost unbroken heart; it starts at heart count minus one and drops by one
	/// per zero-payout box, so a value below zero at close means every heart broke.
	/// </summary>
	private int heartBreakIndex = 0;						// Int - 하트 부서짐 Effect 적용용 변수


	/// <summary>
	/// Counts down from bPresentCnt as boxes are opened; total minus this gives the bPresent
	/// position for the next click, e.g. 3 total and 2 left reads bPresent[1].
	/// </summary>
	private int remainOpenableBoxCount;						// Int - 플레이어가 더 열 수 있는 보상 상자 수 
	private int totalOpenableBoxCnt;						// Int - 열 수 있는 보너스 총개수 (remainOpenableBoxCount 연산용)
	/// <summary>
	/// Total Rewards 텍스트
	/// </summary>
	public N_UITKTextNumUpdater txtTotalReward;

	private object oncloselock = new object();				// Object - lock 용 object

	private Int64 _gainMoney = 0;							// Int64 - 획득 금액
	private Int64 gainMoney {								// Int64 - 획득 금액 getter setter
		get {
			return _gainMoney; 
		} 
		set { 
			_gainMoney = value;

			// Every assignment, including the reset to 0, tweens the total-rewards label to the
			// new value over 0.3 seconds.
			this.txtTotalReward.setLabelLongTextTween(_gainMoney, 0, 0.3f, false);
		}
	}

	private void Awake () 
	{
	}

	// Use this for initialization
	void Start () 
	{
	}

	void Update () 
	{
		
	}

	void OnEnable()						// OnEnable - OnEnable (slManager, bottomUI 활성화)
	{
		
		// 하단 베팅 BAR
		this.bottomUI.gameObject.SetActive(true);
		// Reparenting under the camera anchor and zeroing the local position puts the bet bar at
		// the anchor for the bonus view; later tweens move it relative to this parent.
		this.bottomUI.parent = this.bonusGameCameraAnchor;
		this.bottomUI.localPosition = Vector3.zero;

		// 슬롯매니저
		if(this.slManager == null)
		{
			// Looked up once and cached; CloseGameAni needs it to hand back the won total.
			this.slManager = FindObjectOfType<BABSlotManager>();
		}

		StartCoroutine(this.ReadyForGameAni());
	}

	void OnDisable()					// OnDisable - OnDisable (bottomUI 비활성화)
	{
		this.bottomUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// 보상 선택 창 보이기
	/// </summary>
	void showRewardBoxes()
	{
		this.rewardUIObj.SetActive(true);

		if(this.rewardBoxes != null)
		{
			foreach(BABBonusBox box in this.rewardBoxes)
			{
				box.Reset();
			}
		}

		this.chooseRoseTxt.SetActive(true);

		HotweenAnimation.MoveTo(rewardUIObj.transform, Vector3.zero, 0, 1, EaseType.AnimationCurve);
		// Raises the bottom bar, and any hearts parented to it, by 40 units over the same
		// one-second tween.
		HotweenAnimation.MoveTo(bottomUI.transform, Vector3.up * 40f, 0, 1, EaseType.AnimationCurve);
	}

	private IEnumerator ReadyForGameAni()
	{

		// The background starts fully transparent and fades to 0.7 alpha; the 0.51 second wait
		// lets the fade finish before the UI is reset.
		this.bgObj.color = new Color(0, 0, 0, 0);
		HotweenAnimation.AlphaTo(this.bgObj, 0.7f, 0, 0.1f, EaseType.Linear);

		yield return new WaitForSeconds(0.51f);

		this.wonderfullTxt.SetActive(false);
		this.gameOverTxt.SetActive(false);
		this.chooseRoseTxt.SetActive(false);
		this.chooseCharTxt.SetActive(false);

		this.gainMoney = 0;
		this.heartBreakIndex = 0;
		this.isCharOpend = false;
		this.sent = false;

		this.charUIObj.SetActive(true);

		// Both panels start 1200 units to the right; the character panel slides to center now, and
		// the reward panel waits for showRewardBoxes.
		this.charUIObj.transform.localPosition = Vector3.right * 1200f;

		HotweenAnimation.MoveTo(this.charUIObj.transform, Vector3.zero, 0,
			0.5f, EaseType.AnimationCurve);

		this.rewardUIObj.transform.localPosition = Vector3.right * 1200f;

		if(this.charBoxs != null)
		{
			foreach(BABBonusBox box in this.charBoxs)
			{
				box.Reset();
			}
		}

		yield return new WaitForSeconds(1.5f);
		this.chooseCharTxt.SetActive(true);

		yield return 0;
	}

	// 곰돌이 출몰 하트 전부 끄기
	private void hideHeartLight()
	{
		foreach(BABBonusBox charbox in this.charBoxs)
		{
			charbox.lightHide();
		}

	}

	/// <summary>
	/// 프로토콜의 Result에서 환산된 데이터 셋팅 (분석 용이게)
	/// </summary>
	public void setResult(MPSC_SL71_BONUS_RESULT p_pck)
	{
		this.pck = p_pck;
		// bPresentCnt sets how many reward boxes the player may open.
		this.remainOpenableBoxCount = this.pck.bonusInfo.bPresentCnt;

		Debug.Log("MPSC_SL71_BONUS_RESULT remainOpenableBoxCount " + remainOpenableBoxCount );

		this.totalOpenableBoxCnt = this.remainOpenableBoxCount;
	}

	/// <summary>
	/// 히로인 선택 box 누를경우
	/// </summary>
	private void OnCharBoxClick(tk2dUIItem item)
	{
		if(this.isCharOpend)
		{
			return;
		}
		// The flag allows a single character pick per round; ReadyForGameAni clears it.
		this.isCharOpend = true;

		BABBonusBox box = item.gameObject.GetComponent<BABBonusBox>();

		if(box.IsOpen())
		{
			return;
		}

		// The clicked box shows bCharacter[0] as the heart count, whichever box was clicked.
		box.Open(this.pck.bonusInfo.bCharacter[0], true);

		this.heartBreakIndex = this.pck.bonusInfo.bCharacter[0] - 1;
		this.totalHeartCnt = this.pck.bonusInfo.bCharacter[0];
		if(this.totalHeartCnt == 3)		// 3하트
		{
			// Reports progress on quest 156 when the round grants three hearts.
			QuestManager.Instance.CheckCompleteQuest(156, 1);
		}

		// The remaining character boxes are filled from bCharacter starting at index 1, since
		// index 0 went to the clicked box; onCharBoxAllShowed then moves the hearts.
		StartCoroutine(
			this.showAllBox(
				this.charBoxs, 
				this.pck.bonusInfo.bCharacter, 
				1, 
				false, 
				new BABCallBackVoid(this.onCharBoxAllShowed)));
	}

	public void onCharBoxAllShowed()
	{
		StartCoroutine(this.moveHearts());
				
	}

	IEnumerator moveHearts()
	{
		// 하트 간격
		float heartDis = 104;

		this.hideHeartLight();

		yield return new WaitForSeconds(0.3f);

		if(this.totalHeartCnt == 3)			// 3하트 
		{
			// Three hearts spaced 104 apart land at x = -104, 0 and 104 on the bottom bar, with z
			// set to -0.1.
			for(int i = 0; i < this.heartTrans.Length; ++i)
			{
				this.heartTrans[i].transform.parent= this.bottomUI;
				this.heartTrans[i].transform.localPosition = 
					new Vector3(
						this.heartTrans[i].transform.localPosition.x, 
						this.heartTrans[i].transform.localPosition.y, 
						-0.1f);
				BABBonusBox.setAni(this.heartTrans[i], "idle", true);
				HotweenAnimation.MoveTo(this.heartTrans[i].transform, 
					new Vector3((heartDis * -1) + heartDis * i, 46, -0.1f),
					0, 0.5f, EaseType.AnimationCurve);
				
			}
		}
		else if(this.totalHeartCnt == 2)	// 2하트
		{
			// Two hearts use all but the last heart transform and land at x = -52 and 52.
			for(int i = 0; i < this.heartTrans.Length - 1; ++i)
			{
				this.heartTrans[i].transform.parent= this.bottomUI;
				this.heartTrans[i].transform.localPosition = 
					new Vector3(
						this.heartTrans[i].transform.localPosition.x, 
						this.heartTrans[i].transform.localPosition.y, 
						-0.1f);
				BABBonusBox.setAni(this.heartTrans[i], "idle", true);
				HotweenAnimation.MoveTo(this.heartTrans[i].transform, 
					new Vector3(heartDis / 2 * -1 + (heartDis * i), 46, -0.1f),
					0, 0.5f, EaseType.AnimationCurve);
			}
		}
		else if(this.totalHeartCnt == 1)	// 1하트
		{
			this.heartTrans[0].transform.parent= this.bottomUI;
			this.heartTrans[0].transform.localPosition = 
				new Vector3(
					this.heartTrans[0].transform.localPosition.x, 
					this.heartTrans[0].transform.localPosition.y, 
					-0.1f);
			BABBonusBox.setAni(this.heartTrans[0], "idle", true);
			HotweenAnimation.MoveTo(this.heartTrans[0].transform, 
				new Vector3(0, 46, -0.1f),
				0, 0.5f, EaseType.AnimationCurve);
		}

		yield return new WaitForSeconds(1);

		// After a one-second pause, the character panel slides out to the left while the reward
		// panel slides in.
		HotweenAnimation.MoveTo(this.charUIObj.transform, 
			Vector3.left * 1200f,
			0, 1f, EaseType.AnimationCurve);

		this.showRewardBoxes();

	}

	/// <summary>
	/// 보상 상자 누를경우
	/// </summary>
	void OnClickBox(tk2dUIItem item)
	{
		// No clicks are taken once every allowed box is open, nor while the count set by setResult
		// is zero.
		if(this.remainOpenableBoxCount == 0)
		{
			return;
		}

		BABBonusBox box = item.gameObject.GetComponent<BABBonusBox>();

		if(box.IsOpen() || (this.totalOpenableBoxCnt - this.remainOpenableBoxCount) < 0)
		{
			return;
		}

		// Payout is bet money times the multiplier for this click's position, e.g. bet 100 and
		// bPresent[1] = 5 gives 500; the cast to Int64 comes before the multiply, so the product
		// is computed in 64 bits.
		Int64 boxMoney = 
			(Int64)this.pck.bonusInfo.dwBetMoney *
				this.pck.bonusInfo.bPresent[this.totalOpenableBoxCnt - this.remainOpenableBoxCount];

		// The total label updates after a 0.3 second delay, in step with the box opening.
		StartCoroutine(this.totalMoneyUpdateInterval(boxMoney));

		box.Open(boxMoney, true);

		this.remainOpenableBoxCount--;

		BABSlotManager.sndPlayer.playSound(16);

		// Each opened box schedules a check after its animation; only the one that finds no boxes
		// left starts the reveal.
		StartCoroutine(this.OnOpenBoxAni(item));

		// A zero payout costs one heart.
		if(boxMoney == 0)
		{
			StartCoroutine(heartBreakAniInterval());
		}
	}

	IEnumerator totalMoneyUpdateInterval(Int64 p_boxMoney)
	{

		yield return new WaitForSeconds(0.3f);

		this.gainMoney += p_boxMoney;
	}

	IEnumerator heartBreakAniInterval()
	{

		// The index is read and decremented at once, so quick successive zero boxes break
		// different hearts; the guard below skips breaks once no hearts remain.
		int heartIndex = this.heartBreakIndex;
		this.heartBreakIndex--;

		yield return new WaitForSeconds(0.3f);

		if(heartIndex >= 0 && this.heartTrans[heartIndex].gameObject.activeSelf )
		{
			BABBonusBox.setAni(this.heartTrans[heartIndex], "use", false);
		}
	}

	private IEnumerator OnOpenBoxAni(tk2dUIItem item)
	{

		yield return new WaitForSeconds(1.833f);

		// sent and the remaining count are checked together so the final reveal starts only once.
		lock(this.oncloselock) 
		{
			if (!this.sent && this.remainOpenableBoxCount == 0)
			{
				this.sent = true;
				// Unopened reward boxes are filled from bPresent starting at totalOpenableBoxCnt,
				// the first multiplier the player did not reach, and shown as bet-scaled amounts.
				StartCoroutine(
					this.showAllBox(
						this.rewardBoxes, 
						this.pck.bonusInfo.bPresent, 
						this.totalOpenableBoxCnt, 
						true, 
						new BABCallBackVoid(this.onRewardAllShowed)));
			}
		}

		yield return 0;
	}

	public void onRewardAllShowed()
	{
		StartCoroutine(CloseGameAni());
	}

	/// <summary>
	/// Bonus 상자 결과보이기
	/// </summary>
	private IEnumerator showAllBox(
		BABBonusBox[] boxes,
		byte[] result,
		int openedIndex,
		bool p_isBet = false,
		BABCallBackVoid p_callBack = null)
	{

		// Waits two seconds before the reveal and three seconds after it before the callback.
		yield return new WaitForSeconds(2f);

		for(int i = 0; i < boxes.Length; ++i)
		{
			if(boxes[i].IsOpen())
			{
				continue;
			}
			else
			{
				if(p_isBet)
				{
					// openedIndex advances only for unopened boxes, so the stored results fill
					// those boxes in array order.
					boxes[i].Open((Int64)this.pck.bonusInfo.dwBetMoney * result[openedIndex++], false);
				}
				else
				{
					boxes[i].Open(result[openedIndex++], false);
				}


			}

		}

		yield return new WaitForSeconds(3);

		if(p_callBack != null)
		{
			p_callBack();
		}
	}

	/// <summary>
	/// 보상 박스 선택 popup 및 각종 요소 닫기
	/// </summary>
	private IEnumerator CloseGameAni()
	{
		yield return new WaitForSeconds(0.5f);

		// The win text shows if at least one heart survived; otherwise the game-over text shows.
		if(this.heartBreakIndex >= 0)
		{
			this.wonderfullTxt.SetActive(true);
		}
		else 
		{
			this.gameOverTxt.SetActive(true);
		}
			
		yield return new WaitForSeconds(1.5f);

		this.rewardUIObj.SetActive(false);
		foreach(Transform tHeart in this.heartTrans)
		{
			tHeart.gameObject.SetActive(false);
		}
		

		yield return 0;

		// Deactivating triggers OnDisable, which hides the bottom bar; the slot manager then
		// receives the total gained.
		this.gameObject.SetActive(false);

		this.slManager.bonusResultClose(this.gainMoney);
	}

}
