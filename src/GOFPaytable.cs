/*
 * Shows a slot game's paytable popup, where each payout is the current bet chip times a multiplier
 * read from the manager's paytable. Awake finds the manager, caches the 9x3 grid of payout text
 * meshes and the symbol sprites under symbolTran, and fills the localized labels. Each time the
 * popup is enabled, the payout and jackpot texts are rebuilt from the current bet chip. The page
 * toggle, the two arrows and closePop handle paging through four pages and hiding the popup.
 */
using UnityEngine;

public class GOFPaytable : MonoBehaviour
{
    public SysFontText[] sysFonts;
    public SysFontText[] sysNameFonts;
    /// <summary>
    /// Found once in Awake and used by setNumTxt for the bet chip and the dwPayTable multipliers.
    /// </summary>
    private GOFSlotObjManager objmanager;
    /// <summary>
    /// Indexed [row, column]: row i comes from child "bet"+i, and column j from child "num"+(5-j),
    /// so columns 0, 1 and 2 are num5, num4 and num3.
    /// </summary>
    public tk2dTextMesh[,] betTxt;
    /// <summary>
    /// Index 3 takes paytable row 10, column 4. Indices 0, 1 and 2 take row 9, columns 4, 3 and 2.
    /// </summary>
    public tk2dTextMesh[] jackpotBetTxt;
    /// <summary>
    /// Ten slots are allocated, but intBetTxtItem fills only indices 0 to 8.
    /// </summary>
    tk2dSprite[] symbolSprs = new tk2dSprite[10];
    bool isSymbolSprSeted = false;
    public GameObject[] pages;
    public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public Transform symbolTran;

    /// <summary>
    /// Unity runs Awake before the first OnEnable on the same object, so objmanager and betTxt are
    /// ready when setNumTxt first runs.
    /// </summary>
    void Awake()
    {
        objmanager = FindObjectOfType<GOFSlotObjManager>();
        intBetTxtItem();
        initText();
    }

    /// <summary>
    /// Runs on every activation, so reopening the popup after a bet change shows payouts for the
    /// new bet chip.
    /// </summary>
    void OnEnable()
    {
        setNumTxt();
        setSymbols();
    }

    void setSymbols()
    {
        if (isSymbolSprSeted == true)
            return;

        isSymbolSprSeted = true;

        int[] ploopList = new int[9] { 8, 7, 6, 5, 4, 3, 2, 1, 0 };

        GOFRillManager rillManager = FindObjectOfType<GOFRillManager>();
    }

    void intBetTxtItem()
    {
        betTxt = new tk2dTextMesh[9, 3];

        for (int i = 0; i < 9; i++)
        {
            // Transform.Find returns null for a missing child, so a renamed "bet"+i or "spr" node
            // makes this line throw during Awake.
            symbolSprs[i] = symbolTran.Find("bet" + i).Find("spr").GetComponent<tk2dSprite>();

            for (int j = 0; j < 3; j++)
            {
                // For example, j = 0 reads bet3/num5/txt into betTxt[3, 0].
                betTxt[i, j] = symbolTran.Find("bet" + i).Find("num" + (5 - j)).Find("txt").GetComponent<tk2dTextMesh>();
            }
        }
    }

    /// <summary>
    /// Display row r uses paytable row 8 - r, and display column j uses paytable column 4 - j. For
    /// example, a bet chip of 100 with dwPayTable[8, 4] = 500 passes 50000 to longToKNum for
    /// betTxt[0, 0].
    /// </summary>
    void setNumTxt()
    {
        long totalbet = objmanager.getBetChip() * objmanager.getSelectedLine();

        betTxt[0, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 4]);
        betTxt[0, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 3]);
        betTxt[0, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 2]);

        betTxt[1, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 4]);
        betTxt[1, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 3]);
        betTxt[1, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 2]);

        betTxt[2, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 4]);
        betTxt[2, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 3]);
        betTxt[2, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 2]);

        betTxt[3, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 4]);
        betTxt[3, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 3]);
        betTxt[3, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 2]);

        betTxt[4, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 4]);
        betTxt[4, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 3]);
        betTxt[4, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 2]);

        betTxt[5, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 4]);
        betTxt[5, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 3]);
        betTxt[5, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 2]);

        betTxt[6, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 4]);
        betTxt[6, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 3]);
        betTxt[6, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 2]);

        betTxt[7, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 4]);
        betTxt[7, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 3]);
        betTxt[7, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 2]);

        betTxt[8, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 4]);
        betTxt[8, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 3]);
        betTxt[8, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 2]);


        // Jackpot amounts go through GameManager.ToStringMoney in the normal money format instead
        // of longToKNum, and are filled from index 3 down to 0.
        jackpotBetTxt[3].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        jackpotBetTxt[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        jackpotBetTxt[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 3], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        jackpotBetTxt[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    void initText()
    {
        // Labels are filled by position from the string pack, so STRING_FORTUNESLOT_PAYTABLE needs
        // at least as many entries as sysFonts.
        for (int i = 0; i < sysFonts.Length; i++)
        {
            sysFonts[i].Text = StringPack.STRING_FORTUNESLOT_PAYTABLE[i];
        }

        // The Korean branch and the fallback branch set the same first three labels and differ
        // only in the fourth. sysNameFonts needs at least four entries in every branch.
        if (ClientInfo.Instance._nLangType == (int)LANG_TYPE.KOR)
        {
            sysNameFonts[0].Text = "JACKPOT";
            sysNameFonts[1].Text = "WILD";
            sysNameFonts[2].Text = "BONUS";
            sysNameFonts[3].Text = "GOD OF FORTUNE BONUS FEATURE";
        }
        else if (ClientInfo.Instance._nLangType == (int)LANG_TYPE.JP)
        {
            sysNameFonts[0].Text = "ジャックポット";
            sysNameFonts[1].Text = "WILD";
            sysNameFonts[2].Text = "ボーナス";
            sysNameFonts[3].Text = "福の神ボーナス特徴";
        }
        else
        {
            sysNameFonts[0].Text = "JACKPOT";
            sysNameFonts[1].Text = "WILD";
            sysNameFonts[2].Text = "BONUS";
            sysNameFonts[3].Text = "財神 BONUS 遊戲玩法";
        }
    }

    /// <summary>
    /// Shows the page matching the toggle's selected index, then hides the left arrow on page 0 and
    /// the right arrow on page 3. These bounds assume exactly four pages.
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

        if (pageToggle.SelectedIndex == 3)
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
        int currIndex = pageToggle.SelectedIndex;

        currIndex--;

        // Clamps at the first page. From index 0 the value becomes -1, is reset to 0, and setPage
        // still runs.
        if (currIndex < 0)
        {
            currIndex = 0;
        }

        pageToggle.SelectedIndex = currIndex;

        setPage();
    }

    public void setRight()
    {
        int currIndex = pageToggle.SelectedIndex;

        currIndex++;

        // Clamps at the last page, index 3, to match the bound used in setPage.
        if (currIndex > 3)
        {
            currIndex = 3;
        }

        pageToggle.SelectedIndex = currIndex;

        setPage();
    }

    public void closePop()
    {
        // Only deactivates the popup. The next activation triggers OnEnable again, which refreshes
        // the payout texts.
        this.gameObject.SetActive(false);
    }
}
