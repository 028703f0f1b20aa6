/*
 * Each frame, moves the radial sprite's Value by 0.01 toward 1 or 0, and reverses direction once a
 * bound is reached.
 */
using UnityEngine;

public class testScripts : MonoBehaviour
{
	public tk2dRadialSprite pgb_Radial;

	private bool isRight = false;

	
	// Update is called once per frame
	void Update ()
	{
		if ( isRight )
		{
			pgb_Radial.Value += 0.01f;

			if ( pgb_Radial.Value >= 1.0f )
			{
				isRight = false;
			}
		}
		else
		{
			pgb_Radial.Value -= 0.01f;
			
			if ( pgb_Radial.Value <= 0 )
			{
				isRight = true;
			}
		}
	}
}
