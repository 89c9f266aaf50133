// Stand-in for GoKit (tween library): its exponential easing, Penner's formula (t time, b start, c change,
// d duration).
using System;

public static class GoEaseExponential
{
	public static float EaseOut(float t, float b, float c, float d)
		=> t == d ? b + c : c * (1 - (float)Math.Pow(2, -10 * t / d)) + b;
}
