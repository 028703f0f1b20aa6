/*
 * Fills the paytable popup for the current bet. Awake caches the row labels and sprites under
 * symbolTran and writes the static texts from StringPack. Each time the popup is enabled, every
 * payout is recomputed as the selected chip from WASlotObjManager times a paytable multiplier, and
 * the symbol sprites are set once. Three pages are switched by a toggle group, with the arrow
 * buttons clamping the page to 0 to 2.
 */
using UnityEngine;

public class WASlotPayTable : MonoBehaviour {
	public SysFontText[] sysFonts;

	private WASlotObjManager objmanager;
	private bool isSymbolSprSeted;

	/// <summary>
	/// Indexed [row, column] for rows bet0 to bet9; column j maps to child num(5-j), so the columns
	/// are num5, num4 and num3.
	/// </summary>
	public tk2dTextMesh[,] betTxt;
	public SysFontText[] jackpotBetTxt;

	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;

	public GameObject leftArrow;
	public GameObject rightArrow;

	public Transform symbolTran;
	tk2dSprite[] symbolSprs = new tk2dSprite[10];

	/// <summary>
	/// Caching has to happen here, because OnEnable reads betTxt and Awake runs before OnEnable on
	/// the same object.
	/// </summary>
	void Awake() {
		objmanager = FindObjectOfType<WASlotObjManager>();

		intBetTxtItem();
		initText();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Recomputed on every opening, so the values follow whatever bet is selected at that moment.
	/// </summary>
	void OnEnable() {
		setNumTxt();
		setSymbols();
	}

	/// <summary>
	/// Runs once per instance because of the flag. The id list is reversed, so row i shows symbol
	/// 9-i. Only ids below 4, which are rows 6 to 9, get a sprite from commonSymbolCollectionData;
	/// the other rows keep the sprite set in the scene.
	/// </summary>
	void setSymbols() {
		if (isSymbolSprSeted) {
			return;
		}
		isSymbolSprSeted = true;

		int[] symbolIds = new int[] {
			9, 8, 7, 6, 5, 
			4, 3, 2, 1, 0
		};

		WASlotRillManager rillManager = FindObjectOfType<WASlotRillManager>();

		for (int i = 0; i < symbolSprs.Length; ++i) {
			if (symbolIds[i] < 4) {
				symbolSprs[i].SetSprite(rillManager.commonSymbolCollectionData, WASlotSymbol.symbolSprNames[symbolIds[i]]);
			}
		}
	}

	void intBetTxtItem() {
		betTxt = new tk2dTextMesh[10,3];
		
		// Assumes children bet0 to bet9, each with spr and num3 to num5/txt.
		for (int i = 0 ; i < 10 ; i ++) {

			symbolSprs[i] = symbolTran.Find("bet"+i).Find("spr").GetComponent<tk2dSprite>();

			for (int j = 0 ; j < 3 ; j ++) {
				betTxt[i,j] = symbolTran.Find("bet"+i).Find("num"+(5-j)).Find("txt").GetComponent<tk2dTextMesh>();
			}
		}
	}

	/// <summary>
	/// Row i reads paytable row 9-i, and column j reads count column 4-j, matching the num(5-j)
	/// child. For example, a chip of 1000 with dwPayTable[9,4] = 50 shows longToKNum(50000) in
	/// betTxt[0,0]. Row bet0 also has a num2 label filled from column 1, which is looked up
	/// directly because betTxt does not cache it.
	/// </summary>
	void setNumTxt() {
		betTxt[0,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,4]);
		betTxt[0,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,3]);
		betTxt[0,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,2]);
		symbolTran.Find("bet0").Find("num2").Find("txt").GetComponent<tk2dTextMesh>().text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,1]);
		betTxt[1,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,4]);
		betTxt[1,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,3]);
		betTxt[1,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,2]);
		betTxt[2,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,4]);
		betTxt[2,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,3]);
		betTxt[2,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,2]);
		betTxt[3,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,4]);
		betTxt[3,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,3]);
		betTxt[3,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,2]);
		betTxt[4,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,4]);
		betTxt[4,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,3]);
		betTxt[4,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,2]);
		betTxt[5,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,4]);
		betTxt[5,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,3]);
		betTxt[5,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,2]);
		betTxt[6,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,4]);
		betTxt[6,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,3]);
		betTxt[6,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,2]);
		betTxt[7,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,4]);
		betTxt[7,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,3]);
		betTxt[7,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,2]);
		betTxt[8,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,4]);
		betTxt[8,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,3]);
		betTxt[8,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,2]);
		betTxt[9,0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,4]);
		betTxt[9,1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,3]);
		betTxt[9,2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,2]);

		jackpotBetTxt[5].Text = "Freespin 25";
		jackpotBetTxt[4].Text = "Freespin 15";
		jackpotBetTxt[3].Text = "Freespin 10";

		// Paytable row 10, columns 4 to 2, goes to jackpotBetTxt 2 to 0 with full money formatting
		// instead of the shortened format.
		jackpotBetTxt[2].Text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10,4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[1].Text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10,3], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[0].Text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10,2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	/// <summary>
	/// Entry i goes to label i, so the string array needs at least as many entries as sysFonts.
	/// </summary>
	void initText() {
		for (int i = 0 ; i < sysFonts.Length ; i++) {
			sysFonts[i].Text = StringPack.STRING_WILDAFRICA_PAYTABLE[i];
		}
	}

	/// <summary>
	/// Shows only the selected page; the left arrow is hidden on page 0 and the right arrow on page
	/// 2.
	/// </summary>
	public void setPage() {
		N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

		if (pageToggle.SelectedIndex == 0) {
			leftArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
		}

		if (pageToggle.SelectedIndex == 2) {
			rightArrow.SetActive(false);
		} else {
			rightArrow.SetActive(true);
		}
	}

	/// <summary>
	/// Clamped at page 0, so pressing it on the first page just reapplies that page.
	/// </summary>
	public void setLeft() {
		int currentPage = pageToggle.SelectedIndex;
		currentPage--;
		if (currentPage < 0) {
			currentPage = 0;
		}
		pageToggle.SelectedIndex = currentPage;
		setPage();
	}

	/// <summary>
	/// Clamped at page 2, the last page.
	/// </summary>
	public void setRight() {
		int currentPage = pageToggle.SelectedIndex;
		currentPage++;
		if (currentPage > 2) {
			currentPage = 2;
		}
		pageToggle.SelectedIndex = currentPage;
		setPage();
	}

	/// <summary>
	/// Only deactivates the popup; the next activation runs OnEnable and recomputes the payouts.
	/// </summary>
	public void closePop() {
		gameObject.SetActive(false);
	}


}
