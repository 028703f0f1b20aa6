/*
 * Pay table popup that refreshes each time it is enabled. It fills its text fields from StringPack
 * and prints each payout as the current total bet times a dividend rate from the symbol generator.
 * Three pages are switched with a toggle group and with left and right arrows that hide at the
 * ends.
 */
using UnityEngine;


public class CandyBreakSlotPayTable : MonoBehaviour {

    public SysFontText[] candyBreakSlotSysFonts = null;

    private CandyBreakSlotObjManager objmanager;
    private CandyBreakSymbolGenerator symbolController;

    public tk2dTextMesh[] bet;

    public GameObject[] pages;
    public tk2dUIToggleButtonGroup pageToggle;

    public GameObject leftArrow;
    public GameObject rightArrow;

    void Awake() {
        objmanager = FindObjectOfType<CandyBreakSlotObjManager>();
        // Reaches the symbol generator through the manager object found by name, for its
        // dividendRate table.
        symbolController = GameObject.Find("CandyBreakSlotManager").GetComponent<CandyBreakSlotManager>().symbolController;
    }

    void OnEnable() {
        initText();
        setNumTxt();
    }

    void setNumTxt() {
        // betSize is the total bet (per-line chip times 25).
        long betSize = objmanager.getBetChip() * objmanager.getSelectedLine();

        int cnt = bet.Length;

        string tempStr = string.Empty;
        for (int i = 0; i < cnt; i++) {
            // Labels take the rates in reverse order: with three labels, bet[0] uses
            // dividendRate[2] and bet[2] uses dividendRate[0]. Each product is rounded to a whole
            // amount.
            long betTmp = (long)Mathf.Round(betSize * symbolController.dividendRate[cnt - i - 1]);

            tempStr = GameManager.Instance.ToStringMoney(betTmp, GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
            bet[i].text = tempStr;
        }
    }

    /// <summary>
    /// Assigns the strings one per field in order. Fields beyond the string count all repeat the
    /// last string, because cnt is stepped back to the last index.
    /// </summary>
    void initText() {
        int cnt = 0;
        for (; cnt < StringPack.STRING_CANDYBREAKSLOT_PAYTABLE.Length; cnt++) {
            candyBreakSlotSysFonts[cnt].Text = StringPack.STRING_CANDYBREAKSLOT_PAYTABLE[cnt];
        }

        --cnt;

        for (int i = cnt + 1; i < candyBreakSlotSysFonts.Length; i++) {
            candyBreakSlotSysFonts[i].Text = StringPack.STRING_CANDYBREAKSLOT_PAYTABLE[cnt];
        }
    }

    /// <summary>
    /// Shows only the selected page, hiding the left arrow on page 0 and the right arrow on page 2.
    /// </summary>
    public void setPage() {
        N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);
        if(pageToggle.SelectedIndex == 0) {
            leftArrow.SetActive(false);
        } else {
            leftArrow.SetActive(true);
        }

        if (pageToggle.SelectedIndex == 2) {
            rightArrow.SetActive(false);
        }
        else {
            rightArrow.SetActive(true);
        }
    }

    public void setLeft() {
        int index = pageToggle.SelectedIndex;
        --index;
        // Steps one page back, clamped at 0, then redraws.
        if(index < 0) {
            index = 0;
        }
        pageToggle.SelectedIndex = index;
        setPage();
    }

    public void setRight() {
        int index = pageToggle.SelectedIndex;
        ++index;
        // Steps one page forward, clamped at 2, then redraws.
        if(index > 2) {
            index = 2;
        }
        pageToggle.SelectedIndex = index;
        setPage();
    }

    public void closePop() {
        gameObject.SetActive(false);
    }

}
