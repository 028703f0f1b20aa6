/*
 * Runs the betting countdown. setTimer clears the BaccaratManager end flags, shows the place-bets
 * message and animations, and starts two coroutines: a per-second label countdown and a per-frame
 * radial fill. When the count reaches 0, timer sets isBetTimeEnd and invokes the callback.
 * stopTimer ends both coroutines early without the callback and shows a stop-betting message that
 * is destroyed after two seconds.
 */
using UnityEngine;
using System.Collections;
#pragma warning disable 0618
public class BaccaratBetTimer : MonoBehaviour {
	tk2dTextMesh timeLabel;
	tk2dRadialSprite timerCircle;
    public GameObject betTimeMsg;
	ObjectCallBack callBack;
	int _timeCount = 0;
	/// <summary>
	/// Setting the count also rewrites and commits the label, so Awake must have found timeLabel
	/// before any assignment.
	/// </summary>
	public int timeCount {
		get { return _timeCount; }
		set {
			_timeCount = value;
			timeLabel.text = _timeCount.ToString();
			timeLabel.Commit();
		}
	}

	public float maxTime;
	N_SoundPlayer sndPlayer;

    GameObject betMesgObj;

    public Spine.Unity.SkeletonAnimation lightAni;
    public Spine.Unity.SkeletonAnimation bgAni;

    BaccaratManager baccartManager;
	// Use this for initialization
	void Awake () {
		timeLabel = transform.Find("timeLabel").GetComponent<tk2dTextMesh>();
		timerCircle = transform.Find("timerBg").GetComponent<tk2dRadialSprite>();
		baccartManager = GameObject.FindObjectOfType<BaccaratManager>();
		sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();
	}

	void Start () {
		setTimeZero();
	}

	// Update is called once per frame
	void Update () {
	}

	public void stopTimer() {
		if (sndPlayer == null) {
			sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();
		}
		sndPlayer.playSound((int)SOUND_BACCARAT.stopBet);

		// Stopping the coroutines here means timer never reaches its callback.
		StopAllCoroutines();
		timeCount = 0;
		timerCircle.Value = 1;
		baccartManager.isBetTimeEnd = true;
        // Once the two-second Destroy has run, the reference compares equal to null, so a later
        // call instantiates a fresh message.
        if (betMesgObj == null)
        {
            betMesgObj = GameObject.Instantiate(betTimeMsg);
        }
        betMesgObj.transform.localPosition = new Vector3(betMesgObj.transform.localPosition.x, betMesgObj.transform.localPosition.y, 10);
        tk2dSprite betMsgSprite = betMesgObj.GetComponent<tk2dSprite>();
        betMsgSprite.spriteId = betMsgSprite.GetSpriteIdByName("room_text_stopBetting");

        bgAni.state.SetAnimation(0, "all_idle", false);

        N_tk2dSpriteFader fader = betMesgObj.GetComponent<N_tk2dSpriteFader>();
        fader.setColor(new Color(1, 1, 1, 1));
        Destroy(betMesgObj, 2f);
    }

	void setTimeZero() {
		timeCount = 0;
		timerCircle.Value = 1;
	}
	public void setTimer (byte p_time, ObjectCallBack p_callBack = null) 
	{
		if (baccartManager == null) {
			baccartManager = GameObject.FindObjectOfType<BaccaratManager>();
		}
		if (sndPlayer == null) {
			sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();
		}
		baccartManager.isBetTimeEnd = false;
		baccartManager.isGameResult = false;

		timeCount = p_time; 
		// nowTime and maxTime start equal, so the circle starts empty and fills toward 1.
		nowTime = timeCount; 
		maxTime = nowTime;
		callBack = p_callBack;	


        if (betMesgObj == null) {
            betMesgObj = GameObject.Instantiate(betTimeMsg);
        }
        betMesgObj.transform.localPosition = new Vector3(betMesgObj.transform.localPosition.x, betMesgObj.transform.localPosition.y, 10);
        tk2dSprite betMsgSprite = betMesgObj.GetComponent<tk2dSprite>();
        betMsgSprite.spriteId = betMsgSprite.GetSpriteIdByName("room_text_placeYourBets");
        lightAni.gameObject.SetActive(true);
        lightAni.Reset();
        bgAni.state.SetAnimation(0, "all_on", true);

        N_tk2dSpriteFader fader = betMesgObj.GetComponent<N_tk2dSpriteFader>();
        fader.setFadeAni(999, 0x3c);
        // Earlier coroutines are stopped first, so a restart never runs two countdowns at once.
        StopAllCoroutines();

        StartCoroutine(circleTimer());
		StartCoroutine(timer());
		sndPlayer.playSound((int)SOUND_BACCARAT.betTimer);
	}

	float nowTime; 
	/// <summary>
	/// Example: with 10 seconds, the fill is 0.25 after 2.5 seconds. A time of 0 skips the loop and
	/// leaves the fill as it was.
	/// </summary>
	IEnumerator circleTimer () 
	{
		while (nowTime > 0) {
			timerCircle.Value = 1 - nowTime/maxTime;
			nowTime -= Time.deltaTime;
			yield return 0;
		}
	}

	IEnumerator timer () 
	{
		while (timeCount > 0) {
			yield return new WaitForSeconds(1.0f);
			timeCount --;

			// The last three ticks (3, 2, 1) play one sound, earlier ticks play another, and
			// reaching 0 plays none.
			if (timeCount <= 3 && timeCount != 0) {
				sndPlayer.playSound((int)SOUND_BACCARAT.readyToFood);
			} else if (timeCount != 0) {
				sndPlayer.playSound((int)SOUND_BACCARAT.betTimerCurr);
			}
		}
		timeCount = 0;
		baccartManager.isBetTimeEnd = true;

		if (callBack != null) {
			callBack.Invoke();
		}
	}
}
