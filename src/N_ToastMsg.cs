/*
 * Shows a toast message that fades out by itself. showMsg sets the text at full opacity with its
 * backing sprite at 0.75, then fadeOut counts fadeTime down every frame. At zero it broadcasts a
 * 0.5-second fade and destroys the object after that same 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class N_ToastMsg : MonoBehaviour {
	// Panel depths PopupManager.showToastMsg takes; the other machines show the same network toast at 1000
	public static class ePopType
	{
		public const int POP2 = 1000;
	}

	public N_SysFontText text;
	float fadeTime;
	void Start () {
	
	}
	void Update () {
	
	}

	public void showMsg(string p_msg) {
		// Stopping the running countdown first lets a new message restart the timer rather than
		// racing an older fade.
		StopAllCoroutines();
		text.Text = p_msg;
		transform.Find("Text").SendMessage("setAlpha", 1.0f);
		transform.Find("Sprite").SendMessage("setAlpha", 0.75f);
		StartCoroutine(fadeOut(1.0f));
	}
	public void showMsg(string p_msg, float time) {
		StopAllCoroutines();
		text.Text = p_msg;
		transform.Find("Text").SendMessage("setAlpha", 1.0f);
		transform.Find("Sprite").SendMessage("setAlpha", 0.75f);
		StartCoroutine(fadeOut(time));
	}
	/// <summary>
	/// fadeOut reads this field on every frame, so calling this while a toast is showing lengthens
	/// or shortens its remaining time.
	/// </summary>
	public void setFadeTime(float p_time) {
		fadeTime = p_time;
	}

	IEnumerator fadeOut(float p_time) {
		fadeTime = p_time;
		while (fadeTime > 0) {
			yield return 0;
			fadeTime -= Time.deltaTime;
		}
		BroadcastMessage("spriteFadeOutInTime", 0.5f);
		GameObject.Destroy(gameObject, 0.5f);
	}
}
