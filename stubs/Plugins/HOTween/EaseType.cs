// Stand-in for HOTween's EaseType and LoopType, with the easing curves that tweens follow.
using System;

namespace Holoville.HOTween
{
	// Numbered as callers that cast a number to EaseType expect.
	public enum EaseType
	{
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
		/// Eased fraction of t (0..1), exact at both ends. AnimationCurve with no curve given, and
		/// numbers no member names, run linear.
		/// </summary>
		public static float Apply(EaseType ease, float t)
		{
			if (t <= 0) return 0;
			if (t >= 1) return 1;
			double x = t;
			switch ((int)ease) {
			case 1: return (float)(1 - Math.Cos(x * Math.PI / 2));
			case 2: return (float)Math.Sin(x * Math.PI / 2);
			case 3: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
			case 4: case 7: case 10: case 13: case 31: return (float)Math.Pow(x, Power(ease));
			case 5: case 8: case 11: case 14: case 32: return (float)(1 - Math.Pow(1 - x, Power(ease)));
			case 6: case 9: case 12: case 15: case 33: return (float)InOut(x, Power(ease));
			case 16: return x <= 0 ? 0f : (float)Math.Pow(2, 10 * x - 10);
			case 17: return x >= 1 ? 1f : (float)(1 - Math.Pow(2, -10 * x));
			case 18:
				if (x <= 0 || x >= 1) return (float)x;
				return (float)(x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2);
			case 19: return (float)(1 - Math.Sqrt(1 - x * x));
			case 20: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
			case 21:
				return (float)(x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2);
			case 22: return 1f - OutElastic(1 - x);
			case 23: return OutElastic(x);
			case 24: return x < 0.5 ? (1f - OutElastic(1 - 2 * x)) / 2 : (1f + OutElastic(2 * x - 1)) / 2;
			case 25: return (float)(x * x * ((Back + 1) * x - Back));
			case 26: return (float)(1 + (x - 1) * (x - 1) * ((Back + 1) * (x - 1) + Back));
			case 27: {
				double s = Back * 1.525;
				return (float)(x < 0.5
					? Math.Pow(2 * x, 2) * ((s + 1) * 2 * x - s) / 2
					: (Math.Pow(2 * x - 2, 2) * ((s + 1) * (x * 2 - 2) + s) + 2) / 2);
			}
			case 28: return 1f - OutBounce(1 - x);
			case 29: return OutBounce(x);
			case 30: return x < 0.5 ? (1f - OutBounce(1 - 2 * x)) / 2 : (1f + OutBounce(2 * x - 1)) / 2;
			default: return t;
			}
		}

		// Quad, cubic, quart, quint and strong (a fifth power) each take three numbers in a row.
		static int Power(EaseType ease)
		{
			int n = (int)ease;
			return n >= 31 ? 5 : 2 + (n - 4) / 3;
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
