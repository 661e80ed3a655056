// Stand-in for the easing equations library: the standard easing formulas (t time, b start, c change, d duration).
public static class Equations
{
	public static float EaseInQuad(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t + b;
	}

	public static float EaseInCubic(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t * t + b;
	}

	public static float EaseOutCubic(float t, float b, float c, float d)
	{
		t = t / d - 1;
		return c * (t * t * t + 1) + b;
	}

	public static float EaseInQuart(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t * t * t + b;
	}
}
