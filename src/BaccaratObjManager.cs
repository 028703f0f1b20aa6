/*
 * Drives the baccarat table's UI: five chip buttons with a selection effect, the rebet and
 * double-bet panels, the min/max labels, a 12-row social ranking board, history tabs and a centred
 * game-status banner. Start caches the transform and the BaccaratManager on the same object, wires
 * the chip buttons and builds the ranking rows. setBetChipAble decides whether each chip can be
 * used from seat, balance, bet cap and level. It renames blocked chips "limited", which
 * setCurrentChipBtAni checks. Usable chips keep the name "chipN", and setCurrentChipBtAni turns
 * that number into the manager's selectedChipIndex. showGameTxt starts a coroutine that cancels
 * earlier tweens, pops the banner in, waits and slides it out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class BaccaratObjManager : MonoBehaviour {
	//POP BK
	public GameObject nguiBlockObj;
	
	public Transform popCameraTran;
	
	//Component
	private Transform myTransform;
	private BaccaratManager baccaratManager;
	
	//칩 해당 오브젝트 
	private GameObject[] betChipBtObjs = new GameObject[5];
	//칩 선택 에니매이션 
	private GameObject[] betChipAnis = new GameObject[5];
	
	//칩 눈금들 배열 
	public Transform betChipBts;
	
	//칩 스프라이트 변경
	private tk2dSprite[] betChipBtnSprArr = new tk2dSprite[5];
	
	//재베팅 도움바닥
	public GameObject rebetObj;	
	public GameObject doubleBetObj;
	
	public GameObject rebetBt;
	public GameObject doubleBetBt;
	
	//이모티콘 버튼
	public GameObject emoticonBt;

	void Start()
	{
		myTransform = transform;
		baccaratManager = GetComponent<BaccaratManager>();
		initBetChipObjs();
		initSocialBoard();
	}

	void Update()
	{
	}

    public void initSicbo()
    {
        // Clears every child of this object, then sets both limit labels to 0.
        myTransform = transform;
        //기존 베팅칩 지워줌.
        foreach (Transform t in myTransform)
        {
            Destroy(t.gameObject);
        }

        //min max라벨 수정.
        setLabels(0, 0);
    }

	//배팅제한 맥스,미니 지정.
	public void setLabels(long p_minBet,long p_maxBet)
	{		
		// Looks up the object named "labels" on every call; GameObject.Find only sees active
		// objects.
		tk2dTextMesh miLabel = GameObject.Find("labels").transform.Find("min").GetComponent<tk2dTextMesh>();
		miLabel.text = GameManager.Instance.ToStringMoney(p_minBet,GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		
		tk2dTextMesh taLabel = GameObject.Find("labels").transform.Find("max").GetComponent<tk2dTextMesh>();
		taLabel.text = GameManager.Instance.ToStringMoney(p_maxBet,GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
	}
	
	//칩 눈금 초기화.
	public void initBetChipObjs()
	{
		for(int i=0;i<5;i++)
		{
			// Expects children named chip0 to chip4 under betChipBts, each with an effectAni
			// child.
			betChipBtObjs[i] = betChipBts.Find("chip"+i).gameObject;
			betChipAnis[i] = betChipBts.Find("chip"+i).Find("effectAni").gameObject;
			// Moving the effect under betChipBts means its visibility no longer follows the chip
			// button's.
			betChipAnis[i].transform.parent = betChipBts;
			
			tk2dUIItem tempUIItem = betChipBts.Find("chip"+i).GetComponent<tk2dUIItem>();
			tempUIItem.sendMessageTarget = gameObject;
			// A click on any chip sends setCurrentChipBtAni to this object.
			tempUIItem.SendMessageOnClickMethodName = "setCurrentChipBtAni";
			
			betChipBtObjs[i].gameObject.SetActive(false);			
			betChipAnis[i].gameObject.SetActive(false);
			
			betChipBtnSprArr[i] = betChipBtObjs[i].transform.Find("bg").GetComponent<tk2dSprite>();
		}
		emoticonBt.SetActive(false);
	}
	//칩가치 눈금 설정 
	public void setChiplabels(long[] p_chipValues)
	{
		tk2dTextMesh tempLabel;		
		for(int i=0;i<p_chipValues.Length;i++)
		{
			// Sets one label per value; each index needs a matching "chip{i}Diable" child.
			tempLabel = betChipBts.Find("chip"+i+"Diable").Find("label").GetComponent<tk2dTextMesh>();
			tempLabel.text = GameManager.Instance.ToStringMoney(p_chipValues[i],GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		}
	
	}
	
	//칩 버튼들 상태 설정 : hide
	public void hideBetChips(){
		for(int i=0;i<5;i++)
		{
			betChipBtObjs[i].gameObject.SetActive(false);
		}
		// An index of -1 is used throughout for "no chip selected".
		setChipAble(-1);
		
		rebetObj.SetActive(true);
		doubleBetObj.SetActive(false);
		
		rebetBt.SetActive(false);

	}
	//칩 버튼들 상태 설정  : Active
	public void setBetChipAble( long p_account, long maxBet)
	{
		// Nothing changes until the manager has chip values; five entries are read.
		if(baccaratManager.betChipValues == null)
		{
            return;
		}
			
		for(int i=0;i<5;i++)
		{
			betChipBtObjs[i].SetActive(true);
			long tempBetValue = baccaratManager.betChipValues[i];
			// The checks run in order: no seat, then balance or bet cap, then level. Level below 3
			// allows only chip 0, and level below 5 allows chips 0 to 2. Example: level 4 with
			// values {10,50,100,500,1000}, a balance of 1000, no bet yet and a cap of 2000 leaves
			// chips 0 to 2 usable.
			if(GlobalData.g_bMySeat == -1)
			{	
				betChipBtObjs[i].gameObject.name = "limited";
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip_disable");
			}			
			else if(p_account < tempBetValue || baccaratManager.myTotalBet + tempBetValue > maxBet)
			{
				betChipBtObjs[i].gameObject.name = "limited";
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip_disable");
			}
			else if(GlobalData.g_bLevel < 3 && i >0)
			{
				betChipBtObjs[i].gameObject.name = "limited";
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip_disable");
			}else if(GlobalData.g_bLevel < 5 && i >2)
			{
				betChipBtObjs[i].gameObject.name = "limited";
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip_disable");
			}
			else
			{
				// The "chipN" name is restored so setCurrentChipBtAni can parse the index back
				// out.
				betChipBtObjs[i].gameObject.name = "chip"+i;
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip" + (i+1));
			}
		}
		
		if(GlobalData.g_bMySeat == -1)
		{	
			setChipAble(-1);
			emoticonBt.SetActive(false);
		}
		else
		{
			emoticonBt.SetActive(true);
			// Shows the effect again on the chip the manager still has selected.
			setChipAble(baccaratManager.selectedChipIndex);
		}
		
		bool b_doubleBetBt = baccaratManager.IsDoublebetBtnActive();
		bool b_rebetBt = baccaratManager.IsRebetBtnActive();
		
		//리벳버튼 다블벳버튼
		if(baccaratManager.myTotalBet > 0)
		{		
			rebetObj.SetActive(false);
			doubleBetObj.SetActive(true);
			
			doubleBetBt.SetActive(b_doubleBetBt);
		}
		else
		{			
			rebetObj.SetActive(true);
			doubleBetObj.SetActive(false);
			
			rebetBt.SetActive(b_rebetBt);
		}
	}
	//최대 배팅 부분 바락 새로 배팅칩 그림 넣어줌.//입장할때 한번.
	public void setBetBtLimit()
	{
		// Only the level-based sprites are set here; balance and cap are left to setBetChipAble.
		for(int i=0;i<betChipBtObjs.Length;i++)
		{
			if(GlobalData.g_bLevel < 3 && i >0)
			{
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip_disable");
			}else if(GlobalData.g_bLevel < 5 && i >2)
			{
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip_disable");
			}
			else
			{
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("baccarat_chip" + (i+1));
			}
		}
		// n64MaxBet must be computed before it is read on the next line.
		baccaratManager.setMaxBetLimit();
		// With a balance of 0, every chip whose value is above zero falls into the limited branch.
		setBetChipAble(0,baccaratManager.n64MaxBet);
	}
	//칩버튼 선택 에니매이션
	public void setChipAble(int p_index)
	{
		N_Utils.setObjActiveInArr(betChipAnis,p_index);
	}
	//칩버튼 선택 가능체크.
	public void setCurrentChipBtAni(tk2dUIItem uiItem)
	{
		BaccaratManager.sndPlayer.playSound(SoundBaccarat.CHIP_BUTTON_SELECT);

		if(GlobalData.g_bLevel < 5)
		{
			for(int i=0;i<5;i++)
			{
				if(uiItem.gameObject == betChipBtObjs[i])
				{
					// The level-5 rule is tested first, so a level-1 player clicking chip 3 sees
					// the level-5 message.
					if(i >= 3 && GlobalData.g_bLevel < 5)
					{
						PopupManager.Instance.showToastMsg( string.Format(StringPack.STRING_USERLEVEL_LIMITED,5),1.0f,1000);
						return;
					}else if(i >= 1 && GlobalData.g_bLevel < 3)
					{
						PopupManager.Instance.showToastMsg( string.Format(StringPack.STRING_USERLEVEL_LIMITED,3),1.0f,1000);
						return;
					}	
				}
			}
		}
		
		if(uiItem.gameObject.name == "limited") return;		
		
		// Gets the index from the name, e.g. "chip3" gives 3; blocked chips have already returned
		// above.
		int tempIndex = Convert.ToInt32(uiItem.name.Replace("chip",string.Empty));

	    N_Utils.setObjActiveInArr(betChipAnis,tempIndex);
				
		baccaratManager.selectedChipIndex = tempIndex;
	}
	#region [SociaBoard metod]
	public long n64TargetSocialPoint = 100;
	private long _n64TotialSocialPoint;
	public long n64TotialSocialPoint
	{
		get {
			return _n64TotialSocialPoint;
		}
		// Each set also rewrites totalSocialPoint, so that label must be assigned before the first
		// set.
		set {
			_n64TotialSocialPoint = value;
			totalSocialPoint.text =  GameManager.Instance.ToStringMoney(_n64TotialSocialPoint,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
	}	
	//정보 라벨
	public tk2dTextMesh totalSocialPoint;
	public tk2dTextMesh persentSocialPoint;
	
	//list 아이템
	private GameObject[] socialRankObjs=new GameObject[12];
	private tk2dTextMesh[] socialRankNumLabels=new tk2dTextMesh[12];
	private SysFontText[] socialRankNames=new SysFontText[12];
	public Transform socialBoardContent;
	public N_SocialTimer n_socialTimer;
	
	//아이템 크기
	private float oneItemLength;
	//스크롤 바
	public tk2dUIScrollableArea socialRankScrollArea;
	public GameObject socialRankBar;
	
	//소셜 게이지 바
	public tk2dClippedSprite socialPointBar;
	
	public Transform bcSocialListItem;
	
	public GameObject socialGuidePop;
	
	private void initSocialBoard()
	{
		// Rows are 33 units tall and are placed at y 0, -33, -66 and so on downward.
		oneItemLength = 33;
		
		for(int i=0;i<12;i++)
		{
			Transform nTempTransform = (Transform)Instantiate(this.bcSocialListItem);
			nTempTransform.parent = this.socialBoardContent;
			nTempTransform.localPosition = new Vector3(0f,-i*this.oneItemLength,0f);
			
			this.socialRankObjs[i] = nTempTransform.gameObject;
			this.socialRankNumLabels[i] = nTempTransform.Find("chipLabel").GetComponent<tk2dTextMesh>();
			this.socialRankNumLabels[i].color = new Color(239f/255,213f/255,139f/255);
			
			Transform nRankLabel = nTempTransform.Find("rankTxt");
			nRankLabel.GetComponent<tk2dTextMesh>().text = String.Concat(i+1);
			
			if(i < 3){
				// The top three rows get the room_mvp_1 to room_mvp_3 sprites; the rest hide that
				// sprite.
				nTempTransform.Find("topRank").GetComponent<tk2dSprite>().SetSprite("room_mvp_"+(i+1));
			}else{
				nTempTransform.Find("topRank").gameObject.SetActive( false);
			}
			
			this.socialRankNames[i] = nTempTransform.Find("name").GetComponent<SysFontText>();
			this.socialRankObjs[i].SetActive(false);
		}
		
		this.socialRankScrollArea.ContentLength = 0;
		this.socialRankBar.SetActive(false);
		this.n64TotialSocialPoint = 0;
		
		
		// A zero-width clip leaves the social gauge empty.
		this.socialPointBar.ClipRect = new Rect(0f,0f,0f,1f);
		totalSocialPoint.color = new Color(239f/255,213f/255,139f/255);
	}
	
	//설정.
	public void setUserSicialBoard(MS_SOCIALBOARD[] rSocialBoard)
	{
		socialRankScrollArea.ContentLength = 0;
		this.socialBoardContent.localPosition = new Vector3(0,0,this.socialBoardContent.localPosition.z);
		
		int k = 0;
		// Entry i fills row i, so more than 12 entries would overflow the row arrays. Rows whose
		// rank is 0 are hidden. Each shown row adds 33 to the scroll length.
		for(int i=0;i<rSocialBoard.Length;i++)
		{			
			if(rSocialBoard[i].bRank > 0)
			{
				this.socialRankObjs[i].SetActive(true);
			
				if(rSocialBoard[i].nUserNo == GlobalData.g_iMyUserNo)
				{
					this.socialRankNames[i].FontColor = Color.yellow;
					// k remembers this player's row; it stays 0 when the player is absent.
					k = i;
				}else{
					this.socialRankNames[i].FontColor = Color.white;
				}
				
				
				this.socialRankNumLabels[i].text = N_Utils.makeMoneyString(rSocialBoard[i].n64SocialPoint,5);
				
				this.socialRankNames[i].Text = rSocialBoard[i].osNickName;
				socialRankScrollArea.ContentLength+= this.oneItemLength;
				
			}else{
				this.socialRankObjs[i].SetActive(false);
			}
		}
		// Scrolls so this player's row is second from the top, or third when it is the last entry.
		// For example, k=5 gives an offset of 33*4 = 132. Rows 0 and 1 leave the list at the top.
		if(k >1 && k < rSocialBoard.Length - 1)
			this.socialBoardContent.localPosition = new Vector3(0,this.oneItemLength*(k-1),this.socialBoardContent.localPosition.z);
		else if(k >1 && k == rSocialBoard.Length - 1)
			this.socialBoardContent.localPosition = new Vector3(0,this.oneItemLength*(k-2),this.socialBoardContent.localPosition.z);
		
		// The bar appears only for more than 2.5 rows (82.5 units); the scroll percent is the
		// offset divided by the hidden length.
		if(this.socialRankScrollArea.ContentLength > oneItemLength*2.5f)
		{
			this.socialRankBar.SetActive(true);
			//스크롤 바. 위치 초기화
			socialRankScrollArea.SetScrollPercentWithoutEvent(this.socialBoardContent.localPosition.y/(socialRankScrollArea.ContentLength-socialRankScrollArea.VisibleAreaLength));
		}
		else
		{
			this.socialRankBar.SetActive(false);
		}
	}
	
	//리스트 모두 지움.
	public void socialRankHideAll()
	{
		for(int i=0;i<socialRankObjs.Length;i++)
		{
			socialRankObjs[i].SetActive(false);
		}
		this.n64TotialSocialPoint = 0;
	}
	
	//게시판 가이드 표시 .
	public void showSocialGuide()
	{
		socialGuidePop.SetActive(true);
	}
	
	//VIP GUIDE
	public void showVipPop(GameObject p_obj = null)
	{		
		// Opens the account popup in display mode 2 and hands it the optional callback object.
		N_MyAccountPop nPopup = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		nPopup.showType = 2;
		nPopup.callbackObj = p_obj;
	}
	#endregion : 해당 오브젝트 
	
	//히스토리
	public GameObject[] historyObjs;
	public tk2dUIToggleButtonGroup historyToggleGroup;
	
	//히스토리 선택
	public void onHitorySelect()
	{
		BaccaratManager.sndPlayer.playSound(SoundBaccarat.TOGGLE);

		// Shows the history panel that matches the selected tab.
		N_Utils.setObjActiveInArr(historyObjs,historyToggleGroup.SelectedIndex);
		
		//히스토 그릴때 버튼 선택 맞춰줌.
		if(historyToggleGroup.SelectedIndex == 0)
		{
			baccaratManager.history.oneHistory.moveNowLine();
		}	
	}
	
	public GameObject gameTxtObj;
	public GameObject[] gameTxts;
	public float gameTxtHideTime;

    /// <summary>
    /// Holds the banner's pop-in, settle and slide-out tweens so a new call can cancel them.
    /// </summary>
    Tweener[] tweeners = new Tweener[3];

	/// <summary>
	/// p_index : 0 : start   1 : stop  2: win
	/// </summary>
	public void showGameTxt(int p_index ,float p_hideTime = 1.0f)
	{
		StartCoroutine(showGameTxtInterval(p_index, p_hideTime));
	}

	IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1.0f)
	{
		// The countdown is kept in a field, so it is shared with any earlier coroutine still
		// counting down.
		gameTxtHideTime = p_hideTime;


		for (int i = 0; i < tweeners.Length; i++)
		{
			if (tweeners[i] != null)
				HotweenAnimation.DestoryAnimation(tweeners[i]);
			tweeners[i] = null;
		}

		// Waits one frame after killing the old tweens before starting the new ones.
		yield return null;

		//start
		gameTxtObj.SetActive(true);
		gameTxtObj.transform.localPosition = Vector3.back * 1f;
		
		N_Utils.setObjActiveInArr(gameTxts,p_index);

		// The banner scales from 3.5 to 0.95 in 0.15 s, then to 1 over 0.02 s after a 0.16 s
		// delay.
		tweeners[0] = HotweenAnimation.ScaleFromTo(gameTxtObj.transform, Vector3.one * 3.5f ,Vector3.one * 0.95f, 0.0f, 0.15f, EaseType.Linear);
		tweeners[1] = HotweenAnimation.ScaleTo(gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, EaseType.Linear);

		//start
		if(p_index == 0)
			BaccaratManager.sndPlayer.playSound(SoundBaccarat.STARTED);
		else if(p_index == 1)
			BaccaratManager.sndPlayer.playSound(SoundBaccarat.STOPED);
		else if(p_index == 2)
			BaccaratManager.sndPlayer.playSound(SoundBaccarat.WIN);
		
		

		// Counts down using frame time, so a hide time of 1.0 holds the banner for about one
		// second.
		while (gameTxtHideTime > 0)
		{
			yield return null;
			gameTxtHideTime -= Time.deltaTime;
		}
		
		//move to right
		tweeners[2] = HotweenAnimation.MoveTo(gameTxtObj.transform, Vector3.right*1200f + Vector3.back * 1f, 0f, 0.2f, EaseType.Linear);
	}	
}
