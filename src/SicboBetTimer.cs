/*
 * Runs the Sicbo betting countdown. setTimer resets the SicboManager flags and starts two
 * coroutines: one fills the radial sprite smoothly, and the other ticks the label once per second
 * with sounds, then marks betting ended and invokes the callback. A "place your bets" message is
 * instantiated and pulsed. stopTimer ends betting early without invoking the callback, shows "stop
 * betting" at full alpha, and destroys that message after 2 s.
 */
using UnityEngine;
using System.Xml.Serialization;

using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class SicboBetTimer : MonoBehaviour {

	tk2dTextMesh timeLabel;
	tk2dRadialSprite timerCircle;

	public GameObject betTimeMsg;

	/// <summary>
	/// Invoked only when the countdown reaches zero on its own.
	/// </summary>
	ObjectCallBack callBack = null; 
	int _timeCount = 0;

	public float maxTime;

	N_SoundPlayer sndPlayer;

	GameObject betMesgObj;
	SicboManager sicboManager;

	// Use this for initialization

	void Awake() {
		timeLabel = transform.Find("timeLabel").GetComponent<tk2dTextMesh>();
		timerCircle = transform.Find("timerBg").GetComponent<tk2dRadialSprite>();

		sicboManager = FindObjectOfType<SicboManager>();
		sndPlayer = FindObjectOfType<N_SoundPlayer>();
	}

	void Start () {
		setTimeZero();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Setting the count also rewrites the label and commits the mesh, so every change is visible
	/// immediately.
	/// </summary>
	public int timeCount {
		set {
			_timeCount = value;
			timeLabel.text = _timeCount.ToString();
			timeLabel.Commit();
		}
		
		get {
			return _timeCount;
		}
	}

	/// <summary>
	/// Remaining seconds as a float for the radial fill. It is seeded from the whole-second count.
	/// </summary>
	float nowTime;

	public void stopTimer() {

		if(sndPlayer == null) {
			sndPlayer = FindObjectOfType<N_SoundPlayer>();
		}

		sndPlayer.playFadeOutSount();

		sndPlayer.playSound(1);

		// This cancels both countdown coroutines, so the callback is not invoked on an early stop.
		StopAllCoroutines();
		timeCount = 0;
		timerCircle.Value = 1;

		sicboManager.isBetTimeEnd = true;




		if(betMesgObj == null) {
			// Once the 2-second Destroy has run, the field compares equal to null, so a later call
			// instantiates a new message.
			betMesgObj = Instantiate(betTimeMsg) as GameObject;
		}
			
		tk2dSprite sprite = betMesgObj.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("room_text_stopBetting");
		
		N_tk2dSpriteFader fader = betMesgObj.GetComponent<N_tk2dSpriteFader>();
		fader.setColor(new Color(1f, 1f, 1f, 1f));

		Destroy(betMesgObj, 2f);

		

	}

	void setTimeZero() {
		timeCount = 0;
		timerCircle.Value = 1;
	}

	public void setTimer(byte p_time, ObjectCallBack p_callBack = null) {

		if(sicboManager == null) {
			sicboManager = FindObjectOfType<SicboManager>();
		}
		
		if(sndPlayer == null) {
			sndPlayer = FindObjectOfType<N_SoundPlayer>();
		}

		sicboManager.isBetTimeEnd = false;
		sicboManager.isGameResult = false;

		timeCount = p_time;
		nowTime = timeCount;

		maxTime = nowTime;

		callBack = p_callBack;

		if(betMesgObj == null) {
			betMesgObj = Instantiate(betTimeMsg) as GameObject;
		}

		tk2dSprite sprite = betMesgObj.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("room_text_placeYourBets");

		N_tk2dSpriteFader fader = betMesgObj.GetComponent<N_tk2dSpriteFader>();
		fader.setFadeAni(999, 60);

	
		// Restarting clears any previous countdown, so calling setTimer again begins from the new
		// time.
		StopAllCoroutines();
		StartCoroutine(circleTimer());
		StartCoroutine(timer());

		sndPlayer.playSound(0);

	}

	IEnumerator circleTimer() {
		while(nowTime > 0) {
			// The fill grows from 0 toward 1. With maxTime 15 and nowTime 12, the value is 1-12/15
			// = 0.2.
			timerCircle.Value = 1-(nowTime/maxTime);
			nowTime -= Time.deltaTime;
			yield return 0;
		}

	}

	IEnumerator timer() {
		while(timeCount > 0) {
			yield return new WaitForSeconds(1);
			timeCount--;

			// Sound 12 plays for the last ticks (3, 2, 1 and 0) and sound 31 plays on the earlier
			// ones. The fade-out is triggered when the count hits 5.
			if(timeCount <= 3) {
				sndPlayer.playSound(12);
			} else {
				AudioManager.Instance.SetSound(31);
			}
			
			if(timeCount == 5) {
				sndPlayer.playFadeOutSount();
			}
		}

		// Betting is marked as ended before the callback runs, so the callback sees the flag
		// already set.
		timeCount = 0;
		sicboManager.isBetTimeEnd = true;

		if(callBack != null) {
			callBack.Invoke();
		} 
	}

}
