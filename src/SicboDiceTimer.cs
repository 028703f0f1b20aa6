/*
 * Counts a label down once per second and plays sound 13 on each tick. At zero it shows "0" and
 * hides its object half a second later. Calling setTimer again restarts the countdown.
 */
using UnityEngine;
using System.Collections;

public class SicboDiceTimer : MonoBehaviour {

	public tk2dTextMesh diceTimer;

	N_SoundPlayer sndPlayer;

	// Use this for initialization
	void Awake () {
		sndPlayer = FindObjectOfType<N_SoundPlayer>();
	}
	
	void Start () {		
	}

	void Update() {

	}

	public void setTimer(float p_time) {
		StopAllCoroutines();
		StartCoroutine(startTimer(p_time));
	}

	IEnumerator startTimer(float p_time) {
		// The label shows the float as given, so 2.5 shows "2.5", then "1.5", then "0.5".
		while(p_time > 0) {
			diceTimer.text = p_time.ToString();
			yield return new WaitForSeconds(1);
			p_time--;

			sndPlayer.playSound(13);
		}

		diceTimer.text = "0";
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}
}
