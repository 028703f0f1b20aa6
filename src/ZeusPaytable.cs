/*
 * Fills a paytable popup with fixed labels and payout amounts scaled by the current bet, and lets
 * the player page through it. Awake finds the ZeusSlotObjManager and builds the 9×3 grid of text
 * meshes under symbolTran. Each OnEnable rewrites every label and amount, so the numbers follow
 * the bet at the moment the popup opens. Paging goes through pageToggle.SelectedIndex, clamped to
 * 0..3, and setPage shows that page and hides the arrow at either end. Unity runs Awake before
 * OnEnable, which setNumTxt relies on because betTxt is only filled in Awake.
 */
using UnityEngine;

public class ZeusPaytable : MonoBehaviour {

	public SysFontText[] sysFonts;
	ZeusSlotObjManager objmanager;
	tk2dSprite[] symbolSprs = new tk2dSprite[10];
	bool isSymbolSprSeted = false;


	[Header("upgrade")]
	public tk2dTextMesh[,] betTxt;
	public tk2dTextMesh[] jackpotBetTxt;

	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public Transform symbolTran;
	public tk2dTextMesh allOrNotChipTxt;

	void Awake()
	{
		objmanager = FindObjectOfType<ZeusSlotObjManager> ();
		intBetTxtItem ();
	}

	void Start () 
	{
		
	}

	void Update () 
	{

	}

	void OnEnable()
	{
		// Both setters read objmanager, so this needs Awake to have found the manager first.
		setText ();
		setNumTxt ();
	}

	void setText()
	{
		sysFonts [0].Text = StringPack.STRING_ZEUS_SLOT_PAYTABLE[0];
		sysFonts [1].Text = StringPack.STRING_ZEUS_SLOT_PAYTABLE[1];
		// Each amount is getBetChip() times one dwPayTable entry, formatted by longToKNum; for
		// example a bet of 100 and an entry of 50 pass 5000. Slots 4 and 6 of sysFonts are not
		// written here.
		sysFonts [2].Text = N_Utils.longToKNum (objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [10, 4]);
		sysFonts [3].Text = StringPack.STRING_ZEUS_SLOT_PAYTABLE[2];

		sysFonts [5].Text = StringPack.STRING_ZEUS_SLOT_PAYTABLE[3];
		sysFonts [7].Text = N_Utils.longToKNum (objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [9, 4]);
		sysFonts [8].Text = N_Utils.longToKNum (objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [9, 3]);
		sysFonts [9].Text = N_Utils.longToKNum (objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [9, 2]);
		sysFonts [10].Text = StringPack.STRING_ZEUS_SLOT_PAYTABLE[4];

		sysFonts [11].Text = StringPack.STRING_ZEUS_SLOT_PAYTABLE[5];
		sysFonts [12].Text = "WILD";
		sysFonts [13].Text = "JACKPOT";
		sysFonts [14].Text = StringPack.STRING_ZEUS_SLOT_PAYTABLE[6];
	}
		
	void intBetTxtItem()
	{
		betTxt = new tk2dTextMesh[9, 3];
		for (int i = 0; i < 9; i++) 
		{
			for (int j = 0; j < 3; j++) 
			{
				// For i = 2 the loop finds bet2/num5/txt at j = 0 and bet2/num3/txt at j = 2. If
				// any child is missing, Find returns null and the chained call throws.
				betTxt [i, j] = symbolTran.Find ("bet"+i).Find ("num" + (5 - j)).Find ("txt").GetComponent<tk2dTextMesh> ();
			}
		}
	}

	void setNumTxt()
	{
		// Rows run in reverse and columns count down: betTxt[i, j] reads dwPayTable[8 - i, 4 - j].
		// For example, betTxt[2,1] shows dwPayTable[6,3], which matches the "num4" child.
		betTxt[0,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [8, 4]);
		betTxt[0,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [8, 3]);
		betTxt[0,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [8, 2]);

		betTxt[1,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [7, 4]);
		betTxt[1,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [7, 3]);
		betTxt[1,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [7, 2]);

		betTxt[2,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [6, 4]);
		betTxt[2,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [6, 3]);
		betTxt[2,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [6, 2]);

		betTxt[3,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [5, 4]);
		betTxt[3,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [5, 3]);
		betTxt[3,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [5, 2]);

		betTxt[4,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [4, 4]);
		betTxt[4,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [4, 3]);
		betTxt[4,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [4, 2]);

		betTxt[5,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [3, 4]);
		betTxt[5,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [3, 3]);
		betTxt[5,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [3, 2]);

		betTxt[6,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [2, 4]);
		betTxt[6,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [2, 3]);
		betTxt[6,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [2, 2]);

		betTxt[7,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [1, 4]);
		betTxt[7,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [1, 3]);
		betTxt[7,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [1, 2]);

		betTxt[8,0].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [0, 4]);
		betTxt[8,1].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [0, 3]);
		betTxt[8,2].text = N_Utils.longToKNum(objmanager.getBetChip () * objmanager.paytableInfo.dwPayTable [0, 2]);
	}
		
	public void setPage()
	{
		// The selected index is used both as the page to show and for the arrow checks below, so
		// the page count of 4 here must match the clamps in setLeft and setRight.
		N_Utils.setObjActiveInArr (pages, pageToggle.SelectedIndex);

		if (pageToggle.SelectedIndex == 0)
			leftArrow.SetActive (false);
		else
			leftArrow.SetActive (true);
		if (pageToggle.SelectedIndex == 3)
			rightArrow.SetActive (false);
		else
			rightArrow.SetActive (true);
	}

	public void setLeft()
	{
		ZeusSlotManager.sndPlayer.playSound (18);
		int index = pageToggle.SelectedIndex;
		index--;
		// At the first page the index stays 0, but setPage still runs, which refreshes the page
		// and the arrows.
		if (index < 0)
			index = 0;
		pageToggle.SelectedIndex = index;
		setPage ();
	}

	public void setRight()
	{
		ZeusSlotManager.sndPlayer.playSound (18);
		int index = pageToggle.SelectedIndex;
		index++;
		// The upper bound 3 matches the right-arrow check in setPage.
		if (index > 3)
			index = 3;
		pageToggle.SelectedIndex = index;
		setPage ();
	}

	public void closePop()
	{
		// Deactivating the popup means the next SetActive(true) fires OnEnable again and
		// recomputes every amount.
		gameObject.SetActive (false);
	}
}
