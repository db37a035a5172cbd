/*
 * Maps controller button labels to IMAGE values and offers sprite and size lookups by image or by
 * label. CreateSprite returns null and Size returns a zero vector for every image, and OnTask does
 * nothing.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Sce.PlayStation.Core;

class XBoxButton : XTask
{
	public enum IMAGE
	{
		L_STICK,
		D_PAD,
		R_STICK,
		BACK,
		SHIITAKE,
		START,
		X,
		A,
		Y,
		B,
		RB,
		RT,
		LT,
		LB,
		MAX
	}
	/// <summary>
	/// String lookups use the indexer, so any label not listed here, including "MAX", throws
	/// KeyNotFoundException.
	/// </summary>
	static Dictionary<string, IMAGE> sLabel = new Dictionary<string, IMAGE>() { { "L_STICK", IMAGE.L_STICK }, { "D_PAD", IMAGE.D_PAD }, { "R_STICK", IMAGE.R_STICK }, { "BACK", IMAGE.BACK }, { "SHIITAKE", IMAGE.SHIITAKE }, { "START", IMAGE.START }, { "X", IMAGE.X }, { "A", IMAGE.A }, { "Y", IMAGE.Y }, { "B", IMAGE.B }, { "RB", IMAGE.RB }, { "RT", IMAGE.RT }, { "LT", IMAGE.LT }, { "LB", IMAGE.LB }, };
	/// <summary>
	/// Display names are held for only two images.
	/// </summary>
	static Dictionary<IMAGE, string> sImage2Name = new Dictionary<IMAGE, string>() { { IMAGE.L_STICK, "左スティック" }, { IMAGE.A, "○ボタン" } };

	XTexture mButton;

	public XBoxButton()
	{
	}

	protected override void OnDelete()
	{
		// mButton is never assigned, so the null check stops Delete from being
		// called on nothing.
		if (mButton != null)
		{
			mButton.Delete();
		}

		base.OnDelete();
	}

	public MSprite CreateSprite(IMAGE image)
	{
		return null;
	}

	public Vector2 Size(IMAGE image)
	{
		return new Vector2(0, 0);
	}

	public Vector2 Size(string label)
	{
		return Size(sLabel[label]);
	}

	public MSprite CreateSprite(string label)
	{
		return CreateSprite(sLabel[label]);
	}

	protected override void OnTask()
	{
	}
}
