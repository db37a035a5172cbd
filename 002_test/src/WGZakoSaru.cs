/*
 * Runs one enemy that drops in from above the screen, then alternates between firing and picking
 * new hover points, and blows up after four hits. ebBehave applies damage flagged by endedAccept,
 * advances a two-phase timer, eases toward the target and drives the shooter. ebRender draws the
 * propeller under the body. The constructor raises the shared enemy count and Delete lowers it, so
 * the two must stay paired.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



class WGZakoSaru : EcoBehave, IENDamaged, IWGHanged
{
	
	const int SCORE = 200;
	const int EX_NUM = 3;
	const int HP_DEF = 4;
	const float DED_RAD = 32.0f;

	ENDamaged mDamaged;
	WGHanged mHanged;

	protected ECvec mPosition, mTarget;
	protected int mPhase, mPhaseTimer;
	protected Identifiers.SpriteId mBodySprite, mPropSprite;
	protected int mAnimTimer;
	protected WGEShooter mShooter;

	protected int mHitPoints;
	protected bool mDamage;

	public WGZakoSaru(float inX) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY)
	{
		mDamaged = new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_ENEMY);
		mHanged = new WGHanged(this);

		mShooter = new WGEShooter();

		WorkAccessor.Work().wgwZakoN += 1;

		// The enemy spawns at inX, 64 pixels above y = 0. Only the target's y is randomised, so
		// the first move is straight down.
		VectorMath2.VectorLoad(out mPosition, inX, -64.0f, 0.0f);
		mTarget = mPosition;
		mTarget.y = VectorMath2.RandF(200.0f, 320.0f);
		mPhase = 0;
		mPhaseTimer = 0;
		mBodySprite = Identifiers.SpriteId.WG_SPR_ZAKO_SARU_00L;
		mPropSprite = Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_00;
		mAnimTimer = 0;
		// The shooter starts stopped; phase 0 turns it on after 160 ticks.
		mShooter.wgeEnd();

		mHitPoints = HP_DEF;
		mDamage = false;
		
		mDamaged.endedEnable = true;
	}

	public override void Delete()
	{
		mDamaged.Delete();
		mHanged.Delete();

		WorkAccessor.Work().wgwZakoN -= 1;

		base.Delete();
	}

	~WGZakoSaru()
	{
	}

	override public bool ebBehave()
	{
		// Only one hit a tick is counted, however many damagers reported one, because endedAccept
		// only sets a flag.
		if (mDamage == true)
		{
			mHitPoints--;
			mDamage = false;

			if (mHitPoints <= 0)
			{
				WGBomb.wgbSet(ref mPosition, 1.0f, 8);
				WGEXItem.wgeSet(ref mPosition, EX_NUM);

				WorkAccessor.Work().wgwAddScore(SCORE);

				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_BOMB);

				// Returning false, unlike the true at the end, reports the enemy destroyed once
				// the explosion, items, score and sound are issued.
				return false;
			}
		}

		// Phase 0 waits 160 ticks and starts the shooter. Phase 1 waits 160 more, picks a target
		// near x 320 with y from RandF(128, 320), and goes back to phase 0, so one cycle lasts 320
		// ticks.
		switch(mPhase)
		{
			case 0:
				if (++mPhaseTimer >= 160)
				{
					mShooter.wgeStart((int)WGEShooter.WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_M0, 0);		//’e‚¶‚å‚¤‚¢’†
					mPhaseTimer = 0;
					mPhase ++;
				}
				break;

			case 1:
				if (++mPhaseTimer >= 160){

					VectorMath2.VectorLoad(out mTarget, 320.0f+VectorMath2.RandomFS(192.0f), VectorMath2.RandF(128.0f, 320.0f), 0.0f);
					mPhaseTimer = 0;
					mPhase = 0;
				}
				break;
		}

		/* â‚ñ‚¤‚¨ˆÚ“® */
		ECvec v;
		// Moving 1/64 of the remaining gap each tick eases the approach: 64 pixels away the first
		// step is 1 pixel, and later steps shrink.
		v = mTarget-mPosition;
		const float c=1.0f/64.0f;
		mPosition+=v*c;

		mShooter.wgeProcess(ref mPosition, 0);

		// The body sprite faces the player's x position, using the left frame when the player is
		// further left.
		if (WorkAccessor.Work().wgwPlayerP.x < mPosition.x)
			mBodySprite = Identifiers.SpriteId.WG_SPR_ZAKO_SARU_00L;
		else
			mBodySprite = Identifiers.SpriteId.WG_SPR_ZAKO_SARU_00R;

		if (++mAnimTimer >= 2){
			mPropSprite += 1;
			mAnimTimer = 0;
			// The propeller steps one frame every 2 ticks through the six frames PROP_00 to
			// PROP_05, then wraps.
			if (mPropSprite > Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_05)
				mPropSprite = Identifiers.SpriteId.WG_SPR_ZAKO_SARU_PROP_00;
		}
		return true;
	}
	public override void ebRender()
	{
		ECvec v = mPosition;
		// The propeller is drawn 36 pixels below the body and before it, so the body overlaps it.
		v.y += 36.0f;
		SpriteLoader.Set2D(mPropSprite, v, 2.0f, Color.White);

		SpriteLoader.Set2D(mBodySprite, mPosition, 2.0f, Color.White);
	}

	public void endedPrepare()
	{
		mDamage = false;

	}
	public void endedReflect()
	{
	}
	/* “–‚½‚è”»’è‰AŒv‚P */
	public bool endedAccept( ENDamager dER)
	{
		ECvec v;

		v = dER.enderCenter - mPosition;

		float d=VectorMath2.NormSqr(ref v);

		// Squared distances avoid a square root. With DED_RAD 32 and a damager radius of 8, any
		// center within 40 pixels is a hit.
		if (d < VectorMath2.Square(DED_RAD+dER.enderRadius))
		{
			mDamage = true;
		    return true;
		}
		return false;
	}
	/* ‚·‚è”²‚¯”»’è */
	public ECvec HangPosition(){
	    return mPosition;
	}
	public float wghRadius(){
	    return 16.0f;
	}

}
