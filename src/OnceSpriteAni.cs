/*
 * Plays this object's tk2dSpriteAnimator at start and deactivates the object once the animation
 * completes.
 */
using UnityEngine;

public class OnceSpriteAni : MonoBehaviour {

	// Use this for initialization
	void Start () {
		tk2dSpriteAnimator m_tk2dSpriteAnimator = this.gameObject.GetComponent<tk2dSpriteAnimator>();
		m_tk2dSpriteAnimator.AnimationCompleted += ( (arg1, arg2)=>{ 						
			this.gameObject.SetActive(false); 
		} );
		m_tk2dSpriteAnimator.Play();
	}
}
