/*
 * Moves one symbol along the edge of a rectangle as an angle grows. testRollingTran is rotated
 * about centerTran, and testObj is placed where the line from testRollingTran's local position to
 * the local origin crosses one of the rectangle's sides, picked from the running angle.
 * initSpaceSymbol or symbolRollOut must set startRot, initRot, firstVec and targetRot before
 * symbolRolling runs. symbolRolling then advances the angle each frame until it passes targetRot.
 * At that point it either snaps and nudges the symbol or, for the final stop, shrinks and destroys
 * it.
 */
using UnityEngine;
using System.Collections;
using  System.Collections.Generic;
using Holoville.HOTween;

public class GalaxySpaceSymbol : MonoBehaviour
{
	public Vector3 leftTopVec;
	public Vector3 rightBottomVec;
	public Transform[] symbolPre;
	
	
	Transform[] symbolObjs;
	/// <summary>
	/// Angle at which a roll begins; symbolRollOut sets it to the current angle so the next roll
	/// continues from where the symbol is.
	/// </summary>
	Transform[] rollingTrans;
	
	
	public byte symbolMark = 0;
	
	
	public int symbolIndex = 0;
	public int symbolId;
	
	
	public Transform centerTran;
	public Transform testObj;
	public Transform testRollingTran;
	
	
	public float targetRot;
	float rotValue;
	
	public Transform lightEffPre;
	
	
	public Vector3 firstVec = new Vector3(-150.0f, 150.0f, 0.0f);
	float markAniAddDepth = 45.0f;
	
	
	public float rotSpdValue = 1.0f;
	
	float startRot = -16.45785f;
	/// <summary>
	/// A positive value makes symbolRolling keep the position set by initSpaceSymbol; -1 makes it
	/// reset to startRot and firstVec and scale in.
	/// </summary>
	float initRot = -1.0f;
	
	/// <summary>
	/// Upper angle of each rectangle side, in order top, right, bottom, left; filled by
	/// setEdgeDegree and read by getCrossPoint.
	/// </summary>
	float[] edgeDegrees = new float[4];
	
	void Start ()
	{
		setEdgeDegree();
		
		// Detached so it stays still while this object moves; OnDestroy removes it because it no
		// longer goes down with this object.
		centerTran.parent = null;
	}
	
	
	public void initRillObjs()
	{
		
	}
	
	
	void Update ()
	{
		
	}
	
	void initRollObjs()
	{
	}
	
	public void symbolRoll()
	{
		StartCoroutine("symbolRolling");
	}
	
	public void symbolRollOut()
	{
		targetRot = GalaxySpaceRill.rillStopPosDegrees[8];
		
		
		// Starting from the current angle and position means the reset in symbolRolling's initRot
		// <= 0 branch keeps the symbol where it is instead of jumping back.
		startRot = rotValue;
		initRot = -1.0f;
		
		firstVec = testRollingTran.localPosition;
		
		StartCoroutine("symbolRolling");
	}
	
	void OnDestroy()
	{
		if(centerTran != null)
		{
			Destroy(centerTran.gameObject);
		}
	}
	
	public void showStickyWild()
	{
		if(symbolMark > 0 && symbolId == GalaxySpaceKind.WILD)
		{
			GalaxyRillManager rillManager = FindObjectOfType(typeof(GalaxyRillManager)) as GalaxyRillManager; 
			
			// Only one sticky wild effect is made per symbolIndex. It is placed at testObj, pushed
			// back further for higher indexes, and then detached.
			if(rillManager.stickyWildAnis[symbolIndex] == null)
			{
				Transform aniObj = rillManager.makeRillMarkEff(symbolId);
				aniObj.parent = testObj.parent;
				aniObj.localPosition = new Vector3(testObj.localPosition.x, testObj.localPosition.y, -((symbolIndex+1) * 1.2f + markAniAddDepth));
				aniObj.parent = null;
				
				rillManager.addStickyWild(symbolIndex, aniObj);
			}
		}
	}
	
	
	public void initSpaceSymbol(float p_firstRot)
	{
		setEdgeDegree();
		
		centerTran.parent = null;
		
		initRot = p_firstRot;
		
		rotValue = startRot;
		
		testRollingTran.localPosition = firstVec;
		testRollingTran.RotateAround(centerTran.position, Vector3.back, initRot - rotValue);
		
		rotValue = initRot;
		testObj.localPosition = getCrossPoint(rotValue);
	}
	
	IEnumerator spdDownInterval()
	{
		// Lowers the speed factor by elapsed time, so from 1.0 it reaches zero in about one
		// second, stopping the roll.
		while(rotSpdValue > 0.0f)
		{
			rotSpdValue -= Time.deltaTime;
			yield return 0;
		}
	}
	
	public void moveCompleteCall()
	{
		Destroy(gameObject);
	}
	
	IEnumerator lightEffInterval()
	{
		yield return new WaitForSeconds(0.4f);
		
		Transform lightEffObj = Instantiate(lightEffPre) as Transform;
		lightEffObj.parent = testObj;
		lightEffObj.localPosition = Vector3.back*60.0f;
		lightEffObj.parent = null;
		lightEffObj.localScale = Vector3.one*0.1f;
		Destroy(lightEffObj.gameObject, 0.666f);
	}
	
	IEnumerator symbolRolling()
	{
		// The empty branch keeps the placement done by initSpaceSymbol.
		if(initRot > 0.0f)
		{
		}
		else
		{
			testObj.localScale = Vector3.zero;
			HotweenAnimation.ScaleTo(testObj, Vector3.one, 0.0f, 0.1f);
			
			
			rotValue = startRot;
			testRollingTran.localPosition = firstVec;
		}
		
		bool isScaleDown = false;
		
		while(true)
		{
			
			yield return 0;
			
			
			rotValue += Time.deltaTime * GalaxySpaceRill.rotSpd * GalaxySpaceRill.rotValue * rotSpdValue;
			
			
			// Past stop 7 on the way to stop 8, the symbol shrinks over 0.7s and slows down. The
			// end of the tween calls moveCompleteCall, which destroys it; isScaleDown keeps this
			// from starting twice.
			if(rotValue > GalaxySpaceRill.rillStopPosDegrees[7] && targetRot == GalaxySpaceRill.rillStopPosDegrees[8] && !isScaleDown)
			{
				HotweenAnimation.ScaleTo(testObj, Vector3.zero, 0.0f, 0.7f, EaseType.Linear, moveCompleteCall);
				StartCoroutine(spdDownInterval());
				
				isScaleDown = true;
			}
			
			
			if(rotValue > targetRot)
			{
				// rotValue already includes this frame's step, so this rotation applies the step
				// and the next one takes back the overshoot. The transform then sits exactly at
				// targetRot.
				testRollingTran.RotateAround(centerTran.position, Vector3.back, Time.deltaTime * GalaxySpaceRill.rotSpd * GalaxySpaceRill.rotValue * rotSpdValue);
				testRollingTran.RotateAround(centerTran.position, Vector3.back, targetRot - rotValue);
				
				
				testObj.localPosition = getCrossPoint(targetRot) + Vector3.back*0.1f;
				
				if(targetRot == GalaxySpaceRill.rillStopPosDegrees[8])
				{
					break;
				}
				else
				{
					float moveDis = 20.0f;
					float accelTime = 0.1f;
					Vector3 baseVec = testObj.localPosition;
					
					// Each stop gets a 20-unit push outward from its side, and a later tween
					// returns it to baseVec. This gives a short bounce on landing.
					if(targetRot == GalaxySpaceRill.rillStopPosDegrees[0] ||
						targetRot == GalaxySpaceRill.rillStopPosDegrees[1] ||
						targetRot == GalaxySpaceRill.rillStopPosDegrees[7])
					{
						HotweenAnimation.MoveTo(testObj, testObj.localPosition + Vector3.right*moveDis, 0.0f, accelTime);
					}
					else if(targetRot == GalaxySpaceRill.rillStopPosDegrees[2] ||
						targetRot == GalaxySpaceRill.rillStopPosDegrees[3])
					{
						HotweenAnimation.MoveTo(testObj, testObj.localPosition + Vector3.down*moveDis, 0.0f, accelTime);
					}
					else if(targetRot == GalaxySpaceRill.rillStopPosDegrees[4] ||
						targetRot == GalaxySpaceRill.rillStopPosDegrees[5])
					{
						HotweenAnimation.MoveTo(testObj, testObj.localPosition + Vector3.left*moveDis, 0.0f, accelTime);
					}
					else if(targetRot == GalaxySpaceRill.rillStopPosDegrees[6])
					{
						HotweenAnimation.MoveTo(testObj, testObj.localPosition + Vector3.up*moveDis, 0.0f, accelTime);
					}
					
					
					// Only the symbol with index 7 plays the landing sound, so it plays once per
					// set.
					if(symbolIndex == 7)
					{
						GalaxySlotManager.sndPlayer.playSound(2);
					}
					
					
					HotweenAnimation.MoveTo(testObj, baseVec, 0.11f, 0.05f);
					
					break;
				}
			}
			
			testRollingTran.RotateAround(centerTran.position, Vector3.back, Time.deltaTime * GalaxySpaceRill.rotSpd * GalaxySpaceRill.rotValue * rotSpdValue);
			testObj.localPosition = getCrossPoint(rotValue);
		}
	}
	
	void setEdgeDegree()
	{
		// With 38.29 the bounds come out as about 103.42, 180, 283.42 and 321.71 degrees.
		float edge1Degree = 38.29f; 
		
		float otherDegree = 90.0f - edge1Degree;
		
		edge1Degree *= 2.0f;
		otherDegree *= 2.0f;
		
		edgeDegrees[0] = otherDegree;
		edgeDegrees[1] = otherDegree + edge1Degree;
		edgeDegrees[2] = otherDegree + edge1Degree + otherDegree;
		edgeDegrees[3] = otherDegree*2.0f + edge1Degree*1.5f;
	}
	
	
	/// <summary>
	/// Angles at or below edgeDegrees[0], including the negative start angle, use the top side.
	/// </summary>
	Vector3 getCrossPoint(float p_degree)
	{
		if(p_degree <= edgeDegrees[0])
		{
			return N_Utils.LineIntersectionPoint(testRollingTran.localPosition, Vector3.zero,new Vector3(leftTopVec.x, leftTopVec.y), new Vector3(rightBottomVec.x, leftTopVec.y));
		}
		else if(p_degree > edgeDegrees[0] && p_degree <= edgeDegrees[1])
		{
			return N_Utils.LineIntersectionPoint(testRollingTran.localPosition, Vector3.zero,new Vector3(rightBottomVec.x, leftTopVec.y), new Vector3(rightBottomVec.x, rightBottomVec.y));
		}
		else if(p_degree > edgeDegrees[1] && p_degree <= edgeDegrees[2])
		{
			return N_Utils.LineIntersectionPoint(testRollingTran.localPosition, Vector3.zero,new Vector3(rightBottomVec.x, rightBottomVec.y), new Vector3(leftTopVec.x, rightBottomVec.y));
		}
		else if(p_degree > edgeDegrees[2] && p_degree <= edgeDegrees[3])
		{
			return N_Utils.LineIntersectionPoint(testRollingTran.localPosition, Vector3.zero,new Vector3(leftTopVec.x, rightBottomVec.y), new Vector3(leftTopVec.x, leftTopVec.y));
		}
		
		// Angles above edgeDegrees[3] return a point on the x axis. Its x is the left side plus a
		// scaled y of the left-side crossing.
		Vector3 centerVec = N_Utils.LineIntersectionPoint(testRollingTran.localPosition, Vector3.zero,new Vector3(leftTopVec.x, rightBottomVec.y), new Vector3(leftTopVec.x, leftTopVec.y));
		return new Vector3(leftTopVec.x + (centerVec.y * 1.2666667f), 0.0f, 0.0f);
	}
}
