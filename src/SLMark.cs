/*
 * A reel symbol that, while bStop is false, accelerates downward and wraps to 135 units above its
 * previous card once below y -270.
 */
using UnityEngine;

public class SLMark : MonoBehaviour {
	public SLMark prevCard;
	public SLMark nextCard;
    public bool isHeader;
    public UISprite sprite;
    public UISprite blinder;
	public int id;
	public int col;
	public GameObject	effect; 
	public bool isAnim;
	public float speed = - 2000.0f;

	public bool bStop = true;
	
	//! 대기상태 방지..멈춤 오류 방지. 테스트용도
	void LateUpdate () {
		if (transform.localPosition.y < -270) {
				transform.localPosition = prevCard.transform.localPosition + new Vector3(0, 135f, 0);
		}
	}
	
	void Update () {
		if(!bStop)
		{	
			// Starting from -2000, speed is negative for the first three frames, so the mark rises
			// briefly before falling, then caps at 5000.
			speed += 500f;
			if(speed>=5000.0f) speed = 5000.0f;
			transform.localPosition -= new Vector3(0, speed * Time.deltaTime, 0);
		}
	}

    public void SetMarkInfo(int id)
    {
        this.id = id;
        // Zero-based id to two-digit name: 0 gives character_obj_01, 9 gives character_obj_10.
        string numStr = (id + 1) >= 10 ? (id + 1).ToString() : "0" + (id + 1).ToString();
        string name = "character_obj_" + numStr;
        sprite.spriteName = name;
    }

    public void ShowEffect()
    {
    }
}
