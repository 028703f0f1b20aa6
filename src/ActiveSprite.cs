/*
 * Blinks a sprite in a loop: after fBeforeDelay it hides it (shows it when bRevers is set), after
 * fDelayTime flips it back, then repeats.
 */
using UnityEngine;
using System.Collections;

public class ActiveSprite : MonoBehaviour {
	protected Transform myTrans;
	public UISprite spriteTarget;
	public float fDelayTime;
	public float fBeforeDelay;
	public bool bRevers;

	void Start ()
	{
		StartCoroutine ("SpriteAni");
	}

	IEnumerator SpriteAni()
	{
		yield return new WaitForSeconds (fBeforeDelay);
		if (bRevers == false)
		{
			spriteTarget.alpha = 0;
		}
		else
		{
			spriteTarget.alpha = 1;
		}
		yield return new WaitForSeconds (fDelayTime);
		if (bRevers == false)
		{
			spriteTarget.alpha = 1;
		}
		else
		{
			spriteTarget.alpha = 0;
		}
		// Restarting by name makes the cycle endless, and each cycle waits fBeforeDelay again.
		StartCoroutine ("SpriteAni");
	}
}
