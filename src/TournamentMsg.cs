/*
 * Shows tournament status banners: a countdown to the start, the start itself, blind increases,
 * table balancing and break time. Each Set method fills the three labels, fades the panel in and
 * sets _type, which Update reads to decide whether to count _fStartTime down. The matching end or
 * off methods reset _type to None and fade out, except for blind-up, which hides itself after two
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class TournamentMsg : MonoBehaviour 
{
	public UIPanel _panPanel;

	public UISprite _sprBG;

	public UILabel _lblMsg;
	public UILabel _lblTime;
	public UILabel _lblAnte;
	
	public enum eMsgType
	{
		eType_None,
		
		eType_StartTime,
		eType_Start,
		eType_BlindUp,
		eType_BreakTime,
		eType_BreakTimeOver,
	}
	/// <summary>
	/// Current banner mode; only StartTime and BreakTime make Update rewrite _lblTime every frame.
	/// </summary>
	private eMsgType _type;
	/// <summary>
	/// Seconds left in the current countdown, copied from the dwTime passed in and reduced by
	/// Time.deltaTime each frame.
	/// </summary>
	private float _fStartTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch( _type )
		{
		case eMsgType.eType_None:
			break;
		case eMsgType.eType_StartTime:
			_fStartTime -= Time.deltaTime;
			_lblTime.text = GameManager.Instance.ToStringTime( _fStartTime );
			break;
		case eMsgType.eType_Start:
			break;
		case eMsgType.eType_BreakTime:
			_fStartTime -= Time.deltaTime;
			_lblTime.text = "Time left on break : " + GameManager.Instance.ToStringTime( _fStartTime );
			break;
		}
	}
	
	public void SetTournamentStartTime( uint dwTime )
	{
		Show();
		_type = eMsgType.eType_StartTime;

		_lblMsg.text = StringPack.STRING_TOURNAMENT_START_TIME;
		_lblMsg.color = new Color( 1, 1, 1, 1 );
		_lblTime.text = "";
		_lblTime.color = new Color( 1, 0, 0, 1 );
		_lblAnte.text = "";
		_lblAnte.color = new Color( 1, 0, 0, 1 );
		
		_fStartTime = dwTime;
	}

	/// <summary>
	/// Returns false and leaves the banner alone unless the start-time countdown is showing, so
	/// callers can tell whether anything was closed.
	/// </summary>
	public bool OnTournamentStartTimeEnd()
	{
		if( _type != eMsgType.eType_StartTime )
			return false;
		
		_type = eMsgType.eType_None;
		
		Hide();
		return true;
	}	
	
	public void SetTournamentStart()
	{
		Show();
	
		_type = eMsgType.eType_Start;

		_lblMsg.text = StringPack.STRING_TOURNAMENT_START;
		_lblMsg.color = new Color( 1, 1, 1, 1 );
		_lblTime.text = StringPack.STRING_TOURNAMENT_GOOD_LUCK;
		_lblTime.color = new Color( 1, 1, 1, 1 );
		_lblAnte.text = "";
	}

	public void SetTournamentStartEnd()
	{
		_type = eMsgType.eType_None;
		
		Hide();		
	}
	
	public void SetBlindUp( long lSBlind, long lBBlind, long lAnte )
	{
		Show();
		_type = eMsgType.eType_BlindUp;
		
		_lblMsg.text = StringPack.STRING_TOURNAMENT_BLIND_UP;
		_lblMsg.color = new Color( 1, 1, 1, 1 );
		_lblTime.text = string.Format(StringPack.STRING_TOURNAMENT_BlIND,
			GameManager.Instance.ToStringMoney( lSBlind,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL ),
			GameManager.Instance.ToStringMoney( lBBlind,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL ) );
		_lblTime.color = new Color( 1, 0, 0, 1 );
		if( lAnte == 0 )
		{
			_lblAnte.text = "";
		}
		else
		{
			_lblAnte.text = string.Format(StringPack.STRING_TOURNAMENT_ANTE,
				GameManager.Instance.ToStringMoney( lAnte,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL ) );
			_lblAnte.color = new Color( 1, 0, 0, 1 );
		}
		
		// _type stays BlindUp after the coroutine hides the panel, so Update keeps doing nothing
		// until another Set method runs.
		StartCoroutine( "OnBlindUpEnd" );
	}
	
	public void SetBreakTime( uint dwTime )
	{
		Show();
		_type = eMsgType.eType_BreakTime;
		
		
		// _lblTime text is left to Update, which writes the break countdown on the next frame.
		_lblMsg.text = "";
		_lblMsg.color = new Color( 1, 1, 1, 1 );
		
		_fStartTime = dwTime;
		
		_lblTime.color = new Color( 1, 0, 0, 1 );
		_lblAnte.text = "";
	}
	
	public void SetBreakTimeOff()
	{
		_type = eMsgType.eType_None;
		
		Hide();
	}
	
	public void SetBreakTimeOver()
	{
		Show();
	
		_type = eMsgType.eType_BreakTimeOver;

		_lblMsg.text = StringPack.STRING_TOURNAMENT_BREAK_TIME_OVER;
		_lblMsg.color = new Color( 1, 1, 1, 1 );
		_lblTime.text = StringPack.STRING_TOURNAMENT_GOOD_LUCK;
		_lblTime.color = new Color( 1, 1, 1, 1 );
		_lblAnte.text = "";
	}
	
	public void SetBreakTimeOverOff()
	{
		_type = eMsgType.eType_None;
		
		Hide();		
	}
	private IEnumerator OnBlindUpEnd()
	{
		yield return new WaitForSeconds(2.0f);
		Hide();
	}

	public void SetTableBalancing( bool bShow )
	{
		if( bShow == true )
		{
			Show();

			// Reuses the BlindUp mode so Update leaves the "...." text untouched; unlike
			// SetBlindUp, nothing here hides it automatically.
			_type = eMsgType.eType_BlindUp;
		
			_lblMsg.text = StringPack.STRING_TOURNAMENT_TABLE_BALANCING;
			_lblMsg.color = new Color( 1, 1, 1, 1 );
			_lblTime.text = "....";
			_lblTime.color = new Color( 1, 0, 0, 1 );
			_lblAnte.text = "";
		}
		else
		{
			Hide();
		}
	}
	
	
	public void Show()
	{
		// Each call adds a new TweenAlpha that fades from 0 to 1 over 0.5 seconds, and the
		// component is removed after 0.8 seconds; Hide performs the reverse fade the same way.
		TweenAlpha script = this.gameObject.AddComponent<TweenAlpha>();
		
		script.from = 0;
		script.to = 1;
		script.duration = 0.5f;
		Destroy(script, 0.8f);
	}
	
	public void Hide()
	{
		TweenAlpha script = this.gameObject.AddComponent<TweenAlpha>();
		
		script.from = 1;
		script.to = 0;
		script.duration = 0.5f;
		Destroy(script, 0.8f);
	}
}
