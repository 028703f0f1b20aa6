/*
 * Game guide popup with one tab per game and several pages inside each tab. onShow picks the
 * starting tab from the current game, and every tab click goes through onChangeGameTab. The arrow
 * buttons step a page counter for the selected tab; setArrState wraps it, applies it to the page
 * toggle and passes it to N_Utils.setObjActiveInArr with the tab's page objects. currentPage
 * remembers a page for each tab index, and currentObjArr holds the page objects of the tab now
 * shown.
 */
using UnityEngine;

public class PanelPopupGameGuide : CPopupBase {
	
	public tk2dUIToggleButtonGroup gameTabToggleGroup;
	public tk2dUIToggleButtonGroup pageTabToggleGroup;
	
    public GameObject[] gameGuideObjs;
    public GameObject[] pageTabBtObjs;
    
	public GameObject[] _objPageHoldem;
	public GameObject[] _objPageBaccarat;
	public GameObject[] _objPageSicbo;
	public GameObject[] _objPageBlackJack;
	public GameObject[] _objPageQuickHoldem;
	
	public SysFontText[] bacacraTxts1;
	public SysFontText[] bacacraTxts2;
	public SysFontText[] bacacraTxts3;
	public SysFontText[] bacacraTxts4;
	
	public SysFontText[] holdemTxts1;
	public SysFontText[] holdemTxts2;
	public SysFontText[] holdemTxts3;
	public SysFontText[] holdemTxts4;
	
	public SysFontText[] SicboTxts1;
	public SysFontText[] SicboTxts2;
	public SysFontText[] SicboTxts3;
	public SysFontText[] SicboTxts4;
	
	public SysFontText[] BlackJackTxts1;
	public SysFontText[] BlackJackTxts2;
	public SysFontText[] BlackJackTxts3;
	public SysFontText[] BlackJackTxts4;
	public SysFontText[] BlackJackTxts5;
	
	public SysFontText[] QuickHoldemTxts1;
	public SysFontText[] QuickHoldemTxts2;
	
	/// <summary>
	/// Page index per game tab, indexed by gameTabToggleGroup.SelectedIndex; it is rebuilt on every
	/// onShow, so each opening starts every tab on page 0.
	/// </summary>
	public int[] currentPage;
	
    /// <summary>
    /// Page objects of the selected tab; onChangeGameTab sets it, and it must be set before
    /// setArrState reads its length.
    /// </summary>
    GameObject[] currentObjArr;
    public GameObject leftArrBt;
    public GameObject rightArrBt;
    
    protected override void onShow()
    {
    	// Allocated before any tab handler runs, because onChangeGameTab indexes it; its length
    	// must cover tab indices 0 to 4.
    	currentPage = new int[gameGuideObjs.Length];
    	setText();
        
        // Hold'em is checked first by game type, then the Sicbo and blackjack scenes, then Quick
        // Hold'em by game type, and Baccarat is the fallback.
        if( LobbyManager.Instance.bGameType == 1 )	// Hold'em
        {
        	OnClickTabHoldem();
        }
        else
        if( SceneManager.Instance._eSceneState == SceneManager.eScene.Sicbo ) 	// Sicbo
        {
        	OnClickTabSicbo();
        }
        else
        if( SceneManager.Instance._eSceneState == SceneManager.eScene.blackjack ) 	// BlackJack
        {
        	OnClickTabBlackJack();
        }
        else
        if( LobbyManager.Instance.bGameType == 2 )	// Quick Hold'em
        {
        	OnClickTabQuickHoldem();
        }
        else	// Baccarat
        {
        	OnClickTabBaccarat();
        }
        
        base.onShow();
    }
    	
	/// <summary>
	/// Tab indices are fixed: Baccarat 0, Hold'em 1, Sicbo 2, BlackJack 3 and Quick Hold'em 4.
	/// These indices also select entries of gameGuideObjs and currentPage.
	/// </summary>
	public void OnClickTabHoldem() // Hold'em
	{
		gameTabToggleGroup.SelectedIndex = 1;
		onChangeGameTab(_objPageHoldem);
	}
	
	public void OnClickTabSicbo() // Sicbo
	{
		gameTabToggleGroup.SelectedIndex = 2;
		onChangeGameTab(_objPageSicbo);
	}
	
	public void OnClickTabBlackJack() // BlackJack
	{
		gameTabToggleGroup.SelectedIndex = 3;
		onChangeGameTab(_objPageBlackJack);
	}
	
	public void OnClickTabQuickHoldem() // Quick Hold'em
	{
		gameTabToggleGroup.SelectedIndex = 4;
		onChangeGameTab(_objPageQuickHoldem);
	}
	
	public void OnClickTabBaccarat() // Baccarat
	{
		gameTabToggleGroup.SelectedIndex = 0;
		onChangeGameTab(_objPageBaccarat);
	}

	public void onChangeGameTab(GameObject[] p_gameObjs)
	{
		currentObjArr = p_gameObjs;
		
		// N_Utils.setObjActiveInArr gets gameGuideObjs with the tab index, then the tab's page
		// objects with the page stored for that tab.
		N_Utils.setObjActiveInArr(gameGuideObjs , gameTabToggleGroup.SelectedIndex);
		N_Utils.setObjActiveInArr(p_gameObjs , currentPage[gameTabToggleGroup.SelectedIndex]);
		
		pageTabToggleGroup.SelectedIndex = currentPage[gameTabToggleGroup.SelectedIndex];
		
		// Page buttons exist for pageTabBtObjs.Length pages; when a tab has fewer pages, the group
		// is offset by 25 along x per unused button. For example, 5 buttons and 3 pages give x =
		// 50.
		N_Utils.setObjActiveInArrToIndex(pageTabBtObjs , p_gameObjs.Length);
		pageTabToggleGroup.transform.localPosition = new Vector3((pageTabBtObjs.Length - p_gameObjs.Length) * 25 , pageTabToggleGroup.transform.localPosition.y , pageTabToggleGroup.transform.localPosition.z);
		setArrState();
	}
    
    /// <summary>
    /// Steps the page without a bounds check; setArrState then wraps it into range.
    /// </summary>
    public void onClickLeft()
    {
    	currentPage[gameTabToggleGroup.SelectedIndex]--;
    	
    	setArrState();
    }
    
    public void onClickRight()
    {
    	currentPage[gameTabToggleGroup.SelectedIndex]++;
    	
    	setArrState();
    }
    
    public void setArrState()
    {
    	// Wraps out-of-range pages: with 4 pages, -1 becomes 3 and 4 becomes 0.
    	if(currentPage[gameTabToggleGroup.SelectedIndex] < 0)
    	{
    		currentPage[gameTabToggleGroup.SelectedIndex] = currentObjArr.Length - 1;
    	}
    	else if(currentPage[gameTabToggleGroup.SelectedIndex] >= currentObjArr.Length)
    	{
    		currentPage[gameTabToggleGroup.SelectedIndex] = 0;
    	}
    	
    	// Both arrows are shown, then the left one is hidden on the first page or the right one on
    	// the last page.
    	leftArrBt.gameObject.SetActive(true);
    	rightArrBt.SetActive(true);
    	if(currentPage[gameTabToggleGroup.SelectedIndex] == 0)
    	{
    		leftArrBt.SetActive(false);
    	}
    	else if(currentPage[gameTabToggleGroup.SelectedIndex] == currentObjArr.Length - 1)
    	{
    		rightArrBt.SetActive(false);
    	}
    	
    	// The page toggle and the page objects are updated after the wrap, so they receive the
    	// wrapped index.
    	pageTabToggleGroup.SelectedIndex = currentPage[gameTabToggleGroup.SelectedIndex];
    	
    	N_Utils.setObjActiveInArr(currentObjArr ,currentPage[gameTabToggleGroup.SelectedIndex]);
    }

	void setText()
	{
		// Each label gets the StringPack string with the same index, so every label array must be
		// no longer than its string array.
		for( int i = 0; i < bacacraTxts1.Length; i++)
		{
			bacacraTxts1[i].Text = StringPack.STRING_GAMEGUIDE_BACCARA_PAGE1[i];
		}
		
		for( int i = 0; i < bacacraTxts2.Length; i++)
		{
			bacacraTxts2[i].Text = StringPack.STRING_GAMEGUIDE_BACCARA_PAGE2[i];
		}
		
		for( int i = 0; i < bacacraTxts3.Length; i++)
		{
			bacacraTxts3[i].Text = StringPack.STRING_GAMEGUIDE_BACCARA_PAGE3[i];
		}
		
		// bacacraTxts4 must hold at least one label, since its first entry is written before the
		// loop.
		bacacraTxts4[0].Text = StringPack.STRING_GAMEGUIDE_BACCARA_PAGE4[0];
		for( int i = 1; i < bacacraTxts4.Length; i++)
		{
			bacacraTxts4[i].Text = StringPack.STRING_GAMEGUIDE_BACCARA_PAGE4[i];
		}
		
		
		for( int i = 0; i < holdemTxts1.Length; i++)
		{
			holdemTxts1[i].Text = StringPack.STRING_GAMEGUIDE_HOLDEM_PAGE1[i];
		}
		
		for( int i = 0; i < holdemTxts2.Length; i++)
		{
			holdemTxts2[i].Text = StringPack.STRING_GAMEGUIDE_HOLDEM_PAGE2[i];
		}
		
		for( int i = 0; i < holdemTxts3.Length; i++)
		{
			holdemTxts3[i].Text = StringPack.STRING_GAMEGUIDE_HOLDEM_PAGE3[i];
		}
		
		for( int i = 0; i < holdemTxts4.Length; i++)
		{
			holdemTxts4[i].Text = StringPack.STRING_GAMEGUIDE_HOLDEM_PAGE4[i];
		}
		
		for( int i = 0; i < SicboTxts1.Length; i++)
		{
			SicboTxts1[i].Text = StringPack.STRING_GAMEGUIDE_SICBO_PAGE1[i];
		}
		
		for( int i = 0; i < SicboTxts2.Length; i++)
		{
			SicboTxts2[i].Text = StringPack.STRING_GAMEGUIDE_SICBO_PAGE2[i];
		}
		
		for( int i = 0; i < SicboTxts3.Length; i++)
		{
			SicboTxts3[i].Text = StringPack.STRING_GAMEGUIDE_SICBO_PAGE3[i];
		}
		
		for( int i = 0; i < SicboTxts4.Length; i++)
		{
			SicboTxts4[i].Text = StringPack.STRING_GAMEGUIDE_SICBO_PAGE4[i];
		}
		
		
		for( int i = 0; i < BlackJackTxts1.Length; i++)
		{
			BlackJackTxts1[i].Text = StringPack.STRING_GAMEGUIDE_BLACKJACK_PAGE1[i];
		}
		
		for( int i = 0; i < BlackJackTxts2.Length; i++)
		{
			BlackJackTxts2[i].Text = StringPack.STRING_GAMEGUIDE_BLACKJACK_PAGE2[i];
		}
		
		for( int i = 0; i < BlackJackTxts3.Length; i++)
		{
			BlackJackTxts3[i].Text = StringPack.STRING_GAMEGUIDE_BLACKJACK_PAGE3[i];
		}
		
		for( int i = 0; i < BlackJackTxts4.Length; i++)
		{
			BlackJackTxts4[i].Text = StringPack.STRING_GAMEGUIDE_BLACKJACK_PAGE4[i];
		}
		
		for( int i = 0; i < BlackJackTxts5.Length; i++)
		{
			BlackJackTxts5[i].Text = StringPack.STRING_GAMEGUIDE_BLACKJACK_PAGE5[i];
		}
		
		
		for( int i = 0; i < QuickHoldemTxts1.Length; i++)
		{
			QuickHoldemTxts1[i].Text = StringPack.STRING_GAMEGUIDE_QUICKHOLDEM_PAGE1[i];
		}
		
		for( int i = 0; i < QuickHoldemTxts2.Length; i++)
		{
			QuickHoldemTxts2[i].Text = StringPack.STRING_GAMEGUIDE_QUICKHOLDEM_PAGE2[i];
		}
	}

	public void OnClickClose()
	{
		Close();
	}
}
