/*
 * A loading indicator task. A semi-transparent black band animates open vertically and the text
 * shows a cycling number of dots. After Close, the band animates shut, and the task exits once the
 * band's scale reaches zero.
 */
using Microsoft.Xna.Framework.Graphics;

/*
 * StorageAccessIndicator
 */
class StorageAccessIndicator : XTask
{
	// 拡大縮小アニメーション
	private ValAnimeTaskFloat mScaleTask;

	// 経過フレーム数
	private int mCount;

	// 表示文字列
	private string mStr;

	// 表示位置
	private int mX;
	private int mY;

	// 文字の拡大率
	private float mZoom;

	// 背景の帯
	private MBoxFill mBoxFill;

	// 0:表示中 1:閉じる
	private uint mPhase;

	// 帯の縦方向の拡大率
	private XVal<float> mScale = new XVal<float>();

	// コンストラクタ
	public StorageAccessIndicator(string str, int x, int y)
	{
		mStr = str;
		mX = x;
		mY = y;
		mZoom = 2f;

		// 帯を開く
		mScaleTask = new ValAnimeTaskFloat(mScale, 0f, 1f, 10u, -2f);

		// The band is placed in the same units as the text row. For y 28 at zoom 2, the vertical
		// center is 28*8*2 + 4*2 = 456 and the height is 8*2 + 8*2 = 32.
		mBoxFill = new MBoxFill(-160f, mY * 8 * mZoom + 4f * mZoom, 960f, 8f * mZoom + 8f * mZoom, new Color(0, 0, 0, 192));
		mBoxFill.SetCenter(0f, 0.5f);
		mBoxFill.SetZ(-1f);
	}

	protected override void OnDelete()
	{
		mScaleTask.Delete();
		mBoxFill.Delete();

		base.OnDelete();
	}

	// 帯を閉じる
	public void Close()
	{
		// Closing starts from the band's current scale, so a band closed while still opening
		// shrinks from where it is.
		mScaleTask = new ValAnimeTaskFloat(mScale, mScale.Val, 0f, 10u, -2f);
		mPhase = 1;
	}

	// タスク本体
	protected override void OnTask()
	{
		mScaleTask.Task();
		mBoxFill.SetScale(1f, mScale.Val);
		mBoxFill.Task();

		switch (mPhase)
		{
			case 0:
				++mCount;
				break;

			case 1:
				// 閉じ終わったら終了
				if (mScale.Val == 0f)
					Exit();
				break;
		}
	}

	// 描画
	protected override void OnDraw()
	{
		mBoxFill.Draw();

		if (mPhase == 0)
		{
			// 20フレームごとに点を増やす
			string str = mStr;
			// mCount/20%4 gives 0 to 3 dots, adding one every 20 frames. Frame 45 gives 2 dots,
			// and frame 80 wraps back to 0.
			for (int i = 0; i < mCount / 20 % 4; ++i)
				str += ".";

			PrintFacade.Zoom((int)mZoom);
			PrintFacade.Color(Color.White);
			PrintFacade.Locate(mX, mY);
			PrintFacade.PrintS(str, -1f);
		}
	}
}
