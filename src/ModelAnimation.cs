/*
 * Makes the eye sprite visible 0.1 seconds after start, then repeats that step after a random
 * whole wait of one to five seconds.
 */
using System.Collections;
using UnityEngine;

public class ModelAnimation : MonoBehaviour
{
	public UISprite spriteBody;
	public UISprite spriteEye;

	protected int iRandom;

	void Start()
	{
		spriteEye.alpha = 0f;
		StartCoroutine("EyeAnimation");
	}

	private IEnumerator EyeAnimation()
	{
		yield return new WaitForSeconds(0.1f);
		spriteEye.alpha = 1f;
		iRandom = Random.Range(1, 6);
		yield return new WaitForSeconds((float)iRandom);
		StartCoroutine("EyeAnimation");
	}
}
