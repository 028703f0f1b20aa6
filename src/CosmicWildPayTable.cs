/*
 * Runs a three-page paytable popup. Awake fills the fixed texts from StringPack. Each time the
 * object is enabled, the payout numbers are recomputed from the current bet chip and the slot
 * manager's pay table. setLeft and setRight step the page toggle within 0 to 2, and setPage shows
 * the matching page and arrows.
 */
using UnityEngine;

public class CosmicWildPayTable : MonoBehaviour
{
	[SerializeField]
	private SysFontText [] arrSys1PageFonts;
	[SerializeField]
	private SysFontText [] arrSys2PageFonts;
	public	tk2dTextMesh[] arrtxtMesh3PageFonts;
	CosmicWildSlotObjManager objmanager;
	bool isSymbolSprSeted = false;
	
	public tk2dTextMesh [,] betTxt;
	
	public GameObject [] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public Transform symbolTran;
	public Transform payLineTran;
	public Transform payLineSpr;
	public tk2dSpriteCollectionData payLineCollectionData;
	/// <summary>
	/// CosmicWildSlotObjManager must be in the scene, since OnEnable's setNumTxt reads it.
	/// </summary>
	void Awake(){
		objmanager = FindObjectOfType<CosmicWildSlotObjManager>();
		intBetTxtItem ();
		initText ();
	}
	
	void Start (){
	}
	
	void Update (){
	}
	
	/// <summary>
	/// Runs on every enable, so payouts follow any bet change since the popup was last open.
	/// </summary>
	void OnEnable(){
		setNumTxt ();
	}
	

	private void setSymbols(){
		if (isSymbolSprSeted) {
			return;
		}
		isSymbolSprSeted = true;
	}
	
	private void intBetTxtItem(){
	}
	
	private void initText (){
		//Text Init
		arrSys1PageFonts[0].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[0];
		arrSys1PageFonts[1].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[1];
		arrSys1PageFonts[2].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[2];
		arrSys1PageFonts[3].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[3];
		arrSys1PageFonts[4].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[4];
		arrSys1PageFonts[5].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[5];
		arrSys1PageFonts[6].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[6];
		
		arrSys2PageFonts[0].Text = StringPack.STRING_COSMIC_SLOT_PAYTABLE[7];
	}
	
	public void setPage(){
		// The left arrow hides on the first page and the right arrow on the last, page 2.
		N_Utils.setObjActiveInArr (pages, pageToggle.SelectedIndex);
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
	
	public void setLeft (){
		int idx = pageToggle.SelectedIndex;
		idx--;
		
		// Clamped at page 0, so pressing left on the first page reapplies the same page.
		if (0 > idx) {
			idx = 0;
		}
		
		pageToggle.SelectedIndex = idx;
		setPage ();
	}
	
	public void setRight (){
		int idx = pageToggle.SelectedIndex;
		idx++;
		if (2 < idx) {
			idx = 2;
		}
		
		pageToggle.SelectedIndex = idx;
		setPage ();
	}
	
	public void closePop (){
		gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Lays out 50 line sprites in 5 rows of 10, named PT_zig_1 to PT_zig_50 in row order. Row i,
	/// column j sits at x = -456.8 + 101j, y = 139.6 - 75i; row 1, column 2 gives (-254.8, 64.6)
	/// with PT_zig_13. The sprite collection loads from the bundle only when none is assigned.
	/// </summary>
	private void initPayLinesSpr (){
		if (payLineCollectionData == null) {
			payLineCollectionData = AndroidManager.Instance.bundleManager.Load("slotpaytabled/paytableDAtals").GetComponent<tk2dSpriteCollectionData>();
		}
		int lineNum = 1;
		float gapX = 101f;
		float gapY = 75f;
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 10; j++) {
				Transform lineSpr = (Transform)Instantiate(payLineSpr);
				lineSpr.parent = payLineTran;
				lineSpr.localPosition = new Vector3(-456.8f + gapX*j, 139.6f - gapY*i, -0.001f);
				lineSpr.GetComponent<tk2dSprite>().SetSprite(payLineCollectionData, "PT_zig_" + lineNum);
				lineNum++;
			}
		}
	}
	
	private void setNumTxt(){
		long totalBet = objmanager.getBetChip()*objmanager.getSelectedLine();
			arrtxtMesh3PageFonts[0].text = "3 - ";
			// Each payout is the bet chip times dwPayTable[symbol, column], divided by 10. Column
			// 2 shows under "3 - " and column 1 under "2 - ". A bet of 100 with an entry of 50
			// gives 500 before formatting.
			arrtxtMesh3PageFonts[1].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[0, 2]/10);
			arrtxtMesh3PageFonts[2].text = "2 - ";
			arrtxtMesh3PageFonts[3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 1] / 10);
			
			arrtxtMesh3PageFonts[4].text = "3 - ";
			arrtxtMesh3PageFonts[5].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[1, 2]/10);
			arrtxtMesh3PageFonts[6].text = "2 - ";
			arrtxtMesh3PageFonts[7].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 1] / 10);
			
			arrtxtMesh3PageFonts[8].text = "3 - ";
			arrtxtMesh3PageFonts[9].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[2, 2]/10);
			arrtxtMesh3PageFonts[10].text = "2 - ";
			arrtxtMesh3PageFonts[11].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 1] / 10);
			
			// Symbols 3 to 6 show only the column-2 payout, under "3 - ".
			arrtxtMesh3PageFonts[12].text = "3 - ";
			arrtxtMesh3PageFonts[13].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[3, 2]/10);
			
			arrtxtMesh3PageFonts[14].text = "3 - ";
			arrtxtMesh3PageFonts[15].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[4, 2]/10);

			arrtxtMesh3PageFonts[16].text = "3 - ";
			arrtxtMesh3PageFonts[17].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[5, 2]/10);

			arrtxtMesh3PageFonts[18].text = "3 - ";
			arrtxtMesh3PageFonts[19].text = N_Utils.longToKNum(objmanager.getBetChip()*objmanager.paytableInfo.dwPayTable[6, 2]/10);
	}
}
