/*
 * Cycles a chip sprite through obj_chip01 to obj_chip03, waiting fDelayTime before each frame and
 * an extra fLastDelayTime after the third.
 */
using System.Collections;
using UnityEngine;

public class ChipAni : MonoBehaviour
{
	public UISprite spriteChip;
	public float fDelayTime;
	public float fLastDelayTime;

	protected int iIndex = 1;

	void Start()
	{
		StartCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		yield return new WaitForSeconds(fDelayTime);
		spriteChip.spriteName = "obj_chip0" + iIndex;
		iIndex++;
		if (iIndex == 4)
		{
			iIndex = 1;
			yield return new WaitForSeconds(fLastDelayTime);
		}
		StartCoroutine("PlayAnimation");
	}
}
