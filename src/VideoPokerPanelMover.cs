/*
 * Slides the attached panel in each time it is enabled, and on DisablePanel slides it back out
 * before deactivating it.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class VideoPokerPanelMover : MonoBehaviour {

	Tweener[] tweeners = new Tweener[2];
	//연출
	void Start () {	
	}
	
	void Update () {	
	}

	/// <summary>
	/// Leftover tweens are killed first so a re-enable during a slide-out does not fight the new
	/// move.
	/// </summary>
	void OnEnable( )
	{
		for (int i = 0; i < tweeners.Length; i++) 
		{	
			if(tweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(tweeners[i]);
			}
			tweeners[i] = null;
			
		}
		tweeners[0] = HotweenAnimation.MoveTo( transform, new Vector3(0, 240, -210), 0, 0.4f, EaseType.Linear);
	}

	public void DisablePanel() {
		StartCoroutine(ReturnPanel());
	}

	IEnumerator ReturnPanel() {
		tweeners[1] = HotweenAnimation.MoveTo( transform, new Vector3(0, 890, -210), 0, 0.4f, EaseType.Linear);
		// The wait matches the 0.4 s tween, so the panel deactivates only after reaching y 890.
		yield return new WaitForSeconds(0.4f);
		gameObject.SetActive(false);
	}
}
