/*
 * Title menu controller. It builds three labels and four pad inputs on its background queue, then
 * each process step reads pad 0 to move the cursor and recolor the labels. On decide it plays the
 * start sound, makes the chosen label flash, queues a 60-frame timer and moves to a phase that
 * sets IsFinish. If the best recorded depth is at least 100, holding right on START for 180 frames
 * unlocks choosing a start depth in steps of 100.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/*
 * TitleMenuTask
 */
class TitleMenuTask : XProcess
{
	// 開始深度表示用の書式
	private static string START_DEPTH = "START > {0}m";

	// STARTの項目
	private TitleMenuItemBase mStartMenuItem;

	// 右入力の継続フレーム数
	private int mRightCount;

	// 開始深度
	private int mStartDepth;

	// 選択できる最大の開始深度
	private int mMaxDepth;

	// メニュー項目
	private List<TitleMenuItemBase> mItem;

	// 開始深度の選択が解放されたか
	private bool mIsUnlockSecret = false;

	// カーソル位置
	private int mCursor = 0;

	// 無操作フレーム数
	private int mWaitCount = 0;

	// 0:選択中 1:決定済み
	private int mPhase = 0;

	// 終了したか
	private bool mIsFinish = false;

	// 各パッドの入力
	private XLocalInput[] mInput = new XLocalInput[4];

	// コンストラクタ
	public TitleMenuTask(int cursor)
	{
		mCursor = cursor;

		mItem = new List<TitleMenuItemBase>();

		int x = 17;
		int y = 19;

		mStartMenuItem = new TitleMenuItemBase("START", x, y);
		mItem.Add(mStartMenuItem);
		y += 2;
		mItem.Add(new TitleMenuItemBase("OPTION", x, y));
		y += 2;
		mItem.Add(new TitleMenuItemBase("MANUAL", x, y));

		foreach (TitleMenuItemBase item in mItem)
			BGQ().Append(item);

		for (int i = 0; i < mInput.Length; ++i)
		{
			mInput[i] = new XLocalInput(i);
			mInput[i].LeftStickToKey = true;
			BGQ().Append(mInput[i]);
		}

		// The select-to-exit flag stays set while this menu exists and is cleared in OnDelete.
		Globals.pushSelectToExit = true;

		mStartDepth = 0;
		// Integer division rounds the best depth down to a multiple of 100, which becomes the cap
		// for the start depth. For example, 357 becomes 300.
		mMaxDepth = WorkAccessor.Work().wgwScoreTable.GetMaxDepth() / 100 * 100;
	}

	protected override void OnDelete()
	{
		Globals.pushSelectToExit = false;

		base.OnDelete();
	}

	public int Cursor
	{
		get { return mCursor; }
	}

	public bool IsFinish
	{
		get { return mIsFinish; }
	}

	public int StartDepth
	{
		get { return mStartDepth; }
	}

	public int WaitCount
	{
		get { return mWaitCount; }
	}

	// 毎フレーム処理
	protected override void OnProcess()
	{
		// BGMの待機中は何もしない
		if (AppStatus.BGMPlayer.IsWaiting())
			return;

		// Only pad 0 drives navigation. All four pads are checked only when START is chosen, to
		// decide which pad becomes the game's input.
		uint keyPressed = mInput[0].KeyPressed();
		uint key = mInput[0].Key();

		switch (mPhase)
		{
			case 0:
				// 決定
				if ((keyPressed & (XInput.KEY_DECIDE | XInput.KEY_START)) != 0)
				{
					if (mCursor == 0)
					{
						// 決定を押したパッドを操作パッドにする
						for (int i = 0; i < mInput.Length; ++i)
						{
							// The first pad, in index order, whose own input shows decide or start
							// this frame becomes the game's input pad, and the loop stops there.
							if ((mInput[i].KeyPressed() & (XInput.KEY_DECIDE | XInput.KEY_START)) != 0)
							{
								MPVorbis.mpStop();
								SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_START);
								mItem[mCursor].Decide();
								FGQ().Append(new XTimer(60));
								EcoInput.eiThis().InputIndex = (PlayerIndex)i;
								++mPhase;
								break;
							}
						}
					}
					else
					{
						MPVorbis.mpStop();
						SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_START);
						mItem[mCursor].Decide();
						FGQ().Append(new XTimer(60));
						++mPhase;
					}
					// Returning here skips cursor movement and highlighting in the frame the
					// choice is made.
					return;
				}

				// カーソル移動
				if ((keyPressed & XInput.KEY_UP) != 0)
				{
					SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
					// Count is added before the modulo to keep the index non-negative. From 0 with
					// three items, (0 - 1 + 3) % 3 = 2 wraps to MANUAL.
					mCursor = (mCursor - 1 + mItem.Count) % mItem.Count;
					mWaitCount = 0;
				}
				else if ((keyPressed & XInput.KEY_DOWN) != 0)
				{
					SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
					mCursor = (mCursor + 1) % mItem.Count;
					mWaitCount = 0;
				}
				else
				{
					// Counts idle frames. Cursor movement, holding right for the unlock, and
					// start-depth changes each reset it.
					++mWaitCount;
				}

				if (!mIsUnlockSecret)
				{
					// STARTで右を押し続けると開始深度の選択を解放
					if (mMaxDepth >= 100)
					{
						if (mCursor == 0 && (key & XInput.KEY_RIGHT) != 0)
						{
							mWaitCount = 0;
							// Releasing right or leaving START resets the counter, so unlocking
							// takes 180 consecutive frames. Unlocking sets the start depth to 100
							// and shows it on the START label.
							if (++mRightCount >= 180)
							{
								SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
								mIsUnlockSecret = true;
								mStartDepth = 100;
								mStartMenuItem.String = string.Format(START_DEPTH, mStartDepth);
							}
						}
						else
						{
							mRightCount = 0;
						}
					}
				}
				else if (mCursor == 0)
				{
					// 左右で開始深度を変更
					int prevDepth = mStartDepth;

					if ((keyPressed & XInput.KEY_RIGHT) != 0)
					{
						mWaitCount = 0;
						mStartDepth += 100;
					}
					else if ((keyPressed & XInput.KEY_LEFT) != 0)
					{
						mWaitCount = 0;
						mStartDepth -= 100;
					}

					// Clamps the depth to 0..mMaxDepth. With a max of 300, right at 300 stays 300,
					// and no sound plays because the depth is unchanged.
					mStartDepth = Math.Max(0, Math.Min(mMaxDepth, mStartDepth));

					if (prevDepth != mStartDepth)
					{
						SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_PI);
						mStartMenuItem.String = string.Format(START_DEPTH, mStartDepth);
					}
				}

				// 選択中の項目を赤くする
				for (int i = 0; i < mItem.Count; ++i)
					mItem[i].Color = i == mCursor ? Color.Red : Color.White;
				break;

			case 1:
				// Reached on the first process step after a choice is made; it only raises
				// IsFinish.
				mIsFinish = true;
				break;
		}
	}
}
