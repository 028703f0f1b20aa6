/*
 * Marks the player's current hand on a hand-ranking chart and slides the chart in and out of view.
 * SetHandRanking turns a hand code into a marker position on a two-column grid. Show and Hide move
 * the whole object between vecShow and vecHide, record the state in isShow, and toggle goCollision
 * to match.
 */
using UnityEngine;
using Holoville.HOTween;

public class HandRankings : MonoBehaviour {
	public GameObject goSelect;
	public GameObject goCollision;
	private bool _isShow = false;
	/// <summary>
	/// Target positions for the tween: Hide moves to vecHide and Show moves to vecShow, and both
	/// keep y and z at zero.
	/// </summary>
	public 	Vector3 vecHide = new Vector3( -827.0f, 0.0f, 0.0f );
	public 	Vector3 vecShow = new Vector3( -448.0f, 0.0f, 0.0f );
	
	public bool isShow
	{
	    get
	    {
	        return _isShow;
	    }

	    set
	    {
            _isShow = value;
	    }
	}
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Left-column hands sit at x -86 and right-column hands at x 87, with rows at y 179, 82, -15,
	/// -112 and -208. For example, 256 gives (87, 82). Any code not listed hides goSelect, and the
	/// marker is then moved to the origin.
	/// </summary>
	public void SetHandRanking(uint uiHand)
	{
		Vector3 vec = new Vector3( 0.0f, 0.0f, 0.0f );
		switch( uiHand )
		{
		case 2048:	// Royal Straight Flush
			goSelect.SetActive( true );
			vec = new Vector3( (-502.0f)+416.0f, (30.0f)+149.0f, 0.0f );
			break;
		case 1024:	// Straight Flush
			goSelect.SetActive( true );
			vec = new Vector3( (-502.0f)+589.0f, (30.0f)+149.0f, 0.0f );
			break;
		case 512:	// Four of a Kind
			goSelect.SetActive( true );
			vec = new Vector3( (-502.0f)+416.0f, (30.0f)+52.0f, 0.0f );
			break;
		case 256:	// Full House
			goSelect.SetActive( true );
			vec = new Vector3( (-502.0f)+589.0f, (30.0f)+52.0f, 0.0f );
			break;
		case 128:	// Flush
			goSelect.SetActive( true );
			vec = new Vector3( (-502.0f)+416.0f, (30.0f)-45.0f, 0.0f );
			
			break;
		case 64:	// Straight
			goSelect.SetActive( true );
			vec = new Vector3( (-502.0f)+589.0f, (30.0f)-45.0f, 0.0f );
			break;
		case 32:	// Three of a kind
			goSelect.SetActive( true );
			vec = new Vector3( (-502.0f)+416.0f, (30.0f)-142.0f, 0.0f );
			break;
		case 16:	// Two pair
			goSelect.SetActive( true );
			
			vec = new Vector3( (-502.0f)+589.0f, (30.0f)-142.0f, 0.0f );
			break;
		case 8:	// One pair
			goSelect.SetActive( true );
			
			vec = new Vector3( (-502.0f)+416.0f, (30.0f)-238.0f, 0.0f );	
			break;
		case 0:	// High cards
			goSelect.SetActive( true );
			
			vec = new Vector3( (-502.0f)+589.0f, (30.0f)-238.0f, 0.0f );
			break;
		default:
			goSelect.SetActive( false );
			break;
		}

		goSelect.transform.localPosition = vec;
	}
	
	public void Show()
	{
		isShow = true; 
		HotweenAnimation.MoveTo(base.gameObject.transform,vecShow,0.0f,0.3f,EaseType.Linear);
		goCollision.SetActive(true);
	}
	
	public void Hide()
	{
		isShow = false;
		HotweenAnimation.MoveTo(base.gameObject.transform,vecHide,0.0f,0.3f,EaseType.Linear);
		goCollision.SetActive(false);
	}
}
