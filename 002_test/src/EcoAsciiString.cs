/*
 * A task that draws one string at a fixed character position with its own color and zoom. OnTask
 * does nothing, so all of its work happens in OnDraw.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

/*
 * EcoAsciiString
 */
class EcoAsciiString : XTask
{
	// 表示文字列
	private string mString;

	// 表示位置
	private int mX;
	private int mY;

	// 表示色
	private Color mColor = Color.White;

	// 拡大率
	private int mZoom = 1;

	// コンストラクタ
	public EcoAsciiString(string str, int x, int y, int zoom)
	{
		mString = str;
		mX = x;
		mY = y;
		mZoom = zoom;
	}

	// コンストラクタ
	public EcoAsciiString(string str, int x, int y)
		: this(str, x, y, 1)
	{
	}

	public Color Color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public string String
	{
		get { return mString; }
		set { mString = value; }
	}

	// タスク本体
	protected override void OnTask()
	{
	}

	// 描画
	protected override void OnDraw()
	{
		PrintFacade.Color(mColor);
		PrintFacade.Zoom(mZoom);
		PrintFacade.Locate(mX, mY);
		PrintFacade.PrintS(mString, 0f);
		// The color is set back to white after printing, so later PrintFacade text does not pick
		// up this string's color. The zoom is not set back.
		PrintFacade.Color(Color.White);

		base.OnDraw();
	}
}
