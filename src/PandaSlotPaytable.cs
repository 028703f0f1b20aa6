/*
 * Shows the paytable popup. Each time it is enabled it recomputes every payout for the current bet
 * chip, and on the first enable it also sets the symbol sprites. Awake caches the nine-by-three
 * grid of payout labels, the symbol sprites and the static texts. Five pages are switched through
 * a toggle group and two arrows.
 */
using UnityEngine;
public class PandaSlotPaytable : MonoBehaviour {
	public SysFontText[] sysFonts;	
	PandaSlotObjManager objmanager;
	public tk2dTextMesh[,] betTxt;
	public tk2dTextMesh[] jackpotBetTxt;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public Transform symbolTran;
	/// <summary>
	/// Nine symbol rows, matched by index to the children "bet0" to "bet8".
	/// </summary>
	tk2dSprite[] symbolSprs = new tk2dSprite[9];


	void Awake () {
		objmanager = FindObjectOfType<PandaSlotObjManager>();
		intBetTxtItem();
		initText();
	}
	
	void Start () {
	}
	
	void Update () {
	}

    /// <summary>
    /// Runs on every open, so payouts follow whatever chip is selected at that moment. Awake has
    /// already built betTxt by then.
    /// </summary>
    void OnEnable(){
		setNumTxt();
		setSymbols();
	}

	bool isSymbolSprSeted;
	/// <summary>
	/// Runs once per component lifetime. Only entries whose symbol constant is below 4 get a sprite
	/// from the rill manager's common collection; the rest keep the sprite already on the object.
	/// </summary>
	void setSymbols(){
		if(isSymbolSprSeted)
			return;

		isSymbolSprSeted = true;
		int[] idxSet = new int[]{
			PandaSlotSymbol.SKIP,
			PandaSlotSymbol.FREE,
			PandaSlotSymbol.PANDA,
			PandaSlotSymbol.BLACK_PANDA,
			PandaSlotSymbol.LION_PAHNDA,
			PandaSlotSymbol.CONDOM,
			PandaSlotSymbol.DIAMOND_RING,
			PandaSlotSymbol.LIP,
			PandaSlotSymbol.PEACH
		};
		PandaSlotRillManager rillManager = FindObjectOfType<PandaSlotRillManager>();
		for(int i=0; i<symbolSprs.Length; i++)
		{
			if(idxSet[i] < 4)
				symbolSprs[i].SetSprite(rillManager.commonSymbolCollectionData, PandaSlotSymbol.symbolSprNames[idxSet[i]]);
		}
	}
	
	void intBetTxtItem(){
		// Row i is child "bet"+i, and column j is its child "num"+(5-j), so columns 0, 1 and 2 are
		// num5, num4 and num3.
		betTxt = new tk2dTextMesh[9,3];
		for(int i=0; i<9; i++){
			symbolSprs[i] = symbolTran.Find("bet"+ i).Find("spr").GetComponent<tk2dSprite>();
			for(int j=0; j<3; j++){
				betTxt[i,j] = symbolTran.Find("bet" + i).Find("num" + (5-j)).Find("txt").GetComponent<tk2dTextMesh>();
			}
		}
	}

	void setNumTxt(){
		// Grid row i reads paytable row 8−i, and column j reads paytable column 4−j, matching the
		// num5, num4 and num3 labels. With a chip of 100 and dwPayTable[8,4] of 50, betTxt[0,0]
		// gets 5000 to format.
		betTxt[0,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,4]);
		betTxt[0,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,3]);
		betTxt[0,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,2]);

		betTxt[1,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,4]);
		betTxt[1,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,3]);
		betTxt[1,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,2]);

		betTxt[2,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,4]);
		betTxt[2,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,3]);
		betTxt[2,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,2]);

		betTxt[3,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,4]);
		betTxt[3,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,3]);
		betTxt[3,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,2]);

		betTxt[4,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,4]);
		betTxt[4,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,3]);
		betTxt[4,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,2]);

		betTxt[5,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,4]);
		betTxt[5,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,3]);
		betTxt[5,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,2]);

		betTxt[6,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,4]);
		betTxt[6,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,3]);
		betTxt[6,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,2]);

		betTxt[7,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,4]);
		betTxt[7,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,3]);
		betTxt[7,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,2]);

		betTxt[8,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,4]);
		betTxt[8,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,3]);
		betTxt[8,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,2]);

		// Jackpot labels come from paytable row 9 in the same reversed column order, so label 0
		// takes column 4.
		jackpotBetTxt[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,2] , GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,3] , GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,4] , GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	void initText(){
		// Texts are assigned by index, so StringPack.STRING_PANDAWORLD_PAYTABLE needs at least as
		// many entries as sysFonts.
		for(int i=0; i<sysFonts.Length; i++){
			sysFonts[i].Text = StringPack.STRING_PANDAWORLD_PAYTABLE[i];
		}
	}

	public void setPage(){
		// Pages run from 0 to 4. The left arrow is hidden on the first page and the right arrow on
		// the last.
		N_Utils.setObjActiveInArr(pages,pageToggle.SelectedIndex);
		if(pageToggle.SelectedIndex == 0)
		{
			leftArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
		}

		if(pageToggle.SelectedIndex == 4 )
		{
			rightArrow.SetActive(false);
		} else {
			rightArrow.SetActive(true);
		}
	}

	public void setLeft()
	{
		// Steps one page back, clamped at 0, then refreshes the page and arrows.
		int page = pageToggle.SelectedIndex;
		page -= 1;
		if (page < 0)
		{
			page = 0;
		}

		pageToggle.SelectedIndex = page;
		setPage();
	}

	public void setRight()
	{
		// Steps one page forward, clamped at 4.
		int page = pageToggle.SelectedIndex;
		page += 1;
		if(page > 4)
		{
			page = 4;
		}

		pageToggle.SelectedIndex = page;
		setPage();
	}

	public void closePop(){
		// Closing only deactivates, so the next activation runs OnEnable again with fresh payouts.
		gameObject.SetActive(false);
	}
}
