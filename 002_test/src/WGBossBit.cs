/*
 * Runs one orbiting satellite of the boss. It circles the shared boss grip at a fixed radius and
 * stays out of play until the boss turns active, then fires and can be hit. Its hit points are
 * also added to the pooled grip HP that the boss loses as a whole. It explodes either when its own
 * HP runs out or once the pooled HP reaches zero. Damage arrives through the IENDamaged callbacks,
 * and its position is offered to the anchor through IWGHanged.
 */
using Microsoft.Xna.Framework.Graphics;

using Sce.PlayStation.Core;
class WGBossBit : EcoBehave, IENDamaged, IWGHanged {
    private const int SCORE = 500;
    private const int EX_NUM = 2;
    private const int HP_DEF = 16;
    private const float DED_RAD = 32f;
    protected WGBossManGrip mGrip;//ボス本体の拠り所
    protected float         mR;
    protected float         mRV;
    protected float         mRad;
    protected ECvec         mP;
    protected int           mPhase;
    protected int           mCt;
    protected Identifiers.SpriteId mPtn;
    protected int           mACt;
    protected WGEShooter    mShooter;
    protected int           mHP;
    protected bool          mDamage;
    private ENDamaged mDamaged;
    private WGHanged  mHanged;
    public WGBossBit(WGBossManGrip inGrip, float inR, float inRV, float inRad) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY_B) {
        mDamaged = new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_ENEMY);
        mHanged  = new WGHanged(this);
        mShooter = new WGEShooter();
        // Each bit adds 16 to the pooled boss HP, so a boss with 5 bits has 32 + 80 = 112 to lose.
        mGrip = inGrip; EcoScratch.esRetain(mGrip); mGrip.wgHP += HP_DEF;
        mR = inR; mRV = inRV;
        mRad = inRad; 
        VectorMath2.VectorLoad(out mP, -VectorMath2.Sin(mR) * mRad, VectorMath2.Cos(mR) * mRad, 0);
        mP   += mGrip.wgP;
        mPhase = 0;
        mCt  = 0;
        mPtn = Identifiers.SpriteId.WG_SPR_BOSS_BIT_00;
        mACt = 0;
        mShooter.wgeEnd();
        mHP = HP_DEF; mDamage = false;
        // The bit cannot be hit until the boss activates it in the fly-up phase.
        mDamaged.endedEnable = false;
    }
    public override void Delete() {
        EcoScratch.esRelease(mGrip);
        mDamaged.Delete();
        mHanged.Delete();
        base.Delete();
    }
    ~WGBossBit() {
    }
    public override bool ebBehave() {
        // mDamage is a flag, so at most one HP is lost per frame however many hits were accepted.
        if(mDamage) {
            mHP--; mDamage = false;
            // Dying takes the bit's 16 back out of the pooled HP.
            if(mHP <= 0) {
                WGBomb.wgbSet(ref mP, 0.7f, 3);
                WGEXItem.wgeSet(ref mP, EX_NUM);
                WorkAccessor.Work().wgwAddScore(SCORE);
                mGrip.wgHP -= HP_DEF;
                SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_BOMB);
                return false;
            }
        }
        // Once the pooled HP is gone, every remaining bit explodes and pays its score as well,
        // without the sound effect.
        if(mGrip.wgHP <= 0) {
            WGBomb.wgbSet(ref mP, 0.7f, 3);
            WGEXItem.wgeSet(ref mP, EX_NUM);
            WorkAccessor.Work().wgwAddScore(SCORE);
            mGrip.wgHP -= HP_DEF;
            return false;
        }
        switch(mPhase) {
            case 0://Fly-up
                // The bit waits for the boss to finish its entry; then it starts shooting and
                // becomes hittable.
                if(mGrip.wgActive) {
                    mShooter.wgeStart((int)WGEShooter.WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_H2, 0);
                    mDamaged.endedEnable = true;
                    mPhase++;
                }
                break;
            case 1://Follow
                break;
        }
        //動き
        mR += mRV;
        // The bit sits at angle mR on a circle of radius mRad around the grip, so it follows the
        // boss as the boss moves.
        VectorMath2.VectorLoad(out mP, -VectorMath2.Sin(mR) * mRad, VectorMath2.Cos(mR) * mRad, 0f);
        mP += mGrip.wgP;
        //射撃位置
        ECMatrix matP;
        ECvec pos;
        // Shots start from the point (0, 32) rotated by mR and added to the bit position.
        VectorMath2.VectorLoad(out pos, 0f, DED_RAD, 0f);
        matP.Transform = Matrix4.RotationZ(mR);
        matP.ecVectorPostMult(ref pos); pos += mP;
        mShooter.wgeProcess(ref pos, mR);
        return true;
    }
    public override void ebRender() {
        SpriteLoader.Set2DR(mPtn, mP, mR, 2.0f, Color.White);
    }
    //IENDamaged
    public void endedPrepare() {
        mDamage = false;
    }
    public void endedReflect() {
    }
    public bool endedAccept(ENDamager dER) {
        ECvec value = dER.enderCenter - mP;
        float dLen = VectorMath2.NormSqr(ref value);
        // A hit is a circle overlap, compared squared: 32 plus the damager's radius.
        if(dLen < VectorMath2.Square(DED_RAD + dER.enderRadius)) {
            mDamage = true;
            return true;
        }
        return false;
    }
    //IWGHanged
    public ECvec HangPosition() { return mP; }
    /// <summary>
    /// Hang radius of 16, as for the pins and the other enemies.
    /// </summary>
    public float wghRadius() { return 16f; }
}
