/*
 * Fills a pay table popup. Each time the popup is enabled, it multiplies values from DataManager's
 * paytable data by the current bet from EQObjManager and writes them as money text, and Awake sets
 * the fixed labels from StringPack. The two wild rows scale by chip times the selected line count,
 * while the nine symbol rows bet0 to bet8 scale by the chip alone, with three values each. Page
 * arrows and clamped left and right steps move between pages 0 to 4.
 */
using UnityEngine;

public class EQPayTable : MonoBehaviour {
	/// <summary>
	/// Element i takes StringPack.STRING_EQSLOT_PAYTABLE[i], so that array must be at least as
	/// long.
	/// </summary>
	public SysFontText[] eqSlotSysFonts;
	private EQObjManager objmanager;
	
	/// <summary>
	/// Only element 0 of each wild array is written.
	/// </summary>
	public tk2dTextMesh[] wWild;
	public tk2dTextMesh[] fWild;
	/// <summary>
	/// Each symbol array needs three labels, matching column indexes 0, 1 and 2 of its paytable
	/// entry.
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

	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;

	public GameObject leftArrow;
	public GameObject rightArrow;
	// Use this for initialization
	void Awake () {
		// Awake runs before OnEnable on the same object, so objmanager is set before the first
		// setNumTxt. An EQObjManager must already be in the scene.
		objmanager = FindObjectOfType<EQObjManager>();
		initText();
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Reads the bet again each time the popup is shown, so the values follow any bet or game type
	/// change made while it was closed.
	/// </summary>
	void OnEnable()
	{
		setNumTxt();
	}
	private void setNumTxt()
	{
		// Example: chip 100 on a 15-line game type gives winunit 1500, and a waterwild value of 20
		// then prints 30000.
		long winunit = objmanager.getBetChip() * objmanager.getSelectedLine();
		wWild[0].text = GameManager.Instance.ToStringMoney(winunit * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "waterwild", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		fWild[0].text = GameManager.Instance.ToStringMoney(winunit * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "firewild", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		// Symbol rows use the chip without the line count: chip 100 and a value of 50 print 5000.
		// int.Parse throws if the stored value is not an integer.
		bet0[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet0", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet0[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet0", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet0[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet0", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet1[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet1", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet1[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet1", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet1[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet1", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet2[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet2", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet2[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet2", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet2[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet2", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet3[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet3", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet3[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet3", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet3[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet3", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet4[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet4", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet4[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet4", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet4[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet4", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet5[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet5", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet5[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet5", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet5[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet5", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet6[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet6", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet6[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet6", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet6[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet6", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		bet7[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet7", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet7[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet7", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet7[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet7", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

		// bet8 is the last symbol row and follows the same pattern as bet0.
		bet8[0].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet8", 0)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet8[1].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet8", 1)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
		bet8[2].text = GameManager.Instance.ToStringMoney(objmanager.getBetChip() * int.Parse(DataManager.Instance.getPayIndexValue("paytable","table_element", "bet8", 2)), GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);

	}
	private void initText()
	{
		for(int i = 0 ; i != eqSlotSysFonts.Length; i++)
		{
			eqSlotSysFonts[i].Text = StringPack.STRING_EQSLOT_PAYTABLE[i];
		}
	}
	/// <summary>
	/// Shows only the page that matches the toggle, and hides the left arrow on page 0 and the
	/// right arrow on page 4.
	/// </summary>
	public void setPage()
	{
		N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);
		if(pageToggle.SelectedIndex == 0)
		{
			leftArrow.SetActive(false);
		}
		else {
			leftArrow.SetActive(true);
		}
		if(pageToggle.SelectedIndex == 4)
		{
			rightArrow.SetActive(false);
		}
		else {
			rightArrow.SetActive(true);
		}
	}
	public void setLeft()
	{
		// Clamped at 0 so the toggle never gets a negative index.
		int tIndex = pageToggle.SelectedIndex;
		tIndex--;
		if(tIndex < 0)
		{
			tIndex = 0;
		}
		pageToggle.SelectedIndex = tIndex;
		setPage();
	}
	public void setRight()
	{
		// Clamped at 4, the page that setPage treats as the last one.
		int tIndex = pageToggle.SelectedIndex;
		tIndex++;
		if(tIndex > 4)
		{
			tIndex = 4;
		}
		pageToggle.SelectedIndex = tIndex;
		setPage();
	}

	public void closePop()
	{
		// Because the popup is only deactivated, the next activation runs OnEnable and works out
		// every value again.
		gameObject.SetActive(false);
	}
}
