/*
 * Runs a slot bonus round of up to three prize wheels. SetWheelType fills each wheel's 14 slots
 * from the paytable, SetBonusInfo stores the round result, and StartBonusGame starts
 * EventBonusGame. EventBonusGame then loops through rotStart and EventonRotStop, advancing
 * nWheelIndex, until bBonusStep wheels have spun. The last result either sends a bonus-get packet
 * or shows the collect panel, and clicking that runs endBonusGame to reset the wheels, animations
 * and round state. BonusInfo, nWheelIndex and isBgmOn form the shared round state.
 */
using UnityEngine;
using Spine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class SolleviaBonusGame : MonoBehaviour
{
	SolleviaSlotManager slotManager = null;
	SolleviaSlotObjManager objManager = null;
	int nWheelIndex = 0;
	SL89_BONUS_INFO BonusInfo = null;

	tk2dSprite[,] arrSprWheelPriceType = new tk2dSprite[3, 14];
	tk2dTextMesh[,] arrTmWheelTypeCnt = new tk2dTextMesh[3, 14];
	Vector3[] arrV3TextPos = new Vector3[3];
	Spine.Unity.SkeletonAnimation[] arrSkaWheelArrow = new Spine.Unity.SkeletonAnimation[3];
	/// <summary>
	/// Equals 360 / 14, the angle of one wheel slot.
	/// </summary>
	float fOneAngle = 25.714285f;

	public GameObject[] arrGoWheel;
	public N_WheelRot[] arrWheelRot;

	public GameObject goResultCollect;
	public tk2dTextMesh tmResultValue;
	public SysFontText sysfResultType;

	public Spine.Unity.SkeletonAnimation skaBonusKingkong;
	public Spine.Unity.SkeletonAnimation skaWheelBoomAni;
	public Transform trsWheelHideBlackImg;

	Tweener[] tweeners = new Tweener[2];

	long[] arrLJackPotMoney = new long[2];		//0:잭팟 금액 1:totalBet

	public GameObject goWheelPanel;
	GameObject goWheelArrowPanel;

	bool isBgmOn = false;

	/// <summary>
	/// Positions for the black cover that HideBoxControll uses for indexes 0 and 1; the two differ
	/// only in depth.
	/// </summary>
	readonly Vector3[] arrV3WheelHideImgPos = new Vector3[2] { new Vector3(177f, -54f, -4f), new Vector3(177f, -54f, -2f) };
	/// <summary>
	/// Spin length in seconds; ExpandBonusGame zooms over one second less, so the zoom settles
	/// before the wheel stops.
	/// </summary>
	float fWheelTurnTime = 6f;

	void Awake()
	{
		slotManager = FindObjectOfType<SolleviaSlotManager>();
		objManager = FindObjectOfType<SolleviaSlotObjManager>();

		RegisterWheelType();

		skaBonusKingkong.gameObject.SetActive(false);
		skaWheelBoomAni.gameObject.SetActive(false);
	}

	void RegisterWheelType()
	{
		arrV3TextPos[0].Set(-13.5f, 117.1f, 0f);
		arrV3TextPos[1].Set(-13.5f, 121.2f, 0f);
		arrV3TextPos[2].Set(-13.5f, 143.4f, 0f);
		
		for (int i = 0; i < 3; i++)
		{
			for (int k = 0; k < 14; k++)
			{
				// Each wheel needs children named "1" to "14", and each of those needs "Img" and
				// "Cnt" children; the count text is placed at that wheel's entry in arrV3TextPos.
				arrSprWheelPriceType[i, k] = arrGoWheel[i].transform.FindChild((k + 1).ToString()).FindChild("Img").GetComponent<tk2dSprite>();
				arrTmWheelTypeCnt[i, k] = arrGoWheel[i].transform.FindChild((k + 1).ToString()).FindChild("Cnt").GetComponent<tk2dTextMesh>();
				arrTmWheelTypeCnt[i, k].transform.localPosition = arrV3TextPos[i]; 
			}
		}

		Transform trs = transform.FindChild("WheelGame/WheelArrow").transform;
		for (int i = 0; i < 3; i++)
		{
			arrSkaWheelArrow[i] = trs.FindChild("WheelArrow_" + i).GetComponent<Spine.Unity.SkeletonAnimation>(); 

		}
		goWheelArrowPanel = trs.gameObject;
		trs = null;
	}

	public void SetWheelType(MS_SL89_MS_PAYTALBE _pck)
	{
		for (int i = 0; i < 3; i++)
		{
			for (int k = 0; k < 14; k++)
			{
				// Registers again if the arrays are still empty, as when this method runs before
				// Awake.
				if (arrSprWheelPriceType[i, k] == null)
				{
					RegisterWheelType();
				}
		
				// dwBonusWheel[wheel, 0, slot] holds the prize type and dwBonusWheel[wheel, 1,
				// slot] holds its count; types 3 and 4 hide the count text.
				arrSprWheelPriceType[i, k].SetSprite(GetWheelItemSpriteName(_pck.dwBonusWheel[i, 0, k]));
				uint tmp = 0;
				tmp = _pck.dwBonusWheel[i, 1, k];
				arrTmWheelTypeCnt[i, k].text = tmp.ToString();

				if (_pck.dwBonusWheel[i, 0, k] == 3u ||
					_pck.dwBonusWheel[i, 0, k] == 4u)
				{
					arrTmWheelTypeCnt[i, k].gameObject.SetActive(false);
				}

			}
			
		}

	}

	string GetWheelItemSpriteName(uint _NType)
	{
		ME_SL89_BONUS_TYPE eNType = (ME_SL89_BONUS_TYPE)_NType;

		string str = string.Empty;
		if (eNType == ME_SL89_BONUS_TYPE.CHIP)
		{
			str = "sollevia_wheel_text_total";
		}
		else if(eNType == ME_SL89_BONUS_TYPE.FSPIN)
		{
			str = "sollevia_wheel_text_freespin";
		}
		else if(eNType == ME_SL89_BONUS_TYPE.SMASH)
		{
			str = "sollevia_wheel_text_smash";
		}
		else if(eNType == ME_SL89_BONUS_TYPE.JACKPOT)
		{
			str = "sollevia_wheel_text_jackpot";
		}
		else
		{
			// Any type not listed above uses the same sprite as CHIP.
			str = "sollevia_wheel_text_total";
		}
		
		return str;
	}
	

	IEnumerator rotStart(int p_index, int _nWheelNum)
	{
		yield return new WaitForSeconds(0.5f);

		PlayWheelTurnSound(_nWheelNum);
		arrWheelRot[_nWheelNum].angle = 0f;
		// The target is ten full turns back plus (360 - slot angle × index). For index 3 that
		// gives -3600 - (360 - 77.14) = -3882.86 degrees from 0, eased out over 6 seconds, after
		// which onRotStop runs.
		tweeners[0] = HotweenAnimation.RotRotateTo(
			arrWheelRot[_nWheelNum], -3600f - (360f - fOneAngle * p_index), 0, fWheelTurnTime, 
			EaseType.EaseOutCubic, onRotStop);

		ExpandBonusGame(true);
		yield break;
	}

	void onRotStop()
	{
		StartCoroutine(EventonRotStop());
	}


	IEnumerator EventonRotStop()
	{
		// Plays the win arrow and stop sound for the wheel that just stopped, zooms back out, then
		// advances nWheelIndex and re-enters EventBonusGame to spin the next wheel or end the
		// round.
		ControllWheelArrowAni( nWheelIndex, true);

		if(nWheelIndex == 0)
		{
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusStop1);
		}
		else if(nWheelIndex == 1)
		{
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusStop2);
		}
		else if(nWheelIndex == 2)
		{
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusStop3);
		}

		yield return new WaitForSeconds(1f);

		ExpandBonusGame(false);

		yield return new WaitForSeconds(0.5f);

		nWheelIndex++;
		StartCoroutine(EventBonusGame());
	}

	public void SetBonusInfo(SL89_BONUS_INFO _pck)
	{
		// Only the first info of a round is kept, until endBonusGame sets BonusInfo back to null.
		if (BonusInfo != null)
		{
			return;
		}
 
		nWheelIndex = 0;

		BonusInfo = _pck;
	}



	public void StartBonusGame()
	{
		InitSetting();

		StartCoroutine("EventBonusGame");
		
	}

	
	IEnumerator EventBonusGame()
	{
		// The intro runs only on the first entry of a round. isBgmOn stays true until
		// endBonusGame, so later re-entries from EventonRotStop go straight to the next wheel.
		if (!isBgmOn)
		{
			SolleviaSlotManager.sndPlayer.playBGM((int)ME_BGM_SOUND_INDEX.FREESPIN);
			isBgmOn = true;

			//배경없애기
			objManager.skaBg.loop = false;
			objManager.skaBg.AnimationName = "zoom_out";
			objManager.skaBg.Reset();

			ControllWheelBoomAni(1);
			
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusBoom3, 1.8f);
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusBoom1, 2.6f);
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusBoom2, 3.4f);
			yield return new WaitForSeconds(3.75f);

			// The wheel and arrow panels appear only after the intro, 3.75 seconds in.
			goWheelPanel.SetActive(true);
			goWheelArrowPanel.SetActive(true);
			yield return new WaitForSeconds(2.2f);
		}

		
		if (nWheelIndex < BonusInfo.bBonusStep)
		{
			// Before the second or third wheel spins, this plays its smash animation, moves or
			// hides the black cover, and hides the previous wheel and its arrow.
			if (nWheelIndex == 1)
			{
				ControllWheelBoomAni(2);

				SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusBoom1);
				SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusBoom2, 0.8f);

				yield return new WaitForSeconds(1f);
				
				HideBoxControll(1);
				
				arrGoWheel[nWheelIndex - 1].gameObject.SetActive(false);
				ControllWheelArrowAni(0, false);
				yield return new WaitForSeconds(2f);

				while (BonusInfo == null)
				{
					yield return new WaitForSeconds(0.1f);
				}
			}
			else if (nWheelIndex == 2)
			{
				ControllWheelBoomAni(3);

				SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusBoom1);
				SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusBoom2, 0.8f);
				
				yield return new WaitForSeconds(1f);
				
				HideBoxControll(2);

				arrGoWheel[nWheelIndex - 1].gameObject.SetActive(false);
				ControllWheelArrowAni(1, false);
				yield return new WaitForSeconds(2f);
			}

			StartCoroutine(rotStart(BonusInfo.bClockIndex[nWheelIndex], nWheelIndex));
		}
		else
		{
			// nWheelIndex has moved past the last spun wheel, so it steps back to read that
			// wheel's result. For example, with bBonusStep 2, wheels 0 and 1 spin, the index
			// reaches 2 and goes back to 1.
			nWheelIndex--;

			yield return new WaitForSeconds(1f);

			// A type 4 result skips the collect panel and goes to the slot manager instead.
			if (BonusInfo.bClockType[nWheelIndex] == 4)
			{
				slotManager.SendBonusGetPacket();

				yield break;
			}

			SetCollectBtn();
		}
	}

	void SetCollectBtn()
	{
		// Type 1 pays total bet times the value as money, and type 2 shows the value as it is. Any
		// other type leaves the result texts as they were.
		if (BonusInfo.bClockType[nWheelIndex] == 1)
		{
			tmResultValue.text = GameManager.Instance.ToStringMoney(objManager.getTotalBet() * BonusInfo.bClockValue[nWheelIndex], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			sysfResultType.Text = StringPack.STRING_SOLLEVIA_PAYTABLE[10];
		}
		else if (BonusInfo.bClockType[nWheelIndex] == 2)
		{
			tmResultValue.text = BonusInfo.bClockValue[nWheelIndex].ToString();
			sysfResultType.Text = StringPack.STRING_SOLLEVIA_PAYTABLE[11];
		}

		goResultCollect.gameObject.SetActive(true);
		SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.lobbySliceOpen);
	}

	public void ClickCollectBtn()
	{
		StartCoroutine("endBonusGame");
		
	}

	IEnumerator endBonusGame()
	{
		goResultCollect.gameObject.SetActive(false);
		skaBonusKingkong.AnimationName = "smash_end";
		skaBonusKingkong.Reset();

		yield return new WaitForSeconds(0.7f);
		
		// Slides the bonus view to x 1320 while the state below is reset.
		TweenPosition.Begin(gameObject.transform.gameObject, 0.6f, new Vector3(1320f, 0, 100));
		yield return new WaitForSeconds(0.2f);


		// For example, nWheelIndex 2 after the third wheel gives 3.
		int nSpunWheels = nWheelIndex + 1;
		BonusInfo = null;
		nWheelIndex = 0;
		isBgmOn = false;

		for (int i = 0; i < arrGoWheel.Length; i++)
		{
			arrGoWheel[i].transform.localRotation = Quaternion.EulerAngles(0f, 0f, 0f);
			arrGoWheel[i].SetActive(true);
		}

		goWheelPanel.SetActive(false);
		goWheelArrowPanel.SetActive(false);

		// Index 2 hides the black cover.
		HideBoxControll(2);

		// The spine objects are moved far out of view before their first animations restart, then
		// turned off 0.02 seconds later and put back, so the reset pose is never seen.
		skaBonusKingkong.transform.localPosition = Vector3.up * 10000f;
		skaBonusKingkong.AnimationName = "start";
		skaBonusKingkong.Reset();

		skaWheelBoomAni.transform.localPosition = Vector3.up * 10000f;
		skaWheelBoomAni.AnimationName = "start_eff";
		skaWheelBoomAni.Reset();

		// Type 3 puts every arrow back in its idle loop and hides the arrow panel.
		ControllWheelArrowAni(3, true);

		yield return new WaitForSeconds(0.02f);
		
		skaBonusKingkong.gameObject.SetActive(false);
		skaWheelBoomAni.gameObject.SetActive(false);

		skaBonusKingkong.transform.localPosition = Vector3.zero;
		skaWheelBoomAni.transform.localPosition = Vector3.back * 6f;
		
		yield return new WaitForSeconds(0.5f);

		objManager.skaBg.loop = true;
		objManager.skaBg.AnimationName = "idle";
		objManager.skaBg.Reset();
		// Restores the resting position that the slide above and ExpandBonusGame changed.
		transform.localPosition = new Vector3(0, 0, 100f);

		// nSpunWheels holds the number of wheels spun, taken before nWheelIndex was reset.
		if (nSpunWheels > 1)
		{
			// This quest is checked when at least two wheels were spun, and the next one when all
			// three were.
			QuestManager.Instance.CheckCompleteQuest(557, 1);
		}

		if (nSpunWheels > 2)
		{
			QuestManager.Instance.CheckCompleteQuest(558, 1);
		}

		
		slotManager.bonusResultClose();
	}

	public void ClickJackpotCollect(long _lWinMoney, long _lTotalBet)
	{
		ClickCollectBtn();
		// ClickCollectBtn starts the reset first; these amounts are kept for
		// ShowGainMoneyForJackPot, which Invoke runs one second later.
		arrLJackPotMoney[0] = _lWinMoney;
		arrLJackPotMoney[1] = _lTotalBet;
		Invoke("ShowGainMoneyForJackPot", 1f);
	}


	void ShowGainMoneyForJackPot()
	{

		CPopupManager.Instance.showEarnMoneyCoinEff(arrLJackPotMoney[0], 0L, arrLJackPotMoney[1]);
		N_AchieveManager.Instance.OnCloseIdxJackpot();

	}

	void PlayWheelTurnSound(int _nWheelIndex)
	{
		if (_nWheelIndex == 0)
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusWheel1);
		else if (_nWheelIndex == 1)
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusWheel2);
		else if (_nWheelIndex == 2)
			SolleviaSlotManager.sndPlayer.playSound((int)ME_ObjectType_SoundSource.bonusWheel3);


	}

	void HideBoxControll(int _nWheelIndex)
	{
		// Indexes 0 and 1 show the black cover at the matching position, and any other index hides
		// it.
		if (_nWheelIndex == 0 || _nWheelIndex == 1)
		{
			trsWheelHideBlackImg.gameObject.SetActive(true);
			trsWheelHideBlackImg.localPosition = arrV3WheelHideImgPos[_nWheelIndex];
		}
		else
		{
			trsWheelHideBlackImg.gameObject.SetActive(false);
		}
	}

	void InitSetting()
	{
		// Makes every wheel and arrow visible again; the wheel panel stays hidden until the intro
		// in EventBonusGame shows it.
		for (int i = 0; i < arrGoWheel.Length; i++)
		{
			arrGoWheel[i].gameObject.SetActive(true);
			arrSkaWheelArrow[i].gameObject.SetActive(true);
		}

		goWheelPanel.SetActive(false);

		HideBoxControll(0);

		skaWheelBoomAni.gameObject.SetActive(false);
	}

	void ControllWheelBoomAni(int _nType = 0)
	{
		// 0 hides the boom effect; 1 is the intro, and 2 and 3 are the smashes before the second
		// and third wheels. In each of these the character plays one animation and then loops
		// idle, and other values do nothing.
		switch (_nType)
		{
			case 0:
			skaWheelBoomAni.gameObject.SetActive(false);
			break;

			case 1:
			skaBonusKingkong.Reset();
			skaBonusKingkong.state.SetAnimation(0, "start", false);
			skaBonusKingkong.state.AddAnimation(0, "idle", true, 0f);
			skaBonusKingkong.gameObject.SetActive(true);

			skaWheelBoomAni.Reset();
			skaWheelBoomAni.state.SetAnimation(0, "start_eff", false);
			skaWheelBoomAni.gameObject.SetActive(true);
			break;

			case 2:
			skaBonusKingkong.Reset();
			skaBonusKingkong.state.SetAnimation(0, "smash_1", false);
			skaBonusKingkong.state.AddAnimation(0, "idle", true, 0f);
			skaBonusKingkong.gameObject.SetActive(true);

			skaWheelBoomAni.Reset();
			skaWheelBoomAni.state.SetAnimation(0, "smash_1eff", false);
			skaWheelBoomAni.gameObject.SetActive(true);
			break;

			case 3:
			skaBonusKingkong.Reset();
			skaBonusKingkong.state.SetAnimation(0, "smash_2", false);
			skaBonusKingkong.state.AddAnimation(0, "idle", true, 0f);
			skaBonusKingkong.gameObject.SetActive(true);

			skaWheelBoomAni.Reset();
			skaWheelBoomAni.state.SetAnimation(0, "smash_2eff", false);
			skaWheelBoomAni.gameObject.SetActive(true);
			break;
		}
	}

	void ControllWheelArrowAni(int _nType, bool _isOn = true)
	{
		// false hides one arrow; 0 to 2 loop that wheel's win animation; 3 resets all arrows to
		// idle and hides the panel.
		if (!_isOn)
		{
			arrSkaWheelArrow[_nType].gameObject.SetActive(false);

			return;
		}

		switch (_nType)
		{
			case 0:
			goWheelArrowPanel.SetActive(true);
			arrSkaWheelArrow[_nType].state.SetAnimation(0, "1_win", true);
			break;

			case 1:
			goWheelArrowPanel.SetActive(true);
			arrSkaWheelArrow[_nType].state.SetAnimation(0, "2_win", true);
			break;

			case 2:
			goWheelArrowPanel.SetActive(true);
			arrSkaWheelArrow[_nType].state.SetAnimation(0, "3_win", true);
			break;

			case 3:
			for (int i = 0; i < arrSkaWheelArrow.Length; i++)
			{
				arrSkaWheelArrow[i].Reset();
				arrSkaWheelArrow[i].state.SetAnimation(0, (i+1) +"_idle", true);
				arrSkaWheelArrow[i].gameObject.SetActive(true);
			}
			goWheelArrowPanel.SetActive(false);
			break;
		}
	}

	void ExpandBonusGame(bool _isOn)
	{
		if (_isOn)
		{
			// Zooms to 1.5x over fWheelTurnTime - 1 = 5 seconds, starting together with the
			// 6-second spin.
			TweenScale.Begin(gameObject, fWheelTurnTime - 1f, new Vector3(1.5f, 1.5f, 1f));
			TweenPosition.Begin(gameObject, fWheelTurnTime - 1f, new Vector3(-98f, -109f, 100f));
		}
		else
		{
			// Returns to normal scale and position in 0.3 seconds after the stop.
			TweenScale.Begin(gameObject, 0.3f, new Vector3(1f, 1f, 1f));
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(0f, 0f, 100f));
		}
	}

	
}
