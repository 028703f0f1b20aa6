/*
 * Fills and pages the slot's pay table popup. On Awake it finds the object manager, caches two
 * grids of text meshes from two transform trees and writes the localized labels. Each time the
 * popup is enabled, it recomputes every payout cell as the current bet chip times a multiplier
 * read from the pay table data. Page navigation keeps a toggle group index between 0 and 4, shows
 * the matching page and hides whichever arrow would point past an end. Closing only deactivates
 * the object, so the next enable refreshes the numbers again.
 */
using UnityEngine;
using System.Globalization;

public class DFSlotPayTable : MonoBehaviour {

    public SysFontText[] sysFonts;

    private DFSlotObjManager objmanager;
	void Awake () 
	{
        // Unity runs Awake before the first OnEnable on the same object, so the manager and both
        // text grids exist before setNumTxt reads them.
        objmanager = GameObject.FindObjectOfType<DFSlotObjManager>();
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
    /// Seven rows by three columns of payout labels under symbolTran; setNumTxt fills its rows from
    /// pay table keys 3 to 9.
    /// </summary>
    public tk2dTextMesh[,] betTxt;

    /// <summary>
    /// Three rows by three columns of payout labels under symbolTranHigh, filled from pay table
    /// keys 0 to 2.
    /// </summary>
    public tk2dTextMesh[,] betTxtHight;

	void OnEnable()
	{
        // Runs on every activation, so reopening the popup after a bet change shows the payouts
        // for the new bet chip.
        setNumTxt();
    }

    void intBetTxtItem()
    {
        betTxtHight = new tk2dTextMesh[3, 3];
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Column j reads child num(5 - j), so j = 0 is num5, j = 1 is num4 and j = 2 is
                // num3. If a betN child lacks one of these, Transform.Find returns null and the
                // chained call throws.
                betTxtHight[i, j] = symbolTranHigh.Find("bet" + i).Find("num" + (5 - j)).Find("txt").GetComponent<tk2dTextMesh>();
            }
        }

		betTxt = new tk2dTextMesh[7, 3];
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				// Same column mapping as the high grid, over the seven betN children of
				// symbolTran.
				betTxt[i, j] = symbolTran.Find("bet" + i).Find("num" + (5 - j)).Find("txt").GetComponent<tk2dTextMesh>();
			}
		}
    }

	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;

	void setNumTxt()
	{
		long combinedBet = objmanager.getBetChip() * objmanager.getSelectedLine();

        // Each cell is the bet chip times the multiplier stored at (key, index). The value is
        // parsed with the invariant culture, so a stored 2.5 reads the same on devices that use a
        // decimal comma. The cast to long truncates: chip 10 times 0.25 gives 2.5, which shows as
        // 2. Keys 0 to 2 feed betTxtHight rows 0 to 2, and the last argument picks the column.
        betTxtHight[0, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "0", 0), CultureInfo.InvariantCulture)));
		betTxtHight[0, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "0", 1), CultureInfo.InvariantCulture)));
		betTxtHight[0, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "0", 2), CultureInfo.InvariantCulture)));

		betTxtHight[1, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "1", 0), CultureInfo.InvariantCulture)));
		betTxtHight[1, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "1", 1), CultureInfo.InvariantCulture)));
		betTxtHight[1, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "1", 2), CultureInfo.InvariantCulture)));


		betTxtHight[2, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "2", 0), CultureInfo.InvariantCulture)));
		betTxtHight[2, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "2", 1), CultureInfo.InvariantCulture)));
		betTxtHight[2, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "2", 2), CultureInfo.InvariantCulture)));

        // From here on, pay key n fills betTxt row n - 3, so key 3 goes to row 0 and key 9 to row
        // 6.
        betTxt[0, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "3", 0), CultureInfo.InvariantCulture)));
		betTxt[0, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "3", 1), CultureInfo.InvariantCulture)));
		betTxt[0, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "3", 2), CultureInfo.InvariantCulture)));

		betTxt[1, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "4", 0), CultureInfo.InvariantCulture)));
		betTxt[1, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "4", 1), CultureInfo.InvariantCulture)));
		betTxt[1, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "4", 2), CultureInfo.InvariantCulture)));


		betTxt[2, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "5", 0), CultureInfo.InvariantCulture)));
		betTxt[2, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "5", 1), CultureInfo.InvariantCulture)));
		betTxt[2, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "5", 2), CultureInfo.InvariantCulture)));

		betTxt[3, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "6", 0), CultureInfo.InvariantCulture)));
		betTxt[3, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "6", 1), CultureInfo.InvariantCulture)));
		betTxt[3, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "6", 2), CultureInfo.InvariantCulture)));

		betTxt[4, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "7", 0), CultureInfo.InvariantCulture)));
		betTxt[4, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "7", 1), CultureInfo.InvariantCulture)));
		betTxt[4, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "7", 2), CultureInfo.InvariantCulture)));

		betTxt[5, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "8", 0), CultureInfo.InvariantCulture)));
		betTxt[5, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "8", 1), CultureInfo.InvariantCulture)));
		betTxt[5, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "8", 2), CultureInfo.InvariantCulture)));

        betTxt[6, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "9", 0), CultureInfo.InvariantCulture)));
		betTxt[6, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "9", 1), CultureInfo.InvariantCulture)));
		betTxt[6, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_df", "9", 2), CultureInfo.InvariantCulture)));
    }

    void initText()
    {
        // STRING_DFSLOT_PAYTABLE needs at least as many entries as sysFonts, because each label
        // takes the string at its own index.
        for (int i = 0; i < sysFonts.Length; i++)
        {
            // The label at index 7 is the only one set to size 21, and this happens before its
            // text is assigned.
            if(i == 7){
                sysFonts[i].FontSize = 21;
            }
            sysFonts[i].Text = StringPack.STRING_DFSLOT_PAYTABLE[i];
        }
    }

    public Transform symbolTran;

    public Transform symbolTranHigh;

    public void setPage()
    {
        // The toggle's selected index chooses which entry of pages is shown.
        N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);
        if(pageToggle.SelectedIndex == 0)
        {
            leftArrow.SetActive(false);
        }
        else
        {
            leftArrow.SetActive(true);
        }
        // Index 4 is treated as the last page, which matches the clamp in setRight.
        if(pageToggle.SelectedIndex == 4)
        {
            rightArrow.SetActive(false);
        }
        else
        {
            rightArrow.SetActive(true);
        }
    }

    public void setLeft()
    {
        int temp = pageToggle.SelectedIndex;
        temp -= 1;
        // Clamps at the first page, so pressing left on page 0 keeps index 0 and only refreshes
        // the arrows.
        if(temp < 0)
        {
            temp = 0;
        }
        pageToggle.SelectedIndex = temp;
        setPage();
    }

    public void setRight()
    {
        int temp = pageToggle.SelectedIndex;
        temp += 1;
        // Example: from index 4, temp becomes 5 and is clamped back to 4.
        if (temp > 4)
        {
            temp = 4;
        }
        pageToggle.SelectedIndex = temp;
        setPage();
    }

    public void closePop()
    {
        // No refresh happens here; the values are recomputed by OnEnable when the popup is shown
        // again.
        this.gameObject.SetActive(false);
    }
}
