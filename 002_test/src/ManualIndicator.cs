/*
 * Skips drawing an indicator whose y coordinate lies outside the visible vertical band.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Sce.PlayStation.Core;

class ManualIndicator : MIndicator
{

	float mLimit;
	float mTop;
	float mBottom;

	public ManualIndicator(MFont font)
		: base(font)
	{

		Vector2 offset = Globals.spriteBatch.Offset;

		// The band runs from 32 pixels above the top of the screen to its bottom, and both ends
		// are shifted by the sprite batch offset.
		mTop = -offset.Y - 32;
		mBottom = Globals.screenSize.Y - offset.Y;
	}

	protected override void OnDraw()
	{

		if (mCoord.y < mTop || mCoord.y > mBottom)
		{
		}
		else
		{
			base.OnDraw();
		}
	}
}
