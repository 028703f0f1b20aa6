/*
 * Holds a seated player's display data; each property setter stores its value and refreshes the
 * matching label at once.
 */
using UnityEngine;

public class SLPlayer : MonoBehaviour
{
	[SerializeField]
    private string _userName;
	[SerializeField]
	private UILabel lblUserName;
	[SerializeField]
    public TGLabel userMoney;
	[SerializeField]
    protected int _userLv;
	[SerializeField]
    private long _userRakeBack;
	[SerializeField]
	private UILabel lblUserRakeBack;
	[SerializeField]
	private UITexture portrait;
	[SerializeField]
	protected UISprite uiGauge;

    public MS_SeatData sData;
    public int userNo;

	public string userName 
	{
		get { return _userName; }

		set
		{
			_userName = value;			
			// Uses the level current at the moment the name is set: level 5 and the name Ace give
			// "Lv.5 Ace".
			lblUserName.text = "Lv." +_userLv + " " +_userName;
		}
	}

    public long userRakeBack
    {
        get { return _userRakeBack; }

        set
        {
            _userRakeBack = value;
            lblUserRakeBack.text = _userRakeBack.ToString();
        }
    }
}
