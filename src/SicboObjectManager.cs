/*
 * Drives the sicbo table's chip selector, its rebet and double-bet controls, and its social-point
 * ranking board. Start caches the sibling SicboManager, then wires the five chip buttons and the
 * six ranking rows by looking up children by name. Each chip button's GameObject name records
 * whether it can be used: setBetChipAble renames it "limited" or back to "chipN", and the click
 * handler setCurrentChipBtAni refuses "limited" and parses N from the name into
 * sicboManager.selectedChipIndex. The ranking board grows its scroll content by one row height per
 * ranked entry and scrolls so the local player's row is in view.
 */
using UnityEngine;

public class SicboObjectManager : MonoBehaviour {

    Transform myTransform;
    SicboManager sicboManager;

    public Transform betChipBts;
    public GameObject rebetObj;
    public GameObject doubleBetObj;
    public GameObject rebetBt;
    public GameObject doubleBetBt;
    public GameObject emoticonBt;

    /// <summary>
    /// Parallel arrays indexed by chip slot 0 to 4 and filled by initBetChipObjs; the chip loops
    /// here assume exactly five slots.
    /// </summary>
    private GameObject[] betChipBtObjs = new GameObject[5];
    private GameObject[] betChipAnis = new GameObject[5];
    private tk2dSprite[] betChipBtnSprArr = new tk2dSprite[5];

    #region SocialBoard
    public long n64TargetSocialPoint = 100;
    public tk2dTextMesh totalSocialPoint;
    public tk2dTextMesh persentSocialPoint;
    public Transform socialBoardContent;
    public N_SocialTimer n_socialTimer;
    private GameObject[] socialRankObjs = new GameObject[6];
    private tk2dTextMesh[] socialRankNumLabels = new tk2dTextMesh[6];
    private SysFontText[] socialRankNames = new SysFontText[6];
    /// <summary>
    /// Height of one ranking row, set in initSocialBoard to a sixth of the scroll area's
    /// designer-set content length.
    /// </summary>
    float oneItemLength;

    public tk2dUIScrollableArea socialRankScrollArea;
    public GameObject socialRankBar;
    public tk2dClippedSprite socialPointBar;

    public GameObject socialGuidePop;
    #endregion

    // Use this for initialization
    void Start () 
    {
        myTransform = transform;
        sicboManager = GetComponent<SicboManager>();
        initBetChipObjs();
        initSocialBoard();
    }
    
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Destroy defers removal to the end of the frame, so the children still exist until then.
    /// </summary>
    public void initSicbo()
    {
        myTransform = transform;
        foreach (Transform child in myTransform)
        {
            Destroy(child.gameObject);
        }
        setLabels(0, 0);
    }

    public void setLabels(long p_minBet, long p_maxBet)
    {
        // Looks up the "labels" object by name on every call, so it must exist in the scene with
        // "min" and "max" children.
        tk2dTextMesh label = GameObject.Find("labels").transform.Find("min").GetComponent<tk2dTextMesh>();
        label.text = GameManager.Instance.ToStringMoney(p_minBet,GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);

        label = GameObject.Find("labels").transform.Find("max").GetComponent<tk2dTextMesh>();
        label.text = GameManager.Instance.ToStringMoney(p_maxBet,GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
    }

    public void initBetChipObjs()
    {
        for (int i = 0; i < 5; i++)
        {
            betChipBtObjs[i] = betChipBts.Find("chip" + i).gameObject;

            // Moving the effect out from under its button means hiding the button no longer
            // deactivates the effect. From then on the effect is shown or hidden through
            // setChipAble.
            betChipAnis[i] = betChipBts.Find("chip" + i).Find("effectAni").gameObject;
            betChipAnis[i].transform.parent = betChipBts;

            tk2dUIItem uiItem = betChipBts.Find("chip" + i).GetComponent<tk2dUIItem>();
            // Clicks reach setCurrentChipBtAni through Unity's SendMessage on this object.
            uiItem.sendMessageTarget = gameObject;
            uiItem.SendMessageOnClickMethodName = "setCurrentChipBtAni";

            betChipBtObjs[i].gameObject.SetActive(false);
            betChipAnis[i].gameObject.SetActive(false);

            betChipBtnSprArr[i] = betChipBtObjs[i].transform.Find("bg").GetComponent<tk2dSprite>();
        }

        emoticonBt.SetActive(false);
    }

    public void setChiplabels(long[] p_chipValues)
    {
        for (int i = 0; i < p_chipValues.Length; i++)
        {
            // Reads children named chipNDiable, so p_chipValues must not hold more entries than
            // there are such children.
            tk2dTextMesh label = betChipBts.Find("chip" + i + "Diable").Find("label").GetComponent<tk2dTextMesh>();
            label.text = GameManager.Instance.ToStringMoney(p_chipValues[i],GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        }
    }

    public void hideBetChips()
    {
        for (int i = 0; i < 5; i++)
        {
            betChipBtObjs[i].gameObject.SetActive(false);
        }

        setChipAble(-1);
        rebetObj.SetActive(true);
        doubleBetObj.SetActive(false);

        rebetBt.SetActive(false);
    }

    /// <summary>
    /// Returns early while the chip values are still null. Each chip is checked in order: no seat,
    /// too little money, the bet cap, then the level gates. The first failing check renames the
    /// chip "limited" and shows the disabled sprite. For example, with myTotalBet 900 and maxBet
    /// 1000, a 200 chip gives 1100 &gt; 1000 and is limited even when the account covers it.
    /// </summary>
    public void setBetChipAble(long p_account, long maxBet)
    {
        if (sicboManager.betChipValues == null)
        {
            return;
        }

        for (int i = 0; i < 5; i++)
        {
            betChipBtObjs[i].SetActive(true);
            long betMoney = sicboManager.betChipValues[i];

            if(GlobalData.g_bMySeat == -1)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip_disable");
                continue;
            }
            else if (p_account < betMoney)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip_disable");
                continue;
            }
            else if(sicboManager.myTotalBet + betMoney > maxBet)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip_disable");
                continue;
            }
            else if (GlobalData.g_bLevel < 3 && i > 0)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip_disable");
                continue;
            }
			else if (GlobalData.g_bLevel < 5 && i > 2)
			{
				betChipBtObjs[i].gameObject.name = "limited";			
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip_disable");
                continue;
			}
			else
			{
				// Restoring the name matters, because setCurrentChipBtAni parses the index back
				// out of it.
				betChipBtObjs[i].gameObject.name = "chip" + i;
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip" + (i + 1));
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
            setChipAble(sicboManager.selectedChipIndex);
		}
        
        bool bShowDoubleBtn = sicboManager.IsDoublebetBtnActive();
        bool bShowRebetBtn = sicboManager.IsRebetBtnActive();

        // The rebet group shows only while the player has no bet, and the double-bet group only
        // after a bet is placed. The inner buttons also depend on the manager's checks.
        if (sicboManager.myTotalBet > 0)
        {
            rebetObj.SetActive(false);
            doubleBetObj.SetActive(true);
            doubleBetBt.SetActive(bShowDoubleBtn);
        }
        else
        {
            rebetObj.SetActive(true);
            doubleBetObj.SetActive(false);
            rebetBt.SetActive(bShowRebetBtn);
        }
    }

	/// <summary>
	/// Sets the button sprites from the level alone, then re-runs setBetChipAble with an account of
	/// 0. n64MaxBet is read only after setMaxBetLimit has run.
	/// </summary>
	public void setBetBtLimit()
	{
		for (int i = 0; i < betChipBtObjs.Length; i++)
		{
			if(GlobalData.g_bLevel < 3 && i > 0)
			{
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip_disable");
			}
			else if(GlobalData.g_bLevel < 5 && i > 2)
			{
              	betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip_disable");
			}
			else
			{
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName("room_chip" + (i + 1));
			}

		}

		sicboManager.setMaxBetLimit();
		setBetChipAble(0, sicboManager.n64MaxBet);
	}

    public void setChipAble(int p_index)
    {
        N_Utils.setObjActiveInArr(betChipAnis,p_index);
    }

    /// <summary>
    /// Compares the clicked object with each slot and shows a toast naming the level needed: 5 for
    /// chips 3 and 4, and 3 for chips 1 and 2. This runs before the "limited" test, so a
    /// level-locked chip gets the toast instead of a silent refusal.
    /// </summary>
    public void setCurrentChipBtAni(tk2dUIItem uiItem)
    {        
        if (GlobalData.g_bLevel < 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (uiItem.gameObject == betChipBtObjs[i])
                {
                    if (i >= 3 && GlobalData.g_bLevel < 5)
                    {
                        PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 5), 1f, 1000);
                        return;
                    }
                    else if(i >=1 && GlobalData.g_bLevel < 3)
                    {
                        PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 3), 1f, 1000);
                        return;
                    }
                }
            }
        }

        if (uiItem.gameObject.name == "limited")
            return;

        // A name such as "chip3" becomes 3. Component.name is the GameObject's name, which
        // setBetChipAble keeps as chipN for usable chips.
        int index = System.Convert.ToInt32(uiItem.name.Replace("chip", string.Empty));

        N_Utils.setObjActiveInArr(betChipAnis, index);

        sicboManager.selectedChipIndex = index;
    }

    #region SocialBoard Method
    long _n64TotialSocialPoint = 0;
    /// <summary>
    /// The setter also refreshes the total social-point label, so assign through the property
    /// rather than the backing field.
    /// </summary>
    public long n64TotialSocialPoint
    {
        set
        {
            _n64TotialSocialPoint = value;
            totalSocialPoint.text = GameManager.Instance.ToStringMoney(_n64TotialSocialPoint, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);         
        }
        get
        {
            return _n64TotialSocialPoint;
        }
    }

    private void initSocialBoard()
    {
        for (int i = 0; i < 6; i++)
        {
            Transform tempTransform = socialBoardContent.Find("sicboSocialRankItem" + i);
            socialRankObjs[i] = tempTransform.gameObject;
            socialRankNumLabels[i] = tempTransform.Find("chipLabel").GetComponent<tk2dTextMesh>();
            socialRankNumLabels[i].color = new Color(0.935254f, 0.8352941f, 0.545098f);
            socialRankNames[i] = tempTransform.Find("name").GetComponent<SysFontText>();
            socialRankObjs[i].SetActive(false);
        }

        // The designer-set content length is taken to fit six rows. It is then zeroed so that
        // setUserSicialBoard can grow it one ranked row at a time.
        oneItemLength = socialRankScrollArea.ContentLength / 6.0f;
        socialRankScrollArea.ContentLength = 0;

        socialRankBar.SetActive(false);

        n64TotialSocialPoint = 0;

        // A zero-width clip rect leaves the point bar empty at start.
        socialPointBar.ClipRect = new Rect(0, 0, 0, 1);
        totalSocialPoint.color = new Color(0.935254f, 0.8352941f, 0.545098f);
    }

    /// <summary>
    /// Entries map one to one onto the six row slots, so the array must hold at most six. An entry
    /// with bRank 0 or below hides its row and adds no height.
    /// </summary>
    public void setUserSicialBoard(MS_SOCIALBOARD[] rSocialBoard)
    {
        socialRankScrollArea.ContentLength = 0;
        socialBoardContent.localPosition = new Vector3(0, 0, socialBoardContent.localPosition.z);

        int userRank = 0;
        for (int i = 0; i < rSocialBoard.Length; i++)
        {
            Debug.Log("rSocialBoard[" + i + "].bRank " + rSocialBoard[i].bRank);
            if (rSocialBoard[i].bRank > 0)
            {
                socialRankObjs[i].SetActive(true);
                if (rSocialBoard[i].nUserNo == GlobalData.g_iMyUserNo)
                {
                    socialRankNames[i].FontColor = Color.yellow;                   
                    userRank = i;
                }
                else
                {
                    socialRankNames[i].FontColor = Color.white;                   
                }

                socialRankNumLabels[i].text = GameManager.Instance.ToStringMoney(rSocialBoard[i].n64SocialPoint, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
                socialRankNames[i].Text = rSocialBoard[i].osNickName;
                socialRankScrollArea.ContentLength += oneItemLength;
            }
            else
            {
                socialRankObjs[i].SetActive(false);
            }
        }

        // userRank stays 0 when the player is not ranked or holds slot 0, and slot 1 also gets no
        // shift. From slot 2 up, the content moves up to leave one row above the player's row, or
        // two rows when the player is the last entry. With oneItemLength 40 and userRank 3 of 6
        // entries, y becomes 80.
        if(userRank > 1 && userRank < rSocialBoard.Length-1)
        {
            socialBoardContent.localPosition = new Vector3(0, (float)oneItemLength * (userRank-1), socialBoardContent.localPosition.z);    
        }
        else if(userRank > 1 && userRank == rSocialBoard.Length-1)
        {
            socialBoardContent.localPosition = new Vector3(0, (float)oneItemLength * (userRank - 2), socialBoardContent.localPosition.z);
        }

        // The scroll bar appears only when the ranked rows exceed two and a half row heights, that
        // is, three or more rows. The scroll percent is the content offset divided by the
        // scrollable range.
        if (socialRankScrollArea.ContentLength > oneItemLength * 2.5f)
        {            
            socialRankBar.SetActive(true);
            socialRankScrollArea.SetScrollPercentWithoutEvent(socialBoardContent.localPosition.y / (socialRankScrollArea.ContentLength - socialRankScrollArea.VisibleAreaLength));
        }
        else
        {
            socialRankBar.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the rows and zeroes the point total but leaves the scroll content length unchanged.
    /// </summary>
    public void socialRankHideAll()
    {
        for (int i = 0; i < socialRankObjs.Length; i++)
        {
            socialRankObjs[i].SetActive(false);
        }

        n64TotialSocialPoint = 0;
    }

    public void showSocialGuide()
    {
        socialGuidePop.SetActive(true);
    }

	public void showVipPop(GameObject p_obj = null)
	{
		// Opens the account popup, sets its display type to 2 and sets the object it reports back
		// to; p_obj may be null.
		N_MyAccountPop pop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		pop.showType = 2;
		pop.callbackObj = p_obj;
	}
	#endregion
}
