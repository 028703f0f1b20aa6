/*
 * Shows the slot's pay table scaled by the current bet chip. Awake caches the text meshes under
 * symbolTran and fills the static labels, and each OnEnable recomputes every amount, so the
 * figures follow bet changes made while the popup was hidden. Page buttons and arrows step through
 * four pages, with the arrow at each end hidden.
 */
using UnityEngine;

public class FSBPaytable : MonoBehaviour {
	public SysFontText[] sysFonts;

	FSBSlotObjManager objmanager;
	bool isSymbolSprSeted;
	/// <summary>
	/// Payout texts by symbol row and count column; column j holds the num(5 - j) label, and only
	/// columns 0 to 2 are filled.
	/// </summary>
	public tk2dTextMesh[,] betTxt;
	public tk2dTextMesh[] jackpotBetTxt;
	tk2dSprite[] symbolSprs = new tk2dSprite[10];
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow, rightArrow;
	public Transform symbolTran;
	/// <summary>
	/// Shows the AllOrNothing retry cost, the same 150 times the bet chip that the bonus game
	/// charges.
	/// </summary>
	public tk2dTextMesh allOrNotChipTxt;

	/// <summary>
	/// The text meshes are cached once here; setNumTxt in OnEnable relies on betTxt already being
	/// filled.
	/// </summary>
	void Awake () {
		objmanager = FindObjectOfType<FSBSlotObjManager> ();
		intBetTxtItem ();
		initText ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
		setNumTxt ();
		setSymbols ();
	}

	void setSymbols () {
		if (isSymbolSprSeted)
						return;
		isSymbolSprSeted = true;
	}

	/// <summary>
	/// Expects bet0 to bet9 under symbolTran, each with an spr child and num5, num4 and num3
	/// children holding txt; a missing child makes the chained Find return null and the next call
	/// throw.
	/// </summary>
	void intBetTxtItem () {
		betTxt = new tk2dTextMesh[10, 4];
		for (int i = 0; i < 10; i++) {
			symbolSprs[i] = symbolTran.Find("bet" + i).Find("spr").GetComponent<tk2dSprite>();
			for (int j = 0; j <3; j++) {
				betTxt[i, j] = symbolTran.Find("bet" + i).Find("num" + (5 - j)).Find("txt").GetComponent<tk2dTextMesh>();
			}
		}
	}

	/// <summary>
	/// Each amount is the bet chip times one pay table cell, with both axes mirrored: betTxt[i, j]
	/// reads dwPayTable[9 - i, 4 - j], so betTxt[2, 1], the bet2/num4 label, shows the bet chip
	/// times dwPayTable[7, 3].
	/// </summary>
	void setNumTxt () {
		long betChip = objmanager.getBetChip() * objmanager.getSelectedLine();
		betTxt[0, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 4]);
		betTxt[0, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 3]);
		betTxt[0, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 2]);
		betTxt[1, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 4]);
		betTxt[1, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 3]);
		betTxt[1, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 2]);
		betTxt[2, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 4]);
		betTxt[2, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 3]);
		betTxt[2, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 2]);
		betTxt[3, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 4]);
		betTxt[3, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 3]);
		betTxt[3, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 2]);
		betTxt[4, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 4]);
		betTxt[4, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 3]);
		betTxt[4, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 2]);
		betTxt[5, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 4]);
		betTxt[5, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 3]);
		betTxt[5, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 2]);
		betTxt[6, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 4]);
		betTxt[6, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 3]);
		betTxt[6, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 2]);
		betTxt[7, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 4]);
		betTxt[7, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 3]);
		betTxt[7, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 2]);
		betTxt[8, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 4]);
		betTxt[8, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 3]);
		betTxt[8, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 2]);
		betTxt[9, 0].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 4]);
		betTxt[9, 1].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 3]);
		betTxt[9, 2].text =  N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 2]);
		
		// Rows 10 and 11 fill the jackpot texts in reverse: jackpotBetTxt[0] to [2] take row 10
		// columns 4, 3, 2 and [3] to [5] take row 11 the same way, formatted through GameManager
		// rather than longToKNum.
		jackpotBetTxt[5].text =  GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[11, 2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[4].text =  GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[11, 3], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[3].text =  GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[11, 4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[2].text =  GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[1].text =  GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 3], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[0].text =  GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

		allOrNotChipTxt.text = N_Utils.longToKNum (objmanager.getBetChip() * 150L);
	}

	/// <summary>
	/// Label i gets paytable string i, so the string table needs at least as many entries as
	/// sysFonts.
	/// </summary>
	void initText () {
		for (int i = 0; i < sysFonts.Length; i++) {
			sysFonts[i].Text = StringPack.STRING_FSBSLOT_PAYTABLE[i];
		} 
	}

	/// <summary>
	/// Shows only the selected page, hides the left arrow on page 0 and the right arrow on page 3,
	/// the last of four.
	/// </summary>
	public void setPage () {
		N_Utils.setObjActiveInArr (pages, pageToggle.SelectedIndex);
		if (pageToggle.SelectedIndex == 0) {
			leftArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
		}
		if (pageToggle.SelectedIndex == 3) {
			rightArrow.SetActive(false);
		} else {
			rightArrow.SetActive(true);
		}
	}

	/// <summary>
	/// Steps back one page, clamped at 0, then refreshes the pages and arrows.
	/// </summary>
	public void setLeft () {
		int temp = pageToggle.SelectedIndex;
		temp -- ; 
		if (temp < 0)
			temp = 0;
		pageToggle.SelectedIndex = temp;
		setPage ();
	}

	/// <summary>
	/// Steps forward one page, clamped at 3, then refreshes the pages and arrows.
	/// </summary>
	public void setRight () {
		int temp = pageToggle.SelectedIndex;
		temp ++ ; 
		if (temp > 3)
			temp = 3;
		pageToggle.SelectedIndex = temp;
		setPage ();
	}

	public void closePop () {
		gameObject.SetActive (false);
	}
}
