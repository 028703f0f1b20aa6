/*
 * Makes a tk2d sliced sprite blink between minAlpha and maxAlpha with a white tint. Each pulse
 * rises and falls over a number of frames and is followed by a 0.4 s pause. A fade runs either for
 * a set number of pulses after an optional delay, or for roughly a span of time. Each entry point
 * first stops any running coroutine, and hide ends at alpha 0.
 */
using UnityEngine;
using System.Xml.Serialization;

using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class SicboBtLight : MonoBehaviour {

	tk2dSlicedSprite btSpr;

	public float minAlpha;
	public float maxAlpha = 1f; 

	int fadeCount;
	// Use this for initialization
	void Awake () {
		btSpr = GetComponent<tk2dSlicedSprite>();
		hide();
	}
	
	void Start () {

	}

	void Update() {

	}

	//페이드 횟수, 프레임
	public void setFadeAni(int p_fadeCount, int p_frame) {
		hide();
		fadeCount = p_fadeCount;
		StartCoroutine(startFade(0, p_fadeCount, p_frame));
	}

	/// <summary>
	/// Same as the counted fade, but it waits p_Delay seconds before the first pulse.
	/// </summary>
	public void setFadeDelayAni(float p_Delay, int p_fadeCount, int p_frame) {
		hide();
		fadeCount = p_fadeCount;
		StartCoroutine(startFade(p_Delay, p_fadeCount, p_frame));
	}

	//페이드 구간시간
	public void setFadeAni(float p_time) {
		hide();
		StartCoroutine(startFade(p_time));
	}

	public void setColor(Color p_color) {
		StopAllCoroutines();
		btSpr.color = p_color;
	}

	/// <summary>
	/// Shows a fixed color for p_showTime seconds, then hides the sprite.
	/// </summary>
	public void setColorInTime(Color p_color, float p_showTime) {
		StopAllCoroutines();
		btSpr.color = p_color;
		StartCoroutine(showTime(p_showTime));
	}

	IEnumerator showTime(float p_showTime) {
		yield return new WaitForSeconds(p_showTime);
		hide();
	}

	/// <summary>
	/// Each pulse is 15 frames up and 15 frames down. p_time shrinks by each frame's deltaTime and
	/// by 0.5 after each pause, and it is checked only between pulses.
	/// </summary>
	IEnumerator startFade(float p_time) {

		while(p_time > 0) {

			float alphaValue = minAlpha;
			int tFrame = 15;
			float gapValue = (maxAlpha-minAlpha)/tFrame;
			for(int i=0; i<tFrame; i++) {
				btSpr.color = new Color(1f, 1f, 1f, alphaValue);
				alphaValue += gapValue;
				yield return 0;

				p_time -= Time.deltaTime;
			}
			
			for(int i=0; i<tFrame; i++) {
				btSpr.color = new Color(1f, 1f, 1f, alphaValue);
				alphaValue -= gapValue;
				yield return 0;

				p_time -= Time.deltaTime;
			}

			yield return new WaitForSeconds(0.4f);
			p_time -= 0.5f;
		}

		hide();

	}

	IEnumerator startFade(float p_delayTime, int p_fadeCount, int p_frame) {

		yield return new WaitForSeconds(p_delayTime);

		// The step is computed once, and alpha is not reset between pulses. Because the up and
		// down steps match, each pulse starts near minAlpha again. For example, min 0, max 1 and
		// 10 frames give a step of 0.1.
		float alphaValue = minAlpha;
		int tFrame = p_frame;
		float gapValue = (maxAlpha-minAlpha)/tFrame;
		
		for(int i=0; i<p_fadeCount; i++) {

			for(int j=0; j<tFrame; j++) {
				btSpr.color = new Color(1f, 1f, 1f, alphaValue);
				alphaValue += gapValue;
				yield return 0;
			}
			
			for(int j=0; j<tFrame; j++) {
				btSpr.color = new Color(1f, 1f, 1f, alphaValue);
				alphaValue -= gapValue;
				yield return 0;
			}

			yield return new WaitForSeconds(0.4f);
		}

		hide();

	}


	/// <summary>
	/// Stopping the coroutines first keeps a pending fade from bringing the sprite back.
	/// </summary>
	public void hide() {
		StopAllCoroutines();
		btSpr.color = new Color(1f, 1f, 1f, 0f);
	}
}
