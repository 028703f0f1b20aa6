/*
 * Moves the penguin along the free-spin gauge and clips the snow sprite to its progress. Awake
 * records the starting local position as both the first position and the target. setTargetPos
 * stores a new target and, while the mover is enabled, restarts a coroutine that walks there over
 * 45 frames; disabling snaps the penguin back to the start. The static isThisActive flag is read
 * by PangSlotObjManager to skip effects while the mover is hidden.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;


public class PangSlotPenguinMover : MonoBehaviour
{
	Spine.Unity.SkeletonAnimation penguinAni;
	public tk2dClippedSprite snowSpr;

	Transform myTransform;

	Vector3 firstPos;
	public Vector3 targetPos;

	void Awake()
	{
		myTransform = transform;
		targetPos = myTransform.localPosition;
		firstPos = targetPos;
	}



	void Start()
	{

	}

	void Update()
	{
	}


	/// <summary>
	/// Static, so one flag covers every instance; OnEnable sets it and OnDisable clears it.
	/// </summary>
	public static bool isThisActive = false;
	void OnEnable()
	{
		isThisActive = true;
		if ( myTransform == null )
		{
			myTransform = transform;
		}

		// Picks up a target that was set while the object was disabled.
		if ( myTransform.localPosition != targetPos )
		{
			StartCoroutine( followTargetPos() );
		}
	}

	public void setFirstPos()
	{
		if ( myTransform == null )
		{
			myTransform = transform;
		}
		myTransform.localPosition = firstPos;
		targetPos = firstPos;
		setSnowClip();
	}

	void OnDisable()
	{
		isThisActive = false;
		myTransform.localPosition = firstPos;
		setSnowClip();
	}

	public void setTargetPos( Vector3 p_targetPos )
	{
		targetPos = p_targetPos;
		// While inactive only the target is kept; OnEnable starts the walk later.
		if ( !isThisActive )
		{
			return;
		}

		// 오브젝트가 비활성화 되어있으면 코루틴이 동작하지 않기때문에 추가한 예외처리
		// 항상 Enable 상태인 것은 이미 카운팅이 돌아서 값이 조금씩 변경되고있을 수 있어서 처음부터 다시 셋팅하는 게 더 아름다우므로 일단 이렇게 사용~
		StopAllCoroutines();
		StartCoroutine( followTargetPos() );
	}

	IEnumerator followTargetPos()
	{
		if ( penguinAni == null )
		{
			penguinAni = GetComponent<SkeletonAnimation>();
		}
		yield return new WaitForSeconds( 1f );
		penguinAni.AnimationName = "02";
		penguinAni.Reset();

		int tFrame = 45;

		float gagePersent = 0;
		// The distance is split evenly over 45 frames: for example, moving from -225 to -135 is 2
		// units per frame. The exact target is set afterwards.
		float moveDis = targetPos.x - myTransform.localPosition.x;

		for ( int i = 0; i < tFrame; i++ )
		{
			myTransform.localPosition += Vector3.right * ( moveDis / tFrame );
			setSnowClip();
			yield return 0;
		}

		myTransform.localPosition = targetPos;
		gagePersent = setSnowClip();

		// At a full gauge the penguin walks about 38 more units past the end, over 30 frames of
		// 1.2667.
		if ( gagePersent >= 1 )
		{
			for ( int i = 0; i < 30; i++ )
			{
				myTransform.localPosition += Vector3.right * 1.26666666f;
				yield return 0;
			}
		}

		penguinAni.AnimationName = "01";
		penguinAni.Reset();
	}

	float setSnowClip()
	{
		// Maps x from -225..225 onto 0..1 (for example, -135 gives 0.2) and clips the snow to that
		// width.
		float gageValue = ( myTransform.localPosition.x + 225 ) / 450.0f;

		snowSpr.ClipRect = new Rect( 0, 0, gageValue, 1 );

		return gageValue;
	}

}
