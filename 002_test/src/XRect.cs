/// <summary>
/// Holds a rectangle as position x, y and size w, h.
/// </summary>
class XRect
{
	public float x;
	public float y;
	public float w;
	public float h;

	public XRect(float _x, float _y, float _w, float _h)
	{
		x = _x;
		y = _y;
		w = _w;
		h = _h;
	}
}
