/*
 * Pay table popup. Every time it is enabled, it fills its text from StringPack and its payout
 * amounts from the current bet chip. It pages through five pages, indexes 0 to 4, and hides the
 * left or right arrow at either end.
 */
using UnityEngine;

public class JWPayTable : MonoBehaviour
{
	public SysFontText[] jwSlotSysFonts;
	public tk2dTextMesh[] jwSlotMultiplePayFonts;

	JWManager jwManager;
	JWObjManager jwObjManager;

	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;

	void Awake()
	{
		jwManager = FindObjectOfType<JWManager>();
		jwObjManager = FindObjectOfType<JWObjManager>();
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnEnable()
	{
		initText();
		setNumTxt();
	}

	void setNumTxt()
	{
	}

	void initText()
	{
		for (int i = 0; i < jwSlotSysFonts.Length; i++)
		{
			// STRING_JWSLOT_PAYTABLE must have at least as many entries as jwSlotSysFonts.
			jwSlotSysFonts[i].Text = StringPack.STRING_JWSLOT_PAYTABLE[i];
		}

		for (int i = 0; i < jwSlotMultiplePayFonts.Length; i++)
		{
			// Payout is the symbol multiplier times the current chip; a multiplier of 50 with a
			// chip of 1000 shows 50000.
			jwSlotMultiplePayFonts[i].text = GameManager.Instance.ToStringMoney(jwManager.symbolBetArr[i] * jwObjManager.getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		}
	}

	public void setPage()
	{
		// Shows only the page at the selected index, then hides the arrow at page 0 or page 4.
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
		// Steps stay within pages 0 to 4, so clicking past either end keeps the current page.
		int _i = pageToggle.SelectedIndex;
		_i--;
		if(_i < 0)
		{
			_i = 0;
		}
		pageToggle.SelectedIndex = _i;

		setPage();
	}

	public void setRight()
	{
		int _i = pageToggle.SelectedIndex;
		_i++;
		if(_i > 4)
		{
			_i = 4;
		}
		pageToggle.SelectedIndex = _i;

		setPage();
	}

	public void closePop()
	{
		gameObject.SetActive(false);
	}
}
