/*
 * Shows a slot paytable popup whose payout labels are the current bet multiplied by per-symbol
 * multipliers. Awake finds the scene's PangSlotObjManager and fills the fixed captions from
 * StringPack. Each OnEnable recomputes every amount, so the values follow bet changes made while
 * the popup was hidden. The pages are browsed with a toggle group plus left and right arrows.
 * setLeft and setRight clamp the index to 0..3 and go through setPage, which shows the selected
 * page and hides the arrow at each end. closePop only deactivates the object, so the next
 * activation recalculates everything.
 */
using UnityEngine;

public class N_Paytable : MonoBehaviour {
    /// <summary>
    /// Filled in order from STRING_PANGSLOT_PAYTABLE in initText; element 5 also has its font size
    /// changed for some language types.
    /// </summary>
    public SysFontText[] pangSlotSysFonts;
    /// <summary>
    /// Found once in Awake, and setNumTxt reads the current bet from it every time.
    /// </summary>
    private PangSlotObjManager objmanager;
    /// <summary>
    /// For each symbol array, slot i shows multiplier index i of that symbol. Scatter, rabbit and
    /// squirrel use four slots (0 to 3); the others use three, so the arrays need at least that
    /// many entries.
    /// </summary>
    public tk2dTextMesh[] scatterTxt;
    public tk2dTextMesh[] jackpotTxt;
    public tk2dTextMesh[] tigerTxt;
    public tk2dTextMesh[] pandaTxt;
    public tk2dTextMesh[] elephantTxt;
    public tk2dTextMesh[] giraffTxt;
    public tk2dTextMesh[] koalaTxt;
    public tk2dTextMesh[] monkeyTxt;
    public tk2dTextMesh[] sheepTxt;
    public tk2dTextMesh[] rabbitTxt;
    public tk2dTextMesh[] squirrelTxt;
    /// <summary>
    /// The arrow and clamp logic assume exactly four pages, indexed 0 to 3.
    /// </summary>
    public GameObject[] pages;
    public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before OnEnable, so objmanager is already set when setNumTxt first runs.
        objmanager = GameObject.FindObjectOfType<PangSlotObjManager>();
        initText();
    }
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Runs on every activation, not just the first, so the amounts track the bet current at
    /// opening time.
    /// </summary>
    void OnEnable() {
        setNumTxt();
    }
    void setNumTxt()
    {
        // Each amount is the bet chip times the multiplier string parsed as an integer. Example:
        // bet 100 and multiplier "50" give 5000, then formatted as money. Non-numeric text makes
        // int.Parse throw, which skips all labels after it.
        scatterTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "scatter", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        scatterTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "scatter", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        scatterTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "scatter", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        // Scatter is one of the three symbols with a fourth multiplier entry.
        scatterTxt[3].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "scatter", 3))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);


        // Jackpot has three entries, indexes 0 to 2.
        jackpotTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "jackpot", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        jackpotTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "jackpot", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        jackpotTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "jackpot", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        tigerTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "tiger", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        tigerTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "tiger", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        tigerTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "tiger", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        pandaTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "panda", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        pandaTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "panda", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        pandaTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "panda", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        elephantTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "elephant", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        elephantTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "elephant", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        elephantTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "elephant", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        giraffTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "giraff", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        giraffTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "giraff", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        giraffTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "giraff", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        koalaTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "koala", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        koalaTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "koala", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        koalaTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "koala", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        monkeyTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "monkey", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        monkeyTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "monkey", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        monkeyTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "monkey", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        sheepTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "sheep", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        sheepTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "sheep", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        sheepTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "sheep", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        rabbitTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "rabbit", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        rabbitTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "rabbit", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        rabbitTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "rabbit", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        // Rabbit reads a fourth multiplier, index 3, like scatter.
        rabbitTxt[3].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "rabbit", 3))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

        squirrelTxt[0].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "squirrel", 0))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        squirrelTxt[1].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "squirrel", 1))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        squirrelTxt[2].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "squirrel", 2))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
        // Squirrel also reads index 3, which makes it the last of the four-entry symbols.
        squirrelTxt[3].text = GameManager.Instance.ToStringMoney((objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pang", "squirrel", 3))), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
    }
    void initText()
    {
        int[] maxLine = new int[] { 25, 30, 13, 80, 80, 80, 80, 80, 80, 80 };
        int[] newLine = new int[] { 80, 15, 80, 80, 80, 80, 33, 80, 80, 80 };
        // Caption 5 gets size 30 for every language type except 2, before any text is assigned.
        if (ClientInfo.Instance._nLangType != 2)
        {
            pangSlotSysFonts[5].FontSize = 30;
        }

        // Caption i takes string i, so the StringPack array must be at least as long as
        // pangSlotSysFonts.
        for (int i = 0; i < pangSlotSysFonts.Length; i++)
        {
            pangSlotSysFonts[i].Text = StringPack.STRING_PANGSLOT_PAYTABLE[i];
        }
    }
    public void setPage() {
        // Passes the toggle group's selected index to N_Utils.setObjActiveInArr for the pages
        // array.
        N_Utils.setObjActiveInArr(pages,pageToggle.SelectedIndex);
        // The left arrow is hidden on page 0 and the right arrow on page 3, so neither shows a
        // move that would be clamped away.
        if (pageToggle.SelectedIndex == 0)
        {
            leftArrow.SetActive(false);
        }
        else {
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
        // Steps back one page, clamped at 0. Pressing on page 0 stays on 0 and still refreshes the
        // arrows.
        int index = pageToggle.SelectedIndex;
        index--;
        if (index < 0) {
            index = 0;
        }
        pageToggle.SelectedIndex = index;
        setPage();
    }
    public void setRight()
    {
        // Steps forward one page, clamped at 3. From page 3, index 4 is clamped back to 3.
        int index = pageToggle.SelectedIndex;
        index++;
        if (index > 3)
        {
            index = 3;
        }
        pageToggle.SelectedIndex = index;
        setPage();
    }
    public void closePop() {
        // Only deactivates the object and leaves the selected page as it is; the amounts are
        // recomputed on the next OnEnable.
        gameObject.SetActive(false);
    }
}
