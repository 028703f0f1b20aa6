/*
 * Shows a slot paytable popup with payout figures and a set of pages. Awake finds the slot object
 * manager, caches 27 payout text meshes from a fixed child hierarchy, and fills the static labels
 * from StringPack. Unity runs Awake before the first OnEnable, so both the manager and the text
 * grid exist before the first payout refresh. Each later activation recomputes the payouts. Page
 * navigation keeps the current page in the toggle group's SelectedIndex: the arrow handlers change
 * it, then setPage turns on the matching page and shows or hides the arrows.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Globalization;

/// <summary>
/// Paytable popup. Payout numbers are refilled from the selected bet chip every time it opens, so
/// they follow bet changes.
/// </summary>
public class TOTSlotPayTable : MonoBehaviour
{
    /// <summary>
    /// Static labels, filled once in Awake by index. Label i gets string i from the string pack.
    /// </summary>
    public SysFontText[] sysFonts;

    /// <summary>
    /// Found once in Awake with FindObjectOfType. setNumTxt reads the bet chip from it each time
    /// the popup opens.
    /// </summary>
    TOTSlotObjManager objmanager;
    /// <summary>
    /// Unity does not serialize multidimensional arrays, so this grid is never set in the
    /// inspector. intBetTxtItem builds it in code.
    /// </summary>
    public tk2dTextMesh[,] betTxt;
    public GameObject[] pages;
    /// <summary>
    /// Its SelectedIndex is the only record of the current page. The arrows and the toggle buttons
    /// both act through it.
    /// </summary>
    public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;

    /// <summary>
    /// Must contain children bet0 to bet8, each with num5, num4 and num3 children that hold a txt
    /// child with a tk2dTextMesh. Transform.Find returns null for a missing name, so the chained
    /// lookup in intBetTxtItem then throws.
    /// </summary>
    public Transform symbolTran;

    void Awake()
    {
        // Must run before intBetTxtItem's results are used. Awake precedes OnEnable, so setNumTxt
        // always finds objmanager and betTxt set.
        objmanager = FindObjectOfType<TOTSlotObjManager>();
        intBetTxtItem();
        initText();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs on every activation, including the first. Because closePop only deactivates the object,
    /// each reopen goes through here and refreshes all payouts.
    /// </summary>
    void OnEnable()
    {
        setNumTxt();
    }

    void intBetTxtItem()
    {
        // Nine symbol rows by three columns. Column j reads the "num(5-j)" child, so column 0 is
        // the 5-of-a-kind payout, then 4, then 3.
        betTxt = new tk2dTextMesh[9, 3];

        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Example: i = 2, j = 1 resolves bet2/num4/txt, the 4-of-a-kind cell for symbol
                // row 2.
                betTxt[i, j] = symbolTran.Find("bet" + i).Find("num" + (5 - j)).Find("txt").GetComponent<tk2dTextMesh>();

            }
        }

    }

    /// <summary>
    /// Fills all 27 cells in one pass. It calls getBetChip anew for every cell, so every figure
    /// uses the chip value at the moment the popup opens.
    /// </summary>
    void setNumTxt()
    {
        // Line bet times 20; the payouts below don't use it and scale by the chip alone.
        long tBetChip = objmanager.getBetChip() * objmanager.getSelectedLine();

        // Payout = chip × multiplier from the "table_tot" sheet (row = symbol, column = match
        // count), cut toward zero. For example, chip 500 × 2.5 gives 1250, shown in K form.
        // float.Parse reads with the invariant culture, and a missing or badly formed entry throws.
        betTxt[0, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "0", 0), CultureInfo.InvariantCulture)));
        betTxt[0, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "0", 1), CultureInfo.InvariantCulture)));
        betTxt[0, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "0", 2), CultureInfo.InvariantCulture)));

        // Rows 1 to 8 repeat row 0's pattern. The sheet row key is the symbol index as a string,
        // and the column index matches the betTxt column.
        betTxt[1, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "1", 0), CultureInfo.InvariantCulture)));
        betTxt[1, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "1", 1), CultureInfo.InvariantCulture)));
        betTxt[1, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "1", 2), CultureInfo.InvariantCulture)));

        betTxt[2, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "2", 0), CultureInfo.InvariantCulture)));
        betTxt[2, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "2", 1), CultureInfo.InvariantCulture)));
        betTxt[2, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "2", 2), CultureInfo.InvariantCulture)));

        betTxt[3, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "3", 0), CultureInfo.InvariantCulture)));
        betTxt[3, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "3", 1), CultureInfo.InvariantCulture)));
        betTxt[3, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "3", 2), CultureInfo.InvariantCulture)));

        betTxt[4, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "4", 0), CultureInfo.InvariantCulture)));
        betTxt[4, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "4", 1), CultureInfo.InvariantCulture)));
        betTxt[4, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "4", 2), CultureInfo.InvariantCulture)));

        betTxt[5, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "5", 0), CultureInfo.InvariantCulture)));
        betTxt[5, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "5", 1), CultureInfo.InvariantCulture)));
        betTxt[5, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "5", 2), CultureInfo.InvariantCulture)));

        betTxt[6, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "6", 0), CultureInfo.InvariantCulture)));
        betTxt[6, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "6", 1), CultureInfo.InvariantCulture)));
        betTxt[6, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "6", 2), CultureInfo.InvariantCulture)));

        betTxt[7, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "7", 0), CultureInfo.InvariantCulture)));
        betTxt[7, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "7", 1), CultureInfo.InvariantCulture)));
        betTxt[7, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "7", 2), CultureInfo.InvariantCulture)));

        betTxt[8, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "8", 0), CultureInfo.InvariantCulture)));
        betTxt[8, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "8", 1), CultureInfo.InvariantCulture)));
        betTxt[8, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tot", "8", 2), CultureInfo.InvariantCulture)));
    }

    void initText()
    {
        // sysFonts must not be longer than STRING_TOTSLOT_PAYTABLE.
        for(int i=0; i<sysFonts.Length; i++)
        {
            // Assigned only once, from Awake. Reopening the popup does not reapply these strings.
            sysFonts[i].Text = StringPack.STRING_TOTSLOT_PAYTABLE[i];
        }
    }

    /// <summary>
    /// Five pages, 0 to 4. The arrows hide at each end, and setLeft/setRight clamp to the same
    /// range.
    /// </summary>
    public void setPage()
    {
        // Shows the page for the current index first; the arrow visibility below is then set from
        // the same index.
        N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

        // Page 0 is the first page, so there is nowhere further left to go.
        if (pageToggle.SelectedIndex == 0)
            leftArrow.SetActive(false);
        else
            leftArrow.SetActive(true);

        // 4 is the fixed last index. It has to agree with the number of pages and toggle buttons,
        // and with the clamp in setRight.
        if(pageToggle.SelectedIndex == 4)
            rightArrow.SetActive(false);
        else
            rightArrow.SetActive(true);
    }

    public void setLeft()
    {
        int tPageIdx = pageToggle.SelectedIndex;
        --tPageIdx;
        // Example: on page 0 the index becomes -1 and is clamped back to 0. The toggle keeps 0 and
        // setPage leaves the left arrow hidden.
        if (tPageIdx < 0)
            tPageIdx = 0;
        pageToggle.SelectedIndex = tPageIdx;
        setPage();
    }

    public void setRight()
    {
        int tPageIdx = pageToggle.SelectedIndex;
        ++tPageIdx;
        // Example: from page 3 the index becomes 4, the last page, so setPage hides the right
        // arrow. From page 4 it stays at 4.
        if (tPageIdx > 4)
            tPageIdx = 4;
        pageToggle.SelectedIndex = tPageIdx;
        setPage();
    }

    public void closePop()
    {
        // Deactivating rather than destroying keeps the cached grid and the current page index.
        // The next activation triggers OnEnable, which refreshes the payouts.
        gameObject.SetActive(false);
    }
}
