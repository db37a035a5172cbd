/*
 * Plays background music two ways at once: an XNA audio engine cue from the Stream sound bank in
 * the "Music" category, and a platform BgmPlayer streaming an mp3 of the same name. Init must run
 * before every other call; it builds the engine and banks and then calls SoundManager.Init, which
 * reuses this engine. Update is meant to run once per frame: it advances any fade, applies volume
 * times base volume to both paths, then updates the engine and runs SoundManager.Process. sLockObj
 * guards sBGMWait and sBGMVol, which Update and mpPlay both touch.
 */
using Microsoft.Xna.Framework.Audio;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core;


/**
 * BGMを再生する。
 */
internal class MPVorbis {
	public static AudioEngine mEngine = null;
	
	
	private static WaveBank waveBank = null;
	public static SoundBank soundBank = null;
	
	private static Sce.PlayStation.Core.Audio.BgmPlayer mBGMPlayer;
	
	private static AudioCategory mCategory;
	
	private static float mVolume = 1.0f;
	private static float mBaseVolume = 1.0f;

	private static object sLockObj = new object();
	private static Cue mCue = null;
	/// <summary>
	/// True while mpPlay is replacing the player, so Update does not write a volume into a player
	/// that is being swapped; sBGMVol keeps the last volume Update computed so a new player can
	/// start at it.
	/// </summary>
	private static bool sBGMWait = false;
	private static float sBGMVol = 0.0f;
	
	/// <summary>
	/// time counts Update calls since the fade began; a timeAll of 0 means no fade is running.
	/// </summary>
	struct FadeStruct {
		public int time;
		public int timeAll;
		public float StartVolume;
		public float EndVolume;
	} static FadeStruct mFadeParam;

	/*
		初期化
	*/
	public static void Init() {
		mEngine = new AudioEngine("Content\\Audio\\sound.xgs");
		soundBank = new SoundBank(mEngine,"Content\\Audio\\Stream.xsb");
		// The offset and packet-size arguments open this wave bank for streaming, unlike the
		// in-memory bank SoundManager loads.
		waveBank = new WaveBank(mEngine,"Content\\Audio\\Stream.xwb", 0, 64);
		
		mCategory = mEngine.GetCategory("Music");
		mCategory.SetVolume(mVolume);
		
		// Starts with no fade active and full volume.
		mFadeParam.timeAll = 0;
		mVolume = 1;
		
		// Must follow the engine creation above, because SoundManager.Init builds its banks on
		// MPVorbis.Engine().
		SoundManager.Init();
		
		mEngine.Update();
	}

	
	/*
		開放
	*/
	public static void Release() {
		// Stops both the player and the cue before SoundManager drops its banks.
		mpStop();
		SoundManager.Release();
		
		mEngine = null;
		soundBank = null;
		waveBank = null;
	}

	public static AudioEngine Engine() {
		return mEngine;
	}
	
	public static float BaseVolume {
		get{return mBaseVolume;}
		set{mBaseVolume = value;}
	}
	
	// フェードとか
	public static void Update() {
		// Example: mpFade(1000) gives timeAll 60; at time 15 the volume is 1 + (0 - 1) * 15 / 60 =
		// 0.75, and at time 60 it snaps to EndVolume and the fade ends.
		if (mFadeParam.timeAll != 0) {
			if (++mFadeParam.time >= mFadeParam.timeAll) {
				mVolume = mFadeParam.EndVolume;
				mFadeParam.timeAll = 0;
			} else {			
				mVolume = mFadeParam.StartVolume + (mFadeParam.EndVolume-mFadeParam.StartVolume)*mFadeParam.time/mFadeParam.timeAll;
			}
		}
		
		// The same product feeds the XNA category here and the BgmPlayer below, so BaseVolume
		// scales both paths.
		mCategory.SetVolume(mVolume * mBaseVolume);
		
		lock (sLockObj) {
			sBGMVol = mVolume * mBaseVolume;
			// Skipped while mpPlay is swapping players; the new player instead picks up sBGMVol
			// itself.
			if (mBGMPlayer != null && sBGMWait==false) {
				mBGMPlayer.Volume = sBGMVol;
			}
		}
		
		mEngine.Update();
		SoundManager.Process();
	}

	/*
		音楽ファイルを再生する。
	*/
	public static void mpPlay(string str, bool loop,double start = 0, double loopEnd = 0) {
		lock (sLockObj) {
			sBGMWait = true;
		}
		// The previous player is stopped and disposed before a new one is created, so only one
		// BgmPlayer exists at a time.
		if (mBGMPlayer != null) {
			mBGMPlayer.Stop();
			mBGMPlayer.Dispose();
			mBGMPlayer = null;
		}

		var bgm = new Bgm("/Application/sound/bgm/" + str + ".mp3");
		mBGMPlayer = bgm.CreatePlayer();
		mBGMPlayer.Loop = loop;
		if (loop) {
			// A value of 0 leaves the player's own loop point untouched; loop points are only
			// applied when loop is true.
			if (start != 0) mBGMPlayer.LoopStart = start;
			if (loopEnd != 0) mBGMPlayer.LoopEnd = loopEnd;
		}
		// Starts at the volume Update computed last, so a new track does not jump to full volume
		// for a frame.
		mBGMPlayer.Volume = sBGMVol;
		mBGMPlayer.Play();
		lock (sLockObj) {
			sBGMWait = false;
		}

		if (mCue != null && mCue.IsPlaying) {
			mCue.Stop(AudioStopOptions.Immediate);
		}
		// The same name is looked up as a cue in the Stream sound bank and played alongside the
		// mp3.
		mCue = soundBank.GetCue(str);
		mCue.Play();

		// Playing a new track cancels any running fade and restores full volume for the next
		// Update.
		mVolume = 1;
		mFadeParam.timeAll = 0;
	}

	public static void mpStop() {
		if (mBGMPlayer != null) {
			mBGMPlayer.Stop();
			mBGMPlayer.Dispose();
			mBGMPlayer = null;
		}
		if (mCue != null && mCue.IsPlaying) {
			mCue.Stop(AudioStopOptions.Immediate);
		}
	}
	
	/// <summary>
	/// Reports only the BgmPlayer's status; the XNA cue is not checked.
	/// </summary>
	public static bool IsPlaying() {
		if (mBGMPlayer != null) {
			if (mBGMPlayer.Status == BgmStatus.Playing) return true;
		}
		return false;
	}

	/// <summary>
	/// Pause and Resume act on the BgmPlayer only, not on the cue.
	/// </summary>
	public static void Pause() {
		if (mBGMPlayer != null) mBGMPlayer.Pause();
	}

	public static void Resume() {
		if (mBGMPlayer != null) mBGMPlayer.Resume();
	}

	/*
		BGMのフェードアウトを開始する。
	*/
	public static void mpFade(int time) { // ms
		mFadeParam.time = 0;
		// Milliseconds to 60-per-second Update calls with integer math: 500 ms gives 30 steps, but
		// anything under 17 ms gives 0, which Update treats as no fade, so the volume is left as
		// it is.
		mFadeParam.timeAll = time * 60 / 1000;
		// Always fades from full volume to silence, whatever the current volume is.
		mFadeParam.StartVolume = 1;
		mFadeParam.EndVolume = 0;
	}
}
