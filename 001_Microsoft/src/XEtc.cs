/*
 * Static helpers for frame-stepped animation. TimeToValFloat turns 0..1 progress into an eased
 * value, ToVal steps a value toward a target and reports arrival, and the rest are small vector
 * and curve formulas.
 */
using System;
using Sce.PlayStation.Core;


public class XEtc
{
	public static float TimeToValFloat( float t, float st, float ed )
	{
		return (TimeToValFloat(t, st, ed, 1.0f, false));
	}

	/// <summary>
	/// With type false, pow 1 is linear, pow above 0 eases in with t^pow, and a negative pow eases
	/// out; for example st 0, ed 1, pow -2, t 0.5 gives 1 - 0.25 = 0.75. With type true the range
	/// splits at the midpoint: the first half eases with pow and the second half with -pow.
	/// </summary>
	public static float TimeToValFloat( float t, float st, float ed, float pow, bool type )
	{
		if ( type == false ) {
			if ( pow == 1.0f ) {
				return (st + (ed - st) * t);
			}else{
				if ( pow > 0 ) {
					return (st + (ed - st) * (float)Math.Pow(t, pow));
				} else {
					return (ed - (ed - st) * (float)Math.Pow(1-t, -pow));
				}
			}
		} else {
			float s = (st + ed) / 2.0f;

			if ( t == 0.5f ) {
				return (s);
			} else if ( t < 0.5f ) {
				return (TimeToValFloat(t * 2, st, s, pow, false));
			} else {
				t -= 0.5f;
				return (TimeToValFloat(t * 2, s, ed, -pow, false));
			}
		}
	}

	/// <summary>
	/// Steps n toward val by at most add and returns true only once n equals val; for example n 10,
	/// val 3, add 4 gives 6 (false), then 3 (true).
	/// </summary>
	public static bool ToVal( ref float n, float val, float add )
	{
		if ( n != val ) {
			if ( n > val ) {
				if ( n - val > add ) {
					n -= add;
					return (false);
				} else {
					n = val;
				}
			} else {
				if ( val - n > add ) {
					n += add;
					return (false);
				} else {
					n = val;
				}
			}
		}

		return true;
	}

	public static bool ToVal( ref int n, int val, int add )
	{
		if ( n != val ) {
			if ( n > val ) {
				if ( n - val > add ) {
					n -= add;
					return (false);
				} else {
					n = val;
				}
			} else {
				if ( val - n > add ) {
					n += add;
					return (false);
				} else {
					n = val;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Rotates by r radians in the XY plane, counterclockwise with Y up; the Vector3 overloads keep
	/// Z, and RotateR applies the inverse rotation.
	/// </summary>
	public static void Rotate(ref Vector2 v, float r)
	{
		float x = v.X;
		float y = v.Y;
		float s = (float)Math.Sin(r);
		float c = (float)Math.Cos(r);

		v.X = c * x - s * y;
		v.Y = s * x + c * y;
	}

	public static void Rotate(ref Vector3 v, float r)
	{
		float x = v.X;
		float y = v.Y;
		float s = (float)Math.Sin(r);
		float c = (float)Math.Cos(r);

		v.X = c * x - s * y;
		v.Y = s * x + c * y;
	}

	public static void RotateR(ref Vector2 v, float r)
	{
		float x = v.X;
		float y = v.Y;
		float s = (float)Math.Sin(r);
		float c = (float)Math.Cos(r);

		v.X =  c * x + s * y;
		v.Y = -s * x + c * y;
	}

	public static void RotateR(ref Vector3 v, float r)
	{
		float x = v.X;
		float y = v.Y;
		float s = (float)Math.Sin(r);
		float c = (float)Math.Cos(r);

		v.X =  c * x + s * y;
		v.Y = -s * x + c * y;
	}

	/*
	 * 2Dベクトルの外積
	 */
	public static float Cross(ref Vector2 v1, ref Vector2 v2)
	{
		return (v1.X * v2.Y - v2.X * v1.Y);
	}

	public static float BSpline(float p1, float p2, float p3, float t)
	{
		// The weights are (1-t)^2, 2t(1-t) and t^2, so t 0 gives p1, t 1 gives p3, and p2 only
		// shapes the curve between them.
		float u = 1 - t;

		return (p1 * u * u + p2 * u * t * 2 + p3 * t * t);
	}

	public static Vector3 BSpline(Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		float u = 1 - t;

		return (p1 * u * u + p2 * u * t * 2 + p3 * t * t);
	}

	public static float Clamp(float n, float min, float max)
	{
		return n < min ? min : (n > max ? max : n);
	}
}
