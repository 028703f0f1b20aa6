/*
 * A chat bubble that destroys itself 5 seconds after Start. Each frame it resizes its background
 * from the label's drawn dimensions, and it shortens long messages.
 */
using UnityEngine;

public class QHChatBubble : MonoBehaviour {

    public UISprite _sprBack;
    public UILabel _lblString;
    // Use this for initialization
    void Start () {
	    // 5초후 오브젝트 삭제
        Destroy(gameObject, 5f);
	}
	
	// Update is called once per frame
	void Update () {
        float strWidth = (_lblString.drawingDimensions.w * 2) + 10;
        float strHeight = (_lblString.drawingDimensions.z * 2) + 20;
        _sprBack.width = (int)strHeight;
        _sprBack.height = (int)strWidth;
	}

    public void SetChat(string msg)
    {
        Debug.Log("SetChat type:" + msg.GetType() + " typecode:" + msg.GetTypeCode() + " HashCode:" + msg.GetHashCode() + " msg:" + msg);

        string newMsg = msg;

        // Messages over 10 characters keep their first 10 plus "...". For example, "abcdefghijkl"
        // becomes "abcdefghij...". msg must not be null, since the log line calls its methods.
        if (msg.Length > 10)
        {
            newMsg = msg.Substring(0, 10);
            newMsg += "...";
        }

        _lblString.text = newMsg;
    }
}
