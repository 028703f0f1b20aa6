/*
 * Runs a double-up bonus round. Enabling the object slides its panel and Spine character into
 * view, then lets the player pick left, pick right or collect. A pick sends the choice to the game
 * server, and setResult takes the reply, stores the returned amount in winMoney and plays the
 * matching success or fail animation. Spine Complete handlers chain the next steps: a win plays a
 * reset animation and reopens the buttons with the new amount, while a loss slides the UI out.
 * When moveOutUI finishes, it deactivates the object and hands winMoney to PirateManager before
 * zeroing it.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;

public class PirateDoubleUp : MonoBehaviour {

	public GameObject collectBt;
	public SkeletonAnimation ani;
	public GameObject selectBts;

	PirateManager pirateManager;
	PirateObjManager objManager;
	public tk2dSprite bgSpr;
	public Transform uiObj;
	public Transform aniTran;

	public N_UITKTextNumUpdater betTxt;
	public tk2dTextMesh winTxt;
	/// <summary>
	/// The current stake on screen; each server reply overwrites it, and it is cleared after the
	/// close.
	/// </summary>
	public long winMoney;
	/// <summary>
	/// Side of the last pick, 0 for left and 1 for right; setResult reads it to choose which side's
	/// animation plays.
	/// </summary>
	byte tChoice;

	// Use this for initialization
	void Awake () {
		objManager = FindObjectOfType<PirateObjManager> ();
		pirateManager = FindObjectOfType<PirateManager> ();

		// On screens that are not 4:3, the whole popup is scaled to 0.75 and lowered, and uiObj is
		// scaled by 1.2 inside it, so its net scale is 0.9.
		if(!N_Utils.is4x3Resolution())
		{
			transform.localScale = new Vector3 (0.75f, 0.75f, 1);
			transform.localPosition = new Vector3 (0, -128.7f, transform.localPosition.z);
			uiObj.localScale = new Vector3 (1.2f, 1.2f, 1);
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		PirateManager.sndPlayer.playSound(7);
		PirateManager.sndPlayer.playSound(10);
		StartCoroutine (moveInUI());
	}

	IEnumerator moveInUI()
	{
		bgSpr.color = new Color (0, 0, 0, 0.5f);
		setMoneyTxt();
		// The panel starts 600 units below its rest spot and the character 600 above, and both
		// tween into place over 1.5 seconds.
		uiObj.localPosition = new Vector3 (0, -600, uiObj.localPosition.z);
		aniTran.localPosition = new Vector3 (0, 600, aniTran.localPosition.z);
		selectBts.SetActive (false);
		collectBt.SetActive (false);
		HotweenAnimation.MoveTo (uiObj, new Vector3 (0, -133.4f, uiObj.localPosition.z), 0, 1.5f, Holoville.HOTween.EaseType.EaseInOutBack);
		HotweenAnimation.MoveTo (aniTran, new Vector3 (0, 0, aniTran.localPosition.z), 0, 1.5f, Holoville.HOTween.EaseType.EaseInOutBack);

		yield return 0;
		setBaseAni ();

		// Waiting 1.55 seconds, just past the 1.5 second tweens, keeps the buttons hidden until
		// the movement ends.
		yield return new WaitForSeconds(1.55f);
		selectBts.SetActive (true);
		collectBt.SetActive (true);
	}

	void setBaseAni()
	{
		ani.state.SetAnimation(0, "base", true);
	}

	public void setResult(MPSC_SL66_DOUBLE_BONUS_RES pck)
	{
		Debug.Log (" MPSC_SL66_DOUBLE_BONUS_RES "+pck.n64GainMoney.ToString()+" result "+pck.bResult.ToString());
		winMoney = pck.n64GainMoney;
		// A result of 0xff ends the round with a popup whose OK goes back to the lobby; no
		// animation plays, and winMoney has already been overwritten.
		if (pck.bResult == 0xff) 
		{
			PopupManager.Instance.CreatePopup_Ok ("game server disconnected ! ", onDisconnected, false);
			return;
		}

		if (tChoice == 0) 
		{
			if (winMoney > 0) {
				playLeftWin ();
			} else {
				playLeftLose ();
			}
		} else 
		{
			if (winMoney > 0) {
				playRightWin ();
			} else {
				playRightLose ();
			}
		}
		PirateManager.sndPlayer.playSound(5, 0.8f);
	}
				
	public void playRightWin()
	{
		ani.state.SetAnimation(0, "success_right", false);

		// Removing before adding leaves a single subscription, so the handler cannot run twice if
		// it was left attached earlier.
		ani.state.Complete -= winAniComplete;
		ani.state.Complete += winAniComplete;
		PirateManager.sndPlayer.playSound(9, 0.8f);
	}

	public void playLeftWin()
	{
		ani.state.SetAnimation(0, "success_left", false);

		ani.state.Complete -= winAniComplete;
		ani.state.Complete += winAniComplete;
		PirateManager.sndPlayer.playSound(9, 0.8f);
	}

	public void playRightLose()
	{
		ani.state.SetAnimation(0, "fail_right", false);

		ani.state.Complete -= loseAniComplete;
		ani.state.Complete += loseAniComplete;
		PirateManager.sndPlayer.playSound(8, 0.8f);
	}

	public void playLeftLose()
	{
		ani.state.SetAnimation(0, "fail_left", false);

		ani.state.Complete -= loseAniComplete;
		ani.state.Complete += loseAniComplete;
		PirateManager.sndPlayer.playSound(8, 0.8f);
	}

	public void winAniComplete(AnimationState state, int trackIndex, int loopCount)
	{
		// The handler detaches itself first so that the completion of the reset animation does not
		// enter it again.
		ani.state.Complete -= winAniComplete;

		ani.state.SetAnimation(0, "success_reset", false);

		ani.state.Complete -= resetAniComplete;
		ani.state.Complete += resetAniComplete;
	}

	public void loseAniComplete(AnimationState state, int trackIndex, int loopCount)
	{
		ani.state.Complete -= loseAniComplete;
		Debug.Log ("loseAniComplete ");
		StartCoroutine (moveOutUI(1));
	}

	public void clickCollection()
	{
		selectBts.SetActive (false);
		collectBt.SetActive (false);
		if (winMoney > 0) {
			pirateManager.showCointEffect (winMoney);
		}

		StartCoroutine (moveOutUI (0.1f));
	}

	public void resetAniComplete(AnimationState state, int trackIndex, int loopCount)
	{
		ani.state.Complete -= resetAniComplete;
		// Reopening the buttons lets the player double the new winMoney again or collect it.
		selectBts.SetActive (true);
		collectBt.SetActive (true);
		setMoneyTxt ();
		setBaseAni ();
	}

	IEnumerator moveOutUI(float p_delay)
	{
		bgSpr.color = new Color (0, 0, 0, 0);
		selectBts.SetActive (false);
		collectBt.SetActive (false);
		yield return new WaitForSeconds (p_delay);
		HotweenAnimation.MoveTo (uiObj, new Vector3 (0, -600, uiObj.localPosition.z), 0, 1.5f, Holoville.HOTween.EaseType.EaseInOutBack);
		HotweenAnimation.MoveTo (aniTran, new Vector3 (0, 1200, aniTran.localPosition.z), 0, 1.5f, Holoville.HOTween.EaseType.EaseInOutBack);

		yield return new WaitForSeconds(1.55f);
		gameObject.SetActive (false);
		pirateManager.onDoubleUpClose (winMoney);
		winMoney = 0;
	}

	public void onDisconnected()
	{
		NetworkManager.instance.OnGotoCasinoLobby();
	}

	void setMoneyTxt()
	{
		betTxt.setLabelLongTextTween(winMoney, 0, 0.7f, false);
		// winTxt shows what a successful next pick would pay, so a stake of 500 displays 1000.
		winTxt.text = GameManager.Instance.ToStringMoney(winMoney*2, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void clickLeft()
	{
		selectBts.SetActive (false);
		collectBt.SetActive (false);
		sendPacket (0);
	}

	public void clickRight()
	{
		selectBts.SetActive (false);
		collectBt.SetActive (false);
		sendPacket (1);
	}

	public void sendPacket(byte p_choice)
	{
		// The choice is stored before sending so that setResult can match the reply to the chosen
		// side.
		tChoice = p_choice;
		NetworkManager.SendPacketToGame (new MPCS_SL66_DOUBLE_BONUS_REQ {
			HWord = FPPacketSL66.HPD_SL66,
			LWord = FPPacketSL66.MPCS_SL66_DOUBLE_BONUS_REQ_TAG,
			bChoice = p_choice
		});
	}
}
