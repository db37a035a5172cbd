/*
 * Moves a player projectile 16 units per frame along its heading and registers it as a damage
 * circle of radius 16. It ends when it leaves the left, right or top edge. Reaching the water line
 * at y 432 spawns a splash and ends it. On the update after a hit is reported, it spawns a blast,
 * adds 10 to the score and plays a sound, then ends.
 */
using Sce.PlayStation.Core;

class WGPShot : EcoBehave, IENDamager {
	const float DER_RAD = 16.0f;

	private ENDamager	mDamager;

	protected ECvec	mP;
	protected float	mR;

	protected ECvec	mPV;

	protected bool	mHit;

	public WGPShot(ECvec inP, float inR) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_P_WEAPON){
		mDamager	= new ENDamager(this, (uint)ENDamager.ENDAMAGER_TYPE.ENDAMAGER_TYPE_PLAYER);

		mP	= inP;
		mR	= inR;

		// The heading (-sin r, cos r) is scaled to 16, so r = 0 moves the shot down the screen
		// (+y) by 16 each frame.
		VectorMath2.VectorLoad(out mPV, -VectorMath2.Sin(mR), VectorMath2.Cos(mR), 0.0f);
		VectorMath2.ScalaMult(DER_RAD, ref mPV);

		mHit	= false;

		mDamager.enderEnable	= true;
		mDamager.enderCenter	= mP;
		mDamager.enderRadius	= DER_RAD;
		mDamager.enderVector	= mPV;
		mDamager.enderValue		= 1;
	}

	~WGPShot(){
	}

	public override void Delete() {
		mDamager.Delete();
		mDamager	= null;

		base.Delete();
	}

	public override bool ebBehave() {
		mP	+= mPV;

		if(mP.x < -8.0f || mP.x > 648.0f || mP.y < -8.0f)
			return false;

		//海面に当たったら
		if(mP.y > 432.0f) {
			ECvec pos	= mP;
			pos.y	= 432.0f;

			new WGSplash(pos, VectorMath2.RandF(1.4f, 1.8f));

			return false;
		}
		else if(mHit) {
			// The hit flag set by enderNotify during the collision pass is consumed here on the
			// next behave call.
			new WGPBlast(ref mP, mR);
			WorkAccessor.Work().wgwAddScore(10);
			SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_HIT);

			return false;
		}

		return true;
	}

	public override void ebRender() {
		SpriteLoader.Set2DR(Identifiers.SpriteId.WG_SPR_PSHOT_00, mP, mR, 2.0f, Microsoft.Xna.Framework.Graphics.Color.White);
	}

	/// <summary>
	/// The hit flag is cleared and the damage circle is re-centred on the current position before
	/// each collision pass.
	/// </summary>
	public void enderPrepare() {
		mHit = false;
		mDamager.enderCenter	= mP;
	}

	public void enderReflect() {
	}

	public void enderNotify() {
		mHit	= true;
	}

}
