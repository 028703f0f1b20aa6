/*
 * Fills a paytable popup with payout amounts scaled to the current bet, and lets the player move
 * between pages with arrows or a toggle group. Awake finds the GalaxyObjManager and writes the
 * static labels. OnEnable then recomputes every payout cell each time the popup is shown, so the
 * amounts follow the bet chosen before it opened. Each multiplier is read as a string from the
 * "table_galaxy" paytable and multiplied by the chip bet, or by chip bet times selected lines for
 * the cross and gate rows. setLeft, setRight and setPage keep the toggle index, the visible page
 * and the two arrows in step.
 */
using UnityEngine;

public class GalaxySlotPayTable : MonoBehaviour
{
	public SysFontText[] sysFonts;

	private GalaxyObjManager objmanager;

	/// <summary>
	/// Each betN array holds three labels, filled from columns 0, 1 and 2 of the paytable row with
	/// the same name.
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

	public tk2dTextMesh crossBet;
	/// <summary>
	/// Two labels filled from columns 0 and 1 of the "gatebet" row, scaled by total bet rather than
	/// chip bet.
	/// </summary>
	public tk2dTextMesh[] gateBet;

	void Awake()
	{
		// OnEnable reads objmanager, so it must be set here; Unity calls Awake before OnEnable on
		// the same object.
		objmanager = FindObjectOfType (typeof(GalaxyObjManager)) as GalaxyObjManager;
		initText ();
		// Language type 1 needs some labels moved and widened after initText has set their
		// strings.
		if (ClientInfo.Instance._nLangType == 1)
			englishTextAdjust();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		// Runs on every activation, so the popup shows amounts for the bet in effect when it
		// opens.
		setNumTxt ();
	}

	private void setNumTxt()
	{
		// Chip bet times selected lines. For example, a chip bet of 100 on 20 lines gives 2000,
		// and a crossbet multiplier of "3" then shows 6000.
		long totalBet = objmanager.getBetChip () * objmanager.getSelectedLine ();
		// Each cell is chip bet times the parsed multiplier, cut toward zero by the long cast. A
		// chip bet of 100 and a value of "2.5" shows 250. A value float.Parse cannot read throws,
		// and the cells after it are not updated.
		bet0[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet0", 0)))));
		bet0[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet0", 1)))));
		bet0[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet0", 2)))));
		
		bet1[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet1", 0)))));
		bet1[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet1", 1)))));
		bet1[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet1", 2)))));
		
		bet2[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet2", 0)))));
		bet2[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet2", 1)))));
		bet2[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet2", 2)))));
		
		crossBet.text = N_Utils.longToKNum((long)(totalBet * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","crossbet", 0)))));
		
		bet3[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet3", 0)))));
		bet3[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet3", 1)))));
		bet3[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet3", 2)))));
		
		bet4[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet4", 0)))));
		bet4[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet4", 1)))));
		bet4[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet4", 2)))));
		
		bet5[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet5", 0)))));
		bet5[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet5", 1)))));
		bet5[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet5", 2)))));
		
		bet6[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet6", 0)))));
		bet6[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet6", 1)))));
		bet6[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet6", 2)))));
		
		bet7[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet7", 0)))));
		bet7[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet7", 1)))));
		bet7[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet7", 2)))));
		
		bet8[0].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet8", 0)))));
		bet8[1].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet8", 1)))));
		bet8[2].text = N_Utils.longToKNum((long)(objmanager.getBetChip () * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","bet8", 2)))));
		
		gateBet [0].text = N_Utils.longToKNum ((long)(totalBet * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","gatebet", 0)))));
		gateBet [1].text = N_Utils.longToKNum ((long)(totalBet * (float.Parse (DataManager.Instance.getPayIndexValue ("paytable", "table_galaxy","gatebet", 1)))));
	}

	private void initText()
	{
		// The i-th paytable string goes to the i-th label, so the string pack needs at least as
		// many entries as sysFonts has elements.
		for(int i=0; i<sysFonts.Length; i++)
		{
			sysFonts[i].Text = StringPack.STRING_GALAXYSLOT_PAYTABLE[i];
		}
	}

	private void englishTextAdjust()
	{
		// Indexes 1, 6 and 7 are fixed, so sysFonts needs at least eight elements. Label 1 moves
		// only in x, to -457, keeping its y and z. Labels 6 and 7 get an 870-pixel wrap width, and
		// label 6 is also centered.
		int textWidth = 870;
		sysFonts [1].transform.position = new Vector3 (-457f, sysFonts [1].transform.position.y, sysFonts [1].transform.position.z);
		sysFonts [6].GetComponent<SysFontText>().MaxWidthPixels = textWidth;
		sysFonts [6].GetComponent<SysFontText>().Alignment = SysFont.Alignment.Center;
		sysFonts [7].GetComponent<SysFontText>().MaxWidthPixels = textWidth;
	}

	public void setPage()
	{
		// Passes the page array and the selected index to N_Utils.setObjActiveInArr. It then hides
		// the left arrow at index 0 and the right arrow at index 4, the bounds that setLeft and
		// setRight clamp to.
		N_Utils.setObjActiveInArr (pages, pageToggle.SelectedIndex);
		if (pageToggle.SelectedIndex == 0)
			leftArrow.SetActive (false);
		else
			leftArrow.SetActive (true);
		
		if (pageToggle.SelectedIndex == 4)
			rightArrow.SetActive (false);
		else
			rightArrow.SetActive (true);
	}

	public void setLeft()
	{
		// Steps back one page, clamped at 0, then setPage refreshes the page and the arrows.
		// Called on page 0, it just reapplies page 0.
		int pageIndex = pageToggle.SelectedIndex;
		pageIndex --;
		if (pageIndex < 0)
			pageIndex = 0;
		pageToggle.SelectedIndex = pageIndex;
		setPage ();
	}

	public void setRight()
	{
		// Steps forward one page, clamped at index 4 to match the right-arrow check in setPage.
		int pageIndex = pageToggle.SelectedIndex;
		pageIndex ++;
		if (pageIndex > 4)
			pageIndex = 4;
		pageToggle.SelectedIndex = pageIndex;
		setPage ();
	}

	public void closePop()
	{
		// Only hides the popup; OnEnable recomputes the amounts when it is shown again.
		gameObject.SetActive (false);
	}
}
