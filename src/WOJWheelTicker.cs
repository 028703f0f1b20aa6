/*
 * Makes a ticker flick when pegs on nWheel hit it. A hit from a new peg plays a sound and tweens
 * this ticker's angle to 55, faster when nWheel's last change is more negative; tickBack then
 * tweens it back to 0. tweenAni holds the current tween and is destroyed before a new one starts.
 */
using UnityEngine;
using Holoville.HOTween;

public class WOJWheelTicker : WOJWheelRot {

	int hitName = -1;
	
	public WOJWheelRot nWheel;
	
	WOJBonusGame bonusGame;
	
	Tweener tweenAni;

	// Use this for initialization
	void Start () 
	{
	}

	void Awake()
	{
		bonusGame = FindObjectOfType<WOJBonusGame>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnCollisionEnter (Collision coll) 
	{
		// With no WOJBonusGame in the scene, ticks are never suppressed.
		if(bonusGame != null && !bonusGame.isWheelShow) return;
		
		// The parent's name must parse as an integer, or int.Parse throws.
		int hitNum = int.Parse(coll.transform.parent.name);
		
	    // Repeated contacts from the same peg tick only once.
	    if(hitName != hitNum) {
	        tickAni(nWheel.nowSpd);
	    }
		
		hitName = hitNum;
	}
	
	void tickAni(float p_tickPow) 
	{
	    if(tweenAni != null) HotweenAnimation.DestoryAnimation(tweenAni);
	    
	    WOJManager.sndPlayer.playSound(21);
		
	    // For example, nowSpd of -0.5 takes 0.3 seconds; below -0.7 takes 0.1.
	    if(p_tickPow > -0.2f) 
		{
	        tweenAni = RotRotateTo(this, 55, 0, 0.5f, EaseType.Linear, tickBack);
	    } 
		else if( p_tickPow > -0.7f) 
		{
	        tweenAni = RotRotateTo(this, 55, 0, 0.3f, EaseType.Linear, tickBack);
	    } 
		else 
		{
	        tweenAni = RotRotateTo(this, 55, 0f, 0.1f, EaseType.Linear, tickBack);
	    }
	}
	
	public Tweener RotRotateTo(WOJWheelRot R, float fAng, float delay, float timeScale, EaseType ease, Holoville.HOTween.Core.TweenDelegate.TweenCallback function = null)
	{
	    TweenParms parms = new TweenParms();
	        
	    parms.Prop("angle", fAng);
	    parms.Ease(ease);
	    parms.Delay(delay);
	    parms.OnComplete(function);        
	    // Creates and returns the tween
	    Tweener tween = HOTween.To(R, timeScale, parms);
	    HOTween.Play();
	    
	    return tween;
	}
	
    /// <summary>
    /// Same tween for a RotUITexture, without a completion callback.
    /// </summary>
    public Tweener RotRotateTo(RotUITexture R, float fAng, float delay, float timeScale, EaseType ease)
    {
        TweenParms parms = new TweenParms();
            
        parms.Prop("angle", fAng);
        parms.Ease(ease);
        parms.Delay(delay);
        // Creates and returns the tween
        Tweener tween = HOTween.To(R, timeScale, parms);
        HOTween.Play();
        
        return tween;
    }

	public void tickBack()
	{
	    if(tweenAni != null) HotweenAnimation.DestoryAnimation(tweenAni);
	    
	    // Returns the ticker to rest with no further callback, ending the cycle.
	    tweenAni = RotRotateTo(this, 0, 0f, 0.1f, EaseType.Linear);
	}
}
