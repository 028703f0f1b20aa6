/*
 * Fills a multi-page pay table popup with payout amounts, symbol sprites and pay line pictures.
 * Awake finds the slot manager, caches the sprite and text components under symbolTran and sets
 * the fixed labels. Each OnEnable recomputes every amount from the current bet chip, while the
 * symbol sprites are set only on the first enable. Start clones 50 pay line sprites into a grid.
 * The page methods move a toggle group across pages 0 to 4 and hide the arrow at either end.
 */
using UnityEngine;

public class GDPayTable : MonoBehaviour {
    public SysFontText[] sysFonts;


    /// <summary>
    /// Supplies the bet chip and dwPayTable. Awake finds it, and setNumTxt relies on it being set.
    /// </summary>
    private GDSlotObjManager objmanager;

    //paytable text
    public tk2dTextMesh[,] betTxt;

    public tk2dTextMesh[] jackpotBetTxt;

    public GameObject[] pages;
    public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;

    public Transform symbolTran;
    public Transform payLineTran;
    public tk2dSpriteCollectionData payLineCollectionData;
    public Transform payLineSpr;

    private tk2dSprite[] symbolSprs = new tk2dSprite[10];

    /// <summary>
    /// Makes setSymbols run its body on the first enable only.
    /// </summary>
    private bool isSymbolSprSeted = false;
	// Use this for initialization
	void Awake () {
        objmanager = FindObjectOfType<GDSlotObjManager>();
        // Must run before OnEnable's setNumTxt reads betTxt. Awake runs first for an object that
        // starts active.
        intBetTxtItem();
        initText();
	}

    void Start() {
        initPayLinesSpr();
    }
	
	// Update is called once per frame
	void Update () {

	}

    void OnEnable() {
        setNumTxt();
        setSymbols();
    }

    void setSymbols() {
        if (isSymbolSprSeted) {
            return;
        }

        isSymbolSprSeted = true;

        // Reverses the order so row i uses symbol 9-i. Only indices below 5, meaning rows 5 to 9,
        // get a sprite from the reel collection. Rows 0 to 4 keep the sprite set in the scene.
        int[] imgIndex = new int[10] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 };

        GDRillManager rillmanager = FindObjectOfType<GDRillManager>();

        for (int i = 0; i < symbolSprs.Length; i++){
            if (imgIndex[i] < 5) {
                symbolSprs[i].SetSprite(rillmanager.commonSymbolCollectionData, GDSymbol.symbolSprNames[imgIndex[i]]);
            }
        }
    }

    void intBetTxtItem() {
        betTxt = new tk2dTextMesh[10,3];

        for (int i = 0; i < 10; i++) {
            // Each Find in the chain must succeed, or the GetComponent call throws.
            symbolSprs[i] = symbolTran.Find("bet" + i).Find("spr").GetComponent<tk2dSprite>();

            for (int j = 0; j < 3; j++) {
                // j=0 reads num5, and j=2 reads num3.
                betTxt[i, j] = symbolTran.Find("bet" + i).Find("num" + (5 - j)).Find("txt").GetComponent<tk2dTextMesh>();
            }
        }
    }

    void setNumTxt() {
        long payLines = objmanager.getBetChip() * objmanager.getSelectedLine();

        // Row r shows the bet chip times dwPayTable[9-r, 4-j]. For example, betTxt[0,0] is the
        // chip times dwPayTable[9,4] and goes to bet0/num5. This matches the reversed order used
        // in setSymbols.
        betTxt[0, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 4]);
        betTxt[0, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 3]);
        betTxt[0, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[9, 2]);
        betTxt[1, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 4]);
        betTxt[1, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 3]);
        betTxt[1, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 2]);
        betTxt[2, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 4]);
        betTxt[2, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 3]);
        betTxt[2, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 2]);
        betTxt[3, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 4]);
        betTxt[3, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 3]);
        betTxt[3, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 2]);
        betTxt[4, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 4]);
        betTxt[4, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 3]);
        betTxt[4, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 2]);
        betTxt[5, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 4]);
        betTxt[5, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 3]);
        betTxt[5, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 2]);
        betTxt[6, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 4]);
        betTxt[6, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 3]);
        betTxt[6, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 2]);
        betTxt[7, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 4]);
        betTxt[7, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 3]);
        betTxt[7, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 2]);
        betTxt[8, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 4]);
        betTxt[8, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 3]);
        betTxt[8, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 2]);
        betTxt[9, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 4]);
        betTxt[9, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 3]);
        betTxt[9, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 2]);

        // Table row 10 feeds the three jackpot labels: label 2 from column 2 through label 0 from
        // column 4. These use GameManager's money formatter instead of longToKNum.
        jackpotBetTxt[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        jackpotBetTxt[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 3], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        jackpotBetTxt[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    void initText() {
        for (int i = 0; i < sysFonts.Length; i++) {
            // The string table needs at least as many entries as sysFonts.
            sysFonts[i].Text = StringPack.STRING_GDSLOT_PAYTABLE[i];
        }
    }

    /// <summary>
    /// Shows only the selected page. The left arrow is hidden on page 0 and the right arrow on page
    /// 4, which assumes five pages.
    /// </summary>
    public void setPage() {
        N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

        if (pageToggle.SelectedIndex == 0) {
            leftArrow.SetActive(false);
        }
        else {
            leftArrow.SetActive(true);
        }

        if (pageToggle.SelectedIndex == 4) {
            rightArrow.SetActive(false);
        }
        else {
            rightArrow.SetActive(true);
        }
    }

    public void setLeft() {
        int tempInt = pageToggle.SelectedIndex;
        tempInt--;

        // Clamps at 0, so pressing left on page 0 stays there but still refreshes the arrows.
        if (tempInt < 0) {
            tempInt = 0;
        }

        pageToggle.SelectedIndex = tempInt;
        setPage();
    }

    public void setRight() {
        int tempInt = pageToggle.SelectedIndex;
        tempInt++;
        // Clamps at the last page, index 4.
        if (tempInt > 4) {
            tempInt = 4;
        }

        pageToggle.SelectedIndex = tempInt;
        setPage();
    }

    public void closePop() {
        gameObject.SetActive(false);
    }

    private void initPayLinesSpr() {
        // When no collection is assigned in the inspector, it is loaded from a bundled prefab.
        if (payLineCollectionData == null) {
            payLineCollectionData = AndroidManager.Instance.bundleManager.Load("slotpaytabled/paytableDAtals").GetComponent < tk2dSpriteCollectionData>();
        }

        int payLinesNum = 1;
        float xmove = 101f;
        float ymove = 75f;

        // Builds 5 rows of 10 clones, numbered row by row from PT_zig_1 to PT_zig_50, 101 apart
        // across and 75 apart down. For example, i=1, j=2 places sprite "PT_zig_13" at (-254.8,
        // 64.6).
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 10; j++) {
                Transform aniObj = (Transform)Instantiate(payLineSpr);
                // The local position is assigned after parenting, so the clone sits relative to
                // payLineTran.
                aniObj.parent = payLineTran;

                aniObj.localPosition = new Vector3(-456.8f + (xmove * j), 139.6f - (ymove * i), -0.001f);
                aniObj.GetComponent<tk2dSprite>().SetSprite(payLineCollectionData, "PT_zig_" + payLinesNum);

                payLinesNum++;
            }
        }
    }
}
