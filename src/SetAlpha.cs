/*
 * Adds one copy of PopupManager's goAlpha prefab under this object at sprite depth -500 and
 * removes the TweenScale from this object; RemoveAlpha destroys that copy.
 */
using UnityEngine;

public class SetAlpha : MonoBehaviour 
{
	GameObject goAlpha;

	Transform myTrans;

	GameObject goTempAlpha;

	void Awake()
	{
		myTrans = transform;
	}
	
	void Start()
	{
		goAlpha = PopupManager.Instance.goAlpha;	
	}

	public void SetAlphaPanel()
	{
		// Repeated calls reuse the existing copy and do not stack a second one.
		if(goTempAlpha == null)
		{
			goTempAlpha = NGUITools.AddChild(myTrans.gameObject, goAlpha);

			goTempAlpha.GetComponent<UISprite>().depth = -500;
		}
		
		TweenScale tweenScale = myTrans.GetComponent<TweenScale>();

		Destroy(tweenScale);
	}

	public void RemoveAlpha()
	{
		Destroy (goTempAlpha);
	}
}
