/*
 * An enemy that crosses the screen horizontally. It enters from one side, sweeps to the far
 * margin, turns back toward its entry margin, then sweeps across again and exits on the opposite
 * side. It bobs up and down and fires through a WGEShooter. The damage cycle runs as follows:
 * endedPrepare clears the hit flag, endedAccept sets it on overlap, and ebBehave uses it up. After
 * three hits it spawns an explosion and EX items, adds score and removes itself. Its lifetime is
 * counted in the shared wgwZakoN.
 */
using Microsoft.Xna.Framework.Graphics;

/*---------------------------------------------------------
	êR
---------------------------------------------------------*/
class WGZakoAhiru : EcoBehave, IENDamaged, IWGHanged {
	const int	SCORE	= 100;
	const int	EX_NUM	= 3;
	const int	HP_DEF	= 3;
	const float	DED_RAD	= 32;
	const float	SPD = 2;
	private ENDamaged mDamaged;
	private WGHanged mHanged;

	protected ECvec		mP;
	protected float		mTX;
	protected float		mBY;
	protected int		mPhase;
	protected Identifiers.SpriteId	mPtn;
	protected float		mAA;
	protected WGEShooter mSht;
	protected int		mHP;
	protected bool		mDamage;

	/*---------------------------------------------------------
		­Ìú»
	---------------------------------------------------------*/
	public WGZakoAhiru(ECvec inP) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY) {
		mDamaged = new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_ENEMY);
		mHanged = new WGHanged(this);
		mSht = new WGEShooter();

		// Paired with the decrement in Delete so that wgwZakoN matches the number of live
		// instances.
		WorkAccessor.Work().wgwZakoN++;

		mP = inP;
		mTX = mP.x;
		mBY = mP.y;
		// The start direction depends on which half of the screen it spawns in. Spawned at x 656,
		// it uses phase 0: it moves left until the target passes below 80, right until it passes
		// above 560, then left again until it leaves. Spawned at -16, it uses the mirrored phases
		// 10–12.
		if (mP.x > 320) mPhase = 0; else mPhase = 10;
		mPtn = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_00L;
		mAA = 0;
		mSht = new WGEShooter();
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
	~WGZakoAhiru() {
	}
	/*---------------------------------------------------------
		söÔXV
	---------------------------------------------------------*/
	public override bool ebBehave() {
		// áQ
		if (mDamage) {
			// A bool flag, so however many hits land in one tick, at most one HP is lost per tick.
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
		// A bob of ±2 units. The angle grows by 2π/24 each tick, giving one full cycle every 24
		// ticks.
		mP.y = mBY + VectorMath2.Sin(mAA)*2;
		mAA += MathConstants.PI*2/24;
		// ¶E²®®
		float tx = mTX - mP.x;
		// The x position closes 1/32 of the gap to mTX each tick, so it trails the target. This is
		// why the exit checks use mP.x rather than mTX. The sprite faces whichever way the target
		// lies.
		mP.x += tx * 0.03125f;
		if (tx > 0.0f) mPtn = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_00R; else mPtn = Identifiers.SpriteId.WG_SPR_ZAKO_AHIRU_00L;

		// eÆÔ
		mSht.wgeProcess(ref mP, 0);

		return true;
	}
	
	/*---------------------------------------------------------
		`æ
	---------------------------------------------------------*/
	public override void ebRender() {
		// Drawn at scale 2.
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

	/// <summary>
	/// The radius reported here is 16, separate from the 32-unit DED_RAD used for damage.
	/// </summary>
	public float wghRadius() {
		return 16;
	}
}
