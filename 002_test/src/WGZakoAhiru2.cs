/*
 * A horizontally patrolling enemy that also jumps at intervals. It enters from one side, sweeps to
 * the far margin, turns back toward its entry margin, then sweeps across again and exits on the
 * opposite side, firing through a WGEShooter. Its sprite set is chosen once, from the current
 * depth. The vertical motion alternates between bobbing for 180 ticks and a ballistic jump that
 * ends when it falls back below its start height. Hits follow the usual order: endedPrepare clears
 * the flag, endedAccept sets it on overlap, and ebBehave uses it up, with death after three hits
 * bringing an explosion, EX items and score. wgwZakoN counts live instances.
 */
using Microsoft.Xna.Framework.Graphics;

/*---------------------------------------------------------
	êR2
---------------------------------------------------------*/
class WGZakoAhiru2 : EcoBehave, IENDamaged, IWGHanged {
	const int	SCORE	= 150;
	const int	EX_NUM	= 3;
	const int	HP_DEF	= 3;
	const float	DED_RAD	= 32;
	const float	SPD = 2;
	private ENDamaged mDamaged;
	private WGHanged mHanged;

	protected ECvec		mP;
	protected float		mTX;
	protected float		mBY;
	protected float		mWY;
	protected int		mJPhase;
	protected int		mJCt;
	protected float		mVY;
	protected int		mPhase;
	protected Identifiers.SpriteId	mPtnL;
	protected Identifiers.SpriteId	mPtnR;
	protected Identifiers.SpriteId	mPtn;
	protected float		mAA;
	protected WGEShooter mSht;
	protected int		mHP;
	protected bool		mDamage;
	/*---------------------------------------------------------
		­Ìú»
	---------------------------------------------------------*/
	public WGZakoAhiru2(ref ECvec inP) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY) {
		mDamaged = new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_ENEMY);
		mHanged = new WGHanged(this);
		mSht = new WGEShooter();

		// Paired with the decrement in Delete.
		WorkAccessor.Work().wgwZakoN++;


		mP = inP;
		mTX = mP.x;
		mBY = mP.y;
		// mBY is the centre of the bob and mWY is the landing height. Both start at the spawn
		// height.
		mWY = mP.y;
		mJPhase = 0;
		mJCt = 0;
		mVY = 0;
		// Spawning right of x 320 starts with the leftward sweep (phase 0); spawning at or left of
		// it starts with the rightward sweep (phase 10).
		if (mP.x > 320) mPhase = 0; else mPhase = 10;
		mPtnL = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_01L;
		mPtnR = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_01R;
		// Depth is read only here, so the sprites do not change later. At depth 150 the 02 set is
		// used. At depth 250 both tests pass and the later one wins, giving the 03 set.
		if (WorkAccessor.Work().wgwGetDepth() > 100) { mPtnL = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_02L; mPtnR = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_02R; }
		if (WorkAccessor.Work().wgwGetDepth() > 200) { mPtnL = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_03L; mPtnR = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_03R; }
		mPtn = mPtnL;
		mAA = 0;
		mSht.wgeStart((int)WGEShooter.WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_H1, 64);
		mHP = HP_DEF;
		mDamage = false;
		mDamaged.endedEnable = true;
	}
	public override void Delete() {
		mDamaged.Delete();
		mHanged.Delete();
		WorkAccessor.Work().wgwZakoN--;
		base.Delete();
	}
	~WGZakoAhiru2() {
	}
	/*---------------------------------------------------------
		söÔXV
	---------------------------------------------------------*/
	public override bool ebBehave() {
		// áQ
		if (mDamage) {
			// At most one HP is lost per tick, because mDamage is a flag rather than a count.
			mHP--;
			mDamage = false;
			if (mHP <= 0) {
				// oÅ
				WGBomb.wgbSet(ref mP, 0.7f, 8);
				WGEXItem.wgeSet(ref mP, EX_NUM);
				WorkAccessor.Work().wgwAddScore(SCORE);
				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_BOMB);
				return false;
			}
		}

		// ãºÚÌ×é
		switch (mPhase) {
		case 0:
			mTX -= SPD;
			if (mTX < 80) mPhase++;
			break;
		case 1:
			mTX += SPD;
			if (mTX > 640-80) mPhase++;
			break;
		case 2:
			mTX -= SPD;
			if (mP.x < -32) return false;
			break;
		case 10:
			mTX += SPD;
			if (mTX > 640-80) mPhase++;
			break;
		case 11:
			mTX -= SPD;
			if (mTX < 80) mPhase++;
			break;
		case 12:
			mTX += SPD;
			if (mP.x > 640+32) return false;
			break;
		}
		switch (mJPhase) {
		case 0:
			// Bobs ±2 units with a 24-tick period.
			mP.y = mBY + VectorMath2.Sin(mAA)*2;
			mAA += MathConstants.PI*2/24;
			// After 180 ticks of bobbing it launches upward at 10 units per tick.
			if ((++mJCt) >= 180) {
				mVY = -10;
				mJPhase++;
			}
			break;
		case 1:
			// Position is updated before velocity. Starting at -10 with +0.2 per tick, it rises
			// about 255 units over 50 ticks and drops back past mWY roughly 102 ticks after
			// launch.
			mP.y += mVY;
			mVY += 0.2f;
			// On landing the bob resumes on the next tick, which resets y from mBY. mAA continues
			// from where it stopped before the jump.
			if (mP.y > mWY) {
				mJCt = 0;
				mJPhase = 0;
			}
			break;
		}
		// ¶E²®®
		float tx = mTX - mP.x;
		// The x position eases 1/32 of the way toward mTX each tick, and the sprite faces the
		// target side.
		mP.x += tx * 0.03125f;
		if (tx > 0.0f) mPtn = mPtnR; else mPtn = mPtnL;

		// eÆÔ
		mSht.wgeProcess(ref mP, 0);

		return true;
	}
	
	/*---------------------------------------------------------
		`æ
	---------------------------------------------------------*/
	public override void ebRender() {
		SpriteLoader.Set2D(mPtn, mP, 2, Color.White);
	}

	/*---------------------------------------------------------
		IWGEnemyDamaged
	---------------------------------------------------------*/
	public void endedPrepare() {
		mDamage = false;
	}
	public void endedReflect() {
	}
	public bool endedAccept(ENDamager dER) {
		ECvec SR = dER.enderCenter - mP;
		float r = VectorMath2.NormSqr(ref SR);
		// ÀX
		if (r < VectorMath2.Square(DED_RAD + dER.enderRadius)) {
			mDamage = true;
			return true;
		}
		return false;
	}


	public ECvec HangPosition() {
		return mP;
	}

	public float wghRadius() {
		return 16;
	}
}
