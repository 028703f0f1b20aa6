/*
 * Plays the tLogo textures on a UITexture as a back-and-forth flipbook, one frame every 0.1
 * seconds; each run of the coroutine starts the next run.
 */
using UnityEngine;
using System.Collections;

public class LogoAnimation : MonoBehaviour 
{
	public Texture[] tLogo;

	public bool bLoop;

	public UITexture myTexture;

	Transform myTrans;

	int iLoop;

	void Awake()
	{
		myTrans = transform;
	}
	
	void Start()
	{
		myTexture = myTrans.GetComponent<UITexture>();

		StartCoroutine("AniLogo");
	}
	
	IEnumerator AniLogo()
	{
		yield return new WaitForSeconds(0.1f);

		if(bLoop == true)
		{
			if (iLoop > 1) 
			{
				Debug.Log("Length : "  + iLoop);
				myTexture.mainTexture = tLogo [iLoop];
				iLoop--;
			} 
			else
			{
				bLoop = false;
			}
		}
		else
		{
			if (iLoop < tLogo.Length)
			{
				myTexture.mainTexture = tLogo[iLoop];
				iLoop++;
			}
			else
			{
				// At the end the direction reverses: iLoop drops to the last index, so that frame
				// shows a second time, and frames then step down to index 2 before playing forward
				// again from index 1.
				bLoop = true;
				iLoop--;
			}
		}

		StartCoroutine("AniLogo");
	}

	void Update()
	{	
	}
}
