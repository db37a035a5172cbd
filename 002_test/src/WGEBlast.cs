
/*
 * Short explosion effect left where an enemy shot hits. It drifts at a fixed velocity while
 * stepping through its blast frames, then leaves an item behind and ends.
 */
using Microsoft.Xna.Framework.Graphics;

internal class WGEBlast :EcoBehave {


	//! 型
	enum	WG_EBLAST_TYPE {
		MARU = 0,
		HARI,
		NUM,
	};

	/// <summary>
	/// Holds a WG_EBLAST_TYPE value; WGEShot passes its own type here, so MARU and HARI shots map
	/// to the matching blast.
	/// </summary>
	protected int	mType;
	protected ECvec	mP;
	protected ECvec	mPV;
	protected float	mR;
	protected Identifiers.SpriteId	mPtn;
	protected int	mCt;

	public WGEBlast( int inType, ref ECvec inP, ref ECvec inPV )
		:base( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_P_WEAPON )
	{
		mType = inType;
		mP = inP;
		mPV = inPV;
		mR = VectorMath2.RandomFS( VectorMath2.kPI );
		switch( (WG_EBLAST_TYPE)mType ) {
		case WG_EBLAST_TYPE.MARU:
			mPtn = Identifiers.SpriteId.WG_SPR_EBLAST_A00;
			break;
		case WG_EBLAST_TYPE.HARI:
			mPtn = Identifiers.SpriteId.WG_SPR_EBLAST_B00;
			break;
		}
		mCt = 0;
	}
	~WGEBlast() {
	}

	public override bool ebBehave( ) {
		switch( (WG_EBLAST_TYPE)mType ) {
		case WG_EBLAST_TYPE.MARU:
			// The frame advances every 6 calls; once it passes the last frame, the blast spawns a
			// stationary WGEXItem at its position and returns false.
			if( ( ++mCt ) >= 6 ) {
				mPtn++;
				mCt = 0;
				if( mPtn > Identifiers.SpriteId.WG_SPR_EBLAST_A03 ) {
					new WGEXItem( ref mP, VectorMath2.Zero() );
					return false;
				}
			}
			break;
		case WG_EBLAST_TYPE.HARI:
			if( ( ++mCt ) >= 6 ) {
				mPtn++;
				mCt = 0;
				if( mPtn > Identifiers.SpriteId.WG_SPR_EBLAST_B03 ) {
					new WGEXItem( ref mP, VectorMath2.Zero() );
					return false;
				}
			}
			break;
		}
		mP += mPV;
		return true;
	}

	public override void ebRender() {
		SpriteLoader.Set2DR( mPtn, mP, mR, 2f, Color.White );
	}


}
