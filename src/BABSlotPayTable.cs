/*
 * Fills a paged pay table popup with payouts scaled to the current bet chip, and sets its text
 * labels. Awake finds the slot object manager, caches a 9 by 3 grid of text meshes under
 * symbolTran and writes the fixed strings; for language type 1 it also moves and resizes some
 * labels. Each time the popup is enabled, setNumTxt reads the selected chip from BABSlotObjManager
 * and multiplies it by values looked up in the "paytable"/"table_bnb" data. This way the table
 * follows bet changes made while it was closed. setPage, setLeft and setRight keep the page index
 * between 0 and 4 and hide the arrow at either end.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Globalization;

public class BABSlotPayTable : MonoBehaviour {
    public SysFontText[] sysFonts;
    private BABSlotObjManager objmanager;
    
	/// <summary>
	/// Rows are symbols 0 to 8 and columns are payout entries 0 to 2. The array is built in code by
	/// intBetTxtItem, because Unity does not serialize multidimensional arrays.
	/// </summary>
	public tk2dTextMesh[,] betTxt;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public Transform symbolTran;

    void Awake() {
        objmanager = FindObjectOfType<BABSlotObjManager>();
        intBetTxtItem();
        initText();
		// Runs once, so the label layout for this language is set before the popup is first shown.
		if(ClientInfo.Instance._nLangType == 1) {
            englishTextAdjust();
        }
    }

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Awake runs before the first OnEnable, so betTxt is already filled here. On every later show
    /// the amounts are recomputed from the bet chip selected at that moment.
    /// </summary>
    void OnEnable() {
        setNumTxt();
        // Children 2 and 7 of page 0's bg2 have their renderers turned off again on each enable.
        // Any code that turns them back on is undone at the next show.
        pages[0].transform.Find("bg2").GetChild(2).GetComponent<MeshRenderer>().enabled =  false;
        pages[0].transform.Find("bg2").GetChild(7).GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Throws if any bet, num or txt child is missing under symbolTran, and then leaves betTxt
    /// partly filled.
    /// </summary>
    void intBetTxtItem() {
        betTxt = new tk2dTextMesh[9, 3];

        for (int i = 0; i < 9; i++) {
            for (int j = 0; j < 3; j++) {
                // Column j reads child "num" + (5 - j), so column 0 is num5, column 1 is num4 and
                // column 2 is num3.
                betTxt[i, j] = symbolTran.Find("bet"+i).Find("num" +(5-j)).Find("txt").GetComponent<tk2dTextMesh>();
            }
        }
    }

    void setNumTxt() {
        long betMoney = objmanager.getBetChip() * objmanager.getSelectedLine();


        // Each amount is the chip times a multiplier parsed with the invariant culture, so a
        // decimal point parses the same on any device locale. The cast to long truncates the
        // product before longToKNum formats it. For example, chip 500 and multiplier "2.5" give
        // 1250. getBetChip throws if the bet list has not been set yet.
        betTxt[0, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "0", 0), CultureInfo.InvariantCulture)));
        betTxt[0, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "0", 1), CultureInfo.InvariantCulture)));
        betTxt[0, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "0", 2), CultureInfo.InvariantCulture)));

        betTxt[1, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "1", 0), CultureInfo.InvariantCulture)));
        betTxt[1, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "1", 1), CultureInfo.InvariantCulture)));
        betTxt[1, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "1", 2), CultureInfo.InvariantCulture)));

        betTxt[2, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "2", 0), CultureInfo.InvariantCulture)));
        betTxt[2, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "2", 1), CultureInfo.InvariantCulture)));
        betTxt[2, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "2", 2), CultureInfo.InvariantCulture)));

        betTxt[3, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "3", 0), CultureInfo.InvariantCulture)));
        betTxt[3, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "3", 1), CultureInfo.InvariantCulture)));
        betTxt[3, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "3", 2), CultureInfo.InvariantCulture)));

        betTxt[4, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "4", 0), CultureInfo.InvariantCulture)));
        betTxt[4, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "4", 1), CultureInfo.InvariantCulture)));
        betTxt[4, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "4", 2), CultureInfo.InvariantCulture)));

        betTxt[5, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "5", 0), CultureInfo.InvariantCulture)));
        betTxt[5, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "5", 1), CultureInfo.InvariantCulture)));
        betTxt[5, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "5", 2), CultureInfo.InvariantCulture)));

        betTxt[6, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "6", 0), CultureInfo.InvariantCulture)));
        betTxt[6, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "6", 1), CultureInfo.InvariantCulture)));
        betTxt[6, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "6", 2), CultureInfo.InvariantCulture)));

        betTxt[7, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "7", 0), CultureInfo.InvariantCulture)));
        betTxt[7, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "7", 1), CultureInfo.InvariantCulture)));
        betTxt[7, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "7", 2), CultureInfo.InvariantCulture)));

        betTxt[8, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "8", 0), CultureInfo.InvariantCulture)));
        betTxt[8, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "8", 1), CultureInfo.InvariantCulture)));
        betTxt[8, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "8", 2), CultureInfo.InvariantCulture)));

        // Row "9" does not use the grid. Its two entries are appended to the localized prefixes
        // and shown in sysFonts 9 and 10.
        sysFonts[9].Text = StringPack.STRING_BABSLOT_PAYTABLE[9] + N_Utils.longToKNum( (long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "9", 0), CultureInfo.InvariantCulture)));
        sysFonts[10].Text = StringPack.STRING_BABSLOT_PAYTABLE[10] + N_Utils.longToKNum( (long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_bnb", "9", 1), CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Leaves the last two entries unwritten. setNumTxt fills indexes 9 and 10 with their amounts
    /// on every enable.
    /// </summary>
    void initText() {
        for (int i = 0; i < sysFonts.Length-2; i++) {
            sysFonts[i].Text = StringPack.STRING_BABSLOT_PAYTABLE[i];
        }    
    }

    void webTextAdjust() {
		int oneLineMax =  800;
        sysFonts[7].GetComponent<SysFontText>().MaxWidthPixels = oneLineMax;
		sysFonts[8].GetComponent<SysFontText>().MaxWidthPixels = oneLineMax;
    }

    /// <summary>
    /// Only Awake calls this, and only for language type 1. Labels 1, 2, 7 and 8 are moved by world
    /// x, and labels 3, 7 and 8 get wider wrap widths. Labels 7 and 8 are also centered.
    /// </summary>
    void englishTextAdjust() {
        sysFonts[1].transform.position = new Vector3(-165, sysFonts[1].transform.position.y, sysFonts[1].transform.position.z);
        sysFonts[2].transform.position = new Vector3(-165, sysFonts[2].transform.position.y, sysFonts[2].transform.position.z);

        sysFonts[3].GetComponent<SysFontText>().MaxWidthPixels = 300;
        sysFonts[5].GetComponent<SysFontText>().Pivot = SysFontText.PivotAlignment.Center;

        
        // Resets the scale of the parents of labels 9 and 10 and hides their own mesh. The text
        // itself stays visible in its SysFontText child.
        sysFonts[9].transform.parent.transform.localScale = new Vector3(1, 1, 1);
        sysFonts[9].transform.parent.GetComponent<MeshRenderer>().enabled = false;
        // Takes the new local y from the parent's world y, so the result depends on where the
        // parent sits in the world.
        sysFonts[9].transform.parent.localPosition = new Vector3(-138, sysFonts[9].transform.parent.position.y, -0.99f);
        sysFonts[10].transform.parent.transform.localScale = new Vector3(1, 1, 1);
        sysFonts[10].transform.parent.GetComponent<MeshRenderer>().enabled = false;
        sysFonts[10].transform.parent.localPosition = new Vector3(-138, sysFonts[10].transform.parent.position.y, -0.99f);

        sysFonts[7].GetComponent<SysFontText>().MaxWidthPixels = 950;
        sysFonts[7].GetComponent<SysFontText>().Alignment = SysFont.Alignment.Center;
        sysFonts[7].transform.position = new Vector3(-460, sysFonts[7].transform.position.y, sysFonts[7].transform.position.z);

        sysFonts[8].GetComponent<SysFontText>().MaxWidthPixels = 960;
        sysFonts[8].GetComponent<SysFontText>().Alignment = SysFont.Alignment.Center;
        sysFonts[8].transform.position = new Vector3(-480, sysFonts[8].transform.position.y, sysFonts[8].transform.position.z);

    }

	/// <summary>
	/// Call this after pageToggle.SelectedIndex changes. It activates the page at that index and
	/// hides the left arrow on page 0 and the right arrow on page 4.
	/// </summary>
	public void setPage(){
		N_Utils.setObjActiveInArr (pages, pageToggle.SelectedIndex);
		if (pageToggle.SelectedIndex == 0) {
			leftArrow.SetActive(false);
		}else{
			leftArrow.SetActive(true);
		}
		if (pageToggle.SelectedIndex == 4) {
            rightArrow.SetActive(false);
        }else{
			rightArrow.SetActive(true);
		}
    }

    /// <summary>
    /// Steps back one page and clamps at 0. On the first page the index stays 0 and setPage still
    /// runs, which refreshes the arrows.
    /// </summary>
    public void setLeft(){
		int selectNum = pageToggle.SelectedIndex;
		selectNum--;
		if (selectNum < 0) {
			selectNum = 0;
		}
		pageToggle.SelectedIndex = selectNum;
		setPage ();
	}
	/// <summary>
	/// Steps forward one page and clamps at 4, which matches the index where setPage hides the
	/// right arrow.
	/// </summary>
	public void setRight(){
		int selectNum = pageToggle.SelectedIndex;
		selectNum++;
		if (selectNum > 4) {
			selectNum = 4;
		}
		pageToggle.SelectedIndex = selectNum;
		setPage ();
	}

    /// <summary>
    /// Deactivates the popup only. When it is shown again, OnEnable recomputes the amounts. The
    /// page index is left as it was, and setPage is not called.
    /// </summary>
    public void closePop(){
        this.gameObject.SetActive(false);
    }
}
