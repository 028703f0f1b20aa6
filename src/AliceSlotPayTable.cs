/*
 * Fills a slot game's paytable popup with payouts scaled by the current bet chip, and handles
 * paging between the popup's pages. Awake resolves the text meshes and symbol sprites from the
 * "bet0".."bet8" children under symbolTran and sets the static labels. Every OnEnable recomputes
 * the payout numbers from objmanager.paytableInfo, so reopening the popup after closePop shows
 * values for the bet chosen since. Symbol sprites are replaced only on the first enable. The arrow
 * and toggle handlers keep pageToggle, the active page and the arrow visibility in step.
 */
using UnityEngine;

public class AliceSlotPayTable : MonoBehaviour
{
    public SysFontText[] sysFonts;
    /// <summary>
    /// Found in Awake; setNumTxt reads the bet chip and the paytable through it on each enable.
    /// </summary>
    AliceSlotObjManager objmanager;
    /// <summary>
    /// Set on the first setSymbols call so the sprite swap runs once per component lifetime; the
    /// sprites do not depend on the bet.
    /// </summary>
    bool isSymbolSprSeted = false;
    /// <summary>
    /// Sized 10 by 4, but intBetTxtItem fills only rows 0 to 8. Column j holds the "num(5-j)"
    /// label, so column 0 is "num5" and column 3 is "num2".
    /// </summary>
    public tk2dTextMesh[,] betTxt;
    public tk2dTextMesh[] jackpotBetTxt;
    public tk2dTextMesh[] bonusBetTxt;
     public GameObject[] pages;
	 public tk2dUIToggleButtonGroup pageToggle;
     public GameObject leftArrow;
     public GameObject rightArrow;

	public Transform symbolTran;
	/// <summary>
	/// Holds one sprite per "betN" child, filled by intBetTxtItem in the same index order.
	/// </summary>
	tk2dSprite[] symbolSprs = new tk2dSprite[9];

	/// <summary>
	/// Unity calls Awake before OnEnable on the same object, so betTxt, symbolSprs and objmanager
	/// exist before setNumTxt and setSymbols use them.
	/// </summary>
	void Awake(){
         objmanager = GameObject.FindObjectOfType<AliceSlotObjManager>();
		intBetTxtItem();
        initText();
	}
	void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {

	}

    void OnEnable()
    {
        setNumTxt();
		setSymbols();

    }

	void setSymbols(){
		if(isSymbolSprSeted){
			return;
		}
		isSymbolSprSeted = true;
		// Display slot i shows symbol symbolOrder[i], which is the reverse of the paytable row order
		// used in setNumTxt. Only symbol indices below 5 get a sprite from the common collection;
		// slots 0 to 3 keep the sprite set in the scene.
		int[] symbolOrder = new int[9]{8, 7, 6, 5, 4, 3, 2, 1, 0};
		// Looked up only on the first enable; the common symbol collection and
		// AliceSlotSymbol.symbolSprNames supply the sprite names.
		AliceSlotRillmanager rillmanager = GameObject.FindObjectOfType<AliceSlotRillmanager>();

		for(int i=0; i<symbolSprs.Length; i++){
			if(symbolOrder[i]<5){
				symbolSprs[i].SetSprite(rillmanager.commonSymbolCollectionData, AliceSlotSymbol.symbolSprNames[symbolOrder[i]]);
			}
		}
	}

	/// <summary>
	/// Each of the nine children "bet0".."bet8" must contain "spr" and "num2".."num5", each with a
	/// "txt" child, or Find returns null and the chained call throws.
	/// </summary>
	void intBetTxtItem(){
		 betTxt = new tk2dTextMesh[10, 4];

	for (int i = 0; i < 9; i++)
		{
            
			symbolSprs[i] = symbolTran.Find("bet"+i).Find("spr").GetComponent<tk2dSprite>();
			for (int j = 0; j < 4; j++)
            {
                betTxt[i, j] = symbolTran.Find("bet"+i).Find("num"+(5-j)).Find("txt").GetComponent<tk2dTextMesh>();
            }
		}
	}

   /// <summary>
   /// Display row i shows paytable row 8-i, and column j shows paytable column 5-j, each multiplied
   /// by the bet chip. For example, with a bet chip of 100 and dwPayTable[8,5] equal to 50,
   /// betTxt[0,0] receives longToKNum(5000).
   /// </summary>
   void setNumTxt()
    {
		long bet = objmanager.getBetChip() * objmanager.getSelectedLine();

        betTxt[0, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 5]);
        betTxt[0, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 4]);
        betTxt[0, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 3]);
        betTxt[0, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[8, 2]);

        betTxt[1, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 5]);
        betTxt[1, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 4]);
        betTxt[1, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 3]);
        betTxt[1, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 2]);

        betTxt[2, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 5]);
        betTxt[2, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 4]);
        betTxt[2, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 3]);
        betTxt[2, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 2]);

        betTxt[3, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 5]);
        betTxt[3, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 4]);
        betTxt[3, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 3]);
        betTxt[3, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 2]);

        betTxt[4, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 5]);
        betTxt[4, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 4]);
        betTxt[4, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 3]);
        betTxt[4, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 2]);

        betTxt[5, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 5]);
        betTxt[5, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 4]);
        betTxt[5, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 3]);
        betTxt[5, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 2]);

        betTxt[6, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 5]);
        betTxt[6, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 4]);
        betTxt[6, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 3]);
        betTxt[6, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 2]);

        betTxt[7, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 5]);
        betTxt[7, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 4]);
        betTxt[7, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 3]);
        betTxt[7, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 2]);

        betTxt[8, 0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 5]);
        betTxt[8, 1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 4]);
        betTxt[8, 2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 3]);
        betTxt[8, 3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 2]);


		// Paytable row 9 is cast to long and formatted as full money text rather than K-style.
		// jackpotBetTxt[0] gets column 5 and jackpotBetTxt[3] gets column 2, the same reversed
		// order as the rows above.
		jackpotBetTxt[3].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * (long)objmanager.paytableInfo.dwPayTable[9, 2], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * (long)objmanager.paytableInfo.dwPayTable[9, 3], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * (long)objmanager.paytableInfo.dwPayTable[9, 4], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		jackpotBetTxt[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * (long)objmanager.paytableInfo.dwPayTable[9, 5], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

		// Paytable row 10 follows the same reversed column order into bonusBetTxt, formatted with
		// longToKNum.
		bonusBetTxt[3].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 2]);
		bonusBetTxt[2].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 3]);
		bonusBetTxt[1].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 4]);
		bonusBetTxt[0].text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[10, 5]);

    }

	/// <summary>
	/// sysFonts[i] takes string i of STRING_ALICESLOT_PAYTABLE, so that array must have at least as
	/// many entries as sysFonts.
	/// </summary>
	void initText()
	{
		for(int i=0; i<sysFonts.Length; i++)
		{
			sysFonts[i].Text = StringPack.STRING_ALICESLOT_PAYTABLE[i];
		}
	}

     /// <summary>
     /// Shows only the page at the toggle's selected index. The left arrow is hidden on the first
     /// page and the right arrow on the last. With three pages, index 0 hides only the left arrow,
     /// index 2 hides only the right, and index 1 shows both.
     /// </summary>
     public void setPage()
     {
         N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);
         if (pageToggle.SelectedIndex == 0)
             leftArrow.SetActive(false);
         else
             leftArrow.SetActive(true);

         if (pageToggle.SelectedIndex == pages.Length - 1)
             rightArrow.SetActive(false);
         else
             rightArrow.SetActive(true);
     }

     /// <summary>
     /// Steps back one page, clamping at 0, then calls setPage so the page and arrows match the new
     /// index.
     /// </summary>
     public void setLeft()
     {
         int a = pageToggle.SelectedIndex;
         a--;
         if (a < 0)
             a = 0;
         pageToggle.SelectedIndex = a;
         setPage();
     }


     /// <summary>
     /// Steps forward one page, clamping at the last index. With three pages at index 2, a becomes
     /// 3 and is clamped back to 2.
     /// </summary>
     public void setRight()
     {
         int a = pageToggle.SelectedIndex;
         a++;
         if (a > pages.Length - 1)
             a = pages.Length - 1;

         pageToggle.SelectedIndex = a;
         setPage();
     }

    /// <summary>
    /// Deactivating the popup means the next activation runs OnEnable again, which refreshes the
    /// payout numbers.
    /// </summary>
    public void closePop()
    {
        this.gameObject.SetActive(false);
    }
}
