/*
 * Cycles through the kitties info strings, showing one every ten seconds and wrapping back to the
 * first. For some entries it also shows a matching picture and moves the text to make room. Start
 * caches the sprite and string count, then launches the cycle.
 */
using UnityEngine;
using System.Collections;

public class KittiesInfoText : MonoBehaviour {
	tk2dSprite tkSpr;

	public GameObject infoSpr;

	static string[] SprNames = {"kitties_special_13", "kitties_special_11", "kitties_special_10"};

	private int viewCnt;
	private int maxInfoCnt;

	private float originXPos = -380f;
	private float nonPicXPos = -426f;
	void Start() {
		tkSpr = infoSpr.GetComponent<tk2dSprite>();
		maxInfoCnt = StringPack.STRING_KITTIES_INFOTEXT.Length;
		viewCnt = 0;
		StartCoroutine("InfomationPanel");
	}
	void Update () {	
	}

	/// <summary>
	/// Each run shows one entry, waits, advances the index, then starts a new copy of itself. Index
	/// 0 is read first, so the string table must not be empty.
	/// </summary>
	IEnumerator InfomationPanel() {
		transform.GetComponent<SysFontText>().Text = StringPack.STRING_KITTIES_INFOTEXT[viewCnt];
		ChangeSpr(viewCnt);
		yield return new WaitForSeconds(10f);
		viewCnt++;
		if (viewCnt >=maxInfoCnt) {
			viewCnt = 0;
		}
		StartCoroutine("InfomationPanel");
	}

	/// <summary>
	/// Indices 1, 3 and 4 map to SprNames 0, 1 and 2 (for example, index 3 shows SprNames[1]). Any
	/// other index hides the picture and moves the text 46 units further left.
	/// </summary>
	public void ChangeSpr(int p_cnt) {
		if(p_cnt ==1) {
			tkSpr.SetSprite(SprNames[0]);
			infoSpr.SetActive(true);
			transform.localPosition = new Vector3(originXPos, transform.localPosition.y, transform.localPosition.z);
		} 
		else if(p_cnt ==3) {
			tkSpr.SetSprite(SprNames[1]);
			infoSpr.SetActive(true);
			transform.localPosition = new Vector3(originXPos, transform.localPosition.y, transform.localPosition.z);
		} 
		else if(p_cnt ==4) {
			tkSpr.SetSprite(SprNames[2]);
			infoSpr.SetActive(true);
			transform.localPosition = new Vector3(originXPos, transform.localPosition.y, transform.localPosition.z);
		} 
		else {
			infoSpr.SetActive(false);
			transform.localPosition = new Vector3(nonPicXPos, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
