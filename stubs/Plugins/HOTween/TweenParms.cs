// Stand-in for HOTween's TweenParms: the chained settings (properties, ease, delay, loops, callbacks) of one tween.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<PropTween> props = new List<PropTween>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallback onUpdate;
		internal string id;

		/// <summary>
		/// Tweens the field or property name to endValue, or along a path plug-in.
		/// </summary>
		public TweenParms Prop(string name, object endValue)
		{
			return Prop(name, endValue, false);
		}

		/// <summary>
		/// isRelative adds endValue (or the path's points) to the value the tween starts from.
		/// </summary>
		public TweenParms Prop(string name, object endValue, bool isRelative)
		{
			props.Add(new PropTween(name, endValue, isRelative));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		/// <summary>
		/// -1 loops for ever.
		/// </summary>
		public TweenParms Loops(int count)
		{
			return Loops(count, loopType);
		}

		public TweenParms Loops(int count, LoopType type)
		{
			loops = count;
			loopType = type;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
		{
			onComplete = callback;
			return this;
		}

		public TweenParms OnUpdate(TweenDelegate.TweenCallback callback)
		{
			onUpdate = callback;
			return this;
		}

		public TweenParms Id(string tweenId)
		{
			id = tweenId;
			return this;
		}
	}
}
