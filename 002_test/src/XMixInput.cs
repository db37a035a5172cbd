/*
 * Combines up to four local pads into one input source, and also wraps XNA audio cues. XMixInput
 * creates an XLocalInput for each bit set in a player mask. On each vsync it ORs the pads' key
 * states, sums their sticks and clamps the sums to unit length. The stick-to-key settings are
 * pushed down to every pad. MSound loads the audio engine, sound bank and wave bank and updates
 * the engine on each task step. MSoundCue plays one cue, restarting it if it is already playing,
 * and can drive its category volume from an animatable value.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Microsoft.Xna.Framework.Audio;

/// <summary>
/// １つ以上のパッドを１つにまとめる
/// </summary>
class XMixInput : XInput
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public XMixInput() : this(1) {}

	/// <summary>
	/// Slots for players not in the mask stay null, and every loop skips them.
	/// </summary>
	XLocalInput[] mInput = new XLocalInput[4];

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="mask">ビットマスク。&1なら1P、&3なら1P、2P。</param>
	public XMixInput(int mask)
	{
		for (int i = 0; i < mInput.Length; i++) {
			// For example, mask 5 (binary 101) creates pads 0 and 2.
			if ((mask & (1 << i)) != 0) {
				mInput[i] = new XLocalInput(i);
			}
		}
	}

	/// @brief タスクを終了する際に呼び出されるルーチン
	protected override void OnDelete()
	{
		for (int i = 0; i < mInput.Length; i++) {
			if (mInput[i] != null) {
				mInput[i].Delete();
			}
		}
		base.OnDelete();
	}

	/// @brief VSync直後に呼び出されるルーチン
	protected override void OnVSync()
	{
		// Both values are cleared before ORing, so released keys drop out. A key counts as held or
		// pressed if any pad reports it.
		mKey = mKeyPressed = 0;
		for (int i = 0; i < mInput.Length; i++) {
			if (mInput[i] != null) {
				mKey |= mInput[i].Key();
				mKeyPressed |= mInput[i].KeyPressed();
			}
		}
		Vector2 left = Vector2.Zero;
		Vector2 right = Vector2.Zero;
		for (int i = 0; i < mInput.Length; i++) {
			if (mInput[i] != null) {
				left += mInput[i].LeftStick(0f);
				right += mInput[i].RightStick(0f);
			}
		}
		// Two players pushing fully in the same direction sum to length 2, which is clamped back
		// to 1.
		mLeftStick = StickClamp(ref left);
		mRightStick = StickClamp(ref right);
	}

	/// <summary>
	/// スティック->キーを行う
	/// </summary>
	public bool LeftStickToKey {
		get {
			return mLeftStickToKey;
		}
		set {
			mLeftStickToKey = value;
			for (int i = 0; i < mInput.Length; i++) {
				if (mInput[i] != null) {
					mInput[i].LeftStickToKey = value;
				}
			}
		}
	}

	/// <summary>
	/// スティック->キーを行う
	/// </summary>
	public bool RightStickToKey {
		get {
			return mRightStickToKey;
		}
		set {
			mRightStickToKey = value;
			for (int i = 0; i < mInput.Length; i++) {
				if (mInput[i] != null) {
					mInput[i].RightStickToKey = value;
				}
			}
		}
	}

	/// <summary>
	/// スティック取得
	/// </summary>
	/// <param name="a">有効角度</param>
	/// <returns>スティックの強さと方向</returns>
	public Vector2 MixStick(float a)
	{
		Vector2 v = Vector2.Zero;
		for (int i = 0; i < mInput.Length; i++) {
			if (mInput[i] != null) {
				// Adds both sticks of every pad, passing the angle argument through to each,
				// before clamping.
				v += mInput[i].LeftStick(a);
				v += mInput[i].RightStick(a);
			}
		}
		return StickClamp(ref v);
	}

	/// <summary>
	/// ベクトルの長さを1以下に制限する
	/// </summary>
	/// <param name="v">ベクトル</param>
	public Vector2 StickClamp(ref Vector2 v)
	{
		// Keeps the direction and caps the length at 1. For example, (1.2, 1.6) has length 2 and
		// becomes (0.6, 0.8), while a zero vector stays zero because Atan2(0,0) is 0 and m is 0.
		float m = (float)Math.Sqrt(v.X * v.X + v.Y * v.Y);
		if (m > 1) m = 1;
		float r = (float)Math.Atan2(v.Y, v.X);
		return new Vector2((float)Math.Cos(r) * m, (float)Math.Sin(r) * m);
	}

	/// @brief フレーム毎に実行されるルーチン
	protected override void OnTask()
	{
	}
}

class MSoundCue : XTask
{
	XVal<float> mVolume;

	/// <summary>
	/// Runs the two-argument constructor first, so mSound and mCue are set before the category is
	/// looked up.
	/// </summary>
	public MSoundCue(MSound sound, string id, string category) : this(sound, id)
	{
		mCategory = mSound.mEngine.GetCategory("Music");
		mCategory.SetVolume(1.0f);

		mVolume = new XVal<float>(1.0f);
	}

	Cue mCue = null;
	MSound mSound = null;
	string mId;
	AudioCategory mCategory;

	public MSoundCue(MSound sound, string id)
	{
		mSound = sound;
		mId = id;
		mCue = mSound.soundBank.GetCue(id);
	}

	public void Play()
	{
		// A cue that is still playing is stopped at once and replaced by a new cue from the bank,
		// so Play restarts the sound from the beginning.
		if (mCue.IsPlaying)
		{
			mCue.Stop(AudioStopOptions.Immediate);
			mCue = mSound.soundBank.GetCue(mId);
		}

		mCue.Play();
	}
	public void SetVolume(float v)
	{
		mCategory.SetVolume(v);
	}
	public XTask CreateVolumeTask(float v, uint time)
	{
		// Animates mVolume from its current value to v over time. The fade reaches the audio only
		// through OnTask, and both depend on the three-argument constructor having set mVolume and
		// mCategory.
		return new ValAnimeTaskF32(mVolume, mVolume.Val, v, time);
	}
	protected override void OnTask()
	{
		mCategory.SetVolume(mVolume.Val);
	}
}

class MSound : XTask
{
	public AudioEngine mEngine = null;
	WaveBank waveBank = null;
	public SoundBank soundBank = null;

	public MSound()
	{
		mEngine = new AudioEngine("Content\\Audio\\sound.xgs");
		soundBank = new SoundBank(mEngine, "Content\\Audio\\Sound Bank.xsb");
		waveBank = new WaveBank(mEngine, "Content\\Audio\\Stream.xwb", 0, 64);
		// Updates the engine once after the banks are created.
		mEngine.Update();
	}
	public MSoundCue CreateSoundCue(string id, string category)
	{
		return new MSoundCue(this, id, category);
	}
	protected override void OnTask()
	{
		mEngine.Update();
	}
}
