/*
 * Option menu rows. The abstract base holds a label string, a highlight color and a list of
 * EcoAsciiString labels; each subclass builds that list and appends it to its background queue,
 * and every process step copies the color onto the first label. Subclasses handle keys in OnKey,
 * which returns 0 to stay or an event code. Choice and number rows change a shared XVal<int> with
 * left and right, wrapping or clamping it, then refresh the second label. The storage, exit and
 * ranking rows react to the decide key, and the two volume rows push the value to the audio layer
 * every step.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

/*
 * OptionItemBase
 */
abstract class OptionItemBase : XProcess
{
	// 項目名
	private string mMenuStr;

	// 項目名の表示色
	private Color mColor = Color.White;

	// 表示文字列リスト
	protected List<EcoAsciiString> mList = new List<EcoAsciiString>();

	// キー入力処理
	public abstract int OnKey(uint key, uint keyPressed);

	// OnKeyが返すイベント
	public const int EVENT_EXIT = 1;
	/// <summary>
	/// These event codes are the only nonzero values any OnKey here returns.
	/// </summary>
	public const int EVENT_RANKING = 10;

	// コンストラクタ
	public OptionItemBase(string menuStr)
	{
		mMenuStr = menuStr;
	}

	protected override void OnProcess()
	{
		// Only the label at index 0 takes the highlight color. The value text at index 1 is never
		// recolored here.
		if (mList.Count > 0)
			mList[0].Color = mColor;
	}

	public string MenuStr
	{
		get { return mMenuStr; }
	}

	public Color Color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	// キーリピートを受け付けるか
	public virtual bool RepeatKey
	{
		// By default a held key may repeat. OptionItemChoice overrides this to false.
		get { return true; }
	}

	public int Zoom
	{
		get { return 2; }
	}

	// カーソルが乗った・外れた
	public virtual void OnCursor(bool select)
	{
	}
}

/*
 * OptionItemChoice
 */
class OptionItemChoice : OptionItemBase
{
	// 選択肢
	private string[] mChoice;

	// 選択値
	private XVal<int> mVal;

	// コンストラクタ
	public OptionItemChoice(string menu, XVal<int> val, int x, int y, string[] choice)
		: base(menu)
	{
		mVal = val;
		mChoice = choice;

		mList.Add(new EcoAsciiString(MenuStr, x, y, Zoom));
		// The value label sits 22 columns to the right of the label and starts as the first
		// choice, so an empty choice array throws here. It is replaced with the current value once
		// both labels are queued.
		mList.Add(new EcoAsciiString(mChoice[0], x + 22, y, Zoom));

		foreach (EcoAsciiString str in mList)
			BGQ().Append(str);

		// mVal.Val must already be a valid index into mChoice, or this throws.
		mList[1].String = mChoice[mVal.Val];
	}

	public override bool RepeatKey
	{
		get { return false; }
	}

	public override int OnKey(uint key, uint keyPressed)
	{
		// Masking with both directions means pressing left and right in the same frame matches
		// neither case, and the value is left unchanged.
		switch (keyPressed & (XInput.KEY_LEFT | XInput.KEY_RIGHT))
		{
			case XInput.KEY_LEFT:
				mVal.Val -= 1;
				break;

			case XInput.KEY_RIGHT:
				mVal.Val += 1;
				break;
		}

		// 選択肢を循環させる
		if (mVal.Val >= mChoice.Length)
			mVal.Val = 0;
		// Wraps around. With three choices, right from 2 gives 3, which becomes 0; left from 0
		// gives -1, which becomes 2.
		if (mVal.Val < 0)
			mVal.Val = mChoice.Length - 1;

		mList[1].String = mChoice[mVal.Val];

		return 0;
	}
}

/*
 * OptionItemNumber
 */
class OptionItemNumber : OptionItemBase
{
	// 範囲
	private int mMin;
	private int mMax;

	// 値
	protected XVal<int> mVal;

	// コンストラクタ
	public OptionItemNumber(string menu, XVal<int> val, int x, int y, int min, int max)
		: base(menu)
	{
		mVal = val;
		mMin = min;
		mMax = max;

		mList.Add(new EcoAsciiString(MenuStr, x, y, Zoom));
		mList.Add(new EcoAsciiString(mVal.Val.ToString(), x + 22, y, Zoom));

		foreach (EcoAsciiString str in mList)
			BGQ().Append(str);

		// Pads with up to three leading spaces to a width of 3. For example, 5 becomes "  5" and
		// 100 stays "100".
		mList[1].String = XString.InsertSpace(mVal.Val.ToString(), 3, 3);
	}

	public override int OnKey(uint key, uint keyPressed)
	{
		switch (keyPressed & (XInput.KEY_LEFT | XInput.KEY_RIGHT))
		{
			case XInput.KEY_LEFT:
				mVal.Val -= 1;
				break;

			case XInput.KEY_RIGHT:
				mVal.Val += 1;
				break;
		}

		// 範囲内に収める
		if (mVal.Val > mMax)
			mVal.Val = mMax;
		// The value is clamped, not wrapped. With min 0 and max 100, right at 100 gives 101, which
		// is set back to 100.
		if (mVal.Val < mMin)
			mVal.Val = mMin;

		mList[1].String = XString.InsertSpace(mVal.Val.ToString(), 3, 3);

		return 0;
	}
}

/*
 * OptionItemStorage
 */
class OptionItemStorage : OptionItemBase
{
	// オプション画面
	private OptionTask mOwner;

	// コンストラクタ
	public OptionItemStorage(OptionTask owner, string menu, int x, int y)
		: base(menu)
	{
		mOwner = owner;

		mList.Add(new EcoAsciiString(menu, x, y, Zoom));

		foreach (EcoAsciiString str in mList)
			BGQ().Append(str);
	}

	public override int OnKey(uint key, uint keyPressed)
	{
		// LoadStorage does not run during OnKey. It runs when the owner's foreground queue reaches
		// this XCall.
		if ((keyPressed & XInput.KEY_DECIDE) != 0)
			mOwner.FGQ().Append(new XCall(new XCall.Callback(LoadStorage)));

		return 0;
	}

	// スコアと設定をストレージから読み込む
	private void LoadStorage()
	{
		// When storage is unavailable, the request is dropped and nothing is queued.
		if (!XStorage.Available)
			return;

		XSerialTaskSet serial = new XSerialTaskSet(true);
		StorageAccessIndicator indicator = new StorageAccessIndicator("LOADING", 25, 28);

		// The indicator and the serial chain go on the shared loading queue together. The serial
		// chain is appended while still empty and filled in below.
		AppStatus.LoadingTaskQueue.Append(indicator, serial);

		// 読み込みは最低60フレーム表示する
		XSerialTaskSet load = new XSerialTaskSet(true);
		// The score table is loaded first, then the settings, one after the other as
		// background-call steps.
		load.Append(new XBGCall(new XBGCall.Callback(WorkAccessor.Work().wgwScoreTable.Load)), new XBGCall(new XBGCall.Callback(CallLoad)));

		XParallelTaskSet parallel = new XParallelTaskSet(true);
		// The load chain runs beside a 60-frame timer, which holds the indicator for at least 60
		// frames even if loading is instant.
		parallel.Append(load, new XTimer(60));

		// Once loading and the timer are done, the loaded settings are applied and then the
		// indicator is told to close its band.
		serial.Append(parallel).Append(new XCall(new XCall.Callback(CallToSetting)), new XCall(new XCall.Callback(indicator.Close)));

		// The owner's foreground queue gets a task built by the loading queue to wait for it to
		// become empty.
		mOwner.FGQ().Append(AppStatus.LoadingTaskQueue.CreateWaitEmptyTask());
	}

	private void CallLoad()
	{
		wgSetting.Load();
	}

	private void CallToSetting()
	{
		// The rows are refreshed only when TempBufferToSetting returns true.
		if (wgSetting.TempBufferToSetting())
			mOwner.UpdateAllItem(true);
	}
}

/*
 * OptionItemExit
 */
class OptionItemExit : OptionItemBase
{
	// コンストラクタ
	public OptionItemExit(string menu, int x, int y)
		: base(menu)
	{
		mList.Add(new EcoAsciiString(menu, x, y, Zoom));

		foreach (EcoAsciiString str in mList)
			BGQ().Append(str);
	}

	public override int OnKey(uint key, uint keyPressed)
	{
		// EVENT_EXIT asks the owner to leave the options screen; 0 means stay.
		if ((keyPressed & XInput.KEY_DECIDE) != 0)
			return EVENT_EXIT;

		return 0;
	}
}

/*
 * OptionItemRanking
 */
class OptionItemRanking : OptionItemBase
{
	// コンストラクタ
	public OptionItemRanking(string menu, int x, int y)
		: base(menu)
	{
		mList.Add(new EcoAsciiString(menu, x, y, Zoom));

		foreach (EcoAsciiString str in mList)
			BGQ().Append(str);
	}

	public override int OnKey(uint key, uint keyPressed)
	{
		// EVENT_RANKING is a separate result from exit, used for the ranking choice.
		if ((keyPressed & XInput.KEY_DECIDE) != 0)
			return EVENT_RANKING;

		return 0;
	}
}

/*
 * OptionItemBGMVolume
 */
class OptionItemBGMVolume : OptionItemNumber
{
	// コンストラクタ
	public OptionItemBGMVolume(string menu, XVal<int> val, int x, int y, int min, int max)
		: base(menu, val, x, y, min, max)
	{
	}

	public override void OnCursor(bool select)
	{
	}

	public override int OnKey(uint key, uint keyPressed)
	{
		// 決定で試聴の再生・停止
		if ((keyPressed & XInput.KEY_DECIDE) != 0)
		{
			// Decide toggles a preview. If music is already playing it is stopped; otherwise the
			// preview track starts.
			if (MPVorbis.IsPlaying())
				MPVorbis.mpStop();
			else
				AppStatus.BGMPlayer.Play("c70_1", false, 0d, 0d);
		}

		// Left and right still pass through the number row's clamping after the decide handling.
		return base.OnKey(key, keyPressed);
	}

	protected override void OnProcess()
	{
		// Every process step divides the value by 100 to get the music volume; for example, 80
		// gives 0.8.
		MPVorbis.BaseVolume = mVal.Val / 100f;

		base.OnProcess();
	}
}

/*
 * OptionItemSEVolume
 */
class OptionItemSEVolume : OptionItemNumber
{
	// 選択中か
	private bool mSelect = false;

	// 試聴の間隔
	private int mInterval = 0;

	// コンストラクタ
	public OptionItemSEVolume(string menu, XVal<int> val, int x, int y, int min, int max)
		: base(menu, val, x, y, min, max)
	{
	}

	public override void OnCursor(bool select)
	{
		// Entering or leaving the row resets the preview counter, so the next hold starts counting
		// from zero.
		mSelect = select;
		mInterval = 0;
	}

	protected override void OnProcess()
	{
		SoundManager.SetBaseVolume(mVal.Val / 100f);

		base.OnProcess();
	}

	public override int OnKey(uint key, uint keyPressed)
	{
		// 決定を押している間、4フレームごとに試聴
		if ((key & XInput.KEY_DECIDE) != 0)
		{
			// This checks the held key state, not a new press. A held decide key plays the shot
			// sound on calls 4, 8, 12 and so on; releasing the key resets the count.
			if (++mInterval >= 4)
			{
				mInterval = 0;
				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_SHOT);
			}
		}
		else
		{
			mInterval = 0;
		}

		return base.OnKey(key, keyPressed);
	}
}
