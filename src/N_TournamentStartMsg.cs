/*
 * Shows a tournament prize-pool banner: Start sets the label and tweens the object in from x 1300
 * to 0, then out to -1300, destroying it when the second tween ends.
 */
using UnityEngine;

public class N_TournamentStartMsg : MonoBehaviour
{
	public SysFontText	prizePoolTxt; 
	public tk2dTextMesh	prizeChip;

	// Use this for initialization
	void Start ()
	{
        prizePoolTxt.Text = StringPack.STRING_TOURNAMENT_UI_TEXTS[0];

		moveMsg ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void initView (int p_tournaNum)
	{
		// Looks up the tournament by number and formats its prize pool as money.
		prizeChip.text = GameManager.Instance.ToStringMoney (N_TournamentListPop.findTournaInfo (p_tournaNum).n64PrizePool, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void moveMsg ()
	{
		// 메세지가 흘러가도록
		HotweenAnimation.MoveFromTo (transform, new Vector3 (1300, 75, -600), new Vector3 (0, 75, -600), 0.1f, 0.4f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo (transform, new Vector3 (-1300, 75, -600), 3f, .3f, Holoville.HOTween.EaseType.Linear, () => moveDone ());
	}

	public void moveDone ()
	{
        Destroy(gameObject);
	}
}
