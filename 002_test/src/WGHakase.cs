/// <summary>
/// Runs a helper sprite that cycles animation cells every few frames, sweeps a target x back and
/// forth around the player's x, eases toward it horizontally and bobs vertically around its
/// starting height. A shared kick flag is consumed once and sets vertical velocity to 8. Each frame
/// it writes its position and an active flag into the shared work data.
/// </summary>
internal class WGHakase : EcoBehave
{
	private const float SPEED_X = 2.0f;
	private const float MARGIN_X = 64.0f;

	protected ECvec mPosition;
	protected ECvec mVelocity;
	protected float mBaseY;
	protected float mWavePhase;
	protected float mTargetX;
	protected int mPhase;

	protected Identifiers.SpriteId mPattern;
	protected int mFrameCounter;

	public WGHakase(ECvec inP)
	: base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_B)
	{
		mPosition = inP;
		mVelocity = VectorMath2.Zero();
		mBaseY = mPosition.y;
		mWavePhase = 0.0f;
		mTargetX = mPosition.x;
		mPhase = 0;

		mPattern = Identifiers.SpriteId.WG_SPR_HAKASE_00;
		mFrameCounter = 0;
	}
	~WGHakase()
	{
	}
	public override bool ebBehave()
	{
		// The pattern advances once every 5 frames, since the counter must pass 4 before
		// resetting, and wraps from HAKASE_80 back to HAKASE_00.
		if ( ++mFrameCounter > 4 ) {
			mPattern++;
			mFrameCounter = 0;
			if ( mPattern > Identifiers.SpriteId.WG_SPR_HAKASE_80 ) mPattern = Identifiers.SpriteId.WG_SPR_HAKASE_00;
		}
		// Clearing the flag here makes each kick apply only once.
		if ( WorkAccessor.Work().wgwHakaseKick ) {
			WorkAccessor.Work().wgwHakaseKick = false;
			mVelocity.y = 8.0f;
		}
		// Phase 0 slides the target left by 2 per frame until it is over 64 left of the player,
		// then phase 1 slides it right until over 64 right, so it sweeps a band following the
		// player.
		if ( mPhase == 0 ) {
			mTargetX -= SPEED_X;
			if ( mTargetX < WorkAccessor.Work().wgwPlayerP.x - MARGIN_X ) {
				mPhase = 1;
			}
		} else {
			mTargetX += SPEED_X;
			if ( mTargetX > WorkAccessor.Work().wgwPlayerP.x + MARGIN_X ) {
				mPhase = 0;
			}
		}
		// Velocity is 1/32 of the gap, so a gap of 64 gives 2 per frame and the sprite eases
		// toward the target.
		mVelocity.x = (mTargetX - mPosition.x)*0.03125f;
		// Vertical velocity springs toward a line bobbing 4 above and below mBaseY, which produces
		// the oscillating drift.
		if ( mPosition.y > mBaseY + VectorMath2.Sin( mWavePhase )*4.0f ) {
			mVelocity.y += -0.16666667f;
		} else {
			mVelocity.y += 0.16666667f;
		}
		// The phase advances by 0.125 per frame, so the bob line moves on the next frame.
		mWavePhase += 0.125f;
		VectorMath2.VectorSub( ref mVelocity, 0.0625f, ref mVelocity, ref mVelocity );
		VectorMath2.VectorAdd( ref mPosition, ref mVelocity, ref mPosition );
		WorkAccessor.Work().wgwHakaseP = mPosition;
		// The helper counts as active only while it stays less than 32 above mBaseY.
		if ( mPosition.y < mBaseY + 32.0f ) {
			WorkAccessor.Work().wgwHakaseActive = true;
		} else {
			WorkAccessor.Work().wgwHakaseActive = false;
		}
		return true;
	}
	public override void ebRender()
	{
		SpriteLoader.Set2D( mPattern, mPosition, 2, Microsoft.Xna.Framework.Graphics.Color.White );
	}
	public override void ebBehaved()
	{
	}
}
