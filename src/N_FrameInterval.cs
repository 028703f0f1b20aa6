using UnityEngine;
using System.Collections;

public class N_FrameInterval : MonoBehaviour {

	private UISpriteAnimation sprAni;

	// Use this for initialization
	void Start () {

		this.sprAni = this.GetComponent<UISpriteAnimation>();

		// With looping off, each Reset plays the animation once. Then it pauses for a random 3 to
		// 7 seconds.
		this.sprAni.loop = false;

		this.StartCoroutine(this.aniInterval());
	}


	private IEnumerator aniInterval()
	{
		while(true)
		{
			float interVal = Random.Range(3f,7f);
			yield return new WaitForSeconds( interVal );

			this.sprAni.Reset();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

}
