/*
 * Shows a multi-page slot pay table popup whose amounts are computed from the current bet. Awake
 * fills the fixed localized captions once. ShowPopupPayTable stores the bet values, runs an
 * opening scale tween and draws the remembered page. The Next, Prev and page-toggle handlers
 * change currentPage within 0 to 3, keep the page toggles and both arrow buttons in step, and then
 * redraw. ShowPage hides every page, shows one, and sets each label to a bet multiplied by an
 * integer read from the "table_ss" pay table. OnEnable turns on uiBlock and OnClickExit turns it
 * off again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SSPayTable : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake so that OnClickExit can deactivate this popup's own GameObject.
	/// </summary>
	private Transform myTrans;

	//Slot Pay Table>>
	public UILabel[] lbl_Scatter;
	public UILabel[] lbl_Bonus;
	public UILabel[] lbl_Jackpot;
	
	public UILabel[] lbl_Roullet;
	public UILabel[] lbl_K;
	public UILabel[] lbl_Dia;
	public UILabel[] lbl_Dice;
	public UILabel[] lbl_Q;
	public UILabel[] lbl_Heart;

	public UILabel[] lbl_Diamond;
	public UILabel[] lbl_Spade;
	public UILabel[] lbl_Clover;
	
	public GameObject[] pages;
	public Transform trSelect;

	public int maxPage = 3;
	/// <summary>
	/// Indexed by page number 0 to 3; setting an entry's value marks that page as selected.
	/// </summary>
	public UIToggle[] tgl_Page;
	/// <summary>
	/// Index 0 steps back and index 1 steps forward, as the navigation handlers use them.
	/// </summary>
	public UIButton[] btn_Arrow;
	
	public N_SysFontText[] scatterSysfonts;
	public N_SysFontText[] wildSysfonts;
	public N_SysFontText[] bonusSysfonts;
	public N_SysFontText[] jackpotSysfonts;
	
	/// <summary>
	/// Not reset on close, so ShowPopupPayTable reopens on the last page viewed.
	/// </summary>
	public int currentPage;
	/// <summary>
	/// Multiplier base for pages 1 and 2; page 0 uses totalBet instead.
	/// </summary>
	public long currentBetMoney;
	public int iOpenFlag = 0;

	long totalBet;
	public GameObject goPayTable;

	/// <summary>
	/// Captions are set once, before any page is drawn.
	/// </summary>
	void Awake()
	{
		myTrans = transform;
		setSysfontText();
	}
	
	/// <summary>
	/// Each caption i takes entry i of the matching StringPack array, so every StringPack array
	/// must hold at least as many entries as its caption array.
	/// </summary>
	private void setSysfontText()
	{
		for( int i=0; i<scatterSysfonts.Length; ++i )
		{
			scatterSysfonts[i].Text = StringPack.STRING_SOCIAL_PAYTABLE_SCATTER[i];
		}

		for( int i=0; i<wildSysfonts.Length; ++i )
		{
			wildSysfonts[i].Text = StringPack.STRING_SOCIAL_PAYTABLE_WILD[i];	
		}

		for( int i=0; i<bonusSysfonts.Length; ++i )
		{
			bonusSysfonts[i].Text = StringPack.STRING_SOCIAL_PAYTABLE_BONUS[i];	
		}
		
		for( int i=0; i<jackpotSysfonts.Length; ++i )
		{
			jackpotSysfonts[i].Text = StringPack.STRING_SOCIAL_PAYTABLE_JACKPOT[i];	
		}
	}

	/// <summary>
	/// Both bets are stored before ShowPage runs, because ShowPage reads them from the fields.
	/// </summary>
	public void ShowPopupPayTable(long betMoney, long p_totalBet)
	{
		currentBetMoney = betMoney;
		totalBet = p_totalBet;
		// Starting from zero scale makes the popup grow to full size over 0.2 seconds on every
		// open, not only the first.
		goPayTable.transform.localScale = Vector3.zero;
		HotweenAnimation.ScaleTo(goPayTable.transform, Vector3.one, 0.0f, 0.2f);

		ShowPage(currentPage);
	}

	/// <summary>
	/// Hides the popup and the uiBlock object that OnEnable turned on.
	/// </summary>
	public void OnClickExit()
	{
		Debug.Log("onclick Exit!");
		myTrans.gameObject.SetActive(false);

		uiBlock.SetActive(false);
	}
	public void OnClickNext()
	{
		// Page 3 is the last page, so Next does nothing there.
		if( currentPage >= 3 ) 
			return;

		currentPage++;
		// Keeps the page toggle indicator matched to the page reached with the arrow.
		tgl_Page[currentPage].value = true;


		// On the last page only the forward arrow is disabled; in every other case both arrows are
		// enabled, which re-enables Prev after leaving page 0.
		if( currentPage == 3 ) 
		{
			btn_Arrow[1].isEnabled = false;
		}
		else
		{
			btn_Arrow[0].isEnabled = true;	
			btn_Arrow[1].isEnabled = true;	
		}

		ShowPage(currentPage);
	}
	public void OnClickPrev()
	{
		// Page 0 is the first page, so Prev does nothing there.
		if( currentPage <= 0 ) 
			return;

		currentPage--;
		tgl_Page[currentPage].value = true;


		// On page 0 only the back arrow is disabled; in every other case both arrows are enabled,
		// which re-enables Next after leaving page 3.
		if( currentPage == 0 )
		{
			btn_Arrow[0].isEnabled = false;
		}
		else
		{
			btn_Arrow[0].isEnabled = true;	
			btn_Arrow[1].isEnabled = true;	
		}

		ShowPage(currentPage);
	}

	public void OnClickToggle()
	{
		// The page comes from the clicked object's name. A name other than Tgl1 to Tgl4 leaves
		// currentPage unchanged, so the current page is simply redrawn.
		switch( UIButton.current.name )
		{
			case "Tgl1":
				currentPage = 0;
				break;
			case "Tgl2":
				currentPage = 1;
				break;
			case "Tgl3":
				currentPage = 2;
				break;
			case "Tgl4":
				currentPage = 3;
				break;
		}


		ShowPage(currentPage);


		// Unlike Next and Prev, this sets both arrows in each branch, because a toggle can jump
		// straight from one end to the other.
		if( currentPage == 3 ) 
		{
			btn_Arrow[0].isEnabled = true;
			btn_Arrow[1].isEnabled = false;
		}
		else if( currentPage == 0 )
		{
			btn_Arrow[0].isEnabled = false;
			btn_Arrow[1].isEnabled = true;	
		}
		else
		{
			btn_Arrow[0].isEnabled = true; 
			btn_Arrow[1].isEnabled = true; 
		}
	}

	/// <summary>
	/// Labels are recomputed on every call, so an amount shown always reflects the bet fields at
	/// the time the page opens.
	/// </summary>
	private void ShowPage(int id)
	{
		Debug.Log("Social Slot PayTable::ShowPage id:" + id);

		// Every page is hidden first, so only the page chosen below stays visible.
		for( int i=0; i<pages.Length; ++i )
		{
			pages[i].SetActive(false);
		}

		switch( id )
		{
			case 0:
				pages[0].SetActive(true);
				
				// Scatter amounts scale with totalBet. For example, a totalBet of 100 and a stored
				// scatter value of "5" give 500, which is then formatted as float-style money.
				// int.Parse throws if the stored value is not an integer.
				lbl_Scatter[0].text = GameManager.Instance.ToStringMoney(totalBet * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "scatter", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Scatter[1].text = GameManager.Instance.ToStringMoney(totalBet * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "scatter", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Scatter[2].text = GameManager.Instance.ToStringMoney(totalBet * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "scatter", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		
				break;
	
			case 1:
				// Jackpot amounts scale with currentBetMoney, not totalBet. Entries 0 to 3 fill
				// labels 0 to 3.
				pages[1].SetActive(true);
				
				//jackpot
				lbl_Jackpot[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "jackpot", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Jackpot[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "jackpot", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Jackpot[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "jackpot", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Jackpot[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "jackpot", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

				
				break;
			case 2:
				// Every symbol on this page uses currentBetMoney times its stored multiplier. Each
				// label array must hold as many entries as the indexes read for it: four for some
				// symbols and three for others.
				pages[2].SetActive(true);

				//roullet
				lbl_Roullet[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "roullet", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Roullet[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "roullet", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Roullet[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "roullet", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Roullet[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "roullet", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				
				lbl_K[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "K", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_K[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "K", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_K[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "K", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
	
				lbl_Dia[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "dia", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Dia[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "dia", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Dia[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "dia", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
			
				lbl_Dice[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "dice", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Dice[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "dice", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Dice[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "dice", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Dice[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "dice", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
			
				
				lbl_Q[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "Q", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Q[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "Q", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Q[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "Q", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

				
				lbl_Heart[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "heart", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Heart[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "heart", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Heart[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "heart", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

				
				lbl_Diamond[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "diamond", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Diamond[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "diamond", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Diamond[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "diamond", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Diamond[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "diamond", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		
				
				lbl_Spade[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "spade", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Spade[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "spade", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Spade[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "spade", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

				
				lbl_Clover[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "clover", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Clover[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "clover", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
				lbl_Clover[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_ss", "clover", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
			
				break;
			case 3:
				// This page is only made visible; no amounts are computed for it.
				pages[3].SetActive(true);

				break;
		}
	}
	
	/// <summary>
	/// uiBlock is switched on each time the popup becomes active and off only through OnClickExit.
	/// </summary>
	void OnEnable()
	{
		uiBlock.SetActive(true);
	}

	public GameObject uiBlock;
	
    private static Dictionary<string, int> diz;
}
