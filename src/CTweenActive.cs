/*
 * Blinks this object's UISprite: elapsed time builds up each frame. Once it passes fActiveTime
 * while the sprite is shown, or fInActiveTime while hidden, the enabled flag flips and timing
 * restarts.
 */
using UnityEngine;

public class CTweenActive : MonoBehaviour {

	float fCurrentTime = 0.0f;
	UISprite spr;
	public float fActiveTime = 0.9f;
	public float fInActiveTime = 0.1f;
	bool isActive = true;
	// Use this for initialization
	void Start () {
		spr = this.gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {

		fCurrentTime += Time.deltaTime;
		float managerTime = (isActive) ? fActiveTime : fInActiveTime;
		if(fCurrentTime > managerTime)
		{
			fCurrentTime = 0.0f;
			isActive = !isActive;
			spr.enabled = isActive;
		}
	}
}
