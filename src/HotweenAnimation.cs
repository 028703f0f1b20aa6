/*
 * Static helpers that build a HOTween TweenParms for one property (position, scale, rotation,
 * alpha, fill, color, or a custom percent or angle), apply the ease and delay, create the tween
 * and start playback. In every helper the timeScale argument is passed to HOTween.To as the
 * tween's duration in seconds, not as a speed factor. Helpers that return the Tweener let callers
 * keep it and later pass it to DestoryAnimation; the void ones give no handle. The FromTo variants
 * write the start value on the target immediately, before any delay elapses.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public static class HotweenAnimation
{
	/// <summary>
	/// Extension method, so it can be called as transform.MoveTo(...). It tweens localPosition, so
	/// pos is relative to the parent, and function runs when the tween finishes.
	/// </summary>
	public static Tweener MoveTo(this Transform tran, Vector3 pos, float delay = 0f, float timeScale = 1f, EaseType ease = EaseType.Linear, TweenDelegate.TweenCallback function = null)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("localPosition", pos);
		tp.Ease(ease);
		tp.Delay(delay);
	
		tp.OnComplete(function);

		Tweener t = HOTween.To(tran, timeScale, tp);
		// Argument-less Play resumes every tween HOTween manages, not only t; ColorTo and the tk2d
		// helpers call Play(t) instead.
		HOTween.Play(); 

		return t;
	}

	public static Tweener MoveToWorld(Transform tran, Vector3 pos, float delay, float timeScale, EaseType ease, TweenDelegate.TweenCallback function = null)
	{
		TweenParms tp = new TweenParms();
		// World-space counterpart of MoveTo: tweens position rather than localPosition.
		tp.Prop("position", pos);
		tp.Ease(ease);
		tp.Delay(delay);
		
		tp.OnComplete(function);
		
		Tweener t = HOTween.To(tran, timeScale, tp);
		HOTween.Play();
		
		return t;
	}

	public static Tweener MoveToWithUpdate(Transform tran, Vector3 pos, float delay, float timeScale, EaseType ease, TweenDelegate.TweenCallback function = null)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("localPosition", pos);
		tp.Ease(ease);
		tp.Delay(delay);
		
		// Here function runs on every update step of the tween rather than once at completion.
		tp.OnUpdate(function);
		
		Tweener t = HOTween.To(tran, timeScale, tp);
		HOTween.Play();
		
		return t;
	}

	public static Tweener ScaleTo(Transform tran, Vector3 dst, float delay = 0f, float timeScale = 1f, EaseType ease = EaseType.Linear, TweenDelegate.TweenCallback function = null)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("localScale", dst);
		tp.Ease(ease);
		tp.Delay(delay);
		
		tp.OnComplete(function);
		
		Tweener t = HOTween.To(tran, timeScale, tp);
		HOTween.Play();
		
		return t;
	}

    public static Tweener RotationTo(Transform tran, Vector3 dst, float delay, float timeScale, EaseType ease, TweenDelegate.TweenCallback function = null)
    {
        TweenParms tp = new TweenParms();
        // dst is Euler angles in degrees, converted once to a quaternion target; e.g. (0,0,90)
        // turns a quarter around Z.
        tp.Prop("localRotation", Quaternion.Euler(dst));
        tp.Ease(ease);
        tp.Delay(delay);

        tp.OnComplete(function);

        Tweener t = HOTween.To(tran, timeScale, tp);
        HOTween.Play();

        return t;
    }
	 
	/// <summary>
	/// NGUI widget fade; nothing is returned, so the caller has no handle to pass to
	/// DestoryAnimation.
	/// </summary>
	public static void AlphaTo(UIWidget spr, float to, float delay, float timeScale, EaseType ease)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("alpha", to);
		tp.Ease(ease);
		tp.Delay(delay);
		
		HOTween.To(spr, timeScale, tp);
		HOTween.Play();
	}
	
	public static void FillTo(UISprite spr, float to, float delay, float timeScale, EaseType ease)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("fillAmount", to);
		tp.Ease(ease);
		tp.Delay(delay);
		
		HOTween.To(spr, timeScale, tp);
		HOTween.Play();
	}
	 
	/// <summary>
	/// Tweens a property named percent on the label; the overload below does the same for
	/// TgSysFont.
	/// </summary>
	public static void TGLabelTo(TGLabel l, float to, float delay, float timeScale, EaseType ease)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("percent", to);
		tp.Ease(ease);
		tp.Delay(delay);
		
		HOTween.To(l, timeScale, tp);
		HOTween.Play();
	}
	public static void TGLabelTo(TgSysFont l, float to, float delay, float timeScale, EaseType ease)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("percent", to);
		tp.Ease(ease);
		tp.Delay(delay);
		
		HOTween.To(l, timeScale, tp);
		HOTween.Play();
	}
	
	/// <summary>
	/// Tweens the angle property, which for RotUITexture rewrites the Z rotation on each set.
	/// </summary>
	public static Tweener RotRotateTo(RotUITexture R, float fAng, float delay, float timeScale, EaseType ease)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("angle", fAng);
		tp.Ease(ease);
		tp.Delay(delay);
		
		Tweener t = HOTween.To(R, timeScale, tp);
		HOTween.Play();

		return t;
	}

	public static Tweener RotRotateTo(N_WheelRot R, float fAng, float delay, float timeScale, EaseType ease, TweenDelegate.TweenCallback function = null)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("angle", fAng);
		tp.Ease(ease);
		tp.Delay(delay);
		
		tp.OnComplete(function);
		
		Tweener t = HOTween.To(R, timeScale, tp);
		HOTween.Play();
		
		return t;
	}
	 
	public static void DestoryAnimation(Tweener obj)
	{
		HOTween.Kill(obj);
	}
	 
	public static Tweener ColorTo(tk2dSprite spr, Color to, float delay, float timeScale, EaseType ease)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("color", to);
		tp.Ease(ease);
		tp.Delay(delay);
		
		Tweener t = HOTween.To(spr, timeScale, tp);
		HOTween.Play(t);

		return t;
	}
	 
	public static Tweener AlphaTo(tk2dBaseSprite spr, float to, float delay, float timeScale, EaseType ease = EaseType.Linear, TweenDelegate.TweenCallback function = null)
	{
		TweenParms tp = new TweenParms();
		// Only alpha changes: the target keeps the sprite's current red, green and blue, e.g.
		// color (1,0.5,0,1) with to=0 tweens toward (1,0.5,0,0).
		Color c = new Color(spr.color.r, spr.color.g, spr.color.b, to);

		tp.Prop("color", c);
		tp.Ease(ease);
		tp.Delay(delay);
		tp.OnComplete(function);
		
		Tweener t = HOTween.To(spr, timeScale, tp);
		HOTween.Play(t);
		
		return t;
	}

	public static Tweener AlphaTo(tk2dTextMesh tex, float to, float delay, float timeScale, EaseType ease)
	{
		TweenParms tp = new TweenParms();
		Color c = new Color(tex.color.r, tex.color.g, tex.color.b, to);
		
		tp.Prop("color", c);
		tp.Ease(ease);
		tp.Delay(delay);
		
		Tweener t = HOTween.To(tex, timeScale, tp);
		HOTween.Play(t);
		
		return t;
	}
	 
	public static Tweener AlphaFromTo(tk2dBaseSprite spr, float from, float to, float delay, float timeScale, EaseType ease, int loop = 0, LoopType loopType = LoopType.Yoyo)
	{
		TweenParms tp = new TweenParms();
		// The start alpha is written straight away, so the sprite jumps to from even while the
		// delay is still running.
		spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, from);
		Color c = new Color(spr.color.r, spr.color.g, spr.color.b, to);
		tp.Prop("color", c);
		tp.Ease(ease);
		tp.Delay(delay);

		// Zero means no Loops call, so the tween plays once; with loop 2 and Yoyo it goes to the
		// target and back.
		if (loop != 0) {
			tp.Loops(loop, loopType);
		}
		
		Tweener t = HOTween.To(spr, timeScale, tp);
		HOTween.Play(t);
		
		return t;
	}

	public static Tweener AlphaFromTo(tk2dTextMesh tex, float from, float to, float delay, float timeScale, EaseType ease, int loop = 0, LoopType loopType = LoopType.Yoyo)
	{
		TweenParms tp = new TweenParms();
		tex.color = new Color(tex.color.r, tex.color.g, tex.color.b, from);
		Color c = new Color(tex.color.r, tex.color.g, tex.color.b, to);
		tp.Prop("color", c);
		tp.Ease(ease);
		tp.Delay(delay);
		
		if (loop != 0) {
			tp.Loops(loop, loopType);
		}
		
		Tweener t = HOTween.To(tex, timeScale, tp);
		HOTween.Play(t);
		
		return t;
	}
	 
	public static Tweener ScaleFromTo(Transform tran, Vector3 from, Vector3 to, float delay, float timeScale, EaseType ease = EaseType.Linear, TweenDelegate.TweenCallback function=null, int loop = 0, LoopType loopType = LoopType.Yoyo)
	{
		// Snaps to from before the tween exists; loops and the completion callback then behave as
		// in AlphaFromTo and ScaleTo.
		tran.localScale = from;
		
		TweenParms tp = new TweenParms();
		tp.Prop("localScale", to);
		tp.Ease(ease);
		tp.Delay(delay);
		
		if (loop != 0) {
			tp.Loops(loop, loopType);
		}

		tp.OnComplete(function);
		
		Tweener t = HOTween.To(tran, timeScale, tp);
		HOTween.Play();

		return t;
	}
	 
	public static Tweener MoveFromTo(Transform tran, Vector3 from, Vector3 to, float delay, float timeScale, EaseType ease = EaseType.Linear, TweenDelegate.TweenCallback function = null)
	{
		// Snaps to from immediately, then tweens localPosition to to.
		tran.localPosition = from;
		
		TweenParms tp = new TweenParms();
		tp.Prop("localPosition", to);
		tp.Ease(ease);
		tp.Delay(delay);
		tp.OnComplete(function);
		
		Tweener t = HOTween.To(tran, timeScale, tp);
		HOTween.Play();

		return t;
	}
}
