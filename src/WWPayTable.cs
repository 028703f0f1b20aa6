/*
 * Shows a slot game's pay table as a paged popup whose payout labels scale with the current bet.
 * Awake finds the WWObjManager and, when the language type is 1, shifts several labels and adds
 * one extra text object. Each time the popup is enabled, OnEnable fills the fixed labels from
 * StringPack and recomputes every payout by multiplying the bet chip by multipliers from
 * DataManager's "paytable"/"table_wild" data. setLeft and setRight clamp the page index to 0..4
 * and call setPage, which shows that page and hides the arrow at either end. Unity runs Awake
 * before OnEnable, so objmanager is set before setNumTxt reads it.
 */
using UnityEngine;

public class WWPayTable : MonoBehaviour
{
	/// <summary>
	/// Filled in order from StringPack.STRING_WWSLOT_PAYTABLE, which needs at least as many entries
	/// as this array; indexes up to 9 are addressed directly, so it must hold at least ten labels.
	/// </summary>
	public SysFontText[] wwSlotSysFonts;

	private WWObjManager objmanager;

	public tk2dTextMesh[] wWild;
	public tk2dTextMesh[] fWild;

	/// <summary>
	/// Each betN array needs at least three labels; setNumTxt fills indexes 0 to 2 from entries 0
	/// to 2 of the data key "betN".
	/// </summary>
	public tk2dTextMesh[] bet0;

	public tk2dTextMesh[] bet1;

	public tk2dTextMesh[] bet2;

	public tk2dTextMesh[] bet3;

	public tk2dTextMesh[] bet4;

	public tk2dTextMesh[] bet5;

	public tk2dTextMesh[] bet6;

	public tk2dTextMesh[] bet7;

	public tk2dTextMesh[] bet8;

	/// <summary>
	/// Indexed by pageToggle.SelectedIndex, which setLeft and setRight keep within 0..4, so five
	/// pages are expected; pages[1] also parents the text built by bulletHitTextObjectCreate.
	/// </summary>
	public GameObject[] pages;

	public tk2dUIToggleButtonGroup pageToggle;

	public GameObject leftArrow;
	public GameObject rightArrow;


	void Awake ()
	{
		// If no WWObjManager is in the scene this stays null and setNumTxt fails on the first
		// enable.
		objmanager = FindObjectOfType<WWObjManager>();

		// Runs once per Awake, so the fixed position offsets in englishTextAdjust are applied only
		// once rather than piling up on every reopen.
		if( ClientInfo.Instance._nLangType == 1 )
		{
			englishTextAdjust();
		}
	}
	
	void Start ()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Runs on every activation, so reopening after closePop shows payouts for whatever bet chip is
	/// current at that moment.
	/// </summary>
	void OnEnable()
	{ 
		initText();

		setNumTxt();
	}

	/// <summary>
	/// Every label is bet chip times an integer multiplier parsed from data; a value that is not
	/// integer text makes int.Parse throw and stops the remaining labels from updating.
	/// </summary>
	void setNumTxt()
	{
		long resultbet = objmanager.getBetChip() * objmanager.getSelectedLine();

		// For example, a bet chip of 100 and a stored "50" give 5000, which ToStringMoney formats
		// as a float money string.
		bet0[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet0", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet0[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet0", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet0[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet0", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet1[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet1", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet1[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet1", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet1[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet1", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet2[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet2", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet2[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet2", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet2[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet2", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet3[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet3", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet3[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet3", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet3[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet3", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet4[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet4", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet4[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet4", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet4[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet4", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet5[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet5", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet5[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet5", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet5[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet5", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet6[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet6", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet6[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet6", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet6[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet6", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet7[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet7", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet7[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet7", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet7[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet7", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet8[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet8", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet8[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet8", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet8[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "bet8", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
	}

	/// <summary>
	/// The loop must come before the jackpot line, or it would overwrite the formatted text at
	/// index 6 with the raw format string.
	/// </summary>
	void initText()
	{
		for( int i = 0; i < wwSlotSysFonts.Length; i++ )
		{
			wwSlotSysFonts[i].Text = StringPack.STRING_WWSLOT_PAYTABLE[i];
		}

		// The format string at index 6 takes two placeholders, filled with the bet chip times
		// jackpot multipliers 0 and 1.
		wwSlotSysFonts[6].Text = string.Format( StringPack.STRING_WWSLOT_PAYTABLE[6], GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "jackpot", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT),
		                                        GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_wild", "jackpot", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT));
	}

	/// <summary>
	/// Offsets are applied to world positions, not local ones, so they depend on where the labels
	/// sit in the scene when Awake runs.
	/// </summary>
	void englishTextAdjust()
	{
		wwSlotSysFonts[1].transform.position = new Vector3(wwSlotSysFonts[1].transform.position.x - 16, wwSlotSysFonts[1].transform.position.y, wwSlotSysFonts[1].transform.position.z);
		wwSlotSysFonts[3].transform.position = new Vector3(wwSlotSysFonts[3].transform.position.x - 16, wwSlotSysFonts[3].transform.position.y, wwSlotSysFonts[3].transform.position.z);
		wwSlotSysFonts[4].transform.position = new Vector3(wwSlotSysFonts[4].transform.position.x - 2, wwSlotSysFonts[4].transform.position.y, wwSlotSysFonts[4].transform.position.z);
		// Labels 7 and 9 get a width of 870 pixels and centre alignment, so longer lines wrap
		// within that width.
		wwSlotSysFonts[7].GetComponent<SysFontText>().MaxWidthPixels = 870;
		wwSlotSysFonts[7].GetComponent<SysFontText>().Alignment = SysFont.Alignment.Center;
		wwSlotSysFonts[7].transform.position = new Vector3(wwSlotSysFonts[7].transform.position.x + 20, wwSlotSysFonts[7].transform.position.y, wwSlotSysFonts[7].transform.position.z);
		wwSlotSysFonts[9].GetComponent<SysFontText>().MaxWidthPixels = 870;
		wwSlotSysFonts[9].GetComponent<SysFontText>().Alignment = SysFont.Alignment.Center;
		wwSlotSysFonts[9].transform.position = new Vector3(wwSlotSysFonts[9].transform.position.x-100, wwSlotSysFonts[9].transform.position.y, wwSlotSysFonts[9].transform.position.z);


		// Called only from here, so the extra text object exists only when the language type is 1.
		bulletHitTextObjectCreate();
	}


	/// <summary>
	/// Builds a SysFontText label at runtime under pages[1], with local position, scale and layer
	/// 17 set by hand, and a fixed five-line list of hit ranges.
	/// </summary>
	void bulletHitTextObjectCreate()
	{
		GameObject textObject4 = new GameObject("sysFont4");

		textObject4.gameObject.AddComponent<SysFontText>();
		// Setting the parent before localPosition and localScale makes those values relative to
		// the page, so the label moves and hides with it.
		textObject4.transform.parent = pages[1].transform;
		textObject4.transform.localPosition = new Vector3(-395, -20, -0.99f);
		textObject4.transform.localScale = new Vector3(115, 135, 1);
		textObject4.layer = 17;
		
		textObject4.GetComponent<SysFontText>().FontSize = 22;
		textObject4.GetComponent<SysFontText>().IsBold = true;
		textObject4.GetComponent<SysFontText>().Alignment = SysFont.Alignment.Left;
		textObject4.GetComponent<SysFontText>().Pivot = SysFontText.PivotAlignment.TopLeft;
		textObject4.GetComponent<SysFontText>().Text = "0 HIT\n1 - 2 HITS\n3 - 4 HITS\n5 - 6 HITS\n7 HITS";
	}

	/// <summary>
	/// Hands the page array and the toggle's index to N_Utils.setObjActiveInArr, then sets each
	/// arrow's visibility from that same index.
	/// </summary>
	public void setPage()
	{
		N_Utils.setObjActiveInArr( pages, pageToggle.SelectedIndex );

		if( pageToggle.SelectedIndex == 0 )
		{
			leftArrow.SetActive( false );
		}
		else
		{
			leftArrow.SetActive( true );
		}

		// The 4 here has to match the upper clamp in setRight; if pages grows without updating
		// both, the right arrow hides on the wrong page.
		if( pageToggle.SelectedIndex == 4 )
		{
			rightArrow.SetActive( false );
		}
		else
		{
			rightArrow.SetActive( true );
		}
	}

	/// <summary>
	/// Stepping left from page 0 gives -1, which is clamped back to 0; setPage still runs, so the
	/// arrows are refreshed even when the page does not change.
	/// </summary>
	public void setLeft()
	{
		int selectedIndex = pageToggle.SelectedIndex;
		selectedIndex--;

		if( selectedIndex < 0 )
		{
			selectedIndex = 0;
		}

		pageToggle.SelectedIndex = selectedIndex;

		setPage ();
	}

	/// <summary>
	/// Stepping right from page 4 gives 5, which is clamped to 4 and leaves the last page showing.
	/// </summary>
	public void setRight()
	{
		int selectedIndex = pageToggle.SelectedIndex;
		selectedIndex++;

		if( selectedIndex > 4 )
		{
			selectedIndex = 4;
		}

		pageToggle.SelectedIndex = selectedIndex;

		setPage ();
	}

	/// <summary>
	/// Deactivating only hides the popup; activating it again runs OnEnable, which rebuilds all the
	/// text.
	/// </summary>
	public void closePop()
	{
		gameObject.SetActive( false );
	}
}
