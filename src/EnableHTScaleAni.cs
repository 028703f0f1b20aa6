/*
 * Resets the scale to _vecFromScale at start, on disable and on enable. Each enable then hands
 * _vecToScale, fDelayTime, fTimeScale and eAniType to HotweenAnimation.ScaleTo.
 */
using UnityEngine;
using Holoville.HOTween;

public class EnableHTScaleAni : MonoBehaviour {

	public EaseType eAniType;

	public float fDelayTime = 0.0f;
	public float fTimeScale = 0.3f;
	public Vector3 _vecFromScale = new Vector3(0, 0, 0);
	public Vector3 _vecToScale =  new Vector3(0.0f, 0.0f, 0.0f);
	// Use this for initialization
	void Start () {
		OnDisable();
	}

	void OnDisable()
	{
		transform.localScale = _vecFromScale;
	}

	void OnEnable()
	{
		transform.localScale = _vecFromScale;
		OnTweenAnimation();
	}
	
	public void OnTweenAnimation()
	{
		HotweenAnimation.ScaleTo(transform, _vecToScale, fDelayTime, fTimeScale, eAniType, null);
	}
}
