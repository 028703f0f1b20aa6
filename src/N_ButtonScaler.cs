/*
 * On click, shrinks the transform to scaleTo on x and y over half of scaleTime, then its
 * completion callback scales it back to 1 over the other half. With the defaults that is 0.1 s
 * down to 0.8 and 0.1 s back; z stays 1.
 */
using UnityEngine;
using Holoville.HOTween;


public class N_ButtonScaler : MonoBehaviour {

	public float scaleTime = 0.2f;
	public float scaleTo = 0.8f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onButtonClick()
	{
		HotweenAnimation.ScaleTo(this.transform, new Vector3(this.scaleTo, this.scaleTo,1), 0f, this.scaleTime / 2f, EaseType.EaseInStrong, buttonPressDone);
	}

	private void buttonPressDone()
	{
		HotweenAnimation.ScaleTo(this.transform, new Vector3(1,1,1), 0f, this.scaleTime / 2f, EaseType.EaseInStrong, () => { });
	}

}
