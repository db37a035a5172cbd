/*
 * Loads and plays sound effects in per-frame batches: PlaySE only counts a request for an id, and
 * Process, called from MPVorbis.Update, starts up to two platform players per id and drops
 * finished cues from mPlayList. Init needs MPVorbis.Engine() already created, which is why
 * MPVorbis.Init calls it. Each SoundEffectId maps through mHash to a wav file loaded into one
 * Sound with two players. StopAllSE, Pause and Resume act only on the XNA cues in mPlayList, never
 * on the platform players.
 */
using System;
using System.Linq;
using System.Collections.Generic;


using Microsoft.Xna.Framework.Audio;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;


/*
 さまざまなサウンドの初期化・処理を行います。
 */
internal class SoundManager {
	/// <summary>
	/// Values index mPSMSound, mPSMPlayer and mPlayCount; WG_SE_NUM is the count (15) and must stay
	/// last.
	/// </summary>
	public enum SoundEffectId {
		WG_SE_START,
		WG_SE_BOUND,
		WG_SE_KICK,
		WG_SE_SHOOT,
		WG_SE_FIX,
		WG_SE_SHOT,
		WG_SE_DAMAGE,
		WG_SE_DEAD,
		WG_SE_HIT,
		WG_SE_BOMB,
		WG_SE_BOMB2,
		WG_SE_PI,
		WG_SE_1UP,
		WG_SE_ITEM,
		WG_SE_GOVER,
		
		WG_SE_NUM
	};
	
	private static AudioCategory mCategory;
	private static float mBaseVolume = 1.0f;
	
	private static Sound[] mPSMSound = new Sound[(int)(SoundEffectId.WG_SE_NUM)];
	/// <summary>
	/// Two players per effect, so one effect can sound at most twice at the same time.
	/// </summary>
	private static SoundPlayer[,] mPSMPlayer = new SoundPlayer[(int)(SoundEffectId.WG_SE_NUM),2];
	
	private static WaveBank waveBank = null;
	public static SoundBank soundBank = null;
	
	private static Dictionary<SoundEffectId,string> mHash;
	
	/*
		SEを再生するプレイヤーを初期化
	*/
	public static void Init() {
		// MPVorbisとかとの兼ね
		soundBank = new SoundBank(MPVorbis.Engine(),"Content\\Audio\\Sound Bank.xsb");
		// Loaded on the engine MPVorbis owns; the "Default" category below is that engine's
		// category for these sounds.
		waveBank = new WaveBank(MPVorbis.Engine(),"Content\\Audio\\Wave Bank.xwb");
		mPlayList = new List<Cue>();
		
		mCategory = MPVorbis.Engine().GetCategory("Default");
		mCategory.SetVolume(mBaseVolume);


		// Every id below WG_SE_NUM needs an entry here, or the loading loop below throws
		// KeyNotFoundException when it reaches the missing id.
		mHash = new Dictionary<SoundEffectId, string>();
		mHash.Add(SoundEffectId.WG_SE_START,"SE_start");
		mHash.Add(SoundEffectId.WG_SE_BOUND,"SE_bound");
		mHash.Add(SoundEffectId.WG_SE_KICK,"SE_kick");
		mHash.Add(SoundEffectId.WG_SE_SHOOT,"SE_shoot");
		mHash.Add(SoundEffectId.WG_SE_FIX,"SE_fix");
		mHash.Add(SoundEffectId.WG_SE_SHOT,"SE_shot");
		mHash.Add(SoundEffectId.WG_SE_DAMAGE,"SE_damage");
		mHash.Add(SoundEffectId.WG_SE_DEAD,"SE_dead");
		mHash.Add(SoundEffectId.WG_SE_HIT,"SE_hit");
		mHash.Add(SoundEffectId.WG_SE_BOMB,"SE_bomb");
		mHash.Add(SoundEffectId.WG_SE_BOMB2,"SE_bomb2");
		mHash.Add(SoundEffectId.WG_SE_PI,"SE_pi");
		mHash.Add(SoundEffectId.WG_SE_1UP,"SE_1up");
		mHash.Add(SoundEffectId.WG_SE_ITEM,"SE_item");
		mHash.Add(SoundEffectId.WG_SE_GOVER,"SE_gover");

		for (int i = 0; i < (int)SoundEffectId.WG_SE_NUM; i ++ ) {
			// Builds the file path from the map, e.g. WG_SE_KICK loads
			// /Application/sound/se/SE_kick.wav.
			mPSMSound[i] = new Sound(string.Format("/Application/sound/se/{0}.wav",mHash[(SoundEffectId)i]));
			for (int j = 0; j < 2; j++) {
				mPSMPlayer[i,j] = mPSMSound[i].CreatePlayer();
			}
		}
	}
	
	/*
		waveBank等のリソースを開放します。
	*/
	public static void Release() {
		// Only XNA cues are stopped; the platform players keep whatever they are playing.
		StopAllSE();
		
		soundBank = null;
		waveBank = null;
	}

	/*
		BaseVolume を調整する
	*/
	public static void SetBaseVolume(float volume) {
		// Applies the volume both to the XNA category and to each of the two players of every
		// effect.
		mBaseVolume = volume;
		mCategory.SetVolume(volume);
		
		for (int i = 0; i < (int)SoundEffectId.WG_SE_NUM; i++) {
			for( int j = 0; j < 2; j++) mPSMPlayer[i,j].Volume = mBaseVolume;
		}
	}
	
	public static float GetBaseVolume() {
		return mBaseVolume;
	}


	/// <summary>
	/// Requests per id since the last Process; reset to 0 there.
	/// </summary>
	private static int[] mPlayCount = new int[(int)SoundEffectId.WG_SE_NUM];
	/*
		SEを再生する
	*/
	public static void PlaySE(SoundEffectId id) {
		// id must be below WG_SE_NUM; passing WG_SE_NUM itself throws IndexOutOfRangeException.
		mPlayCount[(int)id]++;
	}
	
	/*
		SEを停止する
	*/
	public static void StopAllSE() {
		// Stops every cue still playing and then empties the list.
		for(int i = 0; i < mPlayList.Count(); i ++) {
			if (mPlayList[i].IsPlaying) {
				mPlayList[i].Stop(AudioStopOptions.Immediate);
			}
		}
		mPlayList.Clear();
	}
	
	/*
		ポーズ
	*/
	public static void Pause() {
		for(int i = 0; i < mPlayList.Count(); i ++) {
			if (mPlayList[i].IsPlaying) {
				mPlayList[i].Pause();
			}
		}
	}

	/*
		ポーズ解除
	*/
	public static void Resume() {
		for(int i = 0; i < mPlayList.Count(); i ++) {
			if (mPlayList[i].IsPlaying) {
				mPlayList[i].Resume();
			}
		}
	}
	
	private static List<Cue> mPlayList;

	/*
		SEプレイリストを処理する
	*/
	public static void Process() {
		for(int i = 0; i < (int)SoundEffectId.WG_SE_NUM; i ++ ) {
			// Example: three PlaySE(WG_SE_HIT) calls in one frame give cnt 3, clamped to 2, so
			// players 0 and 1 play and the third request is dropped; the counter is cleared first
			// so the next frame starts from zero.
			int cnt = mPlayCount[i];
			mPlayCount[i] = 0;
			if (cnt > 2) cnt = 2; // 本体の同時再生上限
			for( int j = 0 ; j < cnt; j++) mPSMPlayer[i,j].Play(); // 本体内リソースの再生
		}

		for(int i = 0; i < mPlayList.Count(); i ++) {
			if (mPlayList[i].IsPlaying==false) {
				// Stepping i back after RemoveAt makes the loop check the element that shifted
				// into slot i.
				mPlayList.RemoveAt(i);
				i--;
			}
		}
	}
}
