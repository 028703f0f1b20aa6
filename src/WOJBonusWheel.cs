/*
 * Drives one of three eight-segment bonus wheels, with wheelIndex choosing its role: wheel 0
 * decides between chips and free spins, wheel 1 supplies a multiplier, and wheel 2 supplies the
 * final multiplier and the payout. initWheelInfo loads the server packet's bet, this wheel's
 * result index and the shared board, then labels the segments. OnClickSpin raises the wheel in
 * front of its siblings and tweens its angle so it stops on the result segment; onRotStop then
 * shows the result and reveals the next wheel's labels. Wheels read each other through
 * wojBonusGame.wheelItems, so wheel 0 must be initialised before wheel 1, and wheel 1 must have
 * stopped before wheel 2 pays out.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;


public class WOJBonusWheel : MonoBehaviour {
	public WOJBonusGame wojBonusGame;
	public int wheelIndex;
	public GameObject WheelInfo;
	/// <summary>
	/// Segment the server chose for this wheel, 0 to 7. It sets the stop angle and indexes this
	/// wheel's row of board.
	/// </summary>
	private int resultIndex;
	/// <summary>
	/// Bet from the packet, kept so wheel 2 can multiply it by both wheels' multipliers.
	/// </summary>
	private uint betMoney;

	public GameObject coverContentObj;	
	//type [wheelCount, 8]
	public byte [,] board;
	/// <summary>
	/// Reset to 5 on every init. Only wheel 0 overwrites it, through SetWheelType, so on other
	/// wheels it stays 5.
	/// </summary>
	public int firstWheelType = -1;//0: chip at wheelItems[0]	1: spin at wheelItems[0]
	private int w_index = 2;
	
	/// <summary>
	/// 360 degrees split into 8 equal segments.
	/// </summary>
	private float oneAngle = 45;
	public Transform resultBg;
	public Transform darkBg;
	public Transform wheelObj;
	public Transform wheelCollPre;
	
			
	// Use this for initialization
	void Start () {
		
	}
	
	void Awake (){
		
	}
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable()
	{
		
	}
	/// <summary>
	/// Labels are children of WheelInfo named "0" to "7", one per segment.
	/// </summary>
	public void enableWheelInfo()
	{
		for (int i = 0;i < 8; i ++)
		{
			WheelInfo.transform.FindChild(""+i).transform.gameObject.SetActive(true);
		}
	}
	public void disableWheelInfo()
	{
		for (int i = 0;i < 8; i ++)
		{
			WheelInfo.transform.FindChild(""+i).transform.gameObject.SetActive(false);
		}		
	}
	/// <summary>
	/// Hides whichever cover texts and labels this wheel shows only once a result is known.
	/// </summary>
	private void initTextSetting()
	{
		if (wheelIndex == 0)// bet
		{
			coverContentObj.transform.FindChild("chip").gameObject.SetActive(false);
			coverContentObj.transform.FindChild("spin").gameObject.SetActive(false);
		}
		if (wheelIndex == 1)// bet  bonus
		{
			coverContentObj.transform.FindChild("chip").gameObject.SetActive(false);
			coverContentObj.transform.FindChild("spin").gameObject.SetActive(false);
			coverContentObj.transform.FindChild("cnt").gameObject.SetActive(false);
			disableWheelInfo();			
		}
		if (wheelIndex == 2) //bonus
		{
			coverContentObj.transform.FindChild("cnt").gameObject.SetActive(false);
			disableWheelInfo();			
		}		
	}
	/// <summary>
	/// The packet's board rows are indexed by wheelIndex, and each row holds the eight segment
	/// values.
	/// </summary>
	public void initWheelInfo(MPSC_SL75_BONUS_INFO pck)
	{
		resultBg.gameObject.SetActive(false);
		darkBg.gameObject.SetActive(false);
		
		betMoney = pck.bonusInfo.dwBetMoney;
		resultIndex = pck.bonusInfo.bResultIndex[wheelIndex];
		board = pck.bonusInfo.bWheelBoard;
		
		
		initTextSetting();
		// Clears any type left from an earlier round before wheel 0 works out the new one.
		firstWheelType = 5;
		if (wheelIndex == 0){
			SetWheelType();
		}
		
		
		for (int	i = 0; i < 8; i ++)
		{
			WheelInfo.transform.FindChild("" + i).transform.gameObject.SetActive(false);
		}	
						
		for (int i = 0; i < 8; i ++)
		{
			if (wheelIndex == 1) //Bonus
			{
				// Reads wheel 0's type, so it is only current if wheel 0 ran initWheelInfo first;
				// otherwise this branch sees 5 and shows spin labels.
				if (wojBonusGame.wheelItems[0].firstWheelType == 0) //chip
				{
					byte g_val = pck.bonusInfo.bWheelBoard[wheelIndex,i];
					this.WheelInfo.transform.FindChild(""+i).transform.FindChild("bet").gameObject.SetActive(true);
					this.WheelInfo.transform.FindChild(""+i).transform.FindChild("spin").gameObject.SetActive(false);
					// A chip segment shows the bet icon and "x N" as a bet multiplier. A spin
					// segment shows only the number.
					this.WheelInfo.transform.FindChild(""+i).transform.FindChild("cnt").gameObject.GetComponent<tk2dTextMesh>().text = string.Format("{0}{1}","x ",g_val);
					this.WheelInfo.transform.FindChild(""+i).transform.gameObject.SetActive(true);																						
				}
				else
				{
					byte g_val = pck.bonusInfo.bWheelBoard[wheelIndex,i];						
					this.WheelInfo.transform.FindChild(""+i).transform.FindChild("bet").gameObject.SetActive(false);
					this.WheelInfo.transform.FindChild(""+i).transform.FindChild("spin").gameObject.SetActive(true);		
					this.WheelInfo.transform.FindChild(""+i).transform.FindChild("cnt").gameObject.GetComponent<tk2dTextMesh>().text = string.Format("{0}{1}","" ,g_val);
					this.WheelInfo.transform.FindChild(""+i).transform.gameObject.SetActive(true);										
				}						
			}
			if (wheelIndex == 2) //END Bonus
			{
				byte g_val = pck.bonusInfo.bWheelBoard[wheelIndex,i];					
				this.WheelInfo.transform.FindChild(""+i).transform.FindChild("cnt").gameObject.GetComponent<tk2dTextMesh>().text = string.Format("{0}{1}","x ",g_val);
				this.WheelInfo.transform.FindChild(""+i).transform.gameObject.SetActive(true);										
			}
		}
	}
	
	public void SetWheelType()
	{
		if (wheelIndex == 0)//bet wheel
		{
			// Even segments give chips and odd segments give spins. For example, resultIndex 5
			// gives type 1.
			if ((resultIndex == 0) || (resultIndex == 2) || (resultIndex == 4) || (resultIndex == 6) )
			{
				firstWheelType = 0;	//bet
			}
			else
			{
				firstWheelType = 1;	//bonus
			}
		}	
	}
	
	public void OnClickSpin()
	{
		ChangeWheelDepth();
		// The tween moves to an absolute angle, so resetting to 0 makes every spin cover the same
		// number of turns.
		wheelObj.GetComponent<WOJWheelRot>().angle = 0;
		// Target for resultIndex 3: -720 - (360 - 135) = -945, which is two full turns plus 225
		// degrees more. For resultIndex 0 the target is -1080, exactly three turns.
		RotRotateTo(wheelObj.GetComponent<WOJWheelRot>(),-720 - (360 - (oneAngle*resultIndex)),0,2.8f, EaseType.EaseOutCubic, onRotStop);
	}
	
	/// <summary>
	/// The spinning wheel goes to z -24 and the other two to -12 and 0, which reorders their depth
	/// so this wheel sits in front.
	/// </summary>
	public void ChangeWheelDepth()
	{
		if (wheelIndex == 0)
		{
			Transform t_wheel = wojBonusGame.wheelItems[1].transform;
			Transform e_wheel = wojBonusGame.wheelItems[2].transform;
			
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -24.0f);
			
			t_wheel.localPosition = new Vector3(t_wheel.localPosition.x, t_wheel.localPosition.y, -12.0f);
			
			e_wheel.localPosition = new Vector3(e_wheel.localPosition.x, e_wheel.localPosition.y, 0f);
		}
		if (wheelIndex == 1)
		{
			Transform t0_wheel = wojBonusGame.wheelItems[0].transform;
			Transform t2_wheel = wojBonusGame.wheelItems[2].transform;
			
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -24.0f);
			
			t0_wheel.localPosition = new Vector3(t0_wheel.localPosition.x, t0_wheel.localPosition.y, -12.0f);
			
			t2_wheel.localPosition = new Vector3(t2_wheel.localPosition.x, t2_wheel.localPosition.y, 00);			
		}
		if (wheelIndex == 2)
		{
			Transform t0_wheel = wojBonusGame.wheelItems[0].transform;
			Transform t1_wheel = wojBonusGame.wheelItems[1].transform;
			
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -24.0f);
			
			t0_wheel.localPosition = new Vector3(t0_wheel.localPosition.x, t0_wheel.localPosition.y, 00);

			t1_wheel.localPosition = new Vector3(t1_wheel.localPosition.x, t1_wheel.localPosition.y, - 12.0f);
		}		
	}
	
	public void StartResultEvent()
	{
		resultBg.gameObject.SetActive(true);
		darkBg.gameObject.SetActive(true);
        // The overlay starts at triple size and shrinks to normal over 0.3 seconds, giving a
        // pop-in effect.
        resultBg.localPosition = new Vector3(0f, 0f, resultBg.localPosition.z);
        resultBg.localScale = new Vector3(3f, 3f, 0f);

        HotweenAnimation.ScaleTo(resultBg, new Vector3(1f,1f,1f), 0f, 0.3f, EaseType.EaseInCirc, null);

		WOJManager.sndPlayer.playSound((int)sndKind.IN_WHEEL_STOP_SPIN);
		
	}
	
	/// <summary>
	/// Runs as the tween's completion callback once the wheel stops on its result.
	/// </summary>
	public void onRotStop()
	{
		StartResultEvent();
		if (wheelIndex == 0)//bet chip wheel
		{
			Debug.Log("resultidx : " + resultIndex);	
			if (firstWheelType == 0)//chip
			{
				coverContentObj.transform.FindChild("chip").gameObject.SetActive(true);
				coverContentObj.transform.FindChild("spin").gameObject.SetActive(false);					
				
				// The result type is stored on the manager so wheel 2 knows whether to pay money
				// or free spins.
				wojBonusGame.wwManager.CurrentBonusGameResultType = 0;
			}
			else
			{
				coverContentObj.transform.FindChild("chip").gameObject.SetActive(false);
				coverContentObj.transform.FindChild("spin").gameObject.SetActive(true);		
				
				wojBonusGame.wwManager.CurrentBonusGameResultType = 1;
			}
			// Unlocking the next wheel's labels gives the wheels their play order: 0, then 1, then
			// 2.
			wojBonusGame.wheelItems[1].enableWheelInfo();
		}	
		if (wheelIndex == 1)	// bonus
		{
			wojBonusGame.wheelItems[2].enableWheelInfo();						
			coverContentObj.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = "x " + this.board[1,resultIndex];
			this.coverContentObj.transform.FindChild("cnt").gameObject.SetActive(true);

			if (wojBonusGame.wheelItems[0].firstWheelType == 0)
			{
				this.coverContentObj.transform.FindChild("chip").gameObject.SetActive(true);
				this.coverContentObj.transform.FindChild("spin").gameObject.SetActive(false);								
			}
			else
			{
				this.coverContentObj.transform.FindChild("chip").gameObject.SetActive(false);
				this.coverContentObj.transform.FindChild("spin").gameObject.SetActive(true);				
				
			}			
			
		}
		if (wheelIndex == 2)	// BonusGame Result
		{		
			coverContentObj.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = "x " + this.board[2,resultIndex];
			this.coverContentObj.transform.FindChild("cnt").gameObject.SetActive(true);

			if (wojBonusGame.wwManager.CurrentBonusGameResultType == 0)
			{
				// Values are widened to long before multiplying. For example, a bet of 100 times 3
				// times 2 gives 600. The uint bet times two bytes cannot overflow a long.
				long g_val = (long)betMoney;
				long h_val = (long)board[2,resultIndex];
				// Uses wheel 1's own board and resultIndex, so wheel 1 must already have been
				// initialised.
				long i_val = (long)wojBonusGame.wheelItems[1].board[1, wojBonusGame.wheelItems[1].resultIndex];
				wojBonusGame.wwManager.CurrentBonusGameResultMoney = g_val*h_val*i_val;
			}
			else
			{
				byte g_val = board[2,resultIndex];
				byte h_val = wojBonusGame.wheelItems[1].board[1, wojBonusGame.wheelItems[1].resultIndex];
				// The byte values are promoted to int when multiplied, so 10 times 5 gives 50
				// without wrapping at 255.
				wojBonusGame.wwManager.CurrentBonusGameResultFreeSpin = (g_val*h_val);
			}			
			
		}		
	}
	
	
	/// <summary>
	/// timeScale is passed to HOTween.To as the tween's duration in seconds. The "angle" property
	/// is looked up on WOJWheelRot by name, and the callback fires when the tween completes.
	/// </summary>
	public Tweener RotRotateTo(WOJWheelRot R, float fAng, float delay, float timeScale, EaseType ease, TweenDelegate.TweenCallback function=null)
	{
		TweenParms parms = new TweenParms();
		
		parms.Prop("angle", fAng);
		
		parms.Ease(ease);
		parms.Delay(delay);
		parms.OnComplete(function);
		
		Tweener t = HOTween.To(R, timeScale, parms);
		
		// HOTween.Play() with no arguments resumes every tween it manages, not only this one.
		HOTween.Play();
		
		return t;
	}
		
	
	
	/// <summary>
	/// Creates 15 copies of the collider prefab under the wheel. Each is rotated a further 45
	/// degrees clockwise and named by its index, so from index 8 onward they repeat the angles of 0
	/// to 6.
	/// </summary>
	void initWheel(){
		for(int i = 0; i < 15;i++) {
			Transform wheel = (Transform)Instantiate(wheelCollPre);
			wheel.parent = wheelObj;
			wheel.localPosition = Vector3.zero;
			wheel.localScale = Vector3.one;
			wheel.localEulerAngles = new Vector3(0,0,-oneAngle*i);
			
			wheel.name = i.ToString();

		}
	}

}
