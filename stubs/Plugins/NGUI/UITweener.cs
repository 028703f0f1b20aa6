// Stand-in for NGUI's tweeners (UITweener, TweenPosition, TweenScale, TweenRotation, TweenColor, TweenAlpha): each moves its value from `from` to `to` over its duration in the player loop.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once }

	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	// Told by name (SendMessage) when the tween ends.
	public GameObject eventReceiver;
	public string callWhenFinished;

	// Where the tween is between from (0) and to (1), and which way it runs.
	float mFactor;
	int mDirection = 1;
	bool mStarted;
	float mDelayLeft;

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= Time.deltaTime;
			return;
		}

		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + step * mDirection);
		Sample(mFactor);

		bool done = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
		if (!done) return;

		// Switched off before the callbacks so that one of them may play it again.
		enabled = false;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	// The factor shaped by animationCurve, if one is set: straight lines between its keys.
	void Sample(float factor)
	{
		Keyframe[] keys = animationCurve != null ? animationCurve.keys : null;
		if (keys == null || keys.Length == 0)
		{
			Apply(factor);
			return;
		}
		float value = keys[keys.Length - 1].value;
		if (factor <= keys[0].time) value = keys[0].value;
		else if (factor < keys[keys.Length - 1].time)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				if (factor > keys[i].time) continue;
				float span = keys[i].time - keys[i - 1].time;
				value = span > 0f ? Lerp(keys[i - 1].value, keys[i].value, (factor - keys[i - 1].time) / span) : keys[i].value;
				break;
			}
		}
		Apply(value);
	}

	protected abstract void Apply(float factor);

	public void Play(bool forward = true)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	// Puts the value back at the start of the current direction; the delay runs again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection > 0 ? 0f : 1f;
		Sample(mFactor);
	}

	public void AddOnFinished(EventDelegate.Callback callback)
	{
		EventDelegate.Add(onFinished, callback);
	}

	// The tweener of type T on go (added if missing), set to run forward from the start over duration.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.mStarted = false;
		tween.mFactor = 0f;
		tween.mDirection = 1;
		tween.duration = duration;
		tween.enabled = true;
		return tween;
	}

	// A zero duration lands on the end value at once.
	protected void FinishIfInstant()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f);
		enabled = false;
	}

	protected static float Lerp(float from, float to, float factor)
	{
		return from + (to - from) * factor;
	}

	protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor)
	{
		return from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	protected override void Apply(float factor)
	{
		if (worldSpace) transform.position = Lerp(from, to, factor);
		else transform.localPosition = Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin(go, duration, pos, false);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.worldSpace = worldSpace;
		tween.from = worldSpace ? go.transform.position : go.transform.localPosition;
		tween.to = pos;
		tween.FinishIfInstant();
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float factor)
	{
		transform.localScale = Lerp(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.FinishIfInstant();
		return tween;
	}
}

public class TweenRotation : UITweener
{
	// Euler angles in degrees.
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor)
	{
		transform.localRotation = Quaternion.Euler(Lerp(from, to, factor));
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Apply(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null) return;
		widget.color = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor), Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// Fades the widget or panel on the object, else the first widget below it.
	protected override void Apply(float factor)
	{
		float alpha = Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = alpha;
			return;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = alpha;
			return;
		}
		widget = GetComponentInChildren<UIWidget>();
		if (widget != null) widget.alpha = alpha;
	}
}
