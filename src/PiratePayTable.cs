/*
 * Fills and pages the pirate slot's pay table. Awake finds the PirateObjManager and loads the
 * fixed text, moving some text when the language type is 1. Each time the table is enabled, it
 * recomputes every payout cell from the current bet chip and the "table_pirate" data. Paging goes
 * through a five-page toggle group, which is clamped and shows the arrows to match.
 */
using UnityEngine;

public class PiratePayTable : MonoBehaviour 
{
	public SysFontText[] pirateSysFonts;

	private PirateObjManager objmanager;
	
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

	void Awake()
	{
		objmanager = FindObjectOfType<PirateObjManager>();
		initText();

		if(ClientInfo.Instance._nLangType == 1) //En
			englishTextAdjust();
	}

	void Start()
	{

	}
	
	void Update()
	{
		
	}

	void OnEnable()
	{
		// Runs on every enable, so the figures follow whatever bet is selected when the table
		// opens.
		setNumTxt();
	}

	void setNumTxt()
	{
		long p_money = objmanager.getBetChip() * objmanager.getSelectedLine();

		// Row i reads data key "bet"+i, so the field order must match the data rows.
		tk2dTextMesh[][] betRows = new tk2dTextMesh[][]{ bet0, bet1, bet2, bet3, bet4, bet5, bet6, bet7, bet8 };
		// Rows 0 to 4 show seven cells and rows 5 to 8 show six, so each array needs at least that
		// many meshes.
		int[] rowCounts = new int[]{ 7, 7, 7, 7, 7, 6, 6, 6, 6 };

		for(int row = 0; row < betRows.Length; ++row)
		{
			string rowKey = "bet" + row;
			for(int col = 0; col < rowCounts[row]; ++col)
			{
				// Each cell is the current bet chip times the table multiplier, e.g. a chip of 100
				// and multiplier 2.5 shows 250 in short form; float.Parse uses the invariant
				// culture.
				betRows[row][col].text = N_Utils.longToKNum((long)(objmanager.getBetChip() * float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_pirate", rowKey, col), System.Globalization.CultureInfo.InvariantCulture)));
			}
		}

		transform.Find("pages/page0/bg1/Sprite0").GetComponent<tk2dSprite>().SetSprite("SS_payTable_scatter");
	}

	void initText()
	{
		for(int i=0; i < pirateSysFonts.Length; ++i)
		{
			// Labels take string pack entries by the same index, so the pack needs at least as
			// many entries as there are fonts.
			pirateSysFonts[i].Text = StringPack.STRING_PIRATESLOT_PAYTABLE[i];
		}
	}

	void englishTextAdjust() //En
	{
		//6번텍스트 4줄 -> 3줄로. 
		//6, 7
		pirateSysFonts[1].transform.position = new Vector3(pirateSysFonts[1].transform.position.x, -150f, pirateSysFonts[1].transform.position.z);
		pirateSysFonts[6].GetComponent<SysFontText>().MaxWidthPixels = 930;
		pirateSysFonts[6].GetComponent<SysFontText>().Alignment = SysFont.Alignment.Center;
		pirateSysFonts[6].transform.position = new Vector3(-460f, 160f, pirateSysFonts[6].transform.position.z);
		pirateSysFonts[7].GetComponent<SysFontText>().MaxWidthPixels = 700;
	}

	public void setPage()
	{
		// Pages run from 0 to 4: the left arrow hides on the first page and the right arrow on the
		// last.
		N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);
		if(pageToggle.SelectedIndex == 0)
		{
			leftArrow.SetActive(false);
		}
		else 
		{
			leftArrow.SetActive(true);
		}

		if(pageToggle.SelectedIndex == 4)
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
		int p_i = pageToggle.SelectedIndex;
		p_i--;

		// Clamps at page 0, so pressing left on the first page just redraws it.
		if(p_i < 0) 
		{
			p_i = 0;
		}	
			
		pageToggle.SelectedIndex = p_i;
		setPage();
	}

	public void setRight()
	{
		int p_i = pageToggle.SelectedIndex;
		p_i++;

		// Clamps at page 4, the last page, to match setPage's arrow rule.
		if(p_i > 4) 
		{
			p_i = 4;
		}	
			
		pageToggle.SelectedIndex = p_i;
		setPage();
	}

	public void closePop()
	{
		gameObject.SetActive(false);
		
	}
}
