// Stand-in for HOTween's HOTween class: starts tweens and steps them each frame from a hidden player object.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static HOTweenPlayer player;

		/// <summary>
		/// Starts a tween of target's properties named in parms, playing at once.
		/// </summary>
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (player == null) {
				GameObject go = new GameObject("HOTween");
				Object.DontDestroyOnLoad(go);
				player = go.AddComponent<HOTweenPlayer>();
			}
			Tweener t = new Tweener(target, duration, parms);
			tweens.Add(t);
			return t;
		}

		/// <summary>
		/// Resumes every paused tween.
		/// </summary>
		public static void Play()
		{
			foreach (Tweener t in tweens) t.Play();
		}

		public static void Play(Tweener tween)
		{
			if (tween != null) tween.Play();
		}

		public static void Pause(Tweener tween)
		{
			if (tween != null) tween.Pause();
		}

		public static void Kill(Tweener tween)
		{
			if (tween != null) tween.Kill();
		}

		/// <summary>
		/// Kills every tween of target.
		/// </summary>
		public static void Kill(object target)
		{
			foreach (Tweener t in tweens.ToArray()) if (t.Target == target) t.Kill();
		}

		internal static void Remove(Tweener tween)
		{
			tweens.Remove(tween);
		}

		internal static void Step(float deltaTime)
		{
			// A copy, since callbacks may start or kill tweens while this runs.
			foreach (Tweener t in tweens.ToArray()) t.Step(deltaTime);
		}
	}

	/// <summary>
	/// Hidden object kept across level loads; the player loop updates it each frame.
	/// </summary>
	class HOTweenPlayer : MonoBehaviour
	{
		void Update()
		{
			HOTween.Step(Time.deltaTime);
		}
	}
}
