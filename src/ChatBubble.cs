/*
 * Shows a chat message in a bubble that resizes to its label each frame and removes itself five
 * seconds after it starts.
 */
using UnityEngine;

public class ChatBubble : MonoBehaviour {
	public UISprite _sprBack;
	public UILabel _lblString;
	
	void Start () {
		Destroy( this.gameObject, 5f );
	}
	
	void Update () {
      	float width = _lblString.drawingDimensions.w * 2 +10 ;
        float height = _lblString.drawingDimensions.z * 2 +20;
		
		_sprBack.width = (int)height;
		_sprBack.height = (int)width;
	}
	
	public void SetChat( string msg ) {
		Debug.Log("SetChat type:"+msg.GetType()+" typecode:"+msg.GetTypeCode()+" HashCode:"+msg.GetHashCode()+" msg:"+msg);
		string m = msg;
		// Messages over 10 characters are cut to their first 10 plus "...", so a 14-character
		// message shows 10 characters and the dots.
		if( msg.Length > 10) {
			m = msg.Substring(0,10);
			m += "...";
		}
		_lblString.text = m;
	}
}
