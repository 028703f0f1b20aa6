/*
 * Drives a bonus gauge and two labels from a bonus-system packet, and resetUI returns all three to
 * their empty state.
 */
using UnityEngine;

public class QHBonusUI : MonoBehaviour {

	public tk2dClippedSprite	gageBar;
	public tk2dTextMesh 		bonusCntTxt;
	public tk2dTextMesh			bonusChipTxt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setBonusUI( MPSC_HO_BONUSSYSTEM_INFO p_pck )
	{
		Debug.Log("MPSC_HO_BONUSSYSTEM_INFO nWinCountForBonus " + p_pck.nWinCountForBonus );
		Debug.Log("p_pck.n64Point " + p_pck.n64Point );

		// Ten wins fill the gauge: 4 wins gives fPer 0.4, so the clip rect keeps the left 0.4 of
		// the sprite's width.
		float fPer = (float)p_pck.nWinCountForBonus / 10.0f;

		gageBar.ClipRect = new Rect(0,0,fPer,1.0f);

		bonusCntTxt.text = p_pck.nWinCountForBonus + " / 10";
		bonusChipTxt.text = GameManager.Instance.ToStringMoney(p_pck.n64Point, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
	}

	public void resetUI()
	{
		gageBar.ClipRect = new Rect(0,0,0,1.0f);
		bonusCntTxt.text = "0 / 10";
		bonusChipTxt.text = "0";
	}
}
