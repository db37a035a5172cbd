/*
 * Static helpers for ECvec arithmetic and random numbers. Init must run before Zero, UnitX,
 * NegUnitX, UnitY or NegUnitY, which otherwise return default ECvec values. The random helpers all
 * draw from Globals.random, and the ref and out variants write their result into the caller's
 * struct instead of returning one.
 */
using System;
using Sce.PlayStation.Core;


internal class VectorMath2 {
	public const float M_PI = MathConstants.PI;
	public const float M_2PI = MathConstants.DPI;
	public const float kPI = MathConstants.PI;
	// 一周(ラジアン)
	public const float k360D = MathConstants.DPI;

	private static ECvec sZero;
	private static ECvec sXp;
	private static ECvec sXn;
	private static ECvec sYp;
	private static ECvec sYn;

	public static void Init() {
		sZero = new ECvec(0,0,0);
		sXp = new ECvec(1,0,0);
		sXn = new ECvec(-1,0,0);
		sYp = new ECvec(0,1,0);
		sYn = new ECvec(0,-1,0);
	}
	
	public static float Abs(float a){
		return (a)<0?-(a):(a);
	}

	public static float Sign(float a) {
		// Zero counts as positive, so Sign(0) is 1; a NaN fails the comparison and gives -1.
		return a >= 0 ? 1 : -1;
	}

	/// <summary>
	/// If min is greater than max, max wins: Clamp(5, 10, 3) first becomes 10, then 3.
	/// </summary>
	public static float Clamp(float a, float min, float max) {
		if (a < min) a = min;
		if (a > max) a = max;
		return a;
	}
	public static float UpperClamp(float a, float max) {
		if (a > max) a = max;
		return a;
	}

	public static void VectorLoad(out ECvec A, float x, float y, float z) {
 		A.X=x; A.Y=y; A.Z=z;   
	}

    public static void ScalaMult(float r, ref ECvec A) {
    	// Scales A in place through the reference.
    	A.X = A.X*r; A.Y=A.Y*r; A.Z*=r;
    }
    
    public static void ScalaMult(float r, ECvec A, out ECvec B) {
    	B.X = A.X*r; B.Y=A.Y*r; B.Z=A.Z*r;
    }
    
    public static float Norm(ref ECvec A) {
   		return (float)Math.Sqrt( A.X*A.X + A.Y*A.Y + A.Z*A.Z );
    }
    
    /// <summary>
    /// ECvec is a struct, so each call returns a copy and changing it does not alter the stored
    /// constant.
    /// </summary>
    public static ECvec Zero() { return sZero; }
    public static ECvec UnitX() { return sXp; }
    public static ECvec NegUnitX() { return sXn; }
    public static ECvec UnitY() { return sYp; }
    public static ECvec NegUnitY() { return sYn; }
    
    public static float Sin(float r) { return FMath.Sin(r); }
	public static float Cos(float r) { return FMath.Cos(r); }
	public static float ATan(float x, float y) { return FMath.Atan2(x,y); }

	/// <summary>
	/// NextDouble lies in [0, 1), so RandomFU gives [0, 1) and RandomFU(v) scales that range by v.
	/// </summary>
	public static float RandomFU() { return (float)Globals.random.NextDouble(); }
	public static float RandomFU(float v) { return (float)Globals.random.NextDouble()*v; }

	/// <summary>
	/// Maps [0, 1) to [-1, 1).
	/// </summary>
	public static float RandomFS() { return (float)Globals.random.NextDouble() * 2 - 1; }
	public static float RandomFS(float v) { return RandomFS()*v; }

	/// <summary>
	/// The upper bound is exclusive: RandD(0, 3) returns 0, 1 or 2.
	/// </summary>
	public static int RandD(int a, int b) { return Globals.random.Next(a,b); }

	/// <summary>
	/// RandF(2, 5) computes 3 * u + 2 for u in [0, 1), giving [2, 5).
	/// </summary>
	public static float RandF(float min, float max) { return (max-min)*RandomFU()+min; }

    public static float InnerProduct(ref ECvec A, ref ECvec B) {
        return ( A.X*B.X + A.Y*B.Y + A.Z*B.Z );
    }

    public static float InnerProduct(ECvec A, ECvec B) {
        return ( A.X*B.X + A.Y*B.Y + A.Z*B.Z );
    }
	
    /// <summary>
    /// Cross product: UnitX × UnitY gives (0*0 - 0*1, 0*0 - 1*0, 1*1 - 0*0) = (0, 0, 1).
    /// </summary>
    public static void OuterProduct(ECvec a, ECvec b, out ECvec v) {
     	v.X = a.Y*b.Z - a.Z*b.Y;
		v.Y = a.Z*b.X - a.X*b.Z;
		v.Z = a.X*b.Y - a.Y*b.X;
    }
    
	/// <summary>
	/// A zero vector gives r = 1/0 = Infinity, and 0 * Infinity makes every component NaN.
	/// </summary>
	public static void Normalize(ref ECvec A) {
		float r = A.X * A.X + A.Y * A.Y + A.Z * A.Z;
		r = 1.0f/(float)Math.Sqrt(r);
		A.X *= r; A.Y *= r; A.Z *= r;
	}

	public static float NormSqr(ref ECvec A) {
		return ( A.X*A.X + A.Y*A.Y + A.Z*A.Z );
	}

	public static float Square(float n) {
		return n*n;
	}
	
	/// <summary>
	/// RPC(0) returns positive Infinity, since this is float division.
	/// </summary>
	public static float RPC(float n) {
		return 1.0f/n;
	}

	/// <summary>
	/// C may be the same variable as A or B, because each component of C is written only after that
	/// component's inputs are read.
	/// </summary>
	public static void VectorAdd(ref ECvec A, ref ECvec B, ref ECvec C) { 
 		C.X = A.X+B.X; C.Y = A.Y+B.Y; C.Z = A.Z+B.Z; 
	}
	
	/// <summary>
	/// C = r * A + B; the next overload scales B instead: C = A + r * B.
	/// </summary>
	public static void VectorAdd(float r, ref ECvec A, ref ECvec B, ref ECvec C) {
  		C.X = r*A.X + B.X; C.Y = r*A.Y + B.Y; C.Z = r*A.Z + B.Z;
	}
	
	public static void VectorAdd(ref ECvec A, float r, ref ECvec B, ref ECvec C) {
  		C.X = A.X + r*B.X; C.Y = A.Y + r*B.Y; C.Z = A.Z + r*B.Z;
	}
	
	public static void VectorSub(ref ECvec A, ref ECvec B, ref ECvec C) { 
 		C.X = A.X-B.X; C.Y = A.Y-B.Y; C.Z = A.Z-B.Z;
	}

	/// <summary>
	/// C = r * A - B; the next overload gives C = A - r * B.
	/// </summary>
	public static void VectorSub(float r, ref ECvec A, ref ECvec B, ref ECvec C) { 
 		C.X = r*A.X - B.X; C.Y = r*A.Y - B.Y; C.Z = r*A.Z - B.Z;
	}
	
	public static void VectorSub(ref ECvec A, float r, ref ECvec B, ref ECvec C) { 
 		C.X = A.X - r*B.X; C.Y = A.Y - r*B.Y; C.Z = A.Z - r*B.Z;
	}
}
