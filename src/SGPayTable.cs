/*
 * Pay table popup that shows each payout as the current bet chip times a pay table entry, across
 * pages changed by toggles or arrows. Awake caches the symbol sprites and the payout text meshes
 * from children bet0..bet8 and fills the static strings. Unity runs Awake before OnEnable, so the
 * cache exists when OnEnable refreshes the numbers each time the popup opens. setSymbols swaps
 * some symbol sprites once per object lifetime.
 */
using UnityEngine;

public class SGPayTable : MonoBehaviour {

	public SysFontText[] sysFonts;
	SGSlotObjManager objmanager;

	/// <summary>
	/// Filled only in rows 0-8; rows 0 and 1 have four columns, later rows three.
	/// </summary>
	public tk2dTextMesh[,] betTxt;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;

	public GameObject leftArrow;
	public GameObject rightArrow;

	public Transform symbolTran;
	/// <summary>
	/// Sprites for children bet0..bet8, in the same row order as betTxt.
	/// </summary>
	tk2dSprite[] symbolSprs = new tk2dSprite[9];
	bool isSymbolSprSeted = false;

	// Use this for initialization
	void Awake () {
		objmanager = GameObject.FindObjectOfType<SGSlotObjManager>();
		intBetTxtItem();
		initText();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		setNumTxt();
		setSymbols();
	}

	/// <summary>
	/// Runs its body once; only rows whose symbol id is below 4 (rows 5-8) get a sprite from the
	/// common collection, and the others keep their scene sprite.
	/// </summary>
	void setSymbols()
	{
		if(isSymbolSprSeted)
		{
			return;
		}
		
		isSymbolSprSeted = true;

		int[] symbolIds = new int[]{8, 7, 6, 5, 4, 3, 2, 1, 0};
		
		SGRillManager rillManager = GameObject.FindObjectOfType<SGRillManager>();
		
		for(int i = 0; i < symbolSprs.Length; i++)
		{
			if(symbolIds[i] < 4)
			{
				symbolSprs[i].SetSprite(rillManager.commonSymbolCollectionData, SGSymbol.symbolSprNames[symbolIds[i]]);
			}
		}
	}

	/// <summary>
	/// Column j reads child "num" + (5 - j), so column 0 is num5 and column 3 is num2; rows 2 and
	/// up skip column 3.
	/// </summary>
	void intBetTxtItem()
	{
		betTxt = new tk2dTextMesh[10, 4];
		
		for(int i = 0; i < 9; i++)
		{
			symbolSprs[i] = symbolTran.Find("bet" + i).Find("spr").GetComponent<tk2dSprite>();
			
			for(int j = 0; j < 4; j++)
			{
				if(i >= 2 && j >= 3)
				{
					continue;
				}
				
				betTxt[i, j] = symbolTran.Find("bet" + i).Find("num" + (5-j)).Find("txt").GetComponent<tk2dTextMesh>();
			}
		}
	}

	/// <summary>
	/// Row i of betTxt shows pay table row 8 - i and column j shows table column 4 - j; e.g.
	/// betTxt[0, 0] is bet chip times dwPayTable[8, 4].
	/// </summary>
	void setNumTxt()
	{
		long betCash = objmanager.getBetChip() * objmanager.getSelectedLine();
		
		betTxt[0, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 4]);
		betTxt[0, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 3]);
		betTxt[0, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 2]);
		betTxt[0, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 1]);
		
		betTxt[1, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 4]);
		betTxt[1, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 3]);
		betTxt[1, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 2]);
		betTxt[1, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 1]);
		
		betTxt[2, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 4]);
		betTxt[2, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 3]);
		betTxt[2, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 2]);
		
		betTxt[3, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 4]);
		betTxt[3, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 3]);
		betTxt[3, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 2]);
		
		betTxt[4, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 4]);
		betTxt[4, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 3]);
		betTxt[4, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 2]);
		
		betTxt[5, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 4]);
		betTxt[5, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 3]);
		betTxt[5, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 2]);
		
		betTxt[6, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 4]);
		betTxt[6, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 3]);
		betTxt[6, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 2]);
		
		betTxt[7, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 4]);
		betTxt[7, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 3]);
		betTxt[7, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 2]);
		
		betTxt[8, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 4]);
		betTxt[8, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 3]);
		betTxt[8, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 2]);
		
		// Pay table row 9 feeds jackpotBetTxt, index k taking column 4 - k, as full money text
		// rather than K notation.
		jackpotBetTxt[3].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 1]);
		jackpotBetTxt[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 2]);
		jackpotBetTxt[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 3]);
		jackpotBetTxt[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 4]);
	}
	
	public tk2dTextMesh[] jackpotBetTxt;

	/// <summary>
	/// StringPack.STRING_SGSLOT_PAYTABLE must hold at least as many strings as sysFonts.
	/// </summary>
	void initText()
	{
		for(int i = 0; i < sysFonts.Length; i++)
		{
			sysFonts[i].Text = StringPack.STRING_SGSLOT_PAYTABLE[i];
		}
	}

	/// <summary>
	/// Five pages, indices 0-4: only the selected page is active, and the arrow pointing past
	/// either end is hidden.
	/// </summary>
	public void setPage()
	{
		N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

		if(pageToggle.SelectedIndex == 0)
		{
			leftArrow.SetActive(false);
		}
		else
		{
			leftArrow.SetActive(true);
		}

		if(pageToggle.SelectedIndex == 4)
		{
			rightArrow.SetActive(false);
		}
		else
		{
			rightArrow.SetActive(true);
		}
	}

	/// <summary>
	/// Moves one page back, staying at page 0.
	/// </summary>
	public void setLeft()
	{
		int setIndex = pageToggle.SelectedIndex;
		setIndex --;
		
		if(setIndex < 0)
		{
			setIndex = 0;
		}

		pageToggle.SelectedIndex = setIndex;
		
		setPage();
	}

	/// <summary>
	/// Moves one page on, stopping at page 4.
	/// </summary>
	public void setRight()
	{
		int setIndex = pageToggle.SelectedIndex;
		setIndex ++;
		
		if(setIndex > 4)
		{
			setIndex = 4;
		}

		pageToggle.SelectedIndex = setIndex;
		
		setPage();
	}

	public void closePop()
	{
		this.gameObject.SetActive(false);
	}
}
