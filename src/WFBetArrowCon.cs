/*
 * Turns an arrow to 50, 130 or 90 degrees when the toggle group's selection changes to 0, 1 or
 * anything else, at 300 degrees per second.
 */
using UnityEngine;
using System.Collections;

public class WFBetArrowCon : MonoBehaviour 
{

	Transform 	 myTransform;

	public tk2dUIToggleButtonGroup toggle;

	/// <summary>
	/// Starting at 2 means an initial selection of 2 moves nothing.
	/// </summary>
	int beforeIndex = 2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(beforeIndex != toggle.SelectedIndex)
		{
			beforeIndex = toggle.SelectedIndex;
			if(beforeIndex == 0)
			{
				//작으로 돌아가게
				setDirection(50);
			}
			else if(beforeIndex == 1)
			{
				//크게 돌아가게
				setDirection(130);
			}
			else
			{
				//가운데 돌아가게
				setDirection(90);
			}
		}
	}

	public void setDirection (float p_angle) {
		if(myTransform == null)
		{
			myTransform = transform;
		}


		// Stops any unfinished turn so only one coroutine rotates the arrow.
		StopAllCoroutines();
		StartCoroutine(setDirectionInterval(p_angle));
	}

	IEnumerator setDirectionInterval (float p_angle)
	{
		float nowRot = myTransform.localEulerAngles.z;

		float rotSpd = 300;
		bool isBiggerAngle = false;

		// From 90 toward 50 the speed becomes -300 and the loop ends once z is at or below 50; the
		// angle is then set exactly.
		if(nowRot > p_angle)
		{
			rotSpd *= -1;
			isBiggerAngle = true;
		}



		
		while(true)
		{


			yield return 0;
			myTransform.Rotate(Vector3.forward * rotSpd * Time.deltaTime);

			if(isBiggerAngle)
			{
				if(myTransform.localEulerAngles.z <= p_angle)
				{
					break;
				}
			}
			else
			{
				if(myTransform.localEulerAngles.z >= p_angle)
				{
					break;
				}
			}
		}



		myTransform.localEulerAngles = new Vector3(myTransform.localEulerAngles.x, myTransform.localEulerAngles.y, p_angle);



	}
}
