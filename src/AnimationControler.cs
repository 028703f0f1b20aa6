/*
 * Caches the SpriteRenderer in Awake so EndFrame can hide the sprite by setting its alpha to zero.
 */
using UnityEngine;

public class AnimationControler : MonoBehaviour {
	public Transform target;
	Transform myTrans;

	SpriteRenderer _sprite;

	// Use this for initialization
	void Awake () {
		myTrans = this.transform;
		_sprite = myTrans.GetComponent<SpriteRenderer>();
	}

	public void EndFrame()
	{
		_sprite.color = new Color(1.0f,1.0f,1.0f,0.0f);
	}
}
