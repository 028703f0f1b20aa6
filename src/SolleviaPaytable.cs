/*
 * Runs a paytable popup that shows each payout as the current bet times a paytable entry. Awake
 * finds the SolleviaSlotObjManager, caches a 9x3 grid of payout labels from the symbolTran
 * hierarchy, and fills the static labels from StringPack. Each OnEnable recomputes the payouts, so
 * reopening the popup reflects the latest bet. A toggle group selects one of pages 0 to 3, and the
 * arrow objects are hidden at either end.
 */
using UnityEngine;

public class SolleviaPaytable : MonoBehaviour {
	public SysFontText[] sysFonts;
	SolleviaSlotObjManager objmanager;

	bool isSymbolSprSeted;
	/// <summary>
	/// Indexed [j, i]: row j is child "bet"+j and column i is grandchild "num"+(5-i), so column 0
	/// is num5 and column 2 is num3.
	/// </summary>
	public tk2dTextMesh[,] betTxt;
	public tk2dTextMesh[] jackpotBetTxt;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public Transform symbolTran;
	public tk2dTextMesh allOrNotChipTxt;

	void Awake(){
		objmanager = FindObjectOfType<SolleviaSlotObjManager>();
		// Awake runs before the first OnEnable, so the grid and objmanager are ready before
		// setNumTxt reads them.
		intBetTxtItem();
		
		initText();
	}
	
	void OnEnable () {
		setNumTxt();
	}

	/// <summary>
	/// Transform.Find returns null for a missing child, so any absent "betN", "numN" or "txt"
	/// object makes the chained call throw.
	/// </summary>
	void intBetTxtItem(){
		betTxt = new tk2dTextMesh[9,3]; 
		for(int j = 0 ; j <9 ; j++){
			for(int i = 0 ; i <3 ; i++){
				betTxt[j,i] = symbolTran.Find ("bet" + j).Find ("num"+(5-i)).Find ("txt").GetComponent<tk2dTextMesh>();
			}
		}
	}

	/// <summary>
	/// Row j reads dwPayTable row 8-j and column i reads column 4-i, so both axes are reversed. For
	/// example, with a bet of 100 and dwPayTable[8,4] = 50, betTxt[0,0] gets
	/// N_Utils.longToKNum(5000).
	/// </summary>
	void setNumTxt(){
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
	}

	void initText(){
		for(int i = 0 ; i< sysFonts.Length ; i++){
			// The labels are filled by index, so STRING_SOLLEVIA_PAYTABLE needs at least
			// sysFonts.Length entries, in the same order.
			sysFonts[i].Text = StringPack.STRING_SOLLEVIA_PAYTABLE[i];
		}
	}

	
	/// <summary>
	/// Shows only the selected page. The left arrow is hidden on page 0 and the right arrow on page
	/// 3, the same last index that setRight clamps to.
	/// </summary>
	public void setPage(){
		N_Utils.setObjActiveInArr(pages,pageToggle.SelectedIndex);
		
		if(pageToggle.SelectedIndex == 0){
			leftArrow.SetActive(false);
		}else{
			leftArrow.SetActive(true);
		}
		
		if(pageToggle.SelectedIndex == 3){
			rightArrow.SetActive(false);
		}else{
			rightArrow.SetActive(true);
		}
	}
	
	/// <summary>
	/// At page 0 the index stays 0, but setPage still runs and reapplies the page and arrow states.
	/// </summary>
	public void setLeft(){
		int curPage = pageToggle.SelectedIndex - 1;
		if(curPage < 0) curPage = 0;
		
		pageToggle.SelectedIndex = curPage;
		setPage();
	}
	
	/// <summary>
	/// Clamps to 3, matching the last page index that setPage uses for the right arrow.
	/// </summary>
	public void setRight(){
		int curPage = pageToggle.SelectedIndex + 1;
		if(curPage > 3) curPage = 3;
		
		pageToggle.SelectedIndex = curPage;	
		setPage();
	}
	
	/// <summary>
	/// The popup is only deactivated, so the next activation runs OnEnable and recomputes every
	/// payout.
	/// </summary>
	public void closePop(){
		SolleviaSlotManager.sndPlayer.playSound(SOUND_INDEX.COMMON_BUTTON);
		gameObject.SetActive(false);
	}
}
