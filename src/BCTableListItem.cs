/*
 * A table list row holding buy-in limits and a game table. Its play button passes that table to
 * whatever callback the list has set, and does nothing when none is set.
 */
using UnityEngine;

public class BCTableListItem : MonoBehaviour {
	public int	idx;

	public UILabel lblMinBuyIn;
	public UILabel lblMaxBuyIn;
	public UILabel lblMinMax;

	public GameTable gameTable;

	private long _lMinBuyIn;
	public	long lMinBuyIn
	{
		get { return _lMinBuyIn; }
		set { _lMinBuyIn = value; }
	}
	private long _lMaxBuyIn;
	public 	long lMaxBuyIn
	{
		get { return _lMaxBuyIn; }
		set { _lMaxBuyIn = value; }
	}

	public delegate void CallBack(GameTable gt);
	public CallBack callback = null;

	public void OnClickPlay()
	{
		if(callback != null)
			callback(gameTable);
	}

    public BC5Player[] players;
}
