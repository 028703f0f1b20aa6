/*
 * Shows a five-page pay table for the slot, with payouts scaled to the current bet. Awake finds
 * the slot object manager, caches a 9×3 grid of payout labels from the symbol hierarchy, and
 * writes the static captions from the string pack. Each OnEnable then fills the grid with the bet
 * chip times a multiplier from the "table_tom" pay data, plus a formatted bonus line. The page
 * buttons and the left/right arrows share the toggle group's selected index, and setPage keeps the
 * visible page and the arrows in step with it.
 */
using System.Globalization;
using UnityEngine;

public class TOMSlotPayTable : MonoBehaviour
{
    public SysFontText[] sysFonts;
    private TOMSlotObjManager objmanager;
    /// <summary>
    /// Indexed [row, column]. Rows 0 to 8 match pay-data keys "0" to "8", and columns 0 to 2 match
    /// value indexes 0 to 2. Built in Awake, so it is null before then.
    /// </summary>
    public tk2dTextMesh[,] betTxt = null;

    public GameObject[] pages;
    public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;

    public Transform symbolTran;

    /// <summary>
    /// Unity calls Awake before this object's first OnEnable, so the labels and captions exist
    /// before setNumTxt writes payouts. initText runs first so that setNumTxt can overwrite caption
    /// 6 afterwards.
    /// </summary>
    void Awake()
    {
        objmanager = FindObjectOfType<TOMSlotObjManager>();
        intBetTxtItem();
        initText();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Runs on every activation, so reopening the table after the bet changes shows payouts for the
    /// new bet chip.
    /// </summary>
    void OnEnable()
    {
        setNumTxt();
    }

    /// <summary>
    /// Column j reads child "num" + (5 - j), so columns 0, 1 and 2 map to num5, num4 and num3.
    /// Every node bet0 to bet8 under symbolTran needs those children, each with a txt child holding
    /// a tk2dTextMesh, or the chained Find calls throw.
    /// </summary>
    void intBetTxtItem()
    {
        betTxt = new tk2dTextMesh[9, 3];
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Example: i = 2, j = 1 resolves symbolTran/bet2/num4/txt.
                betTxt[i, j] = symbolTran.Find("bet" + i).Find("num" + (5 - j)).Find("txt").GetComponent<tk2dTextMesh>();
            }
        }
    }

    /// <summary>
    /// Each label gets getBetChip() times the float parsed from the pay data for that row key and
    /// column. The result is truncated to long by the cast and formatted by N_Utils.longToKNum.
    /// </summary>
    void setNumTxt()
    {
        long betGold = objmanager.getBetChip() * objmanager.getSelectedLine();

        // Invariant culture makes "2.5" parse the same on devices whose locale uses a comma as
        // decimal separator. With a bet chip of 100 and "2.5", the label gets longToKNum(250).
        // With 3 and "0.5" the product is 1.5, and the cast keeps 1.
        betTxt[0, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "0", 0), CultureInfo.InvariantCulture)));
        betTxt[0, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "0", 1), CultureInfo.InvariantCulture)));
        betTxt[0, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "0", 2), CultureInfo.InvariantCulture)));

        betTxt[1, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "1", 0), CultureInfo.InvariantCulture)));
        betTxt[1, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "1", 1), CultureInfo.InvariantCulture)));
        betTxt[1, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "1", 2), CultureInfo.InvariantCulture)));

        betTxt[2, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "2", 0), CultureInfo.InvariantCulture)));
        betTxt[2, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "2", 1), CultureInfo.InvariantCulture)));
        betTxt[2, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "2", 2), CultureInfo.InvariantCulture)));

        betTxt[3, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "3", 0), CultureInfo.InvariantCulture)));
        betTxt[3, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "3", 1), CultureInfo.InvariantCulture)));
        betTxt[3, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "3", 2), CultureInfo.InvariantCulture)));

        betTxt[4, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "4", 0), CultureInfo.InvariantCulture)));
        betTxt[4, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "4", 1), CultureInfo.InvariantCulture)));
        betTxt[4, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "4", 2), CultureInfo.InvariantCulture)));

        betTxt[5, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "5", 0), CultureInfo.InvariantCulture)));
        betTxt[5, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "5", 1), CultureInfo.InvariantCulture)));
        betTxt[5, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "5", 2), CultureInfo.InvariantCulture)));

        betTxt[6, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "6", 0), CultureInfo.InvariantCulture)));
        betTxt[6, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "6", 1), CultureInfo.InvariantCulture)));
        betTxt[6, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "6", 2), CultureInfo.InvariantCulture)));

        betTxt[7, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "7", 0), CultureInfo.InvariantCulture)));
        betTxt[7, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "7", 1), CultureInfo.InvariantCulture)));
        betTxt[7, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "7", 2), CultureInfo.InvariantCulture)));

        betTxt[8, 0].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "8", 0), CultureInfo.InvariantCulture)));
        betTxt[8, 1].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "8", 1), CultureInfo.InvariantCulture)));
        betTxt[8, 2].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "8", 2), CultureInfo.InvariantCulture)));

        // Replaces caption 6, set plainly in initText, with the pack string formatted with the
        // bet-scaled "bonus" payout. sysFonts therefore needs at least seven entries.
        sysFonts[6].Text = string.Format(StringPack.STRING_TOMSLOT_PAYTABLE[6], N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_tom", "bonus", 0), CultureInfo.InvariantCulture))));
    }

    /// <summary>
    /// Copies captions by position, so STRING_TOMSLOT_PAYTABLE needs at least as many entries as
    /// sysFonts.
    /// </summary>
    void initText()
    {
        for (int i = 0; i < sysFonts.Length; i++)
        {
            sysFonts[i].Text = StringPack.STRING_TOMSLOT_PAYTABLE[i];
        }
    }

    /// <summary>
    /// Shows the page for the selected index through N_Utils.setObjActiveInArr. It also hides the
    /// arrow that would step past either end.
    /// </summary>
    public void setPage()
    {
        N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

        if (pageToggle.SelectedIndex == 0)
        {
            leftArrow.SetActive(false);
        }
        else
        {
            leftArrow.SetActive(true);
        }

        // Index 4 is the last page, the same bound setRight clamps to.
        if (pageToggle.SelectedIndex == 4)
        {
            rightArrow.SetActive(false);
        }
        else
        {
            rightArrow.SetActive(true);
        }
    }

    /// <summary>
    /// Steps back one page, clamping at 0, then calls setPage so the page and arrows follow the new
    /// index.
    /// </summary>
    public void setLeft()
    {
        int selectIndex = pageToggle.SelectedIndex;
        selectIndex--;
        if (selectIndex < 0)
        {
            selectIndex = 0;
        }
        pageToggle.SelectedIndex = selectIndex;
        setPage();
    }
    /// <summary>
    /// Steps forward one page, clamping at 4, then refreshes through setPage.
    /// </summary>
    public void setRight()
    {
        int selectIndex = pageToggle.SelectedIndex;
        selectIndex++;
        if (selectIndex > 4)
        {
            selectIndex = 4;
        }
        pageToggle.SelectedIndex = selectIndex;
        setPage();
    }


    /// <summary>
    /// Only deactivates the popup; the next activation reruns OnEnable and recomputes the payouts.
    /// </summary>
    public void closePop()
    {
        gameObject.SetActive(false);
    }
}
