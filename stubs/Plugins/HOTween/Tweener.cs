// Stand-in for HOTween's Tweener: moves its target's fields or properties over time, with ease, delay, loops and callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		readonly object target;
		internal object Target { get { return target; } }
		readonly float duration;
		readonly List<PropTween> props;
		readonly EaseType ease;
		readonly int loops;
		readonly LoopType loopType;
		readonly TweenDelegate.TweenCallback onComplete;
		readonly TweenDelegate.TweenCallback onUpdate;

		float delayLeft;
		float time;
		bool started, paused, killed, complete;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			// Each tween reads its own start values, so parms can be used again.
			props = parms.props.ConvertAll(p => p.Copy());
			ease = parms.ease;
			delayLeft = parms.delay;
			loops = parms.loops == 0 ? 1 : parms.loops;
			loopType = parms.loopType;
			onComplete = parms.onComplete;
			onUpdate = parms.onUpdate;
		}

		/// <summary>
		/// Seconds played since the delay ran out, over all loops.
		/// </summary>
		public float elapsed { get { return time; } }

		/// <summary>
		/// True once the last loop has played to its end.
		/// </summary>
		public bool isComplete { get { return complete; } }

		public void Play()
		{
			paused = false;
		}

		public void Pause()
		{
			paused = true;
		}

		public void Kill()
		{
			if (killed) return;
			killed = true;
			HOTween.Remove(this);
		}

		internal void Step(float deltaTime)
		{
			if (killed || paused) return;
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if (target == null || (unityTarget is UnityEngine.Object && unityTarget == null)) {
				// The target was destroyed: the tween goes with it.
				Kill();
				return;
			}
			if (delayLeft > 0) {
				delayLeft -= deltaTime;
				if (delayLeft > 0) return;
				deltaTime = -delayLeft;
				delayLeft = 0;
			}
			if (!started) {
				started = true;
				foreach (PropTween p in props) p.Begin(target);
			}

			time += deltaTime;
			float total = loops < 0 ? float.PositiveInfinity : duration * loops;
			bool done = time >= total;
			if (done) time = total;

			int loop;
			float pos;
			if (duration <= 0) {
				loop = loops < 0 ? 0 : loops - 1;
				pos = 1;
			} else {
				loop = (int)(time / duration);
				pos = (time - loop * duration) / duration;
				if (done && loop > 0 && pos <= 0) {
					loop--;
					pos = 1;
				}
			}
			// Yoyo plays every second loop backwards.
			if (loopType == LoopType.Yoyo && loop % 2 == 1) pos = 1 - pos;
			float eased = Easing.Apply(ease, pos);
			try {
				foreach (PropTween p in props) p.Apply(target, eased);
			} catch {
				// A setter that throws would throw every frame: the tween stops after the first.
				Kill();
				throw;
			}

			if (done) { complete = true; Kill(); }
			if (onUpdate != null) onUpdate();
			if (done && onComplete != null) onComplete();
		}
	}

	/// <summary>
	/// One field or property of a tween: found by name on the target, read when the tween starts.
	/// </summary>
	class PropTween
	{
		readonly string name;
		readonly object endValue;
		readonly bool isRelative;
		PropertyInfo property;
		FieldInfo field;
		Type type;
		object start, end;
		Vector3[] path;
		float[] pathLengths;

		public PropTween(string name, object endValue, bool isRelative)
		{
			this.name = name;
			this.endValue = endValue;
			this.isRelative = isRelative;
		}

		public PropTween Copy()
		{
			return new PropTween(name, endValue, isRelative);
		}

		public void Begin(object target)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			property = target.GetType().GetProperty(name, flags);
			if (property != null && property.CanRead && property.CanWrite) {
				type = property.PropertyType;
				start = property.GetValue(target, null);
			} else {
				property = null;
				field = target.GetType().GetField(name, flags);
				if (field == null) return;
				type = field.FieldType;
				start = field.GetValue(target);
			}
			PlugVector3Path plug = endValue as PlugVector3Path;
			if (plug != null) {
				path = plug.Points((Vector3)start, isRelative, out pathLengths);
				return;
			}
			end = Convert(endValue, type);
			if (isRelative) end = Lerp(start, end, 1, true);
		}

		public void Apply(object target, float t)
		{
			if (type == null) return;
			object value = path != null ? PlugVector3Path.At(path, pathLengths, t) : Lerp(start, end, t, false);
			if (property != null) property.SetValue(target, value, null);
			else field.SetValue(target, value);
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type);
			return value;
		}

		/// <summary>
		/// a + (b - a) * t, not clamped, so eases that overshoot do. With add set, a + b.
		/// </summary>
		static object Lerp(object a, object b, float t, bool add)
		{
			if (a is float) { float x = (float)a, y = (float)b; return add ? x + y : x + (y - x) * t; }
			if (a is double) { double x = (double)a, y = (double)b; return add ? x + y : x + (y - x) * t; }
			if (a is int) { int x = (int)a, y = (int)b; return add ? x + y : (int)Math.Round(x + (y - x) * (double)t); }
			if (a is long) { long x = (long)a, y = (long)b; return add ? x + y : (long)Math.Round(x + (y - x) * (double)t); }
			if (a is Vector3) {
				Vector3 x = (Vector3)a, y = (Vector3)b;
				if (add) t = 1;
				else y = new Vector3(y.x - x.x, y.y - x.y, y.z - x.z);
				return new Vector3(x.x + y.x * t, x.y + y.y * t, x.z + y.z * t);
			}
			if (a is Vector2) {
				Vector2 x = (Vector2)a, y = (Vector2)b;
				if (add) t = 1;
				else y = new Vector2(y.x - x.x, y.y - x.y);
				return new Vector2(x.x + y.x * t, x.y + y.y * t);
			}
			if (a is Color) {
				Color x = (Color)a, y = (Color)b;
				if (add) t = 1;
				else y = new Color(y.r - x.r, y.g - x.g, y.b - x.b, y.a - x.a);
				return new Color(x.r + y.r * t, x.g + y.g * t, x.b + y.b * t, x.a + y.a * t);
			}
			if (a is Quaternion) {
				Quaternion x = (Quaternion)a, y = (Quaternion)b;
				if (add) return x * y;
				return Nlerp(x, y, t);
			}
			// A type with no arithmetic switches to its end value at the end.
			return add || t >= 1 ? b : a;
		}

		static Quaternion Nlerp(Quaternion a, Quaternion b, float t)
		{
			// Takes the shorter way round.
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float s = dot < 0 ? -1 : 1;
			float x = a.x + (s * b.x - a.x) * t, y = a.y + (s * b.y - a.y) * t;
			float z = a.z + (s * b.z - a.z) * t, w = a.w + (s * b.w - a.w) * t;
			float len = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			if (len <= 0) return b;
			return new Quaternion(x / len, y / len, z / len, w / len);
		}
	}
}
