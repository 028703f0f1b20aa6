/*
 * Drives a five-page bingo help popup. Awake fills each SysFontText from STRING_BINGO_GUIDE by
 * matching index, and setBetMoney rewrites entries 2 to 4 with prize amounts. The toggle group's
 * SelectedIndex picks the visible page; setLeft and setRight clamp it to 0..4 and call setPage,
 * which also hides the arrow at either end.
 */
using UnityEngine;

public class BingoGuide : MonoBehaviour {
    public SysFontText[] sysFonts;
    public GameObject[] pages;
    public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;

    void Awake() {
        initText();
    }

    public void initText() {
        // Needs STRING_BINGO_GUIDE to have at least as many entries as sysFonts.
        for(int a=0;a<sysFonts.Length;a++) {
            sysFonts[a].Text = StringPack.STRING_BINGO_GUIDE[a];
        }
    }

    public void setBetMoney(long p_betMoney, ushort[] betReward) {
        // Each line adds bet times reward to its base text: a bet of 100 with reward 5 shows 500.
        // betReward needs three entries, and the product is computed as long.
        sysFonts[2].Text = StringPack.STRING_BINGO_GUIDE[2] + GameManager.Instance.ToStringMoney(p_betMoney * betReward[0], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        sysFonts[3].Text = StringPack.STRING_BINGO_GUIDE[3] + GameManager.Instance.ToStringMoney(p_betMoney * betReward[1], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        sysFonts[4].Text = StringPack.STRING_BINGO_GUIDE[4] + GameManager.Instance.ToStringMoney(p_betMoney * betReward[2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    // Use this for initialization
    void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

    public void setPage() {
        N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

        // The left arrow is hidden on the first page and the right one on the last, index 4.
        if(pageToggle.SelectedIndex == 0) {
            leftArrow.SetActive(false);
        } else {
            leftArrow.SetActive(true);
        }

        if(pageToggle.SelectedIndex == 4) {
            rightArrow.SetActive(false);
        } else {
            rightArrow.SetActive(true);
        }
    }

    public void setLeft() {
        int tIndex = pageToggle.SelectedIndex;
        tIndex--;

        // Clamping keeps repeated presses on the first page instead of going negative.
        if(tIndex < 0) {
            tIndex = 0;
        }

        pageToggle.SelectedIndex = tIndex;
        setPage();
    }

    public void setRight() {
        int tIndex = pageToggle.SelectedIndex;
        tIndex++;

        if (tIndex > 4) {
            tIndex = 4;
        }

        pageToggle.SelectedIndex = tIndex;
        setPage();
    }

    public void closePop() {
        gameObject.SetActive(false);
    }
}
