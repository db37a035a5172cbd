/*
 * Base for drawable tasks. It holds position, scale, centre and rotation, plus a colour wrapped in
 * XVal so that animation tasks can write to it.
 */
using Sce.PlayStation.Core;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

public abstract class MView:XTask {

	protected MPoint mCoord;
	protected MPoint mScale;

	protected MPoint mCenter;

	protected float mRotate;

	protected XVal<Color> mColor = new XVal<Color>();

	public MView() {
		mCoord = new MPoint( 0, 0 );
		mCenter = new MPoint( 0, 0 );
		mScale = new MPoint( 1, 1 );
		mColor.Val = Color.White;
		mRotate = 0;
	}

	public void SetCoord( float x, float y ) {
		mCoord.x = x;
		mCoord.y = y;
	}
	/// <summary>
	/// Copies the components, so later changes to the passed point do not move this view.
	/// </summary>
	public void SetCoord( MPoint coord ) {
		mCoord.x = coord.x;
		mCoord.y = coord.y;
	}
	public void SetCoord( Sce.PlayStation.Core.Vector2 coord ) {
		mCoord.x = coord.X;
		mCoord.y = coord.Y;
	}

	public void SetScale( float x, float y ) {
		mScale.x = x;
		mScale.y = y;
	}
	public void SetScale( float scale ) {
		mScale.x = mScale.y = scale;
	}

	public void SetColor( byte r, byte g, byte b, byte a ) {
		mColor.Val = new Color( r, g, b, a );
	}
	public void SetColor( Color color ) {
		mColor.Val = color;
	}
	public Color GetColor() {
		return new Color( mColor.Val.R, mColor.Val.G, mColor.Val.B, mColor.Val.A );
	}

	public void SetCenter( float x, float y ) {
		mCenter.x = x;
		mCenter.y = y;
	}
	public Vector2 Center() {
		return new Vector2( mCenter.x, mCenter.y );
	}

	public float Rotate() {
		return mRotate;
	}

	public void SetRotate( float rotate ) {
		mRotate = rotate;
	}

	/// <summary>
	/// The returned task animates mColor from st to ed over time with the given accel; the caller
	/// chooses where and when it runs.
	/// </summary>
	public XTask CreateColorTask( Color st, Color ed, uint time, float accel ) {
		return new ValAnimeTaskColor( mColor, st, ed, time, accel );
	}
}
