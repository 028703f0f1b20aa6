/*
 * Makes a tk2d sprite pulse between minAlpha and maxAlpha, always with a white tint. A fade runs
 * either for a number of pulses of a given frame length, for roughly a span of time, or forever on
 * enable when isAutoFade is set. Every public entry first stops the running coroutines through
 * hide or StopAllCoroutines, so only one effect drives the color at a time. hide leaves the sprite
 * fully transparent.
 */
using UnityEngine;
using System.Collections;

public class N_tk2dSpriteFader : MonoBehaviour {

	tk2dBaseSprite btSpr;

	public float minAlpha;
	public float maxAlpha = 1f; 

	public bool isAutoFade; 

	/// <summary>
	/// Frames per half pulse for the auto fade started in OnEnable.
	/// </summary>
	public int fadeFrame;

	int fadeCount;
	// Use this for initialization
	void Awake () {
		btSpr = GetComponent<tk2dBaseSprite>();
		// The sprite starts invisible until a fade or setColor shows it.
		hide();
	}
	
	void Start () {

	}

	void Update() {

	}

	void OnEnable() {
		if(isAutoFade) {
			// This pulse runs until hide, setColor, setColorInTime or a disable stops it.
			StartCoroutine(startAutoFade(fadeFrame));
		}
	}

	//페이드 횟수, 프레임
	public void setFadeAni(int p_fadeCount, int p_frame) {
		// Stops any running fade so the new one owns the color.
		hide();
		fadeCount = p_fadeCount;
		StartCoroutine(startFade(p_fadeCount, p_frame));
	}

	//페이드 구간시간
	public void setFadeAni(float p_time) {
		hide();
		StartCoroutine(startFade(p_time));
	}

	/// <summary>
	/// Stops any fade and keeps the given color until another call changes it.
	/// </summary>
	public void setColor(Color p_color) {
		StopAllCoroutines();
		btSpr.color = p_color;
	}

	public void setColorInTime(Color p_color, float p_showTime) {
		StopAllCoroutines();
		btSpr.color = p_color;
		StartCoroutine(showTime(p_showTime));
	}

	public void showFadeHalf() {
	}

	IEnumerator showTime(float p_showTime) {
		yield return new WaitForSeconds(p_showTime);
		hide();
	}

	/// <summary>
	/// Each pulse is 30 frames up and 30 frames down, in steps of (max-min)/30. p_time shrinks by
	/// each frame's deltaTime but is checked only between pulses, so whole pulses play. At 60 fps
	/// one pulse takes about 1 s, so p_time 1.5 gives two pulses.
	/// </summary>
	IEnumerator startFade(float p_time) {

		while(p_time > 0) {

			float alphaValue = minAlpha;
			int tFrame = 30;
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
		}

		hide();

	}



	IEnumerator startAutoFade(int p_frame) {


			while(true) {
				
				float alphaValue = minAlpha;
				int tFrame = p_frame;
				// A p_frame of zero would make the step divide by zero and skip both loops, so the
				// pulse ends there instead.
				if(tFrame <= 0)
					yield break;
				float gapValue = (maxAlpha-minAlpha)/tFrame;
				for(int i=0; i<tFrame; i++) {
					btSpr.color = new Color(1f, 1f, 1f, alphaValue);
					alphaValue += gapValue;
					yield return 0;
				}
				
				for(int i=0; i<tFrame; i++) {
					btSpr.color = new Color(1f, 1f, 1f, alphaValue);
					alphaValue -= gapValue;
					yield return 0;
				}
			}
	}

	/// <summary>
	/// Runs p_fadeCount pulses of p_frame frames each way. SicboBetTimer passes 999 and 60, which
	/// is about 2 s per pulse at 60 fps, so the sprite in practice pulses until something else
	/// stops it.
	/// </summary>
	IEnumerator startFade(int p_fadeCount, int p_frame) {

		for(int i=0; i<p_fadeCount; i++) {

			float alphaValue = minAlpha;
			int tFrame = p_frame;
			float gapValue = (maxAlpha-minAlpha)/tFrame;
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
		}

		hide();

	}


	public void hide() {
		StopAllCoroutines();
		// The fallback lookup lets hide work even if it is called before Awake has cached the
		// sprite.
		if(btSpr == null)
			btSpr = GetComponent<tk2dSprite>();
		btSpr.color = new Color(1f, 1f, 1f, 0f);
	}
}
