
/*
 * Enemy bullet that flies in a straight line and registers an enemy damager for collision. In each
 * hit cycle, enderPrepare clears mHit and moves the damager centre, enderNotify sets mHit, and the
 * next ebBehave turns a hit into a WGEBlast at half the shot's velocity. Shots leaving the area
 * -8..648 by -8..488 end without a blast.
 */
using Microsoft.Xna.Framework.Graphics;

internal class WGEShot :EcoBehave, IENDamager {

	public enum	WG_ESHOT_TYPE {
		WG_ESHOT_TYPE_MARU = 0,
		WG_ESHOT_TYPE_HARI,
		WG_ESHOT_TYPE_NUM,
	}

	private const float DER_RAD = 4f;
	
	private ENDamager mDamager = null;

	protected WG_ESHOT_TYPE		mType;
	protected ECvec	mP;
	protected float	mR;
	protected ECvec	mPV;
	protected Identifiers.SpriteId	mPtn;
	protected int	mCt;
	protected bool	mHit;

	public WGEShot( int inType, ref ECvec inP, float inR, float inSpeed )
		:base( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_E_WEAPON )
	{
		mDamager = new ENDamager( this, (uint)ENDamager.ENDAMAGER_TYPE.ENDAMAGER_TYPE_ENEMY );
		mType = (WG_ESHOT_TYPE)inType;
		mP = inP;
		mR = inR;
		VectorMath2.VectorLoad( out mPV,
			-VectorMath2.Sin( mR ) * inSpeed, VectorMath2.Cos( mR ) * inSpeed, 0f );
		// The velocity already holds the direction, so round shots drop the rotation and are drawn
		// unrotated.
		if( mType == WG_ESHOT_TYPE.WG_ESHOT_TYPE_MARU ) {
			mR = 0f;
		}
		switch( mType ) {
		case WG_ESHOT_TYPE.WG_ESHOT_TYPE_MARU:
			mPtn = Identifiers.SpriteId.WG_SPR_ESHOT_A00;
			break;
		case WG_ESHOT_TYPE.WG_ESHOT_TYPE_HARI:
			mPtn = Identifiers.SpriteId.WG_SPR_ESHOT_B00;
			break;
		}
		mCt = 0;
		mHit = false;

		mDamager.enderEnable = true;
		mDamager.enderCenter = mP;
		mDamager.enderRadius = DER_RAD;
		mDamager.enderVector = mPV;
		mDamager.enderValue = 1;
	}
	
	/// <summary>
	/// Deletes the damager before the base deletion and clears the reference.
	/// </summary>
	public override void	Delete( ) {
		mDamager.Delete( );
		mDamager = null;
		base.Delete();
	}

	~WGEShot() {
	}

	public override bool ebBehave() {
		switch( mType ) {
		case WG_ESHOT_TYPE.WG_ESHOT_TYPE_MARU:
			// Round shots toggle between two frames every 8 calls, needles every 2.
			mPtn = Identifiers.SpriteId.WG_SPR_ESHOT_A00
				+ ( ( mCt >> 3 ) & 1 );
			break;
		case WG_ESHOT_TYPE.WG_ESHOT_TYPE_HARI:
			mPtn = Identifiers.SpriteId.WG_SPR_ESHOT_B00
				+ ( ( mCt >> 1 ) & 1 );
			break;
		}
		mCt++;
		if( mHit ) {
			ECvec			revV;
			// The hit check runs before moving, so the blast appears where the hit was found.
			VectorMath2.ScalaMult(0.5f, mPV, out revV);
			new WGEBlast((int)mType, ref mP, ref revV);
			return false;
		}
		if( mP.x < -8f || mP.x > 648f || mP.y < -8f || mP.y > 488f ) {
			return false;
		}
		mP += mPV;
		return true;
	}

	public override void	ebRender() {
		SpriteLoader.Set2DR( mPtn, mP, mR, 2f, Color.White );
	}

	//!	IENDamager

	public void enderPrepare() {
		mHit = false;
		mDamager.enderCenter = mP;
	}

	public void enderReflect() {
		// Nothing
	}

	public void enderNotify() {
		mHit = true;
	}


}
