/*
 * Runs the pay table popup of a slot game. Awake finds the object manager, binds the symbol
 * sprites and payout text meshes under symbolTran, and fills the static labels. Each OnEnable
 * recomputes every payout from the current bet chip and the pay table, and sets the symbol sprites
 * on the first activation only. Page navigation clamps the toggle group's index to 0..4, shows
 * that page and hides the arrow at either end.
 */
using UnityEngine;

public class SeaStoryPayTable : MonoBehaviour {
	public SysFontText[] sysFonts;
	/// <summary>
	/// Filled by intBetTxtItem from the "spr" child of bet0..bet8.
	/// </summary>
	tk2dSprite[] symbolSprs = new tk2dSprite[9];
	SeaStoryObjManager objmanager;
	/// <summary>
	/// Set on the first setSymbols call, so later enables skip reassigning sprites.
	/// </summary>
	bool isSymbolSprSeted;

	/// <summary>
	/// Row i is child bet{i} and column j is child num{5-j}; intBetTxtItem fills rows 0..8 only.
	/// </summary>
	public tk2dTextMesh[,] betTxt;
	public SysFontText[] jackpotBetTxt;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public Transform symbolTran;

	// Use this for initialization
	void Awake () {
		objmanager = FindObjectOfType<SeaStoryObjManager>();
		// Has to run in Awake, because Unity calls OnEnable after Awake and setNumTxt writes into
		// betTxt.
		intBetTxtItem();
		initText();
	}
	
	void Start () {
		
	}
	void Update () {
		
	}
	void OnEnable(){
		setNumTxt();
		setSymbols();
	}
	void setSymbols(){
		if (isSymbolSprSeted) {
			return;
		}
		isSymbolSprSeted = true;
		// Slot i shows symbol 8-i; only symbols below 4 (slots 5..8) get a sprite here, e.g. i=5
		// gives symbolSprNames[3].
		int[] symbolIndex = new int[]{8,7,6,5,4,3,2,1,0};

		SeaStoryRillmanager is2Rill = FindObjectOfType<SeaStoryRillmanager>();

		for (int i=0; i<symbolSprs.Length; i++) {
			if(symbolIndex[i]<4){
				symbolSprs[i].SetSprite(is2Rill.commonSymbolCollectionData,SeaStorySymbol.symbolSprNames[symbolIndex[i]]);
			}
		}
	}

	void intBetTxtItem(){
		betTxt = new tk2dTextMesh[10,4];
		for (int i=0; i<9; i++) {
			symbolSprs[i] = symbolTran.Find("bet"+i).Find("spr").GetComponent<tk2dSprite>();
			for (int j=0; j<4; j++) {
				// Rows 0 and 1 bind all four columns, the other rows only columns 0..2.
				if(i<2||j<3){
					betTxt[i,j] = symbolTran.Find("bet"+i).Find("num"+(5-j)).Find("txt").GetComponent<tk2dTextMesh>();
				}
				if(i<2&&j<3){
					// Rows 0 and 1 take bet3's positions for num5..num3, and their num2 (j=3) is
					// hidden below.
					symbolTran.Find("bet"+i).Find("num"+(5-j)).localPosition = symbolTran.Find("bet3").Find("num"+(5-j)).localPosition;
				}
				if(i<2&&j==3){
					symbolTran.Find("bet"+i).Find("num"+(5-j)).gameObject.SetActive(false);
				}
			}
		}
	}

	void setNumTxt(){
		long lineChip = objmanager.getBetChip()*objmanager.getSelectedLine();
		// Cell [r,c] shows bet chip times dwPayTable[8-r, 4-c]; e.g. [0,0] uses [8,4] and [8,2]
		// uses [0,2]. The result goes through N_Utils.longToKNum.
		betTxt[0,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[8,4]);
		betTxt[0,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[8,3]);
		betTxt[0,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[8,2]);
		betTxt[1,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[7,4]);
		betTxt[1,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[7,3]);
		betTxt[1,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[7,2]);
		betTxt[2,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[6,4]);
		betTxt[2,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[6,3]);
		betTxt[2,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[6,2]);
		betTxt[3,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[5,4]);
		betTxt[3,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[5,3]);
		betTxt[3,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[5,2]);
		betTxt[4,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[4,4]);
		betTxt[4,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[4,3]);
		betTxt[4,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[4,2]);
		betTxt[5,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[3,4]);
		betTxt[5,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[3,3]);
		betTxt[5,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[3,2]);
		betTxt[6,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[2,4]);
		betTxt[6,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[2,3]);
		betTxt[6,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[2,2]);
		betTxt[7,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[1,4]);
		betTxt[7,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[1,3]);
		betTxt[7,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[1,2]);
		betTxt[8,0].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[0,4]);
		betTxt[8,1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[0,3]);
		betTxt[8,2].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[0,2]);
		// Row 9 of the pay table feeds the two jackpot amounts in crossed order: text 1 uses [9,0]
		// and text 0 uses [9,1].
		jackpotBetTxt[1].Text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,0], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[0].Text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,1], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		
		// Texts from index 2 on show bJackpotPercent[0], [1] and so on, so that array needs at
		// least Length-2 entries.
		for (int i=0; i<jackpotBetTxt.Length-2; i++) {
			jackpotBetTxt[2+i].Text = string.Format(StringPack.STRING_SEASTORY_JACPOTPER_FORM,objmanager.bJackpotPercent[i]);
		}
		
	}
	void initText(){
		// Label i gets string i, so the string pack array must be at least as long as sysFonts.
		for(int i=0; i<sysFonts.Length; i++){
			sysFonts[i].Text = StringPack.STRING_SEASTORY_PAYTABLE[i];
		}
	}
	public void setPage(){
		// Only the page at the selected index stays active; the left arrow hides on page 0 and the
		// right arrow on page 4.
		N_Utils.setObjActiveInArr(pages,pageToggle.SelectedIndex);
		if(pageToggle.SelectedIndex==0){
			leftArrow.SetActive(false);
		}else{
			leftArrow.SetActive(true);
		}
		if(pageToggle.SelectedIndex==4){
			rightArrow.SetActive(false);
		}else{
			rightArrow.SetActive(true);
		}
	}
	public void setLeft(){
		int selectedIndex = pageToggle.SelectedIndex;
		selectedIndex--;
		// Clamped, so pressing left on page 0 stays on page 0.
		if(selectedIndex<0) selectedIndex = 0;
		pageToggle.SelectedIndex = selectedIndex;
		setPage();
	}
	public void setRight(){
		int selectedIndex = pageToggle.SelectedIndex;
		selectedIndex++;
		// Clamped to the last of the five pages, index 4.
		if(selectedIndex>4) selectedIndex = 4;
		pageToggle.SelectedIndex = selectedIndex;
		setPage();
	}
	public void closePop(){
		// Closing deactivates the popup, so the next activation runs OnEnable again and redraws
		// the payouts for the bet current at that time.
		gameObject.SetActive(false);
	}
}
