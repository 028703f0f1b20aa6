/*
 * Fills the pay-table labels from the localized string pack each time the panel is enabled and
 * pages through three pages with arrow buttons. Entries 10–13 are formatted with payout values
 * from WOJManager's symbolBetArr, and every other label takes its string unchanged.
 */
using System;
using UnityEngine;

public class WOJPayTable : MonoBehaviour
{
	public SysFontText[] wwSlotSysFonts;

	private WOJManager wwManager;

	public GameObject[] pages;

	public tk2dUIToggleButtonGroup pageToggle;

	public GameObject leftArrow;

	public GameObject rightArrow;

	private void Awake()
	{
		wwManager = UnityEngine.Object.FindObjectOfType<WOJManager>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		initText();
		setNumTxt();
	}

	private void setNumTxt()
	{
	}

	/// <summary>
	/// Labels 10–13 use symbolBetArr entries 9, 8, 7 and 10 in that order. The other labels take
	/// the string of the same index, so the string array must be at least as long as the label
	/// array.
	/// </summary>
	private void initText()
	{
		for (int i = 0; i < wwSlotSysFonts.Length; i++)
		{
			if (i != 10 && i != 11 && i != 12 && i != 13)
			{
				wwSlotSysFonts[i].Text = StringPack.STRING_WOJSLOT_PAYTABLE[i];
			}
		}
		wwSlotSysFonts[10].Text = string.Format(StringPack.STRING_WOJSLOT_PAYTABLE[10], wwManager.symbolBetArr[9]);
		wwSlotSysFonts[11].Text = string.Format(StringPack.STRING_WOJSLOT_PAYTABLE[11], wwManager.symbolBetArr[8]);
		wwSlotSysFonts[12].Text = string.Format(StringPack.STRING_WOJSLOT_PAYTABLE[12], wwManager.symbolBetArr[7]);
		wwSlotSysFonts[13].Text = string.Format(StringPack.STRING_WOJSLOT_PAYTABLE[13], wwManager.symbolBetArr[10]);
	}

	/// <summary>
	/// Shows only the selected page. The left arrow hides on page 0 and the right arrow on page 2.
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
		if (pageToggle.SelectedIndex == 2)
		{
			rightArrow.SetActive(false);
		}
		else
		{
			rightArrow.SetActive(true);
		}
	}

	/// <summary>
	/// Clamps at page 0 and refreshes the page even when the index does not change.
	/// </summary>
	public void setLeft()
	{
		int selectedIndex = pageToggle.SelectedIndex;
		selectedIndex--;
		if (selectedIndex < 0)
		{
			selectedIndex = 0;
		}
		pageToggle.SelectedIndex = selectedIndex;
		setPage();
	}

	/// <summary>
	/// Clamps at page 2, the last of the three pages setPage handles.
	/// </summary>
	public void setRight()
	{
		int selectedIndex = pageToggle.SelectedIndex;
		selectedIndex++;
		if (selectedIndex > 2)
		{
			selectedIndex = 2;
		}
		pageToggle.SelectedIndex = selectedIndex;
		setPage();
	}

	public void closePop()
	{
		base.gameObject.SetActive(false);
	}
}
