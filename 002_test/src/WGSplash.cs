/*
 * A one-shot splash effect drawn at a given position and scale. Each tick it counts toward the
 * next frame, stepping from SPLASH_00 to SPLASH_10. Once it passes the last frame it returns false
 * and the behaviour ends.
 */
using Microsoft.Xna.Framework.Graphics;

/*---------------------------------------------------------
	スプラッシュ
---------------------------------------------------------*/
class WGSplash : EcoBehave {
	const float Y_SHIFT = 11;

	protected ECvec			mP;
	protected float			mBS;
	protected Identifiers.SpriteId		mPtn;
	protected int			mCt;

	/*---------------------------------------------------------
		初期化処理
	---------------------------------------------------------*/
	public WGSplash(ECvec inP, float inS) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_A) {
		mP = inP;
		mBS = inS;
		// The lift grows with the scale; at scale 2 the sprite is raised 22 units.
		mP.y -= Y_SHIFT * mBS;
		mPtn = Identifiers.SpriteId.WG_SPR_SPLASH_00;
		mCt = 0;
	}
	~WGSplash() {
	}
	public override bool ebBehave() {
		// Each frame is shown for 4 ticks. The test right after the increment ends the effect
		// before any frame beyond SPLASH_10 is drawn.
		if ((++mCt) >= 4) {
			mPtn++;
			mCt = 0;
			if (mPtn > Identifiers.SpriteId.WG_SPR_SPLASH_10) return false;
		}
		return true;
	}
	public override void ebRender() {
		SpriteLoader.Set2D(mPtn, mP, mBS, Color.White);
	}
}
