/*
 * Fades whichever of a tk2dSprite and a tk2dTextMesh sit on the same object, fetching both again
 * on each call. spriteFadeOut lowers alpha over 30 frames in a coroutine, and spriteFadeIn hands
 * the fade-in to HotweenAnimation. The two flags make a repeated call in the same direction do
 * nothing until the opposite call is made. spriteFadeOutInTime ignores the flags, stops running
 * coroutines, resets alpha to baseAlpha and fades after a delay in 0.05-second steps.
 */
using UnityEngine;
using System.Collections;

public class N_tk2dFadeOut : MonoBehaviour {
	
	private tk2dSprite mySprite = null;
	private tk2dTextMesh myLabel = null;
	
	private bool isFadeOuted = false;
	private bool isFadeIned = false;
	
	private float baseAlpha = 1.0f;
	
	//---------------------------------------------
	void Start () {
	}

	//---------------------------------------------
	void Update () {
	}
	
	public void spriteFadeOut() {
		if(isFadeOuted) {
			return;
		}
		isFadeOuted = true;
		isFadeIned = false;

		mySprite = this.GetComponent<tk2dSprite>();
		myLabel = this.GetComponent<tk2dTextMesh>();
		
		StartCoroutine(fadeOut());
	}
	
	IEnumerator fadeOut() {
		int frame = 30;
		float alphaValue = baseAlpha;
		for(int i=0; i<frame; ++i) {
			// Removes 1/30 of baseAlpha each frame; the final assignment of 0 covers any float
			// remainder left after the 30 steps.
			alphaValue -= baseAlpha/frame;
			if(mySprite) {
				mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, alphaValue);
			}
			
			if(myLabel) {
				myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, alphaValue);
			}
			
			yield return null;
		}
		
		if(mySprite) {
			mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 0.0f);
		}
		
		if(myLabel) {
			myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, 0.0f);
		}
	}
	
	public void spriteFadeIn() {
		if(isFadeIned) {
			return;
		}
		isFadeIned = true;
		isFadeOuted = false;
		
		mySprite = this.GetComponent<tk2dSprite>();
		myLabel = this.GetComponent<tk2dTextMesh>();

		if(mySprite) {
			HotweenAnimation.AlphaFromTo(mySprite, 0.0f, 1.0f, 0, 1, Holoville.HOTween.EaseType.Linear, 0, Holoville.HOTween.LoopType.Yoyo);
		}
		
		if(myLabel) {
			HotweenAnimation.AlphaFromTo(myLabel, 0.0f, 1.0f, 0, 1, Holoville.HOTween.EaseType.Linear, 0, Holoville.HOTween.LoopType.Yoyo);
		}
	}
	
	public void spriteFadeOutInTime(float p_time, float p_delay) {		
		StopAllCoroutines();
		
		mySprite = this.GetComponent<tk2dSprite>();
		myLabel = this.GetComponent<tk2dTextMesh>();
		
		if(mySprite) {
			// Starts from baseAlpha, so a fade cut short earlier doesn't begin from its partial
			// alpha.
			mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, baseAlpha);
		}
		
		if(myLabel) {
			myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, baseAlpha);
		}

		StartCoroutine(fadeOutInTime(p_time, p_delay));
	}
	
	IEnumerator fadeOutInTime(float p_time, float p_delay) {
		yield return new WaitForSeconds(p_delay);
		
		// One step per 0.05 s: p_time 1.0 gives 20 steps of 0.05 alpha each. Below 0.05 s there
		// are no steps, and alpha goes straight to 0.
		int frame = (int)(p_time/0.05f);
		float alphaValue = baseAlpha;
		for(int i=0; i<frame; ++i) {
			alphaValue -= baseAlpha/frame;
			
			if(mySprite) {
				mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, alphaValue);
			}
			
			if(myLabel) {
				myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, alphaValue);
			}
			
			yield return new WaitForSeconds(0.05f);
		}
		
		if(mySprite) {
			mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 0.0f);
		}
		
		if(myLabel) {
			myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, 0.0f);
		}
	}

}
