/*
 * Animates one star that falls, bounces and then flies to a target. Each Update cycles the sprite
 * through star_1 to star_8 and sometimes sends EventLight to the parent. The star falls under
 * fGravity until it drops below coinDownPos, then bounces with its lift halved every frame. Once
 * the bounce is small enough, it tweens to vTarget over half a second, plays a sound and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class SLResultStar : MonoBehaviour 
{	
	public UISprite sprite;
	public Vector3 vMove;
	public GameObject objLight;
	private float timer;
	protected bool bMoving;
	private int currentIdx = 1;
	protected float fResist = 4.0f;
	private float fBounce = 3.0f;
	private Vector3 vTarget = new Vector3(-253.0f,288f,0f);
	
	public static float fGravity =-14.8f;
	public static float coinDownPos = -180.0f;
	
	void Start()
	{
	}
	
	private void MoveMyMoney()
	{
		bMoving = true;
		StartCoroutine("AnimationResult");
	}
	public void SetTargetPos(Vector3 _vTarget)
	{
		vTarget = _vTarget;
	}
	
	public void CompleteAnimation()
	{
		AudioManager.Instance.SetSound(38);
		Destroy(gameObject);
	}
	
	private IEnumerator AnimationResult()
	{
		float fAnimationTime = .5f;
		HotweenAnimation.MoveTo(transform,vTarget,0,fAnimationTime,EaseType.Linear,null);
		HotweenAnimation.ScaleTo(transform,new Vector3(.9f,.9f,.9f),0,fAnimationTime,EaseType.Linear,null);
		yield return new WaitForSeconds(0.5f);
		CompleteAnimation();
	}
	
	void Update()
	{
		timer+=Time.deltaTime;
		if(timer>0.01f)
		{
			timer = 0.0f;
			currentIdx++;
			if(currentIdx > 8)
			{
				currentIdx = 1;
			}
			sprite.spriteName = string.Format("star_{0}",currentIdx.ToString());
			// Random.Range with ints excludes 100, so values 91 to 99 pass, about 9 percent of
			// frame steps.
			if(Random.Range (0,100) > 90)
			{
				gameObject.transform.parent.SendMessage("EventLight",transform);
			}
		}
		if(transform.localPosition.y < coinDownPos)
		{
			vMove = new Vector3(vMove.x,fBounce,0.0f);
			transform.localPosition +=vMove;
			// From 3.0 the bounce halves per frame below the line: 3/2^8 is about 0.0117 and still
			// too large, while 3/2^9 is about 0.0059, which starts the move.
			fBounce = fBounce/2.0f;
			// bMoving keeps the move coroutine from starting again on later frames.
			if(fBounce <=0.01f && !bMoving)
			{	
				MoveMyMoney();
			}
		}
		else
		{	
			vMove.y+=(fGravity*Time.deltaTime);
			transform.localPosition+=vMove;
		}	
	}
}
