// Stand-in for HOTween's EaseType and LoopType, with the easing curves that tweens follow.
using System;

namespace Holoville.HOTween
{
	// Numbered as callers that cast a number to EaseType expect.
	public enum EaseType
	{
		/// <summary>
		/// Only some of HOTween's EaseType members are kept, and names such as EaseInCubic or
		/// EaseOutQuint are left out; each kept member has the same number as in HOTween.
		/// </summary>
		Linear = 0,
		EaseInSine = 1,
		EaseOutSine = 2,
		EaseInQuad = 4,
		EaseOutQuad = 5,
		EaseInOutQuad = 6,
		EaseOutCubic = 8,
		EaseOutQuart = 11,
		EaseInOutQuart = 12,
		EaseInQuint = 13,
		EaseOutExpo = 17,
		EaseInCirc = 19,
		EaseOutCirc = 20,
		EaseOutElastic = 23,
		EaseInOutElastic = 24,
		EaseInBack = 25,
		EaseOutBack = 26,
		EaseInOutBack = 27,
		EaseInBounce = 28,
		EaseOutBounce = 29,
		EaseInOutBounce = 30,
		EaseInStrong = 31,
		AnimationCurve = 34,
	}

	public enum LoopType
	{
		Restart = 0,
		Yoyo = 1,
	}

	static class Easing
	{
		const double Back = 1.70158;

		/// <summary>
		/// Eased fraction of t (0..1), exact at both ends. Strong is a fifth power. AnimationCurve
		/// with no curve given runs linear.
		/// </summary>
		public static float Apply(EaseType ease, float t)
		{
			if (t <= 0) return 0;
			if (t >= 1) return 1;
			double x = t;
			switch (ease) {
			case EaseType.EaseInSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
			case EaseType.EaseOutSine: return (float)Math.Sin(x * Math.PI / 2);
			case EaseType.EaseInQuad: return (float)(x * x);
			case EaseType.EaseOutQuad: return (float)(1 - (1 - x) * (1 - x));
			case EaseType.EaseInOutQuad: return (float)InOut(x, 2);
			case EaseType.EaseOutCubic: return (float)(1 - Math.Pow(1 - x, 3));
			case EaseType.EaseOutQuart: return (float)(1 - Math.Pow(1 - x, 4));
			case EaseType.EaseInOutQuart: return (float)InOut(x, 4);
			case EaseType.EaseInQuint: case EaseType.EaseInStrong: return (float)Math.Pow(x, 5);
			case EaseType.EaseOutExpo: return (float)(1 - Math.Pow(2, -10 * x));
			case EaseType.EaseInCirc: return (float)(1 - Math.Sqrt(1 - x * x));
			case EaseType.EaseOutCirc: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
			case EaseType.EaseOutElastic: return OutElastic(x);
			case EaseType.EaseInOutElastic: return x < 0.5 ? (1f - OutElastic(1 - 2 * x)) / 2 : (1f + OutElastic(2 * x - 1)) / 2;
			case EaseType.EaseInBack: return (float)(x * x * ((Back + 1) * x - Back));
			case EaseType.EaseOutBack: return (float)(1 + (x - 1) * (x - 1) * ((Back + 1) * (x - 1) + Back));
			case EaseType.EaseInOutBack: {
				double s = Back * 1.525;
				return (float)(x < 0.5
					? Math.Pow(2 * x, 2) * ((s + 1) * 2 * x - s) / 2
					: (Math.Pow(2 * x - 2, 2) * ((s + 1) * (x * 2 - 2) + s) + 2) / 2);
			}
			case EaseType.EaseInBounce: return 1f - OutBounce(1 - x);
			case EaseType.EaseOutBounce: return OutBounce(x);
			case EaseType.EaseInOutBounce: return x < 0.5 ? (1f - OutBounce(1 - 2 * x)) / 2 : (1f + OutBounce(2 * x - 1)) / 2;
			default: return t;
			}
		}

		static double InOut(double x, int p)
		{
			return x < 0.5 ? Math.Pow(2, p - 1) * Math.Pow(x, p) : 1 - Math.Pow(-2 * x + 2, p) / 2;
		}

		static float OutElastic(double x)
		{
			if (x <= 0 || x >= 1) return (float)x;
			return (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
		}

		static float OutBounce(double x)
		{
			const double n = 7.5625, d = 2.75;
			if (x < 1 / d) return (float)(n * x * x);
			if (x < 2 / d) { x -= 1.5 / d; return (float)(n * x * x + 0.75); }
			if (x < 2.5 / d) { x -= 2.25 / d; return (float)(n * x * x + 0.9375); }
			x -= 2.625 / d;
			return (float)(n * x * x + 0.984375);
		}
	}
}
