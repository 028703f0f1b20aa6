/*
 * Fills a three-page roulette pay table popup with text from StringPack once on Awake, then lets
 * the player step through the pages. The toggle group's selected index is the only record of the
 * current page: setLeft and setRight clamp and write it, and setPage shows the matching page and
 * hides any arrow that would move past an end.
 */
using UnityEngine;

public class RLPayTable : MonoBehaviour {
	/// <summary>
	/// Each label array is filled by index from a StringPack array, so that string array must be at
	/// least as long as the labels bound here.
	/// </summary>
	public SysFontText[] sysfontPage0BetNames;
	public SysFontText[] sysfontPage0;
	public SysFontText[] sysfontPage1BetNames;
	public SysFontText[] sysfontPage1PayOuts;
	public SysFontText[] sysfontPage2;

	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;

	void Awake() {
		initPageTxt();
	}

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// Runs from Awake so the labels have text before the popup first draws. sysfontPage1PayOuts
	/// needs at least 14 entries and sysfontPage2 at least 10, because they are indexed directly.
	/// </summary>
	void initPageTxt() {
		for (int i = 0; i < sysfontPage0BetNames.Length; i++) {
			sysfontPage0BetNames[i].Text = StringPack.STRING_ROULETTE_BETNAME[i];
		}

		for (int i = 0; i < sysfontPage0.Length; i++) {
			sysfontPage0[i].Text = StringPack.STRING_ROULETTE_BASIC[i];
		}

		for (int i = 0; i < sysfontPage1BetNames.Length; i++) {
			sysfontPage1BetNames[i].Text = StringPack.STRING_ROULETTE_BETNAME[i];
		}

		sysfontPage1PayOuts[0].Text = StringPack.STRING_ROULETTE_BETNAME[0];
		sysfontPage1PayOuts[1].Text = StringPack.STRING_ROULETTE_PAYOUT[0];
		sysfontPage1PayOuts[2].Text = StringPack.STRING_ROULETTE_PAYOUT[0];

		// Slots 3 to 13 pass a pair of integers, such as 35 and 1, into one format string. The
		// second value is 1 on every row.
		sysfontPage1PayOuts[3].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 35, 1);
		sysfontPage1PayOuts[4].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 2, 1);
		sysfontPage1PayOuts[5].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 17, 1);
		sysfontPage1PayOuts[6].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 2, 1);
		sysfontPage1PayOuts[7].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 11, 1);
		sysfontPage1PayOuts[8].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 1, 1);
		sysfontPage1PayOuts[9].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 8, 1);
		sysfontPage1PayOuts[10].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 1, 1);
		sysfontPage1PayOuts[11].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 6, 1);
		sysfontPage1PayOuts[12].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 1, 1);
		sysfontPage1PayOuts[13].Text = string.Format(StringPack.STRING_ROULETTE_PAYOUT[1], 5, 1);

		sysfontPage2[0].Text = StringPack.STRING_ROULETTE_JACKPOT[0];
		// Rows 1 to 4 and 5 to 8 reuse two format strings with one integer each. The integers
		// count down, for example 10, 9, 8, 7.
		sysfontPage2[1].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[1], 10);
		sysfontPage2[2].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[1], 9);
		sysfontPage2[3].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[1], 8);
		sysfontPage2[4].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[1], 7);
		sysfontPage2[5].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[2], 10);
		sysfontPage2[6].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[2], 6);
		sysfontPage2[7].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[2], 3);
		sysfontPage2[8].Text = string.Format(StringPack.STRING_ROULETTE_JACKPOT[2], 1);
		sysfontPage2[9].Text = StringPack.STRING_ROULETTE_JACKPOT[3];

	}

	/// <summary>
	/// With three pages, index 0 hides the left arrow and index 2 hides the right one. A single
	/// page hides both.
	/// </summary>
	public void setPage() {
		N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);

		if (pageToggle.SelectedIndex == 0) {
			leftArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
		}

		if (pageToggle.SelectedIndex == pages.Length - 1) {
			rightArrow.SetActive(false);
		} else {
			rightArrow.SetActive(true);
		}
	}
	
	/// <summary>
	/// On page 0 the index stays 0, but setPage still runs and refreshes the arrows.
	/// </summary>
	public void setLeft() {
		int index = pageToggle.SelectedIndex;
		index--;
		if (index < 0) {
			index = 0;
		}
		pageToggle.SelectedIndex = index;
		setPage();
	}

	public void setRight() {
		int index = pageToggle.SelectedIndex;
		index++;
		if (index > pages.Length - 1) {
			index = pages.Length - 1;
		}
		pageToggle.SelectedIndex = index;
		setPage();
	}

	public void closePop() {
		gameObject.SetActive(false);
	}
}
