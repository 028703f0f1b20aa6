/*
 * Shows the slot's paytable. Awake finds the object manager, caches the text meshes from the
 * betN/numK/txt children of symbolTran, and fills the static labels from StringPack. Every
 * OnEnable recomputes the payouts as the current bet chip times the paytable entries, so reopening
 * the popup follows bet changes. setPage, setLeft and setRight move through four pages through the
 * toggle group, hiding the arrow at either end.
 */
using UnityEngine;

public class DerbyPayTable : MonoBehaviour {
	DerbySlotObjManager objmanager;
	public SysFontText[] sysFonts;
	private bool isSymbolSprSeted = false;
	/// <summary>
	/// Sized [10,4], but only columns 0 to 2 are assigned, from children num5, num4 and num3.
	/// </summary>
	public tk2dTextMesh[,] betTxt;
	public tk2dTextMesh[] jackpotBetTxt;

	/// <summary>
	/// Cached from children bet0 to bet9.
	/// </summary>
	private tk2dSprite[] symbolSprs = new tk2dSprite[10];

	public GameObject[] pages;

	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public Transform symbolTran;

	void Awake(){
		objmanager = FindObjectOfType<DerbySlotObjManager>();
		intBetTxtItem();
		initText();
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		setNumTxt();
		setSymbols();
	}

	private void setSymbols(){
		if(isSymbolSprSeted){
			return;
		}
		// Set on the first enable, so later calls return at once.
		isSymbolSprSeted = true;
	}

	void intBetTxtItem(){
		betTxt = new tk2dTextMesh[10,4];

		for(int j = 0; j < 10; j ++){
			symbolSprs[j] = symbolTran.Find("bet" + j).Find("spr").GetComponent<tk2dSprite>();
			
			for(int i = 0; i < 3; i ++){
				// i 0, 1 and 2 map to num5, num4 and num3; a missing child makes Find return null,
				// and the chained call throws.
				betTxt[j, i] = symbolTran.Find("bet" + j).Find("num"+(5-(i))).Find("txt").GetComponent<tk2dTextMesh>();
			}
		}
	}

	/// <summary>
	/// The logging loop reads dwPayTable[0..10, 0..4], so the table must be at least 11 by 5.
	/// Display rows run opposite to paytable rows, as do columns: betTxt[j,i] uses dwPayTable[9-j,
	/// 4-i], for example betTxt[2,1] is bet times dwPayTable[7,3].
	/// </summary>
	void setNumTxt(){
		for(int i = 0; i < 11; i++){
			for(int j = 0; j < 5; j++){
				Debug.Log ("setNumTxt : ["+i+" , "+j+"] : -> "+objmanager.paytableInfo.dwPayTable[i,j]);
			}
		}

		betTxt[0, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 4]);
		betTxt[0, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 3]);
		betTxt[0, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 2]);

		betTxt[1, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 4]);
		betTxt[1, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 3]);
		betTxt[1, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 2]);

		betTxt[2, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 4]);
		betTxt[2, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 3]);
		betTxt[2, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 2]);

		betTxt[3, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 4]);
		betTxt[3, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 3]);
		betTxt[3, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 2]);

		betTxt[4, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 4]);
		betTxt[4, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 3]);
		betTxt[4, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 2]);

		betTxt[5, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 4]);
		betTxt[5, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 3]);
		betTxt[5, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 2]);

		betTxt[6, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 4]);
		betTxt[6, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 3]);
		betTxt[6, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 2]);

		betTxt[7, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 4]);
		betTxt[7, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 3]);
		betTxt[7, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 2]);

		betTxt[8, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 4]);
		betTxt[8, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 3]);
		betTxt[8, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 2]);

		betTxt[9, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 4]);
		betTxt[9, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 3]);
		betTxt[9, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 2]);

		// Row 10 feeds the jackpot texts with the same reversal: jackpotBetTxt[k] uses column 4-k,
		// formatted as money instead of a short K number.
		jackpotBetTxt[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 3], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	void initText(){
		for(int i = 0; i < sysFonts.Length; i ++){
			sysFonts[i].Text = StringPack.STRING_DERBYSLOT_PAYTABLE[i];
		}
	}

	/// <summary>
	/// Activates only the selected page; hiding the arrows at indices 0 and 3 assumes four pages.
	/// </summary>
	public void setPage(){
		N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

		if(pageToggle.SelectedIndex == 0){
			leftArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
		}

		if(pageToggle.SelectedIndex == 3){
			rightArrow.SetActive(false);
		} else {
			rightArrow.SetActive(true);
		}
	}

	/// <summary>
	/// Clamped at page 0, so pressing left on the first page just refreshes it.
	/// </summary>
	public void setLeft(){
		int pageNum = pageToggle.SelectedIndex;
		pageNum--;
		if(pageNum < 0){
			pageNum = 0;
		}
		pageToggle.SelectedIndex = pageNum;
		setPage();
	}

	/// <summary>
	/// Clamped at page 3, matching the arrow rule in setPage.
	/// </summary>
	public void setRight(){
		int pageNum = pageToggle.SelectedIndex;
		pageNum++;
		if(pageNum > 3){
			pageNum = 3;
		}
		pageToggle.SelectedIndex = pageNum;
		setPage();
	}

	public void closePop(){
		// The next enable recomputes the numbers from the current bet.
		this.gameObject.SetActive(false);
	}
}
