/*
 * On start, tweens this object's tk2dSprite alpha from 0 to 1 in a yoyo loop.
 */
using UnityEngine;
using Holoville.HOTween;

public class QHtk2dTweenAlpha : MonoBehaviour
{
	private void Start()
	{
		tk2dSprite s = gameObject.GetComponent<tk2dSprite>();
		HotweenAnimation.AlphaFromTo(s, 0, 1, 0, 0.2f, EaseType.Linear, -1, LoopType.Yoyo);

	}
}
