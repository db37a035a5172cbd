/*
 * A title menu label task that prints its string in its current color. After Decide, OnTask makes
 * it flash by switching its color every four frames.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

/*
 * TitleMenuItemBase
 */
class TitleMenuItemBase : XTask
{
	// 表示色
	private Color mColor;

	// 表示文字列
	private string mString;

	// 表示位置
	private int mX;
	private int mY;

	// 0:通常 1:決定済み（点滅）
	private int mPhase;

	// 点滅用カウンタ
	private int mCt;

	// コンストラクタ
	public TitleMenuItemBase(string str, int x, int y)
	{
		mString = str;
		mX = x;
		mY = y;
		mColor = Color.White;
	}

	public string String
	{
		get { return mString; }
		set { mString = value; }
	}

	public Color Color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	// タスク本体
	protected override void OnTask()
	{
		switch (mPhase)
		{
			case 0:
				break;

			case 1:
				// 点滅
				++mCt;
				// (mCt>>2)&1 flips every 4 counts. Counts 1 to 3 give red-orange, 4 to 7 white,
				// and 8 to 11 red-orange again.
				mColor = ((mCt >> 2) & 1) != 0 ? Color.White : new Color(255, 32, 0, 255);
				break;
		}
	}

	// 決定
	public void Decide()
	{
		mCt = 0;
		mPhase = 1;
	}

	// 描画
	protected override void OnDraw()
	{
		PrintFacade.Color(mColor);
		PrintFacade.Locate(mX, mY);
		PrintFacade.PrintS(mString, 0f);
		PrintFacade.Color(Color.White);

		base.OnDraw();
	}
}
