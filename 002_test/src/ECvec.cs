/// <summary>
/// A three-float vector whose lowercase properties read and write the same X, Y and Z fields; the
/// two-argument constructor sets Z to 0.
/// </summary>
internal struct ECvec
{
	public float X;
	public float Y;
	public float Z;

	public ECvec(float _x, float _y) {
		X = _x;
		Y = _y;
		Z = 0.0f;
	}

	public ECvec(float _x, float _y, float _z) {
		X = _x;
		Y = _y;
		Z = _z;
	}

	public float x { get { return X; } set { X = value; } }
	public float y { get { return Y; } set { Y = value; } }
	public float z { get { return Z; } set { Z = value; } }
	
	/// <summary>
	/// These operators combine only X and Y and build results with the two-argument constructor, so
	/// every result has a Z of 0.
	/// </summary>
	public static ECvec operator +(ECvec v1, ECvec v2) { return new ECvec( v1.X+v2.X, v1.Y + v2.Y ); }
	public static ECvec operator -(ECvec v1, ECvec v2) { return new ECvec( v1.X-v2.X, v1.Y - v2.Y ); }
	public static ECvec operator *(ECvec v1, float v2) { return new ECvec( v1.X*v2, v1.Y * v2 ); }
	public static ECvec operator /(ECvec v1, float v2) { return new ECvec( v1.X/v2, v1.Y / v2 ); }
}
