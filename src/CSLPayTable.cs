/*
 * Shows a three-page paytable popup for the classic slot and fills its labels with payouts.
 * ShowPopupPayTable stores the two bet amounts and redraws the current page, and OnClickNext and
 * OnClickPrev move between pages 0 and 2 and redraw. ShowPage hides every page, shows one and
 * records it in iOpenFlag. For pages 0 and 1 it multiplies a bet amount by multipliers read from
 * DataManager's table_classic entries and formats the result. OnEnable shows uiBlock, and
 * OnClickExit hides it along with the popup.
 */
using UnityEngine;

public class CSLPayTable : MonoBehaviour
{
    private Transform myTrans;
    /// <summary>
    /// Each symbol array is indexed in step with the paytable entry index it shows. ShowPage writes
    /// indexes 0 to 3 for triple seven, triple bar, seven and bell, and 0 to 2 for the rest, so
    /// each array needs at least that many labels.
    /// </summary>
    public UILabel[] lbl_Triple_Seven;
    public UILabel[] lbl_Triple_Bar;
    public UILabel[] lbl_Lemon;
    public UILabel[] lbl_Seven;
    public UILabel[] lbl_Double_Bar;
    public UILabel[] lbl_Apple;
    public UILabel[] lbl_Bell;
    public UILabel[] lbl_Bar;
    public UILabel[] lbl_Cherry;
    /// <summary>
    /// Indexed by page id 0 to 2, as tgl_Page is; ShowPage hides all of them before showing one.
    /// </summary>
    public GameObject[] pages;
    public Transform trSelect;
    public UIToggle[] tgl_Page;
    /// <summary>
    /// Three labels for the scatter payouts on page 0, computed from totalBet rather than
    /// currentBetMoney.
    /// </summary>
    public UILabel[] scatterlabel;

    /// <summary>
    /// Filled once in Awake from StringPack arrays by matching index.
    /// </summary>
    public N_SysFontText[] scatterSysfonts;
    public N_SysFontText[] wildSysfonts;
    
    public int maxPage = 3;
    /// <summary>
    /// Kept between openings, so ShowPopupPayTable reopens on the last page viewed rather than page
    /// 0.
    /// </summary>
    public int currentPage = 0;
    public long currentBetMoney = 0;
    private long totalBet;
    /// <summary>
    /// Bit set of the pages shown so far: bit id is set on each ShowPage and never cleared in this
    /// class, so viewing pages 0 and 2 gives 5.
    /// </summary>
    public int iOpenFlag = 0;
    public GameObject uiBlock;

    void Awake()
    {
        myTrans = transform;

        setSysfontText();
    }

    void setSysfontText()
    {
        // The StringPack arrays must have at least as many entries as the font arrays, since the
        // same index reads both.
        for (int i = 0; i < scatterSysfonts.Length; i++)
        {
            scatterSysfonts[i].Text = StringPack.STRING_CLASSICSLOT_PAYTABLE_SCATTER[i];
        }

        for (int i = 0; i < wildSysfonts.Length; i++)
        {
            wildSysfonts[i].Text = StringPack.STRING_CLASSICSLOT_PAYTABLE_WILD[i];
        }
    }

    /// <summary>
    /// Labels only change inside ShowPage, so new bet values appear only after this call or a page
    /// change.
    /// </summary>
    public void ShowPopupPayTable(long betMoney, long p_totalBet)
    {
        currentBetMoney = betMoney;
        // totalBet is private and set only here, so page 0 shows zero payouts until this has been
        // called.
        totalBet = p_totalBet;
        ShowPage(currentPage);
    }

    void OnEnable()
    {
        // Paired with OnClickExit, which hides uiBlock again when the popup closes.
        uiBlock.SetActive(true);
    }

    public void OnClickExit()
    {
        Debug.Log("onclick Exit!");
        // Deactivating the popup lets OnEnable raise uiBlock again on the next opening.
        myTrans.gameObject.SetActive(false);
        uiBlock.SetActive(false);
    }

    public void OnClickNext()
    {
        // The upper bound is the literal 2, the last page id, so currentPage stays in 0..2.
        if (currentPage >= 2)
            return;
        currentPage++;
        ShowPage(currentPage);
    }
    public void OnClickPrev()
    {
        // Stops at page 0, keeping currentPage a valid index for tgl_Page and pages.
        if (currentPage <= 0)
            return;
        currentPage--;
        ShowPage(currentPage);
    }
    void ShowPage(int id)
    {
        // The toggle is set before the pages switch; id must be a valid tgl_Page index here, or
        // the array access throws.
        tgl_Page[id].value = true;
        Debug.Log("Classic Slot PayTable::ShowPage id:" + id);
        for (int i = 0; i < pages.Length; i++)
            pages[i].SetActive(false);

        // Masking with 31 keeps the shift count in 0..31 for an int; for id 1 this ORs in 2.
        iOpenFlag |= 1 << (id & 31);
        switch (id)
        {
            case 0:
                pages[0].SetActive(true);
                // The payout is totalBet times the integer multiplier at index 0 of the scatter
                // entry. For a totalBet of 1000 and a multiplier of 5 the label shows 5000
                // formatted as money. int.Parse throws if the stored value is not an integer.
                scatterlabel[0].text = GameManager.Instance.ToStringMoney(totalBet * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "scatter", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                scatterlabel[1].text = GameManager.Instance.ToStringMoney(totalBet * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "scatter", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                scatterlabel[2].text = GameManager.Instance.ToStringMoney(totalBet * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "scatter", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                break;
            case 1:
                pages[1].SetActive(true);
                // Symbol payouts use currentBetMoney instead. The long times int product stays
                // long, and each line pairs label index i with entry index i.
                lbl_Triple_Seven[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "tripleseven", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Triple_Seven[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "tripleseven", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Triple_Seven[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "tripleseven", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Triple_Seven[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "tripleseven", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Triple_Bar[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "triplebar", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Triple_Bar[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "triplebar", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Triple_Bar[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "triplebar", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Triple_Bar[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "triplebar", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Lemon[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "lemon", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Lemon[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "lemon", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Lemon[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "lemon", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Seven[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "seven", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Seven[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "seven", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Seven[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "seven", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Seven[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "seven", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Double_Bar[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "doublebar", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Double_Bar[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "doublebar", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Double_Bar[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "doublebar", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Apple[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "apple", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Apple[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "apple", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Apple[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "apple", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Bell[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "bell", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Bell[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "bell", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Bell[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "bell", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Bell[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "bell", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Bar[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "bar", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Bar[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "bar", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Bar[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "bar", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                lbl_Cherry[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "cherry", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Cherry[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "cherry", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_Cherry[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_classic", "cherry", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                break;
            case 2:
                // Page 2 only switches visibility; nothing on it is recalculated here.
                pages[2].SetActive(true);
                break;
        }

        
    }
}
