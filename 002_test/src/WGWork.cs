/*
 * Holds the shared game state as a single instance, stored in mThis when constructed and reached
 * through wgwThis. The constructor builds two sine lookup tables, creates the score table and
 * zeroes all fields. wgwInitGameStart resets the per-run values, reseeds the random generator and
 * puts input into recording mode, or into demo playback of the embedded replay. During play, other
 * objects call wgwAddScore, wgwAddEX, wgwScrollUp and the properties to share player, enemy and
 * score state. InitReplay has to run before a demo game starts so that sReplayData is ready.
 */
using Microsoft.Xna.Framework.Graphics;

/*---------------------------------------------------------
	å[NZbgÇ«Î¾
---------------------------------------------------------*/
class WGWork {
	public const float	SCR_SPEED	= 0.5f;
	public const float	SCR_UP		= 64;
	public const uint	SCORE_MAX	= 99999999;
	public const int	EX_MAX_DEF	= 50;
	public const int	EX_MAX_MAX	= 9999;
	public const int	LIFE_DEF	= 3;
	public const int	LIFE_MAX	= 20;
	public const int	DEPTH_MAX	= 9999;

	/// <summary>
	/// Base64 text of LZMA-compressed replay input. InitReplay decodes it into sReplayData.
	/// </summary>
	static string sReplayString = "XQAAgACQ2QAAAAAAAAAAbupNA63xcF/UO7LVXDYcTo4Xp3XRVrdjvmi+xPzqpB9B79RkIwSLqmGqrWin8KyRQBo/yMFv/gk3UcjmGG86Z+r5SnPODocS/+slLHDQ0M4iqAFzZa3p62Gc7yjhSY9FNEHUnQ8KKUJlJQiJhfHsof97FnEyXJIjjO8IEdgDV6fG8AqfLqJoDRfX0d/4ztkT8rskZuGEGhBBR4sWuQi40kuRagR63B9TMGwAGRhYRmnnunOOVOkoVW34aF5I4JV+wgzNnTag1ZHecTvkClAD47ksdMA31Qnq2GkYf4pfsFLd0ORNFAItp2GPtzr7gewNdpE0jikk/fau8YK6tEczyeRhimuy98DuUsQy67eeb+jZh13S9F7KhQj/JjJlRPR9E+s2bo8fFzLlbliBqgX5rzbs5ObMP8nRUuxuJyk056wbvypSzlFG7H67WVpmR25jOJFgQUu/+VckEpZfFhByz11OXM/50dLB0FBPj2atUQ9kPJQ8RfaXTo3oRB48pzYj3gygZgcpU+GJ0q6KuFMYZpcHZ3eEdY3p7Cec7CEvOD3y0DXQyZjaa25VxG23C4bfcySLF6xTqOZhdj5jnxBmiqr4SnoeePj81+cGnoNhkImtE+dqd5FcSpM1RYjetFBIMNDhL0KBGCSbUhoSNxbnLlaQhfcsGIckWqQjyh0KLxfCMLqWYchSWiVsnlGUIe2nszKdcuHJNz6WtNRnOjCRP4kk/OT2cEB7BCp/59IBlZVJgVVj6t0ZYns3oXDyF8hHqducqouTqNksPcEkNpGTxzx3lOTjhjxmHccr6CZzvYdH78QiAHv+opRTK/MLseZF7uYIqBkaMi7VDjbhUdVM/mfrsc7+vknXD//NMvTrbD7JxAEazMbo4Mdc40u1Kx4mEtx+OaN1Vl0ezBfowAt404VzhCh554PWukjJIhv8+ba9Lx9kBsgatnuepVbv+CFG0Hj0UE1zajubSJuy5bRVgD4ZeszmfJHuAJi66qnJtC7DtY1jKO7hLYsSQ+jQIXL+xsE+BzSY7dGyDneT/GX/7tZc8T9ewZsaTe2fpBkjWxIzg58xBRX2fj/O9hQwRoDzUr7cvWU9+Q/chqmhOz8O3KKCZ/6toY3kJV9tQbedUosrphaaF3DB5cSgSBSY3Bo4iObFNawFsUaforEDWtDGwhBk80Xb5LS84jnU+pYIT6dNQdrqqTlzxgpKmFwzD/mkfD2r8ImIeDyBXBsiV9mQDeH4xQv9MKsZVuPmKDtTH+l6UNOVoLaYlLaRsm/M+euYF/zUYdgmmesZhgxfXzo2C7LNvdtlKmFRMC9QjXXpNVtVT9zui6Pw+3SXdzEZUk3EWSQ09bs98uOSM4qWrOv+Cop7x5tadRVg92TtpNWj68mSnnmnyzwvJQ/C0RmnlNHqVbTfoFYBiu+a6bXRxjWAUFWDGi6wGCJKiYTwmCidp41cbV6kYeAhqpSvVHoZPZQMJMAeYH837ai074c1tMC9gOtCu43JBRARQmzMuo4GYseTfwbvEP5TV02MYdnSVBjcjZXt8rd5+svd9BR0ZeuI5r+pgZaVZbzLs6Mf4AAaaZhjK6E5Wf4n6gWA1Y5kT/MMKBTOF3oWizTou8IiEh0RLP3KkQ9SOA7U2X3NtnH7B5V+MrDDmdhNB5AOXSjCybnvUjHGEowlQlJbZegL+rNHZSPWsCrVxgyBa0DkLVMGaB+XwrnBxCIlru2PR8YlvWO7X+NH6Gj2T95achIorjjnGlApKwLJNADDsZqszyM6jd+YXR4B/GloiJeKHqlcLws45YFUj6qtFwvK45Ri9HtRRuhJRqLL/CF6wnr1MHMMdz3SN54qqm5FicMo50vDTQVw33Nd7tTkmtFx+fI02FhqH8PdS8WR3IWrXr/wtzIlg7xoXYBjXgjJHEXh3airpyqGAA==";

	/// <summary>
	/// SIN1024[i] holds sin(2πi/1024), so index 256 is a quarter turn and gives about 1. SIN360
	/// uses the same formula with 360 steps, one per degree. Both are filled by the constructor and
	/// are null until then.
	/// </summary>
	public static float[] SIN1024 = null;			// åÊ1024
	public static float[] SIN360 = null;			// ªÊ1024

	/// <summary>
	/// Stays null until InitReplay runs, and is shared by every instance.
	/// </summary>
	static byte[] sReplayData = null;

	/*---------------------------------------------------------
		£±ÊCPUãÇ¤ßÃ³ÖÒ
	---------------------------------------------------------*/
	static WGWork	mThis = null;

//----
	private int mStartDepth;	// ÚJnÊu
	protected uint mScore;	// XRA
	protected int mDepth;	// [
	protected int mEXN;	// EXA
	protected int mEXMax;	// EXA
	protected int mEXIntv;	// EXAÜèÔu
	protected int mLife;	// c@
	protected float mScrSpeed;	// Xbh¬x
	protected float mScrCt;	// Xbhï
	protected ECvec mPlayerP;	// vC[
	protected bool mPlayerFall;	// vC[Ñz·Ü
	protected bool mPlayerActive;	// vC[Íq
	protected bool mPlayerDead;	// vC[S
	protected ECvec mHakaseP;	// nJZ
	protected bool mHakaseActive;	// s±Íq
	protected bool mHakaseKick;	// s±q
	protected int mZakoN;	// GA
	protected int mZakoGenN;	// GA
	protected int mBossN;	// {XA
	protected bool mDemo;	// fÆ·©

	protected Color mClearColor;
	protected WGScoreTable mScoreTable;
//----

	public bool IsUpdateHiScore { get; set; }

	/*---------------------------------------------------------
		£±ÊCPUãÇ¤ßÃ³ÖÒ
	---------------------------------------------------------*/
	public WGWork() {
		// Set first, so wgwThis returns the most recently constructed instance. Delete clears it
		// again.
		mThis = this;

		mScoreTable = new WGScoreTable();

		// TABLE
		{
			int i;
			SIN1024 = new float[1024];
			for (i = 0; i < 1024; i++) {
				// π is approximated as 3.141592f, so the table entries are close to the true sine
				// values but not exact.
				SIN1024[i] = Sce.PlayStation.Core.FMath.Sin(((i * (2 * 3.141592f)) / 1024));
			}
			SIN360 = new float[360];
			for (i = 0; i < 360; i++) {
				SIN360[i] = Sce.PlayStation.Core.FMath.Sin(((i * (2 * 3.141592f)) / 360));
			}
		}
		// ãÇ¤ßÃ³
		wgwInitPowerOn();
	}
	public void Delete() {
		mScoreTable.Delete();
		// After this, wgwThis returns null until another WGWork is constructed.
		mThis = null;
	}
	~WGWork() {
	}

	/*---------------------------------------------------------
		ãÇ¤ßÃ³ÖÒ
	---------------------------------------------------------*/
	private void wgwInitPowerOn() {
		// Power-on state: lives and the EX threshold are 0 here and only receive playable values
		// from wgwInitGameStart.
		mScore		 = 0;		// XRA
		mDepth		 = 0;		// [
		mStartDepth	 = 0;		// JnÊu
		mEXN		 = 0;		// EXA
		mEXMax		 = 0;		// EXA
		mEXIntv		 = 0;		// EXAÜèÔu
		mLife		 = 0;		// c@
		mScrSpeed	 = SCR_SPEED;	// Xbh¬x
		mScrCt		 = 0;		// Xbhï
		mPlayerP	 = VectorMath.ecZero();	// vC[
		mPlayerFall	 = true;		// vC[Ñz·Ü
		mPlayerActive = true;		// vC[Íq
		mPlayerDead	 = false;		// vC[S
		mHakaseP	 = VectorMath.ecZero();	// nJZ
		mHakaseActive= false;		// s±Íq
		mHakaseKick	 = false;		// s±q
		mZakoN		 = 0;		// GA
		mZakoGenN	 = 0;		// GA
		mBossN		 = 0;		// {XA
		mDemo		 = false;		// fÆ·©

		// Transparent black.
		mClearColor	 = new Color(0, 0, 0, 0);
	}


	/*---------------------------------------------------------
		ÚJnú»
	---------------------------------------------------------*/
	public void wgwInitGameStart(bool inDemo, int startDepth = 0) {
		mScore		= 0;		// XRA
		// Play can start partway down. Depth also drives the score multiplier in wgwAddScore.
		mDepth		= startDepth;		// [(¬ÙÉß¾Ê)
		mStartDepth	= startDepth;		// Jn¬ÙÉß¾Ê
		mEXN		= 0;		// EXA
		mEXMax		= EX_MAX_DEF;		// EXA
		mEXIntv		= 0;		// EXAÜèÔu
		mLife		= LIFE_DEF;		// c@
		mScrSpeed	= SCR_SPEED;		// Xbh¬x
		mScrCt		= 0;		// Xbhï
		mPlayerP	= VectorMath.ecZero();	// vC[
		mPlayerFall	= true;		// vC[Ñz·Ü
		mPlayerActive = true;		// vC[Íq
		mPlayerDead	= false;		// vC[S
		mHakaseP 	= VectorMath.ecZero();	// nJZ
		mHakaseActive= false;		// s±Íq
		mHakaseKick	= false;		// s±q
		mZakoN		= 0;		// GA
		mZakoGenN	= 0;		// GA
		mBossN		= 0;		// {XA
		mDemo		= inDemo;		// fÆ·©

		// °²Amr
		random.srand(920);
		// ²½ûC
		if (mDemo) {
			// DemoÉ½ÁçControllerøpÉ·é
			EcoInput.eiThis().eiSetRecMode(false);
			// Before this point the generator is reseeded with a fixed value, so every run starts
			// from the same random sequence. In demo mode recording is switched off and the
			// embedded replay is fed to input, which requires InitReplay to have filled
			// sReplayData.
			this.ReplayLoad();
		}
		else {
			// A normal game records the player's input.
			EcoInput.eiThis().eiSetRecMode(true);
		}
		// Runs in both modes, after the record mode has been chosen.
		EcoInput.eiThis().eiResetRep();
	}

	/*---------------------------------------------------------
		ReplayString Âê Replayìü¯
	---------------------------------------------------------*/
	public static void InitReplay()
	{
		// Decodes the Base64 text, then decompresses it with LZMA. The result is static, so one
		// call serves every later demo.
		byte[] compressedData = XCompless.FromBase64(sReplayString);
		sReplayData = XCompless.DecomplessLZMA( compressedData );
	}

	/*---------------------------------------------------------
		Replayø¿Ş
	---------------------------------------------------------*/
	protected void ReplayLoad() {
		// Passes the buffer built by InitReplay; it is still null if InitReplay has not run.
		EcoInput.eiThis().LoadReplay(sReplayData);
	}


	/*---------------------------------------------------------
		ÚI¹üO
	---------------------------------------------------------*/
	public void wgwDisposeGame() {
		// Only a normal game was recording; demo mode already turned recording off at game start.
		if (mDemo == false) {
			EcoInput.eiThis().eiSetRecMode(false);
		}
	}


	/*---------------------------------------------------------
		XRAÁZ
	---------------------------------------------------------*/
	public void wgwAddScore(int inBaseScore) {
		// The multiplier uses integer division: depths 0–9 give ×1 and 10–19 give ×2. A base of
		// 100 at depth 25 adds 100 × (35/10) = 300. The total is capped at SCORE_MAX.
		mScore = (uint)(mScore	+ (inBaseScore * ((mDepth + 10) / 10)));
		if (mScore > SCORE_MAX) mScore = SCORE_MAX;
	}
	public uint wgwGetScore() {
		return mScore;
	}


	/*---------------------------------------------------------
		[æ¾
	---------------------------------------------------------*/
	public int wgwGetDepth() {
		return mDepth;
	}
	public int wgwGetStartDepth() {
		return mStartDepth;
	}


	/*---------------------------------------------------------
		EXAÉÁZ
	---------------------------------------------------------*/
	public void wgwAddEX() {
		// Íªí¯ÊvÌÔ
		if (mEXIntv <= 0) {
			SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_ITEM);
			mEXIntv   = 3;
		}

		// ªÊ
		if (mPlayerDead) return;

		// EXAÁZã§ÁZÅãÀ©çÀ
		mEXN++;
		// The sound above plays even for a dead player, but the count only grows while alive. Each
		// extra life raises the threshold by half: 50 → 75 → 112 → 168, capped at EX_MAX_MAX. The
		// count restarts at 0.
		if (mEXN >= mEXMax) {
			mEXN = 0;
			mEXMax += mEXMax / 2;
			if (mEXMax > EX_MAX_MAX) mEXMax = EX_MAX_MAX;

			// c@ãU
			mLife++;
			// At the cap the life is taken back, with no 1UP sound.
			if (mLife > LIFE_MAX) {
				mLife = LIFE_MAX;
			} else {
				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_1UP);
			}
		}
	}

	/*---------------------------------------------------------
		EXAæ¾
	---------------------------------------------------------*/
	public int wgwGetEX() {
		return mEXN;
	}
	public int wgwGetEXMax() {
		return mEXMax;
	}

	/*---------------------------------------------------------
		EXAÜèÔuXV
	---------------------------------------------------------*/
	public void wgwIntervalEX() {
		// Keeps decreasing below zero; wgwAddEX only checks for ≤ 0.
		mEXIntv--;
	}


	/*---------------------------------------------------------
		c@¨³¯/æ¾
	---------------------------------------------------------*/
	public int wgwLife {
		get { return mLife; }
		set { mLife = value; }
	}


	/*---------------------------------------------------------
		[XV
	---------------------------------------------------------*/
	public void wgwScrollUp() {
		// ªÊãXNÏ¸
		if (mPlayerDead) return;

		// The fractional count builds up by mScrSpeed per call, and the remainder is kept by
		// subtracting SCR_UP. At 0.5 per call with SCR_UP 64, depth rises once every 128 calls, up
		// to DEPTH_MAX. While the player is dead, scrolling and depth are frozen.
		mScrCt += mScrSpeed;
		if (mScrCt >= SCR_UP) {
			mScrCt -= SCR_UP;
			mDepth++;
			if (mDepth > DEPTH_MAX) mDepth = DEPTH_MAX;
		}
	}

	/*---------------------------------------------------------
		Xbh¬xæ¾
	---------------------------------------------------------*/
	public float wgwGetScrollSpeed() {
		return mScrSpeed;
	}


	/*---------------------------------------------------------
		vC[Ágìü//³¯
	---------------------------------------------------------*/
	public ECvec wgwPlayerP {
		get { return mPlayerP; }
		set { mPlayerP = value; }
	}
	public bool wgwPlayerFall {
		get { return mPlayerFall; }
		set { mPlayerFall = value; }
	}
	public bool wgwPlayerActive {
		get { return mPlayerActive; }
		set { mPlayerActive = value; }
	}
	public bool wgwPlayerDead {
		get { return mPlayerDead; }
		set { mPlayerDead = value; }
	}


	/*---------------------------------------------------------
		nJZÁìü//³¯
	---------------------------------------------------------*/
	public ECvec wgwHakaseP {
		get { return mHakaseP; }
		set { mHakaseP = value; }
	}
	public bool wgwHakaseActive {
		get { return mHakaseActive; }
		set { mHakaseActive = value; }
	}
	public bool wgwHakaseKick {
		get { return mHakaseKick; }
		set { mHakaseKick = value; }
	}


	/*---------------------------------------------------------
		GAæ¾
	---------------------------------------------------------*/
	public int wgwZakoN {
		get { return mZakoN; }
		set { mZakoN = value; }
	}
	/*---------------------------------------------------------
		GGAæ¾
	---------------------------------------------------------*/
	public int wgwZakoGenN {
		get { return mZakoGenN; }
		set { mZakoGenN = value; }
	}
	/*---------------------------------------------------------
		{XAæ¾
	---------------------------------------------------------*/
	public int wgwBossN {
		get { return mBossN; }
		set { mBossN = value; }
	}
	/*---------------------------------------------------------
		f¤Ý¸µÇÝ
	---------------------------------------------------------*/
	public bool wgwDemo {
		get { return mDemo; }
		set { mDemo = value; }
	}

	public Color wgwClearColor {
		get { return mClearColor; }
		set { mClearColor = value; }
	}
	/// <summary>
	/// Delete calls Delete on whichever table is held at that moment, including one set through
	/// this property.
	/// </summary>
	public WGScoreTable wgwScoreTable {
		get { return mScoreTable; }
		set { mScoreTable = value; }
	}





	/// <summary>
	/// Packs each 32-bit record into 4 bytes, lowest byte first, so 0x11223344 becomes 44 33 22 11.
	/// rep_buf is exactly rec_size × 4 bytes long.
	/// </summary>
	private void ReplaySave() {
		uint	rec_size;
		uint[] rec_buf;
		byte[] rep_buf;
		int i;
		uint	idx;
		uint	rec;

		rec_size = EcoInput.eiThis().eiCheckRecSize();
		rec_buf	= EcoInput.eiThis().eiReplayBuffer();

		rep_buf = new byte[rec_size * 4];
		idx = 0;
		for (i=0; i<rec_size; i++) {
			rec = rec_buf[i];
			rep_buf[idx++] = (byte)((rec>>0)&255);
			rep_buf[idx++] = (byte)((rec>>8)&255);
			rep_buf[idx++] = (byte)((rec>>16)&255);
			rep_buf[idx++] = (byte)((rec>>24)&255);
		}
	}

	/*---------------------------------------------------------
		æ¾
	---------------------------------------------------------*/
	public static WGWork wgwThis() {
		// Returns null before any WGWork has been constructed or after Delete.
		return mThis;
	}
}
