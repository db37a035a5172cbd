
/*
 * Debris piece that falls with gravity and drag, spins at a random rate and bounces off the side
 * walls at x 0 and 640. Below y 432 it becomes a WGSplash placed at y 432 and ends.
 */
using Microsoft.Xna.Framework.Graphics;

internal class WGFragment :EcoBehave {

	protected ECvec	mP;
	protected ECvec	mPV;
	protected float	mR;
	protected float	mRV;
	protected float	mS;
	protected Identifiers.SpriteId	mPtn;

	public WGFragment( ref ECvec inP, ref ECvec inPV, float inS )
		:base( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_B )
	{
		mP = inP;
		mPV = inPV;
		mR = VectorMath2.RandomFS();
		mRV = VectorMath2.RandF( MathConstants._8PI, MathConstants._4PI ) * VectorMath2.Sign( VectorMath2.RandomFS() );
		mS = inS;
		mPtn = Identifiers.SpriteId.WG_SPR_FRAG_00;
	}

	~WGFragment() {
	}

	public override bool ebBehave() {
		if( mP.y > 432f ) {
			ECvec			tP = mP;
			tP.y = 432f;
			new WGSplash( tP, mS );
			return false;
		  } else {
			if( mP.x < 0f ) {
				mP.x = 0f;
				mPV.x = -mPV.x;
			} else if( mP.x > 640f ) {
				mP.x = 640f;
				mPV.x = -mPV.x;
			}
			mPV.y += 0.2f;
			// Drag removes a MathConstants._64F share of the velocity each call, after gravity is
			// added.
			mPV -= mPV * MathConstants._64F;
			mP += mPV;
			mR += mRV;
		}
		return true;
	}

	public override void ebRender() {
		SpriteLoader.Set2DR( mPtn, mP, mR, mS, Color.White );
	}
}
