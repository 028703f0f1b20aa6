/*
 * Fills the kitties paytable popup. Awake finds the slot object manager, caches the payout text
 * meshes under symbolTran and sets the localized labels. Each OnEnable recomputes payouts as the
 * current bet chip times the paytable entries, so reopening after a bet change shows updated
 * amounts. Five pages, indexed 0 to 4, are switched by a toggle group and by left and right arrows
 * that clamp at the ends.
 */
using UnityEngine;

public class KittiesPaytable : MonoBehaviour 
{
	private KittiesSlotObjManager objmanager;
	public SysFontText[] sysFonts;
	public SysFontText[] sysNameFonts;
	public SysFontText[] freespinFonts;
	public tk2dTextMesh[,] betTxt;
	public tk2dTextMesh[] jackpotBetTxt;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;

	private bool isSymbolSprSeted = false;
	private tk2dSprite[] symbolSprs = new tk2dSprite[10];
	public Transform symbolTran;

	/// <summary>
	/// Unity runs Awake before OnEnable, so the text meshes are cached before setNumTxt first reads
	/// them.
	/// </summary>
	void Awake() {
		objmanager = (KittiesSlotObjManager)FindObjectOfType(typeof(KittiesSlotObjManager));
		intBetTxtItem();
		initText();
	}

	void Start() { }

	void Update() { }

	void OnEnable() {
		setNumTxt();
		setSymbols();
	}

	/// <summary>
	/// The flag limits this to the first enable. iconInfos is filled in reverse order, so index 0
	/// holds 8 and index 8 holds 0.
	/// </summary>
	void setSymbols() {
		if(isSymbolSprSeted == true) return;
		isSymbolSprSeted = true;

		int[] iconInfos = new int[9];
		
		for(int i=0; i<9; i++) {
			iconInfos[i] = 9-(i+1);
		}

		KittiesRillManager rillManager = (KittiesRillManager)FindObjectOfType(typeof(KittiesRillManager));
	}

	/// <summary>
	/// Expects children "bet0" to "bet8" under symbolTran, each with "spr" and "num5", "num4" and
	/// "num3" holding "txt". Column k reads num(5-k), so column 0 is num5. Only the first nine of
	/// the ten symbolSprs slots are filled.
	/// </summary>
	void intBetTxtItem() {
		betTxt = new tk2dTextMesh[9,3];
		
		for(int i=0; i<9; i++) {
			symbolSprs[i] = symbolTran.Find("bet"+i).Find("spr").GetComponent<tk2dSprite>();
			for(int k=0; k<3; k++) {
				betTxt[i,k] = symbolTran.Find("bet"+i).Find("num"+(5-k)).Find ("txt").GetComponent<tk2dTextMesh>();
			}
		}
	}

	/// <summary>
	/// Display row i uses paytable row 8-i, and column k uses paytable column 4-k. For example,
	/// with a bet chip of 100 and dwPayTable[8,4] = 50, betTxt[0,0] shows longToKNum(5000).
	/// </summary>
	void setNumTxt() {
		long TotalBet = objmanager.getBetChip() * objmanager.getSelectedLine();
		betTxt[0,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,4]));
		betTxt[0,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,3]));
		betTxt[0,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,2]));
		
		betTxt[1,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,4]));
		betTxt[1,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,3]));
		betTxt[1,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,2]));
		
		betTxt[2,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,4]));
		betTxt[2,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,3]));
		betTxt[2,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,2]));

		betTxt[3,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,4]));
		betTxt[3,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,3]));
		betTxt[3,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,2]));
		
		betTxt[4,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,4]));
		betTxt[4,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,3]));
		betTxt[4,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,2]));

		betTxt[5,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,4]));
		betTxt[5,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,3]));
		betTxt[5,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,2]));

		betTxt[6,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,4]));
		betTxt[6,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,3]));
		betTxt[6,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,2]));
		
		betTxt[7,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,4]));
		betTxt[7,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,3]));
		betTxt[7,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,2]));
		
		betTxt[8,0].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,4]));
		betTxt[8,1].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,3]));
		betTxt[8,2].text = N_Utils.longToKNum((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,2]));

		// Row 9 feeds the jackpot labels in reverse: jackpotBetTxt[k] uses column 4-k. These use
		// full money formatting instead of the K-number form.
		jackpotBetTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,2]), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,3]), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,4]), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	void initText() {
		// The string table needs at least as many entries as there are sysFonts.
		for(int i=0; i<sysFonts.Length; i++) {
			sysFonts[i].Text = StringPack.STRING_KITTIESSLOT_PAYTABLE[i];
		}
		
		// A language type of 1 selects the English labels and 7 the Japanese ones. Every other
		// value falls back to the Chinese labels.
		if(ClientInfo.Instance._nLangType == 1) {
			sysNameFonts[0].Text = "SCATTER FEATURE";
			sysNameFonts[1].Text = "SYMBOL TRANSFORMATION";
		}else if(ClientInfo.Instance._nLangType == 7) {
			sysNameFonts[0].Text = "スキャッターの特徴";
			sysNameFonts[1].Text = "記号の変身";
		} else {
			sysNameFonts[0].Text = "轉出SCATTER獲得免費旋轉";
			sysNameFonts[1].Text = "問號圖案模式";
		}

		for(int i=0; i<freespinFonts.Length; i++) {
			freespinFonts[i].Text = StringPack.STRING_KITTIESSLOT_FREESPINTEXT_PAYTABLE[i];

			// The first seven free-spin labels sit at x 280 and the rest at x 300, all at the same
			// y.
			if(i < 7) {
				freespinFonts[i].gameObject.transform.localPosition = new Vector3(280, 20.1f, 0);
			}else {
				freespinFonts[i].gameObject.transform.localPosition = new Vector3(300, 20.1f, 0);
			}
		}

	}

	/// <summary>
	/// Only the page at the selected index stays active. The left arrow is hidden on page 0 and the
	/// right arrow on page 4.
	/// </summary>
	public void setPage() {
		N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

		if(pageToggle.SelectedIndex == 0) {
			leftArrow.SetActive(false);
		}else {
			leftArrow.SetActive(true);
		}
		
		if(pageToggle.SelectedIndex == 4) {
			rightArrow.SetActive(false);
		}else {
			rightArrow.SetActive(true);
		}
	}
	
	/// <summary>
	/// Clamped at 0, so pressing left on the first page keeps page 0 and just refreshes the arrows.
	/// </summary>
	public void setLeft() {
		int curLine = pageToggle.SelectedIndex;
		curLine--;
		if(curLine < 0) curLine = 0;
		pageToggle.SelectedIndex = curLine;
		setPage();
	}
	
	/// <summary>
	/// Clamped at 4, the last page index that setPage checks for.
	/// </summary>
	public void setRight() {
		int curLine = pageToggle.SelectedIndex;
		curLine++;
		if(curLine>4) curLine = 4;
		pageToggle.SelectedIndex = curLine;
		setPage();
	}

	/// <summary>
	/// Deactivating the popup means the next activation reruns OnEnable and recomputes the payouts.
	/// </summary>
	public void closePop() {
		gameObject.SetActive(false);
	}
}
