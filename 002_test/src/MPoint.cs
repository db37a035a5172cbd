/// <summary>
/// Mutable 2D float point. Each operator works per component, or with a scalar, and returns a new
/// MPoint while leaving its operands unchanged.
/// </summary>
public class MPoint {
	public float x = 0;
	public float y = 0;

	public MPoint() {
	}

	public MPoint( float _x, float _y ) {
		x = _x;
		y = _y;
	}

	public static MPoint operator +( MPoint v1, MPoint v2 ) {
		return new MPoint( v1.x + v2.x, v1.y + v2.y );
	}

	public static MPoint operator -( MPoint v1, MPoint v2 ) {
		return new MPoint( v1.x - v2.x, v1.y - v2.y );
	}

	public static MPoint operator *( MPoint v1, float v2 ) {
		return new MPoint( v1.x * v2, v1.y * v2 );
	}

	public static MPoint operator /( MPoint v1, float v2 ) {
		return new MPoint( v1.x / v2, v1.y / v2 );
	}
}
