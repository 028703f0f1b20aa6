/*
 * Swaps which of two sprites is shown every 0.1 seconds for as long as the object lives, with the
 * coroutine restarting itself each cycle; nothing starts unless both sprites are assigned.
 */
using UnityEngine;
using System.Collections;

public class Flasheffect : MonoBehaviour
{
	public UISprite sprite1;
	public UISprite sprite2;

	private bool counter;
	
	// Use this for initialization
	void Start () {
		if(sprite1 != null && sprite2 != null){counter = false; StartCoroutine ("FlashAnimation");}
	}
	
	IEnumerator FlashAnimation(){
		sprite1.gameObject.SetActive (counter);
		sprite2.gameObject.SetActive (!counter);
		counter = !counter;
		yield return new WaitForSeconds (0.1f);
		StartCoroutine ("FlashAnimation");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
