/*
 * Every 2 seconds while enable is true, steps the sprite through SLStaticValue.btnLightFrame
 * frames named from btnLightId, 0.06 s apiece; clearing enable freezes the timer rather than
 * resetting it.
 */
using UnityEngine;
using System.Collections;

public class SLLightEffect : MonoBehaviour {
	public UISprite sprite;
	private float timer;
	public bool enable = true;
	private float timeLimit = 2.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (enable) {
			timer += Time.deltaTime;
			if (timer > timeLimit) {
				timer = 0.0f;
				StartCoroutine (ButtonLightAnimation());
			}
		}
	}
	
	IEnumerator ButtonLightAnimation(){
		for(int i=0 ; i<SLStaticValue.btnLightFrame ; i++){
			sprite.spriteName = "light_0"+SLStaticValue.btnLightId[i].ToString();
			yield return new WaitForSeconds(0.06f);
		}

	}
}
