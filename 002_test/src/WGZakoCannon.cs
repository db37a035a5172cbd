/*
 * A stationary turret that rides the scroll upward. While alive, it turns its barrel angle mR
 * toward the player a little each tick and fires from the barrel tip. After eight hits it
 * explodes, adds score, stops shooting, refuses further hits and turns into a blinking pin sprite
 * that keeps scrolling. It returns false, and is removed, once it has scrolled above y -48 in
 * either state. It does not change wgwZakoN.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

/*---------------------------------------------------------
	CAm
---------------------------------------------------------*/
class WGZakoCannon : EcoBehave, IENDamaged, IWGHanged {
	const int	SCORE	= 200;
	const int	EX_NUM	= 3;
	const int	HP_DEF	= 8;
	const float	DED_RAD	= 40;
	private ENDamaged mDamaged;
	private WGHanged mHanged;

	protected ECvec		mP;
	protected float		mR;
	protected int		mPhase;
	protected Identifiers.SpriteId mPtn;
	protected int		mACt;
	protected WGEShooter mSht;
	protected int		mHP;
	protected bool		mDamage;

	/*---------------------------------------------------------
		­Ìú»
	---------------------------------------------------------*/
	public WGZakoCannon(ref ECvec inP) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY) {
		mDamaged = new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_ENEMY);
		mHanged = new WGHanged(this);

		mP = inP;
		// Starts at π, the barrel direction opposite to angle 0.
		mR = MathConstants.PI;
		mPhase = 0;
		mPtn = Identifiers.SpriteId.WG_SPR_ZAKO_CANNON_WOOD;
		mACt = 0;
		mSht = new WGEShooter();
		mSht.wgeStart((int)WGEShooter.WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_H0, 96);
		mHP = HP_DEF;
		mDamage = false;
		mDamaged.endedEnable = true;
	}
	public override void Delete() {
		mDamaged.Delete();
		// References are cleared after their Delete calls.
		mDamaged = null;
		mHanged.Delete();
		mHanged = null;
		base.Delete();
	}
	~WGZakoCannon() {
	}
	/*---------------------------------------------------------
		söÔXV
	---------------------------------------------------------*/
	public override bool ebBehave() {
		ECvec T;
		ECvec N;
		switch (mPhase) {
		case 0:
			T = WorkAccessor.Work().wgwPlayerP - mP;
			// Turning is skipped when the player is within 4 units, so a direction is never taken
			// from a near-zero vector.
			if (VectorMath2.NormSqr(ref T) > VectorMath2.Square(4)) {
				VectorMath2.Normalize(ref T);
				// N is the barrel's unit direction (-sin mR, cos mR), the same direction that (0,
				// 32) is rotated into for the muzzle below.
				VectorMath2.VectorLoad(out N, -VectorMath2.Sin(mR), VectorMath2.Cos(mR), 0);
				ECvec G;
				VectorMath2.OuterProduct(N, T, out G);
				// G.z comes from the outer product of the barrel direction and the player
				// direction. Its sign picks which way to turn, and scaling by 1/32 keeps each
				// tick's turn small and smaller still as the barrel lines up.
				mR += G.z * 0.03125f;
			}
	
			// áQ
			if (mDamage) {
				// Hits are only processed in phase 0. In phase 1 the damage receiver is disabled.
				mHP--;
				mDamage = false;
				if (mHP <= 0) {
					// oÅ
					WGBomb.wgbSet(ref mP, 0.7f, 8);
					WGEXItem.wgeSet(ref mP, EX_NUM);
					WorkAccessor.Work().wgwAddScore(SCORE);
					SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_BOMB);
					mPtn = Identifiers.SpriteId.WG_SPR_PIN_00;
					// The order matters: damage and shooter are switched off before the phase
					// changes, so the wreck cannot be hit or fire.
					mDamaged.endedEnable = false;
					mSht.wgeEnd();
					mPhase++;
					break;
				}
			}
			break;

		case 1:
			// Bit 3 of the counter flips every 8 ticks, so the sprite alternates between PIN_00
			// and the id after it.
			mPtn = Identifiers.SpriteId.WG_SPR_PIN_00+((mACt>>3)&1);
			mACt++;
			break;
		}

		// It moves up by the scroll speed in both phases.
		mP.y -= WorkAccessor.Work().wgwGetScrollSpeed();
		if (mP.y < -48) return false;

		// eÆÔ
		Sce.PlayStation.Core.Vector3 tip = Sce.PlayStation.Core.Matrix4.RotationZ(mR).TransformPoint(new Sce.PlayStation.Core.Vector3(0, 32, 0));
		T = new ECvec(tip.X, tip.Y, tip.Z);
		T += mP;
		mSht.wgeProcess(ref T, mR);

		return true;
	}
	
	/*---------------------------------------------------------
		`æ
	---------------------------------------------------------*/
	public override void ebRender() {
		// Drawn rotated while alive, and unrotated as the pin.
		if (mPhase == 0) SpriteLoader.Set2DR(mPtn, mP, mR, 2, Color.White); else SpriteLoader.Set2D(mPtn, mP, 2, Color.White);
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
		// The hang radius is 16, smaller than the 40-unit damage radius.
		return 16;
	}
}
