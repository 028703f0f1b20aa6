/// <summary> 
///	@file N_WheelTicker.cs 
///	@content 휠 틱 오브젝트 관련
/// @date    2018-05-2910:20:28
/// </summary>
using UnityEngine;
using Holoville.HOTween;

public class N_WheelTicker : N_WheelRot {

	public	N_WheelRot		nWheel;
	private int				hitName = -1;										//맞는 핀 체크, 핀이 움직이면서 충돌체가 2개라 이전부딪힌 타이밍에 사운드가 재생이 안되게 하기 위함
	
	private N_SoundPlayer	sndPlayer;
	private Tweener			tweenAni;

	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// 핀이 스위치를 침
	/// </summary>
	void OnCollisionEnter(Collision coll)
	{
		if(sndPlayer == null)
		{
			sndPlayer = GameObject.FindObjectOfType<CasinoLobby>().sndPlayer;
		}
		
		// Pin objects are parented under a transform whose name must parse as an integer, or
		// int.Parse throws here.
		int collName = int.Parse(coll.transform.parent.name);
		
		// Each pin carries two colliders, so a second hit from the same pin is ignored until a
		// different pin strikes.
		if(hitName != collName)
		{
			sndPlayer.playSound(5);
			tickAni(nWheel.nowSpd);
		}
		
		hitName = collName;
	}
	
	/// <summary>
	/// 핀이 스위치에 틱하는 모션
	/// </summary>
	private void tickAni(float p_tickPow)
	{
		// Kill any running tick so a fast spin restarts the swing instead of stacking tweens.
		if(tweenAni != null)
		{
			HotweenAnimation.DestoryAnimation(tweenAni);
		}
		
		// Speeds are compared as negatives: -0.1 gets a 0.5 s tick, -0.5 gets 0.3 s, -1.0 gets 0.1
		// s.
		if(p_tickPow > -0.2f)
		{
			tweenAni = HotweenAnimation.RotRotateTo(this, 55, 0, 0.5f, EaseType.Linear, tickBack );
		}else if(p_tickPow > -0.7f)
		{
			tweenAni = HotweenAnimation.RotRotateTo(this, 55, 0, 0.3f, EaseType.Linear, tickBack );
		}else
		{
			tweenAni = HotweenAnimation.RotRotateTo(this, 55, 0, 0.1f, EaseType.Linear, tickBack );
		}
	}
	
	public void tickBack()
	{
		if(tweenAni != null)
		{
			HotweenAnimation.DestoryAnimation(tweenAni);
		}
		
		// Return to rest in a fixed 0.1 s regardless of wheel speed.
		tweenAni = HotweenAnimation.RotRotateTo(this, 0, 0, 0.1f, EaseType.Linear );
	}
}
