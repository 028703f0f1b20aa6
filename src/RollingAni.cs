/*
 * Animates a sprite by stepping its name from holdem_obj_s_01 up to iTotIndex and back down to 1,
 * one step every fFrame seconds, with PlayAnimation starting itself again after each step; with
 * iTotIndex 3 the frames run 1, 2, 3, 2, 1, 2 and so on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;

public class RollingAni : MonoBehaviour {

	public float fFrame;
	public UISprite spriteSpade;
	public int iTotIndex;

	private int iIndex;
	protected bool bTurn;

	// Use this for initialization
	void Start () {

		StartCoroutine("PlayAnimation");
	}
	
	private IEnumerator PlayAnimation()
	{
		yield return new WaitForSeconds(fFrame);


		if(!bTurn) {
			iIndex++;
			spriteSpade.spriteName = "holdem_obj_s_0"+iIndex;
			if (iIndex == iTotIndex)
				bTurn = true;
		} else {
			iIndex--;
			spriteSpade.spriteName = "holdem_obj_s_0"+iIndex;
			if (iIndex == 1)
				bTurn = false;
		}

		StartCoroutine("PlayAnimation");
	}
}
