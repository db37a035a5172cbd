// Stand-in for the PlayStation Mobile runtime: the math types of Sce.PlayStation.Core that the project calls.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X, Y;

		public Vector2( float x, float y ) { X = x; Y = y; }

		public static readonly Vector2 Zero = new Vector2( 0, 0 );
		public static readonly Vector2 One = new Vector2( 1, 1 );

		public float Length() { return (float)Math.Sqrt( X * X + Y * Y ); }

		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.X + b.X, a.Y + b.Y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.X - b.X, a.Y - b.Y ); }
		public static Vector2 operator -( Vector2 a ) { return new Vector2( -a.X, -a.Y ); }
		public static Vector2 operator *( Vector2 a, float s ) { return new Vector2( a.X * s, a.Y * s ); }
		public static Vector2 operator *( float s, Vector2 a ) { return a * s; }
		public static Vector2 operator /( Vector2 a, float s ) { return new Vector2( a.X / s, a.Y / s ); }
	}

	public struct Vector3
	{
		public float X, Y, Z;

		public Vector3( float x, float y, float z ) { X = x; Y = y; Z = z; }

		public static readonly Vector3 Zero = new Vector3( 0, 0, 0 );
		public static readonly Vector3 One = new Vector3( 1, 1, 1 );

		public float Length() { return (float)Math.Sqrt( X * X + Y * Y + Z * Z ); }

		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { return a + ( b - a ) * t; }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.X + b.X, a.Y + b.Y, a.Z + b.Z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.X - b.X, a.Y - b.Y, a.Z - b.Z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.X, -a.Y, -a.Z ); }
		public static Vector3 operator *( Vector3 a, float s ) { return new Vector3( a.X * s, a.Y * s, a.Z * s ); }
		public static Vector3 operator *( float s, Vector3 a ) { return a * s; }
		public static Vector3 operator /( Vector3 a, float s ) { return new Vector3( a.X / s, a.Y / s, a.Z / s ); }
	}

	public struct Vector4
	{
		public float X, Y, Z, W;

		public Vector4( float x, float y, float z, float w ) { X = x; Y = y; Z = z; W = w; }
	}

	/// <summary>
	/// Column-vector convention: M0..M3 is the first column, M12..M14 the translation;
	/// (a * b).TransformPoint(p) == a.TransformPoint(b.TransformPoint(p)).
	/// </summary>
	public struct Matrix4
	{
		public float M0, M1, M2, M3, M4, M5, M6, M7, M8, M9, M10, M11, M12, M13, M14, M15;

		public Matrix4( float m0, float m1, float m2, float m3, float m4, float m5, float m6, float m7,
						float m8, float m9, float m10, float m11, float m12, float m13, float m14, float m15 )
		{
			M0 = m0; M1 = m1; M2 = m2; M3 = m3; M4 = m4; M5 = m5; M6 = m6; M7 = m7;
			M8 = m8; M9 = m9; M10 = m10; M11 = m11; M12 = m12; M13 = m13; M14 = m14; M15 = m15;
		}

		public static Matrix4 Scale( float x, float y, float z )
		{
			return new Matrix4( x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 );
		}

		/// <summary>Turns counter-clockwise by a radians.</summary>
		public static Matrix4 RotationZ( float a )
		{
			float c = (float)Math.Cos( a ), s = (float)Math.Sin( a );
			return new Matrix4( c, s, 0, 0, -s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 );
		}

		float[] Elements()
		{
			return new[] { M0, M1, M2, M3, M4, M5, M6, M7, M8, M9, M10, M11, M12, M13, M14, M15 };
		}

		public static Matrix4 operator *( Matrix4 a, Matrix4 b )
		{
			float[] x = a.Elements(), y = b.Elements(), m = new float[16];
			for( int col = 0; col < 4; col++ )
				for( int row = 0; row < 4; row++ )
					for( int k = 0; k < 4; k++ )
						m[col * 4 + row] += x[k * 4 + row] * y[col * 4 + k];
			return new Matrix4( m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7],
								m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15] );
		}

		public Vector3 TransformPoint( Vector3 p )
		{
			return new Vector3( M0 * p.X + M4 * p.Y + M8 * p.Z + M12,
								M1 * p.X + M5 * p.Y + M9 * p.Z + M13,
								M2 * p.X + M6 * p.Y + M10 * p.Z + M14 );
		}
	}

	public static class FMath
	{
		public static float Sin( float x ) { return (float)Math.Sin( x ); }
		public static float Cos( float x ) { return (float)Math.Cos( x ); }
		public static float Floor( float x ) { return (float)Math.Floor( x ); }
		public static float Atan2( float y, float x ) { return (float)Math.Atan2( y, x ); }
	}
}
