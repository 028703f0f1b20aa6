/*
 * Blinks this object's sprite twice and then deactivates it. Each blink fades the alpha in over
 * 0.25 s and back out, and OnEnable resets the state so every activation replays.
 */
using UnityEngine;

public class VideoPokerTotalWin : MonoBehaviour {
	float timer;
	bool fontActive;
	bool fontColorAlpha;
	int colorCnt;
	void Start () {
	}
	
	void Update () {
		if (fontActive)
		{
			if(fontColorAlpha)
			{
				timer += Time.deltaTime;
				// Alpha is timer times 4, so 0 to 0.25 s maps to 0 to 1; a timer of 0.125 gives
				// 0.5.
				gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, timer*4);
				
				if (timer >= 0.25f)
				{
					fontColorAlpha = false;
				}
				
			}
			else
			{
				timer -= Time.deltaTime;
				gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, timer*4);
				if(timer <= 0f)
				{
					colorCnt ++;
					fontColorAlpha = true;
				}
			}
			// The object deactivates after the second fade-out ends.
			if (colorCnt >= 2)
			{
				gameObject.SetActive(false);
			}
		}
	}
	
	void OnEnable()
	{
		colorCnt = 0;
		timer = 0;
		fontActive = true;
		fontColorAlpha = true;
	}
	
	void OnDisable()
	{
		colorCnt = 0;
		fontColorAlpha = false;
		timer = 0;
		fontActive = false;
	}
}
