/*
 * Drives the player each frame through a small state machine: falling with steering and wall
 * kicks, hanging from a fired anchor, being hit, being thrown out of the water, and dying.
 * ebBehave runs the current state handler, then the pose, gun and shot logic, then gravity, drag
 * and spin. It then recomputes the chain points on both grips and publishes position and fall
 * state to the shared work object. ebBehaved clamps the result to the play area. endedAccept only
 * raises mDamage, which the state handlers consume on a later update.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

class WGPlayer : EcoBehave, IENDamaged {
	const float DEF_POS_X = 320.0f, DEF_POS_Y = 0.0f;

	/// <summary>
	/// Wall-kick velocity: 12 away from the wall and 6 upward (negative y is up).
	/// </summary>
	const float WALL_KICK_VX = 12.0f, WALL_KICK_VY = -6.0f;
	const float FALL_SPD_X = 0.25f;

	/// <summary>
	/// Holding an aim input keeps mShotC at 20, and mShotI fires once every 4 frames. A single
	/// 20-frame burst starting from mShotI 0 therefore fires on frames 1, 5, 9, 13 and 17, which is
	/// five shots.
	/// </summary>
	const int SHOT_INTV = 4, SHOT_CONTI = 20;

	const float DED_RAD = 8.0f;
	/// <summary>
	/// Frames of invulnerability after a hit; when mDamageCt counts back to 0, ebBehave re-enables
	/// damage acceptance.
	/// </summary>
	const int MUTEKI_TIME = 180;

	const float WATER_HEIGHT = 432.0f;

	const int BOUND_TIME = 32;
	const int KICK_TIME = 48;
	const int DAMAGE_TIME = 48;
	const int DEAD_TIME = 3600;

	const int BOUND_SCORE = 100;


	private ENDamaged	mDamaged;

	protected WGPlayerGrip	mPGrip;
	protected WGChainGrip	mCGrip;
	/// <summary>
	/// Grip handed back by the last anchor shot. It is retained here and released before being
	/// replaced and in Delete.
	/// </summary>
	protected WGChainGrip	mPrevGrip;

	protected ECvec	mP;
	protected ECvec	mPV;

	protected float	mR;
	protected float	mRV;


	private enum DirEnum : int{
		WG_PLAYER_DIR_LEFT	= 0,
		WG_PLAYER_DIR_RIGHT,

		WG_PLAYER_DIR_EVEN
	};

	/// <summary>
	/// When mDir and mPrevDir differ, ebBehave flips the gun angle by pi so the gun follows the new
	/// facing.
	/// </summary>
	private DirEnum mDir, mPrevDir;

	protected float	mCRate;
	/// <summary>
	/// Push vector applied to the velocity while hanging.
	/// </summary>
	protected ECvec	mBV;

	/// <summary>
	/// Gravity is switched off during the short freeze at the start of BehaveDamage.
	/// </summary>
	protected bool	mGravi;


	private enum BehaveEnum : int{
		WG_PLAYER_BEHAVE_FALL	= 0,
		WG_PLAYER_BEHAVE_FIX,
		WG_PLAYER_BEHAVE_DAMAGE,
		WG_PLAYER_BEHAVE_FALL_DAMAGE,
		WG_PLAYER_BEHAVE_DEAD,

		WG_PLAYER_BEHAVE_EVEN
	};



	/// <summary>
	/// mPrevBehave starts as EVEN, so the first ebBehave resets mPhase for the starting state.
	/// </summary>
	BehaveEnum	mPresBehave, mPrevBehave;

	protected int	mPhase, mCt;

	protected uint	mPresButton;

	/// <summary>
	/// Returned by ebBehave; it turns false only in the last phase of BehaveDead.
	/// </summary>
	protected bool	mCont;



	protected Identifiers.SpriteId 	mPtn, mPtnGun, mPtnPonny;

	/// <summary>
	/// Frame counter whose bit 3 alternates animation frames every 8 frames.
	/// </summary>
	protected uint mACt;

	/// <summary>
	/// Countdowns that override the falling pose. They only tick in ProcessPtn while the grip is
	/// idle.
	/// </summary>
	protected int	mBoundCt, mKickCt, mDamageACt;

	/// <summary>
	/// mShotMuz counts every frame; ebRender uses its bit 1 to alternate the muzzle sprite every 2
	/// frames.
	/// </summary>
	protected int 	mShotI, mShotC, mShotMuz;
	
	/// <summary>
	/// Firing angle, set to the push direction plus pi so shots go opposite to the push.
	/// </summary>
	protected float	mShotRT;



	protected float	mGunR;
	protected ECvec mMuzzleP;
	protected ECvec	mPonnyO, mPonnyP;
	protected float	mPonnyR, mPonnyRV;



	protected bool	mDamage;

	protected int	mDamageCt;



	/// <summary>
	/// Three-frame lockout that stops the water and bounce checks from firing again on the frames
	/// right after they trigger.
	/// </summary>
	private int	mBoundTime;

	/// <summary>
	/// Maps the 4-bit direction field (button bits 8 to 11) to an angle in radians. Index 0 is
	/// never read because both readers check d != 0 first.
	/// </summary>
	private float[] mStickDirect = { 
		0.0f, 3.1415927f, 0.0f, 0.0f, 
		1.5707964f, 2.3561945f, 0.7853982f, 0.0f, 
		4.712389f, 3.926991f, 5.4977875f, 0.0f,
		0.0f, 0.0f, 0.0f, 0.0f
	};

	private enum PADVIB : int{
		HANG = 0,
		DAMAGE,
		BOUND,
		KICK
	};

	private PadVibTask mPadVibTask = new PadVibTask();

	public WGPlayer() : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_PLAYER){
		mDamaged	= new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_PLAYER);

		mPGrip	= new WGPlayerGrip();
		mCGrip	= new WGChainGrip();
		mPrevGrip	= null;

		//	ポジションをデフォルト値に初期化
		VectorMath2.VectorLoad(out mP, DEF_POS_X, DEF_POS_Y, 0.0f);
		mPV	= VectorMath2.Zero();

		mR	= 0.0f;
		mRV	= 0.0f;

		mDir	= DirEnum.WG_PLAYER_DIR_LEFT;
		mPrevDir	= mDir;

		mCRate	= 1.0f;
		mBV	= VectorMath2.Zero();

		mGravi	= true;

		mPresBehave	= BehaveEnum.WG_PLAYER_BEHAVE_FALL;
		mPrevBehave	= BehaveEnum.WG_PLAYER_BEHAVE_EVEN;

		mPhase	= 0;
		mCt		= 0;

		mPresButton	= 0;
		mCont	= true;

		mPtn	= Identifiers.SpriteId.WG_SPR_PLAYER_FALL_00L;
		mPtnGun	= Identifiers.SpriteId.WG_SPR_WATERGUN_00L;
		mPtnPonny	= Identifiers.SpriteId.WG_SPR_PLAYER_PT_00L;

		mACt	= 0;
		mBoundCt	= 0;
		mKickCt		= 0;
		mDamageACt	= 0;

		mShotI	= 0;
		mShotC	= 0;
		mShotMuz	= 0;

		mShotRT	= 0.0f;

		mGunR	= 0.0f;

		mMuzzleP	= VectorMath2.Zero();

		mPonnyO	= VectorMath2.Zero();
		mPonnyP	= VectorMath2.Zero();
		mPonnyR	= 0.0f;
		mPonnyRV	= 0.0f;


		// Seeds both grips' chain points from the starting pose. With mR = 0 and facing left, they
		// land at mP + (-16, 0).
		ECvec	tP;
		tP = mPGrip.wgPP;
		CalcConnectChain(ref tP);
		mPGrip.wgPP = tP;
		tP = mCGrip.wgP;
		CalcConnectChain(ref tP);
		mCGrip.wgP = tP;

		mDamage	= false;
		mDamageCt	= 0;

		mDamaged.endedEnable	= true;

		mBoundTime	= 0;
	}

	~WGPlayer(){
	}

	public override void Delete(){
		if(mPrevGrip != null) EcoScratch.esRelease(mPrevGrip);

		EcoScratch.esRelease(mCGrip);
		EcoScratch.esRelease(mPGrip);

		mDamaged.Delete();
		mDamaged	= null;

		mPadVibTask.Delete();

		base.Delete();
	}

	/// <summary>
	/// Builds a vibration preset and replaces whatever is still queued. BOUND is three parallel
	/// steps on parameters 0 and 1. DAMAGE is four steps on parameter 0. HANG is a parallel step
	/// followed by a step on parameter 0. KICK is one step on parameter 1. Nothing is queued in
	/// demo mode.
	/// </summary>
	private void PadVibration(PADVIB type){
		if(!WorkAccessor.Work().wgwDemo){
		int	id = (int)EcoInput.eiThis().InputIndex;

		XTaskSet taskSet = null;
		switch(type){
			case PADVIB.BOUND:
				taskSet = new XSerialTaskSet(true);
				taskSet.Append(
					new XParallelTaskSet(true)
					.Append(
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.5f, 0.15f, 6),
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(1), 0.5f, 0.15f, 6)
					)
				);
				taskSet.Append(
					new XParallelTaskSet(true)
					.Append(
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.15f, 0.30f, 6),
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(1), 0.15f, 0.30f, 6)
					)
				);
				taskSet.Append(
					new XParallelTaskSet(true)
					.Append(
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.30f, 0.0f, 6),
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(1), 0.30f, 0.0f, 6)
					)
				);

				break;

			case PADVIB.DAMAGE:
				taskSet = new XSerialTaskSet(true);
				taskSet.Append(
					new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 1.0f, 0.5f, 12)
				);
				taskSet.Append(
					new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.5f, 0.75f, 6)
				);
				taskSet.Append(
					new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.75f, 0.25f, 12)
				);
				taskSet.Append(
					new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.25f, 0.0f, 6)
				);

				break;
			case PADVIB.HANG:
				taskSet = new XSerialTaskSet(true);
				taskSet.Append(
					new XParallelTaskSet(true)
					.Append(
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.8f, 0.5f, 4),
						new ValAnimeTaskFloat(mPadVibTask.ParamAt(1), 1.0f, 0.0f, 4)
					)
				);
				taskSet.Append(
					new ValAnimeTaskFloat(mPadVibTask.ParamAt(0), 0.5f, 0.0f, 8)
				);
				break;
			case PADVIB.KICK:
				taskSet = new XSerialTaskSet(true);
				taskSet.Append(
					new ValAnimeTaskFloat(mPadVibTask.ParamAt(1), 1.0f, 0.0f, 6)
				);
				break;
		}
		if(taskSet != null){
			// Clearing first lets a new event cut off an unfinished pattern instead of playing
			// after it.
			mPadVibTask.Queue().Clear();
			mPadVibTask.Queue().Append(taskSet);
		}
		}
	}

	public override bool ebBehave(){
		//	フェーズが変化したらフェーズを初期化する
		if(mPresBehave != mPrevBehave){
			mPrevBehave	= mPresBehave;
			mPhase	= 0;
		}

		if(mBoundTime > 0)
			mBoundTime --;

		switch(mPresBehave){
			case BehaveEnum.WG_PLAYER_BEHAVE_FALL:
				BehaveFall();
				break;
			case BehaveEnum.WG_PLAYER_BEHAVE_FIX:
				BehaveFix();
				break;
			case BehaveEnum.WG_PLAYER_BEHAVE_DAMAGE:
				BehaveDamage();
				break;
			case BehaveEnum.WG_PLAYER_BEHAVE_FALL_DAMAGE:
				BehaveFallDamage();
				break;
			case BehaveEnum.WG_PLAYER_BEHAVE_DEAD:
				BehaveDead();
				break;

		}

		if(mDir != mPrevDir){
			mPrevDir	= mDir;
			mGunR	+= MathConstants.PI;
		}

		// ProcessPtn must run before ProcessPonny because it reloads mPonnyO, which ProcessPonny
		// then mirrors and rotates in place.
		ProcessPtn();
		ProcessShot();

		//	物理演算
		if(mGravi){ //重力
			ECvec gravity = VectorMath2.UnitY();
			VectorMath2.VectorAdd(ref mPV, 0.5f*0.25f, ref gravity, ref mPV);
		}
		VectorMath2.VectorSub(ref mPV, 0.5f*0.03125f, ref mPV, ref mPV);
		VectorMath2.VectorAdd(ref mP, ref mPV, ref mP);

		// Spin decays by 1/32 per frame before being applied to the angle.
		mRV	-= mRV * 0.5f * 0.0625f;
		mR	+= mRV;

		ProcessPonny();

		if(mDamageCt > 0){
			mDamageCt --;
			if(mDamageCt == 0)
				mDamaged.endedEnable	= true;
		}

		// Chain points are recomputed after movement so the grips follow this frame's position and
		// rotation.
		ECvec tP;
		tP = mPGrip.wgPP;
		CalcConnectChain(ref tP);
		mPGrip.wgPP = tP;
		tP = mCGrip.wgP;
		CalcConnectChain(ref tP);
		mCGrip.wgP = tP;

		WorkAccessor.Work().wgwPlayerP	= mP;
		WorkAccessor.Work().wgwPlayerFall	= mPGrip.wgAnchorState != WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_FIX;

		mPadVibTask.Task();

		return mCont;
	}

	/// <summary>
	/// Keeps the player inside the play area after movement.
	/// </summary>
	public override void ebBehaved() {
		if(mP.x < 0.0f) {
			mP.x = 0.0f;
			// At a side wall the x velocity is mirrored: v + (-2v) = -v.
			mPV	+= VectorMath2.UnitX() * (-2.0f * VectorMath2.InnerProduct(mPV, VectorMath2.UnitX()));
		}
		if(mP.x > 640.0f) {
			mP.x = 640.0f;
			mPV	+= VectorMath2.NegUnitX() * (-2.0f * VectorMath2.InnerProduct(mPV, VectorMath2.NegUnitX()));
		}
		if(mP.y < 8.0f) {
			mP.y = 8.0f;
			// At the top the y velocity becomes -0.25 of itself, so -8 turns into +2 and the
			// player drops back softly.
			mPV	+= VectorMath2.UnitY() * (-1.25f * VectorMath2.InnerProduct(mPV, VectorMath2.UnitY()));
		}
	}

	public override void ebRender() {
		// While invulnerable, the body is drawn only when bit 2 of the countdown is set, giving 4
		// frames shown and 4 hidden.
		if(mDamageCt == 0 || (((mDamageCt >> 2) & 1) != 0)){
			SpriteLoader.Set2DR(mPtnGun, mP, mGunR, 2.0f, Microsoft.Xna.Framework.Graphics.Color.White);
			SpriteLoader.Set2DR(mPtnPonny, mPonnyP, mPonnyR, 2.0f, Microsoft.Xna.Framework.Graphics.Color.White);
			SpriteLoader.Set2DR(mPtn, mP, mR, 2.0f, Microsoft.Xna.Framework.Graphics.Color.White);
		}

		if(mShotC > 0) {
			ECvec pos;
			VectorMath2.VectorLoad(out pos, -VectorMath2.Sin(mGunR), VectorMath2.Cos(mGunR), 0.0f);
			VectorMath2.VectorAdd(ref mP, 40.0f, ref pos, ref pos);
			// The muzzle flash sits 40 units out along the gun and alternates between two
			// consecutive sprite ids.
			SpriteLoader.Set2DR(Identifiers.SpriteId.WG_SPR_WATERGUN_00M + ((mShotMuz >> 1) & 1), pos, mGunR, 2.0f, Microsoft.Xna.Framework.Graphics.Color.White);
		}
	}

	public void endedPrepare() {
		mDamage	= false;
	}

	public void endedReflect() {
	}

	public bool endedAccept(ENDamager dER) {
		ECvec cen = dER.enderCenter - mP;
		// Circle test on squared distances with radius 8 plus the damager's radius. A damager of
		// radius 16 therefore hits when the centres are less than 24 apart.
		float r = DED_RAD + dER.enderRadius;

		if(cen.x * cen.x + cen.y * cen.y < r * r) {
			mDamage	= true;
			return true;
		}
		return false;
	}

	private void BehaveFall(){
		// While falling, spin is damped by 1/8 per frame. A torque of 0.0625 * -sin(mR) pulls the
		// body back toward mR = 0; at mR = pi/2 that torque is -0.0625.
		mRV	-= mRV * 0.5f * 0.25f;
		ECvec outer;
		{
			ECvec pos;
			VectorMath2.VectorLoad(out pos, -VectorMath2.Sin(mR), VectorMath2.Cos(mR), 0.0f);

			VectorMath2.OuterProduct(pos, VectorMath2.UnitY(), out outer);
			mRV	+= (0.03125f * 2.0f) * outer.z;
		}

		float h = 0.0f;


		// Digital left and right take priority. The analog stick is used only outside demo mode
		// and ignores values within 0.3 of centre.
		if((InputFacade.Button() & InputFacade.EI_BUTTON_LEFT) != 0){
			h = -1.0f;
		}
		else if((InputFacade.Button() & InputFacade.EI_BUTTON_RIGHT) != 0){
			h = 1.0f;
		}
		else{
			if(!WorkAccessor.Work().wgwDemo){
			h = InputFacade.LeftStick().X;
			if(System.Math.Abs(h) <= 0.3f)
				h = 0.0f;
			}
		}
		if(h < 0.0f){
			// Facing is frozen while the kick pose runs, so the kick's flipped direction holds for
			// up to 48 frames.
			if(mKickCt == 0){
				mDir	= DirEnum.WG_PLAYER_DIR_LEFT;
			mPtnGun = Identifiers.SpriteId.WG_SPR_WATERGUN_00L;
			}
			mPV.x	-= FALL_SPD_X;
		
			//壁キック（左）
			if(mP.x + mPV.x < 0.0f){
				mP.x	= 0.0f;
				VectorMath2.VectorLoad(out mPV, WALL_KICK_VX, WALL_KICK_VY, 0.0f);
				mDir	= DirEnum.WG_PLAYER_DIR_RIGHT;
				mKickCt	= KICK_TIME;

				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_KICK);

				PadVibration(PADVIB.KICK);
			}
		}
		else if(h > 0.0f){
			if(mKickCt == 0){
				mDir	= DirEnum.WG_PLAYER_DIR_RIGHT;
				mPtnGun = Identifiers.SpriteId.WG_SPR_WATERGUN_00R;
			}
			mPV.x	+= FALL_SPD_X;
			
			//壁キック（右）
			if(mP.x + mPV.x > 640.0f){
				mP.x	= 640.0f;
				VectorMath2.VectorLoad(out mPV, -WALL_KICK_VX, WALL_KICK_VY, 0.0f);
				mDir	= DirEnum.WG_PLAYER_DIR_LEFT;
				mKickCt	= KICK_TIME;

				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_KICK);

				PadVibration(PADVIB.KICK);
			}
		}

		//	グリップの発射
		if(mPGrip.wgAnchorState == WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_NOP && (InputFacade.Press() & InputFacade.EI_BUTTON_1) != 0){
			WGAnchor				anchor;
			uint d = (InputFacade.Button() >> 8) & 0xf;

			// Default anchor angle follows facing: pi/2 when facing left, 3pi/2 otherwise. Buttons
			// win over the stick.
			float r = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? MathConstants._2PI : 4.712389f;
			// A direction button overrides the stick. Past the 0.3 dead zone, the stick angle is
			// 3pi/2 - atan2(y, x); stick (1, 0) gives 3pi/2, whose heading (-sin r, cos r) is (1,
			// 0).
			if(d != 0){
				r = mStickDirect[d];
			}
			else{
				if(!WorkAccessor.Work().wgwDemo){
				Vector2 stick = InputFacade.LeftStick();
				float t;
				t = stick.X*stick.X + stick.Y*stick.Y;
				if(t > 0.3f*0.3f){
					t = (float)System.Math.Sqrt(t) - 0.3f;
					t /= 0.7f;

					r = 4.712389f - (float)System.Math.Atan2(stick.Y, stick.X);
				}
				}
			}
			mPGrip.wgRelease	= false;
			anchor	= new WGAnchor(mPGrip, mP, r, mCGrip);

			// The previous grip is released before the anchor's returned grip is retained in its
			// place.
			if(mPrevGrip != null) EcoScratch.esRelease(mPrevGrip);
			mPrevGrip	= anchor.wgGetPrevPGrip();
			EcoScratch.esRetain(mPrevGrip);

			// Pose counters are cleared so the firing pose is not overridden.
			mBoundCt	= 0;
			mKickCt		= 0;
			mDamageACt	= 0;

			SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_SHOOT);
		}
		// Checks run in priority order: a fixed anchor enters hanging; otherwise sinking below y
		// 432 (outside the lockout) enters the water-damage state; otherwise a pending hit and the
		// bounce are checked.
		if(mPGrip.wgAnchorState == WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_FIX){
			PadVibration(PADVIB.HANG);
			mPresBehave	= BehaveEnum.WG_PLAYER_BEHAVE_FIX;
		}
		else if(mP.y > WATER_HEIGHT && mBoundTime == 0) {
			mBoundTime	= 3;
			PadVibration(PADVIB.DAMAGE);
			mDamage	= false;
			mDamaged.endedEnable = false;
			mPresBehave = BehaveEnum.WG_PLAYER_BEHAVE_FALL_DAMAGE;
		}
		else{
			if(mDamage){
				PadVibration(PADVIB.DAMAGE);
				mDamage	= false;
				mDamaged.endedEnable = false;
				mPresBehave	= BehaveEnum.WG_PLAYER_BEHAVE_DAMAGE;
			}

			// The bounce triggers when the wgwHakaseP point is less than 48 below the player (or
			// anywhere above) and within 56 horizontally. It launches the player upward at 16,
			// plays the bound pose for 32 frames and adds 100 to the score.
			if(WorkAccessor.Work().wgwHakaseActive && mBoundTime == 0){
				outer = WorkAccessor.Work().wgwHakaseP - mP;
				if(outer.y < 48.0f && VectorMath2.Abs(outer.x) < 56.0f){
					mBoundTime	= 3;

					PadVibration(PADVIB.BOUND);

					mPV.y	= -16.0f;
					mBoundCt	= BOUND_TIME;
					WorkAccessor.Work().wgwHakaseKick	= true;
					WorkAccessor.Work().wgwAddScore(BOUND_SCORE);

					SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_BOUND);
				}
			}
		}


	}

	private void BehaveFix(){
		// On the first hanging frame, the push state is reset and the current direction field is
		// recorded.
		if(mPhase == 0){
			mCRate	= 1.0f;
			mBV	= VectorMath2.Zero();
			mPresButton	= (InputFacade.Button() >> 8) & 0xf;

			mPhase ++;
		}

		{
			uint d = (InputFacade.Button() >> 8) & 0xf;
			float r;

			// A direction button pushes 1 unit per frame along its table angle.
			if(d != 0){
				r = mStickDirect[d];
				VectorMath2.VectorLoad(out mBV, -VectorMath2.Sin(r), VectorMath2.Cos(r), 0.0f);
				VectorMath2.ScalaMult(1.0f, ref mBV);
				VectorMath2.VectorAdd(ref mPV, ref mBV, ref mPV);
				mCRate	= 0.0f;
				mShotC	= SHOT_CONTI;
				mShotRT	= r + MathConstants.PI;
			}
			else if(!WorkAccessor.Work().wgwDemo){
				Vector2 stick = InputFacade.LeftStick();
				float t;

				t = stick.X*stick.X + stick.Y*stick.Y;

				if(t > 0.3f*0.3f){
					t = (float)System.Math.Sqrt(t) - 0.3f;
					// The stick push grows from 0 at the dead zone to 1 at full tilt; magnitude
					// 0.65 gives (0.65 - 0.3) / 0.7 = 0.5.
					t /= 0.7f;
					r = 4.712389f - (float)System.Math.Atan2(stick.Y, stick.X);
					VectorMath2.VectorLoad(out mBV, -VectorMath2.Sin(r), VectorMath2.Cos(r), 0.0f);
					VectorMath2.ScalaMult(t, ref mBV);
					VectorMath2.VectorAdd(ref mPV, ref mBV, ref mPV);
					mCRate	= 0.0f;
					mShotC	= SHOT_CONTI;
					mShotRT	= r + MathConstants.PI;
				}
			}

			mPresButton	= d;
		}

		{
			// Rope constraint: if the chain point is farther than wgARad from wgAP, the player is
			// pulled back by the excess.
			ECvec	subV;	float squ;
			subV = mPGrip.wgAP - mPGrip.wgPP;
			squ = VectorMath2.Norm(ref subV);
			if(squ > mPGrip.wgARad){//グリップの接合
				VectorMath2.Normalize(ref subV);
				mP	+= subV * (squ - mPGrip.wgARad);
				// The velocity component toward the anchor becomes -0.05 of itself, so a speed of
				// 4 away from the anchor turns into 0.2 toward it.
				mPV	+= subV * (-1.05f) * VectorMath2.InnerProduct(subV, mPV);
			}
			// Reads mPrevGrip, which is set when an anchor is fired in BehaveFall. Beyond 8 units
			// it adds drag along that direction and a torque.
			subV = mPrevGrip.wgP - mPGrip.wgPP;
			squ = VectorMath2.Norm(ref subV);
			if(squ > 8.0f) {//前のグリップの維持
				ECvec	outer, pos;
				VectorMath2.Normalize(ref subV);
				mPV	+= subV * (-0.03125f * 1.5f * VectorMath2.InnerProduct(ref subV, ref mPV));

				pos = mPGrip.wgPP - mP;
				VectorMath2.Normalize(ref pos);
				VectorMath2.OuterProduct(pos, subV, out outer);

				mRV	+= outer.z * 0.03125f;
			}
		}

		// Letting go of button 1, or the anchor returning, drops back to falling and flags the
		// grip for release.
		if((InputFacade.Button() & InputFacade.EI_BUTTON_1) == 0 || mPGrip.wgAnchorState == WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_RETURN){
		//グリップが外れたら
			mPresBehave	= BehaveEnum.WG_PLAYER_BEHAVE_FALL;
			mPGrip.wgRelease	= true;
		}
		// Later assignments win: a hit in the same frame as touching the water ends in the plain
		// damage state.
		if(mP.y > WATER_HEIGHT) {
			mBoundTime	= 3;
			PadVibration(PADVIB.DAMAGE);
			mPGrip.wgRelease	= true;
			mDamage	= false;
			mDamaged.endedEnable = false;
			mPresBehave	= BehaveEnum.WG_PLAYER_BEHAVE_FALL_DAMAGE;
		}
		if(mDamage){
			PadVibration(PADVIB.DAMAGE);
			mPGrip.wgRelease	= true;
			mDamage	= false;
			mDamaged.endedEnable = false;
			mPresBehave	= BehaveEnum.WG_PLAYER_BEHAVE_DAMAGE;
		}
	}

	private void BehaveDamage() {
		// Phase 0 freezes the player without gravity, starts 180 frames of invulnerability and the
		// 48-frame hurt pose, and takes one life.
		switch (mPhase) {
			case 0:
				mPGrip.wgRelease = true;
				mPV = VectorMath2.Zero();
				mGravi = false;
				mCt = 8;
				mDamageCt = MUTEKI_TIME;
				mDamageACt = DAMAGE_TIME;
				WorkAccessor.Work().wgwLife -= 1;

				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_DAMAGE);

				mPhase++;
				break;
			case 1:
				break;
		}
		// mCt counts down from 8 on every call, including the setup call, so the knock-back
		// happens on the 8th call.
		if((--mCt) > 0)
			return;

		{
			// The knock-back is 6 opposite to the facing direction and 6 upward.
			float h = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? -1.0f : 1.0f;
			VectorMath2.VectorLoad(out mPV, -6.0f*h, -6.0f, 0.0f);
		}
		mGravi = true;
		if(WorkAccessor.Work().wgwLife > 0)
			mPresBehave = BehaveEnum.WG_PLAYER_BEHAVE_FALL;
		else
			mPresBehave = BehaveEnum.WG_PLAYER_BEHAVE_DEAD;
	}

	private void BehaveFallDamage() {
			{
				// Runs for a single frame: the player is thrown up at 16 and 3 against the facing,
				// loses a life, and becomes invulnerable. The caller has already disabled damage
				// acceptance.
				float h = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? -1.0f : 1.0f;
				VectorMath2.VectorLoad(out mPV, -3.0f*h, -16.0f, 0.0f);
			}				mDamageCt = MUTEKI_TIME;
				mDamageACt = DAMAGE_TIME;
				WorkAccessor.Work().wgwLife -= 1;

				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_DAMAGE);

		if(WorkAccessor.Work().wgwLife > 0)
			mPresBehave = BehaveEnum.WG_PLAYER_BEHAVE_FALL;
		else
			mPresBehave = BehaveEnum.WG_PLAYER_BEHAVE_DEAD;
	}
	/// <summary>
	/// Phase 1 waits until the player starts moving down. Phase 2 splashes on crossing the water
	/// line. Phase 3 waits 120 frames, then marks the player inactive. Phase 4 ends the object
	/// below y 608.
	/// </summary>
	private void BehaveDead() {
		switch (mPhase) {
			case 0:
				mDamageCt = DEAD_TIME;
				mDamageACt = DEAD_TIME;
				WorkAccessor.Work().wgwPlayerDead = true;
				mPhase++;
				break;
			case 1:
				if(mPV.y > 0.0f)
					mPhase++;
				break;
			case 2:
				if(mP.y > WATER_HEIGHT){
					ECvec pos = mP;
					pos.y	= WATER_HEIGHT;
					new WGSplash(pos, 4.0f);
					SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_DEAD);
					mCt	= 120;
					mPhase ++;
				}
				break;
			case 3:
				if((--mCt) <= 0){
					WorkAccessor.Work().wgwPlayerActive	= false;
					mPhase ++;
				}
				break;
			case 4:
				if(mP.y > 608.0f)
					mCont	= false;
				break;
		}
	}

	private void CalcConnectChain(ref ECvec outP) {
		// The input value is ignored: the point is 16 units to the facing side, rotated by mR
		// around mP. Facing right with mR = 0 gives mP + (16, 0).
		VectorMath2.VectorLoad(out outP, (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? -16.0f : 16.0f, 0.0f, 0.0f);
		ECMatrix mtx = new ECMatrix();
		mtx.ecLoadRotateZ(mR);
		mtx.ecVectorPostMult(ref outP);
		VectorMath2.VectorAdd(ref outP, ref mP, ref outP);

	}

	private void ProcessPtn() {
		mACt ++;
		
		// inc alternates between 0 and 1 every 8 frames to pick the second animation frame.
		int inc = (int)(mACt >> 3) & 1;

		if(mPGrip.wgAnchorState == WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_NOP){
			mPtn = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? Identifiers.SpriteId.WG_SPR_PLAYER_FALL_00L : Identifiers.SpriteId.WG_SPR_PLAYER_FALL_00R;
			mPtn += inc;
			VectorMath2.VectorLoad(out mPonnyO, -7.0f, -18.0f + inc, 0.0f);
		// Later checks override earlier ones: the kick pose beats bound and the hurt pose beats
		// kick. Shooting while hanging overrides everything.
		if(mBoundCt > 0){
			mPtn = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? Identifiers.SpriteId.WG_SPR_PLAYER_FALL_03L : Identifiers.SpriteId.WG_SPR_PLAYER_FALL_03R;
				VectorMath2.VectorLoad(out mPonnyO, -7.0f, -22.0f, 0.0f);
				mBoundCt --;
			}
			if(mKickCt > 0){
				mPtn = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? Identifiers.SpriteId.WG_SPR_PLAYER_FALL_04L : Identifiers.SpriteId.WG_SPR_PLAYER_FALL_04R;
				VectorMath2.VectorLoad(out mPonnyO, -2.0f, -18.0f, 0.0f);
				mKickCt --;
			}
			if(mDamageACt > 0){
				mPtn = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? Identifiers.SpriteId.WG_SPR_PLAYER_FALL_05L : Identifiers.SpriteId.WG_SPR_PLAYER_FALL_05R;
				mPtn += inc;
				VectorMath2.VectorLoad(out mPonnyO, -12.0f, -18.0f + inc, 0.0f);
				mDamageACt --;
			}
		}
		else{
			mPtn = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? Identifiers.SpriteId.WG_SPR_PLAYER_FLOAT_00L : Identifiers.SpriteId.WG_SPR_PLAYER_FLOAT_00R;
			VectorMath2.VectorLoad(out mPonnyO, -7.0f, -18.0f, 0.0f);
		}
		if(mPresBehave == WGPlayer.BehaveEnum.WG_PLAYER_BEHAVE_FIX && mShotC > 0){
			mPtn	= (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? Identifiers.SpriteId.WG_SPR_PLAYER_SHOT_00L : Identifiers.SpriteId.WG_SPR_PLAYER_SHOT_00R;
			VectorMath2.VectorLoad(out mPonnyO, -7.0f, -17.0f, 0.0f);
		}
		// Offsets are doubled to match sprites drawn at scale 2.
		VectorMath2.ScalaMult(2.0f, ref mPonnyO);
	}

	private void ProcessShot() {
		ECvec pos;

		if(mShotC > 0) {
			VectorMath2.VectorLoad(out pos, -VectorMath2.Sin(mShotRT), VectorMath2.Cos(mShotRT), 0.0f);

			ECvec outer, gripVec;
			// While firing, the gun points along the sum of the shot direction and the unit vector
			// toward the grip. The cross product adds a spin to the body.
			gripVec = mPGrip.wgPP - mP;
			VectorMath2.Normalize(ref gripVec);
			VectorMath2.OuterProduct(gripVec, pos, out outer);
			mRV	+= outer.z * 0.03125f * 2.0f;

			VectorMath2.VectorAdd(ref pos, ref gripVec, ref pos);
			mGunR	= VectorMath2.ATan(-pos.x, pos.y);

			// A new shot spawns 40 units out along the gun whenever the interval counter runs out.
			if((--mShotI) <= 0){
				VectorMath2.VectorLoad(out pos, -VectorMath2.Sin(mGunR), VectorMath2.Cos(mGunR), 0.0f);
				VectorMath2.VectorAdd(ref mP, 40.0f, ref pos, ref pos);
				new WGPShot(pos, mGunR);
				mShotI	= SHOT_INTV;

				SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_SHOT);
			}
			mShotC --;
		}
		else {
			VectorMath2.VectorLoad(out pos, -VectorMath2.Sin(mGunR), VectorMath2.Cos(mGunR), 0.0f);
			ECvec outer, gripVec;
			gripVec = mPGrip.wgPP - mP;
			VectorMath2.Normalize(ref gripVec);
			VectorMath2.OuterProduct(pos, gripVec, out outer);

			// When not firing, the gun angle moves toward the grip direction by 1/8 of the sine of
			// the angle between them each frame.
			mGunR += outer.z * 0.03125f * 4.0f;

		}
		++mShotMuz;
	}

	private void ProcessPonny() {
		ECMatrix matrix;

		// The offset from ProcessPtn is mirrored for facing, rotated by the body angle and added
		// to mP.
		mPtnPonny = (mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? Identifiers.SpriteId.WG_SPR_PLAYER_PT_00L : Identifiers.SpriteId.WG_SPR_PLAYER_PT_00R;
		{
			float	h = ((mDir == DirEnum.WG_PLAYER_DIR_LEFT) ? -1.0f : 1.0f);
			mPonnyO.x *= h;
		}

		matrix = new ECMatrix();

		matrix.ecLoadRotateZ(mR);
		matrix.ecVectorPostMult(ref mPonnyO);

		VectorMath2.VectorAdd(ref mPonnyO, ref mP, ref mPonnyP);

		ECvec posV, dirV;
			VectorMath2.VectorLoad(out posV, -VectorMath2.Sin(mPonnyR), VectorMath2.Cos(mPonnyR), 0.0f);
			// The swing target is +y minus half the velocity, so the piece lags behind the
			// player's motion. Its spin is damped by 1/8 per frame.
			VectorMath2.ScalaMult(-0.5f, mPV, out dirV);
			dirV += VectorMath2.UnitY();

			ECvec	outer;
			VectorMath2.OuterProduct(posV, dirV, out outer);

		mPonnyRV	+= (0.03125f * 0.5f) * outer.z ;

		mPonnyRV	-= mPonnyRV * 0.25f * 0.5f;

		mPonnyR		+= mPonnyRV;
	}


}
