/*
 * Runs a four-page pay table popup. ShowPopupPayTable stores the bet and pay-line count and
 * redraws whichever page was open last. The next and previous buttons step through pages 0 to 3,
 * select the matching page toggle and redraw. Pages 1 and 2 fill their labels with payouts
 * computed from the stored bet and from multipliers read as text from the paytable data, while
 * pages 0 and 3 show only fixed content. The scatter, wild, friends and jackpot sysfont texts are
 * filled once in Awake, and a blocking overlay is raised on enable and lowered on exit.
 */
using UnityEngine;

public class SLPopupPayTable : MonoBehaviour {
	public UILabel[] lbl_lowLevel_1;
	public UILabel[] lbl_lowLevel_2;
	public UILabel[] lbl_lowLevel_3;
	public UILabel[] lbl_lowLevel_4;
	public UILabel[] lbl_middleLevel_5;
	public UILabel[] lbl_middleLevel_6;
	public UILabel[] lbl_middleLevel_7;
	public UILabel[] lbl_middleLevel_8;
	public UILabel[] lbl_highLevel_9;
	public UILabel[] lbl_jackPot;
	public UILabel[] lbl_friends;

    /// <summary>
    /// Filled by index from the matching StringPack arrays in Awake.
    /// </summary>
    public N_SysFontText[] scatterSysfonts;
    public N_SysFontText[] wildSysfonts;
    public N_SysFontText[] friendsSysfonts;
    public N_SysFontText[] jackpotSysfonts;

	public GameObject[] pages;

	public Transform trSelect;

    /// <summary>
    /// Not reset on close, so reopening the popup returns to the page last viewed.
    /// </summary>
    public int currentPage = 0;
    public long currentBetMoney;

	public int maxPage = 4;

    /// <summary>
    /// Bit mask of the pages drawn so far: bit n is set when page n is shown, so viewing pages 0
    /// and 2 yields 5.
    /// </summary>
    public int iOpenFlag;

    public GameObject uiBlock;
    public UIToggle[] tgl_Page;

    /// <summary>
    /// Scales only the friends payouts; it stays 1 when the caller omits it.
    /// </summary>
    private int payLineCnt = 1;

    void Awake()
    {
        // Awake runs once, before the first enable completes, so the texts are in place before any
        // page shows.
        setSysfontText();
    }

    void setSysfontText()
    {
        // Each StringPack array must be at least as long as the matching font array, since entries
        // are copied by index.
        for(int i = 0; i < scatterSysfonts.Length; i++)
        {
            scatterSysfonts[i].Text = StringPack.STRING_HERO_PAYTABLE_SCATTER[i];
        }

        for(int i = 0; i < wildSysfonts.Length; i++)
        {
            wildSysfonts[i].Text = StringPack.STRING_HERO_PAYTABLE_WILD[i];
        }

        for(int i = 0; i < friendsSysfonts.Length; i++)
        {
            friendsSysfonts[i].Text = StringPack.STRING_HERO_PAYTABLE_FRIENDS[i];
        }

        for(int i = 0; i < jackpotSysfonts.Length; i++)
        {
            jackpotSysfonts[i].Text = StringPack.STRING_HERO_PAYTABLE_JACKPOT[i];
        }
    }

    /// <summary>
    /// Does not reset currentPage, so the new bet and line count are drawn on the page last shown.
    /// </summary>
    public void ShowPopupPayTable(long betMoney, int p_payLineCnt = 1) {
        currentBetMoney = betMoney;
        payLineCnt = p_payLineCnt;
        ShowPage(this.currentPage);
    }

    void OnEnable()
    {
        // Every enable raises the input blocker; OnClickExit lowers it again.
        uiBlock.SetActive(true);
    }

    public void OnClickExit()
    {
        // Lowers the blocker before deactivating so it does not remain over the screen once the
        // popup is gone.
        uiBlock.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void OnClickNext()
    {
        // Pages run from 0 to 3, so tgl_Page needs at least four toggles, and presses on the last
        // page are ignored.
        if(currentPage >= 3) return;
        currentPage++;
        // Marks the toggle for the new page before its content is drawn.
        tgl_Page[currentPage].value = true;
        ShowPage(currentPage);
    }

    public void OnClickPrev()
    {
        if(currentPage <= 0) return;
        currentPage--;
        tgl_Page[currentPage].value = true;
        ShowPage(currentPage);
    }

	private void ShowPage(int id) {
        Debug.Log("SLPopupPayTable::ShowPage id:" + id);

        // Hides all four pages so that exactly one is visible after the switch; an id outside 0 to
        // 3 leaves all of them hidden.
        for (int i = 0; i < 4; i++)
        {
            pages[i].SetActive(false);
        }

        // Records that the page was opened. Masking with 0x1f keeps the shift within 0 to 31, so
        // an id of 33 would set bit 1.
        iOpenFlag |= 1 << (id & 0x1f);

        switch(id)
        {
            case 0:
                // The first page has fixed content and needs no bet.
                pages[0].SetActive(true);
                break;

            case 1:
                pages[1].SetActive (true);
                // Jackpot amounts are the bet times an integer multiplier read as text: a bet of
                // 100 with "500" shows 50000 in the float money format. int.Parse throws if the
                // text is not a whole number, which stops the rest of the page from filling.
                lbl_jackPot[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "jackpot", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_jackPot[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "jackpot", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_jackPot[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "jackpot", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_jackPot[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "jackpot", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

                // Friends amounts also scale by payLineCnt and accept fractional multipliers. The
                // cast to long truncates the product, so a bet of 10, one line and "0.15" give
                // 1.5, which is shown as 1.
                lbl_friends[0].text = GameManager.Instance.ToStringMoney((long)(currentBetMoney * payLineCnt * float.Parse (DataManager.Instance.getPayIndexValue("paytable", "table_hero", "friends", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_friends[1].text = GameManager.Instance.ToStringMoney((long)(currentBetMoney * payLineCnt * float.Parse (DataManager.Instance.getPayIndexValue("paytable", "table_hero", "friends", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_friends[2].text = GameManager.Instance.ToStringMoney((long)(currentBetMoney * payLineCnt * float.Parse (DataManager.Instance.getPayIndexValue("paytable", "table_hero", "friends", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_friends[3].text = GameManager.Instance.ToStringMoney((long)(currentBetMoney * payLineCnt * float.Parse (DataManager.Instance.getPayIndexValue("paytable", "table_hero", "friends", 3))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_friends[4].text = GameManager.Instance.ToStringMoney((long)(currentBetMoney * payLineCnt * float.Parse (DataManager.Instance.getPayIndexValue("paytable", "table_hero", "friends", 4))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_friends[5].text = GameManager.Instance.ToStringMoney((long)(currentBetMoney * payLineCnt * float.Parse (DataManager.Instance.getPayIndexValue("paytable", "table_hero", "friends", 5))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                break;

            case 2:
                pages[2].SetActive (true);
                // Symbol rows map each label index to the same data index. The multipliers are
                // integers applied to the bet alone, without payLineCnt: a bet of 10 with "20"
                // shows 200.
                lbl_lowLevel_1[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel1", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_1[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel1", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_1[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel1", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_2[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel2", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_2[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel2", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_2[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel2", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_3[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel3", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_3[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel3", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_3[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel3", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_4[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel4", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_4[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel4", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_lowLevel_4[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "lowlevel4", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_5[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel5", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_5[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel5", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_5[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel5", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_6[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel6", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_6[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel6", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_6[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel6", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_7[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel7", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_7[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel7", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_7[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel7", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                // Rows 7 and 8 and the last row carry a fourth payout, so their label arrays need
                // four entries; the lower rows need three.
                lbl_middleLevel_7[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel7", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_8[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel8", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_8[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel8", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_8[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel8", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_middleLevel_8[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "middlelevel8", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_highLevel_9[0].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "ighlevel9", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_highLevel_9[1].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "ighlevel9", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_highLevel_9[2].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "ighlevel9", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                lbl_highLevel_9[3].text = GameManager.Instance.ToStringMoney(currentBetMoney * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_hero", "ighlevel9", 3)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
                break;

            // The last page has no computed values and is only shown.
            case 3:
                pages[3].SetActive (true);
                break;
		}
    }
}
