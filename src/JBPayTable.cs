/*
 * Fills a paytable popup. Awake caches the slot manager, finds the prize text meshes under
 * symbolTran and jackpotTran, and sets the static labels. Because Awake runs before OnEnable on
 * the same object, those lookups exist before each OnEnable rewrites the prize texts from the
 * current bet chip and paytable. Four pages are switched by a toggle group and arrows clamped to
 * indices 0–3.
 */
using UnityEngine;

public class JBPayTable : MonoBehaviour {

	public SysFontText[] sysFonts;
	public tk2dTextMesh[,] betTxt;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;

	JBSlotObjManager objmanager;
	public Transform symbolTran;
	public Transform jackpotTran;

	tk2dSprite[] symbolSprs = new tk2dSprite[10];
	bool isSymbolSprSeted = false;

	// Use this for initialization
	void Awake () {

		// The manager must exist in the scene before OnEnable, since setNumTxt dereferences it
		// without a check.
		objmanager = FindObjectOfType<JBSlotObjManager>();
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
		if(isSymbolSprSeted){
			return;
		}
		isSymbolSprSeted = true;
	}

	void intBetTxtItem(){
		// Rows 0–9 are the ten symbols and row 10 is the jackpot. Column 1 is never assigned, so
		// betTxt[i,1] stays null and must not be written.
		betTxt = new tk2dTextMesh[11,3];
		for(int i=0; i<10; i++){
			symbolSprs[i] = symbolTran.Find("bet"+i).Find("spr").GetComponent<tk2dSprite>();
			for(int j=0; j<3; j++){
				if(j!=1){
					// The child name is "num" plus 5-j, so j=0 reads "num5" and j=2 reads "num3".
					betTxt[i,j] = symbolTran.Find("bet"+i).Find("num"+(5-j)).Find("txt").GetComponent<tk2dTextMesh>();
				}
			}
		}
		betTxt[10,0] = jackpotTran.Find("num5").Find("txt").GetComponent<tk2dTextMesh>();
		betTxt[10,2] = jackpotTran.Find("num3").Find("txt").GetComponent<tk2dTextMesh>();

	}
	
	/// <summary>
	/// Row i of betTxt shows paytable row 9-i, reversing the order, except the jackpot row 10,
	/// which maps to row 10. Column 0 uses paytable column 4 and column 2 uses column 2. For
	/// example, with a bet chip of 100 and dwPayTable[9,4] of 50, betTxt[0,0] shows
	/// longToKNum(5000).
	/// </summary>
	void setNumTxt(){
		betTxt[0,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,4] );
		betTxt[0,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9,2] );

		betTxt[1,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,4] );
		betTxt[1,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8,2] );

		betTxt[2,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,4] );
		betTxt[2,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7,2] );

		betTxt[3,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,4] );
		betTxt[3,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6,2] );

		betTxt[4,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,4] );
		betTxt[4,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5,2] );

		betTxt[5,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,4] );
		betTxt[5,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4,2] );

		betTxt[6,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,4] );
		betTxt[6,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3,2] );

		betTxt[7,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,4] );
		betTxt[7,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2,2] );

		betTxt[8,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,4] );
		betTxt[8,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1,2] );

		betTxt[9,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,4] );
		betTxt[9,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0,2] );

		betTxt[10,0].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10,4] );

		betTxt[10,2].text = N_Utils.longToKNum( objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10,2] );

	}

	void initText(){
		// Label i takes string i, so the string array needs at least as many entries as sysFonts.
		for(int i=0; i<sysFonts.Length; i++){
			sysFonts[i].Text = StringPack.STRING_JBSLOT_PAYTABLE[i];
		}
	}
	/// <summary>
	/// Shows only the selected page, then hides the left arrow on page 0 and the right arrow on
	/// page 3.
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
	public void setLeft(){
		int selectedNum = pageToggle.SelectedIndex;
		selectedNum--;
		// Clamps at the first page, so pressing left on page 0 keeps it on page 0.
		if(selectedNum < 0){
			selectedNum = 0;
		} 
		pageToggle.SelectedIndex = selectedNum;
		setPage();
	}
	public void setRight(){
		int selectedNum = pageToggle.SelectedIndex;
		selectedNum++;
		// Clamps at the last page, so pressing right on page 3 keeps it on page 3.
		if(selectedNum > 3){
			selectedNum = 3;
		} 
		pageToggle.SelectedIndex = selectedNum;
		setPage();
	}

	public void closePop(){
		this.gameObject.SetActive(false);
	}
}
