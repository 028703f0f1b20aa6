/*
 * Holds six result counters. Each property setter writes its value straight into its label, so the
 * display always matches the stored count.
 */
using UnityEngine;

public class BCPopupRecord : MonoBehaviour {
	
	public UILabel lblPlayer;
	public UILabel lblBanker;
	public UILabel lblPlayerPair;
	public UILabel lblBankerPair;
	public UILabel lblTie;
	public UILabel lblTotal;

	private int _player;
	public int player{
		get { return _player; }
		set { _player = value; lblPlayer.text = _player.ToString(); }
	}

	private int _banker;
	public int banker{
		get { return _banker; }
		set { _banker = value; lblBanker.text = _banker.ToString(); }
	}
	
	private int _playerPair;
	public int playerPair{
		get { return _playerPair; }
		set { _playerPair = value; lblPlayerPair.text = _playerPair.ToString(); }
	}

	private int _bankerPair;
	public int bankerPair{
		get { return _bankerPair; }
		set { _bankerPair = value; lblBankerPair.text = _bankerPair.ToString(); }
	}
	
	private int _tie;
	public int tie{
		get { return _tie; }
		set { _tie = value; lblTie.text = _tie.ToString(); }
	}

	private int _total;
	public int total{
		get { return _total; }
		set { _total = value; lblTotal.text = _total.ToString(); }
	}
	
	private void OnClickExit()
	{
		gameObject.SetActive(false);
		
	}
	
	public void Init()
	{
		// Init goes through the setters rather than the backing fields, so the labels also reset
		// to "0".
		player = 0;
		banker = 0;
		playerPair = 0;
		bankerPair = 0;
		tie = 0;
		total = 0;
	}
	

}
