/*
 * Alternates a lever sprite between heroslot_obj_st02 and heroslot_obj_st01 every fDelayTime
 * seconds, starting with st02, by restarting its own coroutine.
 */
using System.Collections;
using UnityEngine;

public class LeverAni : MonoBehaviour
{
	public UISprite spriteLever;
	public float fDelayTime;

	protected int iIndex = 2;

	void Start()
	{
		StartCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		spriteLever.spriteName = "heroslot_obj_st0" + iIndex;
		if (iIndex == 2)
			iIndex--;
		else
			iIndex++;

		yield return new WaitForSeconds(fDelayTime);
		StartCoroutine("PlayAnimation");
	}
}
