/*
 * Hides the showdown graphic by setting its renderer to fully transparent white.
 */
using UnityEngine;

public class ShowDown : MonoBehaviour {
	private UISprite _sprImg;
	public SpriteRenderer _renderer;
	
	public void ShowdownOff () {
		_renderer.color = new Color( 1f, 1f, 1f , 0f);
	}
}
