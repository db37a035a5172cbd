
/*
 * Brief muzzle flash drawn at a fixed point, unrotated at scale 2; it moves from EMUZZLE_00 one
 * frame every 2 calls and returns false once past EMUZZLE_01.
 */
using Microsoft.Xna.Framework.Graphics;

internal class WGEMuzzle :EcoBehave {

	protected ECvec		mP;
	protected Identifiers.SpriteId		mPtn;
	protected int		mCt;


	public WGEMuzzle( ECvec inP )
		:base( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_A )
	{
		mP = inP;
		mPtn = Identifiers.SpriteId.WG_SPR_EMUZZLE_00;
		mCt = 0;
	}
	~WGEMuzzle() {
	}

	public override bool ebBehave() {
		if( ( ++mCt ) >= 2 ) {
			mPtn++;
			mCt = 0;
			if( mPtn > Identifiers.SpriteId.WG_SPR_EMUZZLE_01 ) {
				return false;
			}
		}
		return true;
	}

	public override void ebRender() {
		SpriteLoader.Set2DR( mPtn, mP, 0f, 2f, Color.White );
	}

}
