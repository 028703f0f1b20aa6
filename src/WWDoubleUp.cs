/*
 * Runs a double-or-nothing gamble on a win. Enabling it slides the panels in and readies the gun.
 * onWaterClick or onFireClick plays a shot and, 0.4 s later, sends choice 0 or 1 to the game
 * server and hides the panels. setResult plays the outcome and, 3.3 s later, shows a win or lose
 * banner and resets the board; a zero amount ends the round at once. clickCollection slides
 * everything out and hands the final amount to the manager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class WWDoubleUp : MonoBehaviour
{
	private WWObjManager objManager;
	private WWManager wwManager;

	public tk2dUIItem[] togglBts;

	public N_UITKTextNumUpdater betTxt;
	public tk2dTextMesh winTxt;
	/// <summary>
	/// This is the amount at stake. setResult replaces it with the server's gain, and it is cleared
	/// after being handed back on close.
	/// </summary>
	public long winMoney;

	public GameObject uiObj;
	public Transform topUITran;
	public Transform centerUITran;
	public Transform bottomUITran;
	private bool isWater;
	private byte spinResult;
	private float firstScale = 0.75f;

	public tk2dSprite sprResult;

	public Spine.Unity.SkeletonAnimation gun;
	public Spine.Unity.SkeletonAnimation target;


	public BoxCollider missBtCollider;
	public BoxCollider hitBtCollider;
	public N_tk2dSpriteFader whiteFader;

	void Awake()
	{
		objManager = FindObjectOfType<WWObjManager>();
		wwManager = FindObjectOfType<WWManager>();
	}

	void Start()
	{
	}

	void Update()
	{
	}

	void OnEnable()
	{
		WWManager.sndPlayer.stopBGM();
		WWManager.sndPlayer.playSound(9);
		moveInChaPos();
		initGame();
	}

	void initGame()
	{
		// Re-enabled each round because a shot disables both buttons until the next result.
		missBtCollider.enabled = true;
		hitBtCollider.enabled = true;
		//gun
		float y = gun.transform.localPosition.y;
		// Sets the gun height by aspect ratio: 4:3 gives -20, 16:10 gives -100 and 3:2 gives -70;
		// any other ratio keeps the current y.
		if(N_Utils.is4x3Resolution())
			y = -20f;
		else if(N_Utils.is16x10Resolution())
		{
			y = -100f;
		}
		else if(N_Utils.is3x2Resolution())
			y = -70f;
		gun.transform.localPosition = new Vector3(gun.transform.localPosition.x, y, gun.transform.localPosition.z);
		gun.gameObject.SetActive(true);
		gun.AnimationName = "ready";
		gun.loop = true;
		gun.Reset();

		//target
		target.gameObject.SetActive(false);
	}

	void moveInChaPos()
	{
		StartCoroutine(moveInCharInterval());
	}

	IEnumerator moveInCharInterval()
	{
		// Pushes the panels 600 units off-screen. The text parents shift relative to where they
		// are, so moveOutCharInterval must undo the shift or they drift.
		bottomUITran.localPosition = Vector3.down * 600f;
		centerUITran.localScale = Vector3.zero;
		betTxt.transform.parent.localPosition += Vector3.left * 600f;
		winTxt.transform.parent.localPosition += Vector3.right * 600f;

		yield return new WaitForSeconds(1.6f);

		HotweenAnimation.MoveTo(betTxt.transform.parent, betTxt.transform.parent.localPosition + Vector3.right * 600f, 0f,
			1.5f, EaseType.EaseInSine, null);
		HotweenAnimation.MoveTo(winTxt.transform.parent, winTxt.transform.parent.localPosition + Vector3.left * 600f, 0f,
			1.5f, EaseType.EaseInSine, null);
		// The bottom panel holds for 1.49 s, then snaps in over 0.01 s, landing as the other 1.5 s
		// tweens end.
		HotweenAnimation.MoveTo(bottomUITran, Vector3.zero, 1.49f, 0.01f, EaseType.EaseOutBounce, null);
		HotweenAnimation.ScaleTo(centerUITran, Vector3.one, 0f, 1.5f, EaseType.EaseOutBounce, null);

		StartCoroutine(wwManager.RescaleBackground(1f, 0f, 1.5f, false));

		yield return new WaitForSeconds(1.6f);
		setMoneyTxt();
	}

	public void wAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
	}

	public void fAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
	}

	public void startCoinAni()
	{
		isWater = !isWater;
	}

	public void setResult(MPSC_SL67_DOUBLE_BONUS_RES pck)
	{
		Debug.Log(" MPSC_SL67_DOUBLE_BONUS_RES " + pck.n64GainMoney);
		winMoney = pck.n64GainMoney;
		// A result of 255 shows a disconnect popup that leads back to the casino lobby; 0 plays
		// the fail outcome, and any other value plays success.
		if(pck.bResult == 255)
		{
			PopupManager.Instance.CreatePopup_Ok("game server disconnected ! ", new OnCBEvent(onDisconnected), false);
		}
		else
		{
			gun.gameObject.SetActive(false);
			WWManager.sndPlayer.playSound(11);

			if(pck.bResult == 0)
			{
				target.gameObject.SetActive(true);
				target.AnimationName = "fail";
				target.loop = false;
				target.Reset();
				WWManager.sndPlayer.playOneDumpSound(13, 3.3f);
				onCoinAniComplete();

			}
			else
			{
				target.gameObject.SetActive(true);
				target.AnimationName = "success";
				target.loop = false;
				target.Reset();
				WWManager.sndPlayer.playOneDumpSound(12, 3.3f);
				onCoinAniComplete();
			}
			spinResult = pck.bResult;
		}
	}
	public void onDisconnected()
	{
		NetworkManager.instance.OnGotoCasinoLobby ();
	}


	void setMoneyTxt()
	{
		betTxt.setLabelLongTextTween(winMoney, 0f, 0.7f, false);
		// The bet side shows the current amount and the win side shows double it, e.g. 500 shows
		// 1000.
		winTxt.text = GameManager.Instance.ToStringMoney(winMoney * 2, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void onCoinAniComplete()
	{
		StartCoroutine(coinResultInterval());
	}

	IEnumerator coinResultInterval()
	{
		// The banner appears 3.3 s after the result and stays for 1.6 s.
		yield return new WaitForSeconds(3.3f);
		if(winMoney == 0)
		{
			sprResult.SetSprite("western_bulletbonus_text_lose");

		}
		else
		{
			sprResult.SetSprite("western_bulletbonus_text_win");
			WWManager.sndPlayer.playSound(9);
		}
		sprResult.gameObject.SetActive(true);

		yield return new WaitForSeconds(1.6f);

		sprResult.gameObject.SetActive(false);
		topUITran.gameObject.SetActive(true);
		bottomUITran.gameObject.SetActive(true);
		centerUITran.gameObject.SetActive(true);
		setMoneyTxt();
		initGame();
		// A lost round cannot continue, so it is collected immediately with nothing paid.
		if(winMoney == 0)
		{
			clickCollection();
		}
	}
	public void onWaterClick()
	{
		missBtCollider.enabled = false;
		hitBtCollider.enabled = false;
		gun.AnimationName = "shot";
		gun.loop = false;
		gun.Reset();
		WWManager.sndPlayer.playSound(10);
		StartCoroutine(wAttack(0, 0.4f));
	}

	public void onFireClick()
	{
		missBtCollider.enabled = false;
		hitBtCollider.enabled = false;
		gun.AnimationName = "shot";
		gun.loop = false;
		gun.Reset();
		WWManager.sndPlayer.playSound(10);
		StartCoroutine(wAttack(1, 0.4f));

	}

	/// <summary>
	/// Waits 0.4 s into the shot animation before flashing and sending the choice.
	/// </summary>
	IEnumerator wAttack(byte choice, float p_waitTime)
	{
		yield return new WaitForSeconds(p_waitTime);
		whiteFader.setFadeAni(1, 10);
		sendPacket(choice);
	}

	public void wChaAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
	}

	public void fChaAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
	}

	public void sendPacket(byte p_choice)
	{
		// The panels stay hidden until coinResultInterval restores them after the result.
		topUITran.gameObject.SetActive(false);
		bottomUITran.gameObject.SetActive(false);
		centerUITran.gameObject.SetActive(false);
		NetworkManager.SendPacketToGame(new MPCS_SL67_DOUBLE_BONUS_REQ
			{
				HWord = FPPacketSL67.HPD_SL67,
				LWord = FPPacketSL67.MPCS_SL67_DOUBLE_BONUS_REQ_TAG,
				bChoice = p_choice
			}
		);
	}
	public void clickCollection()
	{

		// The coin effect plays only for a positive amount; the slide-out runs either way.
		if(winMoney > 0f)
		{
			WWManager.sndPlayer.playSound(1);
			wwManager.showCointEffect(winMoney);
		}

		StartCoroutine(moveOutCharInterval());
	}

	IEnumerator moveOutCharInterval()
	{
		StartCoroutine(wwManager.RescaleBackground(1.5f, 0f, 1.5f, false));

		HotweenAnimation.MoveTo(betTxt.transform.parent, betTxt.transform.parent.localPosition + Vector3.left * 600f, 0f,
			1.5f, EaseType.EaseInSine, null);
		HotweenAnimation.MoveTo(winTxt.transform.parent, winTxt.transform.parent.localPosition + Vector3.right * 600f, 0f,
			1.5f, EaseType.EaseInSine, null);
		HotweenAnimation.MoveTo(bottomUITran, Vector3.down * 600f, 0f, 1.5f, EaseType.AnimationCurve, null);
		HotweenAnimation.ScaleTo(centerUITran, Vector3.zero, 0f, 0.01f, EaseType.AnimationCurve, null);
		yield return new WaitForSeconds(1.6f);

		// The text parents move back after being tweened 600 units out, so the next slide-in
		// starts from the original spot.
		betTxt.transform.parent.localPosition += Vector3.right * 600f;
		winTxt.transform.parent.localPosition += Vector3.left * 600f;

		gameObject.SetActive(false);
		// Reports the final amount before it is cleared for the next round.
		wwManager.onDoubleUpClose(winMoney);
		winMoney = 0;
	}
}
