using UnityEngine;

public class WOJTopDisplay : MonoBehaviour {

	// Screens of displayObj that WOJManager asks for by name (see the list below and what StartDisplay shows for each)
	public const int SPIN_MODE = 0;				// Text
	public const int SHOW_WIN_MONEY = 2;		// win money, as WOJDoubleUp shows its win
	public const int FREE_SPIN = 4;				// FreeSpin money
	public const int SHOW_END_WIN_MONEY2 = 5;	// second money screen
	public const int BONUS_GAMEING_MODE = 7;	// Final Bonus Stage
	public const int END_GAME_MODE = 8;			// Gamble (double-up opens)
	
	/// <summary>
	/// Top banner screens by index; all are hidden before one is shown, so only one is visible at a
	/// time.
	/// </summary>
	public GameObject[] displayObj;

	// 0 X Text
	// 1 X Lite Jackpot Display
	// 2 X JP Blue
	// 3 O JP Red - 3에 들어있는 childobj
	// 4 O FreeSpin Gold
	// 5 O FreeSpin Silver
	// 6 O FreeSpin Diamond
	// 7 X Final Bonus Stage
	// 8 X Gamble
	// 9 X Mega, Mini, Normal, Monster
	public GameObject[] displayPaylineObj;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void StartDisplay(int index, long chip = 0, int symbolID = 0)
	{
		// The light animation is shared and turns on only for screens 1, 2 and 7.
		GameObject Lite = FindObjectOfType<WOJManager>().wojElectronic.topDisplayAni.gameObject;
		Lite.SetActive(false);
		for(int i=0;i<displayObj.Length;i++)
		{
			displayObj[i].gameObject.SetActive(false);
		}
		for(int i=0;i<displayPaylineObj.Length;i++)
		{
			displayPaylineObj[i].gameObject.SetActive(false);
		}
		
		if(index == 3)
		{
			displayObj[index].gameObject.SetActive(true);
			// Screen 3 holds one child per symbol, named by the symbol id, so symbolID must match
			// a child name.
			displayObj[index].transform.FindChild(""+symbolID).gameObject.SetActive(true);
			displayObj[index].transform.FindChild("cnt").gameObject.
				GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(chip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		else if(index == 0)
		{
			displayObj[index].gameObject.SetActive(true);
		}
		else if(index == 1)
		{
			Lite.SetActive(true);
			displayObj[index].gameObject.SetActive(true);
		}
		else if(index == 2)
		{
			Lite.SetActive(true);
			displayObj[index].gameObject.SetActive(true);
			displayObj[index].transform.FindChild("cnt").gameObject.
				GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(chip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		else if(index == 4)
		{
			displayObj[index].gameObject.SetActive(true);
			displayObj[index].transform.FindChild("cnt").gameObject.
				GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(chip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		else if(index == 5)
		{
			displayObj[index].gameObject.SetActive(true);
			displayObj[index].transform.FindChild("cnt").gameObject.
				GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(chip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		else if(index == 6)
		{
			displayObj[index].gameObject.SetActive(true);
		}
		else if(index == 7)
		{
			Lite.SetActive(true);
			displayObj[index].gameObject.SetActive(true);
			displayObj[index].transform.FindChild("cnt").gameObject.
				GetComponent<tk2dTextMesh>().text = ""+chip;
		}
		else
		{
			// Any other index only shows that screen; an index past the array throws.
			displayObj[index].gameObject.SetActive(true);
		}
	}
}
