/*
 * Draws an arrow from the manual texture that bobs up and down and fades toward a requested alpha.
 * The constructor places it, flips it when needed and queues it. Each OnProcess call then moves it
 * on a sine wave and eases its alpha toward the value SetAlpha set.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Sce.PlayStation.Core;

class ManualArrowTask : XProcess
{

	const float SCALE = 0.5f;
	MSprite mSprite;
	bool mUp;
	float mCount;
	float mBaseAlpha;

	public ManualArrowTask(bool up, float x, float y)
		: this(up, x, y, 1)
	{
	}

	public ManualArrowTask(bool up, float x, float y, float baseAlpha)
		: base()
	{
		mBaseAlpha = baseAlpha;

		mUp = up;
		mBaseCoord.X = x;
		mBaseCoord.Y = y;

		mSprite = new MSprite(SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MANUAL], new MPoint(0, 512), new MPoint(128, 64));
		mSprite.SetCoord(mBaseCoord);
		// A negative y scale mirrors the arrow for the downward case.
		mSprite.SetScale(SCALE, up ? SCALE : -SCALE);

		BGQ().Append(mSprite);
	}

	Vector2 mBaseCoord = new Vector2();
	/// <summary>
	/// mAlpha starts at 0, so the arrow is invisible until SetAlpha raises the target.
	/// </summary>
	float mAlpha = 0;
	float mToAlpha = 0;

	protected override void OnProcess()
	{
		// mCount grows by 6 degrees a call, so one bob takes 60 calls and reaches at most 8 pixels
		// (16 * SCALE) either way, floored.
		float val = (float)Math.Floor(Math.Sin(mCount * Math.PI / 180) * 16 * SCALE);
		if (mUp)
		{
			val = -val;
		}

		mSprite.SetCoord(mBaseCoord.X, mBaseCoord.Y + val);

		mCount += 6;

		if (mAlpha != mToAlpha)
		{
			XEtc.ToVal(ref mAlpha, mToAlpha, 0.15f);
		}

		mSprite.SetColor(new Color(Color.White, mAlpha * mBaseAlpha));
	}

	public void SetAlpha(float alpha)
	{
		mToAlpha = alpha;
	}
}
