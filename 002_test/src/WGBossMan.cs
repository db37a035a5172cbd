/*
 * Holds the boss and the state it shares with its bits. WGBossManGrip is a reference-counted
 * record of the boss position, the pooled HP and the active flag, read and written by both the
 * boss and every WGBossBit. The boss rises from below the screen, waits, then turns active and
 * orbits the screen center while its bits circle it. Its HP is decremented on each damaged frame,
 * and the boss explodes at zero.
 */
using Microsoft.Xna.Framework.Graphics;

using Sce.PlayStation.Core;
class WGBossManGrip : EcoScratch {
    protected ECvec mP;
    protected int   mHP;
    protected bool  mActive;
    public WGBossManGrip() : base() {
        mP      = VectorMath2.Zero();
        mHP     = 0;
        mActive = false;
    }
    ~WGBossManGrip() {
    }
    public ECvec wgP { get { return mP; } set { mP = value; } }
    public int wgHP { get { return mHP; } set { mHP = value; } }
    public bool wgActive { get { return mActive; } set { mActive = value; } }
}
class WGBossMan : EcoBehave, IENDamaged, IWGHanged {
    //定数
    private const int SCORE = 10000;
    private const int EX_NUM = 16;
    private const int HP_DEF = 32;
    private const float DED_RAD = 48f;
    private const float MARGIN_X = 200f;
    //メンバ変数
    protected WGBossManGrip mGrip;
    protected ECvec mTarget;       //動作中心座標
    protected float mOrbitAngle;   //動作角度
    protected float mOrbitSpeed;   //角度の変化方向
    protected float mOrbitRadius;  //動作半径      
    protected float mHosei;   //縦方向の可動幅補正値
    protected int   mPhase;
    protected int   mCt;
    protected Identifiers.SpriteId mPtn;
    protected int     mACt;
    protected WGEShooter mShooter;
    protected bool    mDamage;
    private ENDamaged mDamaged;
    private WGHanged  mHanged;
    public WGBossMan() : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY) {
        mDamaged = new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_ENEMY);
        mHanged = new WGHanged(this);
        mShooter = new WGEShooter();
        // The boss counter is raised here and lowered in Delete.
        WorkAccessor.Work().wgwBossN += 1;
        mGrip = new WGBossManGrip();
        mGrip.wgActive = false;
        // The boss starts at (320, 960), a full screen below the bottom edge.
        mGrip.wgP  = new ECvec(WGDef.WG_SCREEN_X / 2.0f, WGDef.WG_SCREEN_Y * 2f, 0f);
        mTarget  = mGrip.wgP;
        mOrbitAngle = 0f; mOrbitSpeed = VectorMath2.Sign(VectorMath2.RandomFS());
        mOrbitRadius = 232f; mHosei = 400f;
        mPhase = 0; mCt  = 0;
        mPtn   = Identifiers.SpriteId.WG_SPR_BOSS_MAN_00; mACt = 0;
        mShooter.wgeEnd();
        // HP is set before PutBit, because each bit adds its own 16 to this pool.
        mGrip.wgHP = HP_DEF;  mDamage = false;
        mDamaged.endedEnable = false;
        PutBit();
    }
    public override void Delete() {
        EcoScratch.esRelease(mGrip);
        WorkAccessor.Work().wgwBossN -= 1;
        mDamaged.Delete();
        mHanged.Delete();
        base.Delete();
    }
    ~WGBossMan() {
    }
    public override bool ebBehave() {
        if(mDamage) {
            // The boss and its bits share this HP, so hits on either bring the boss down.
            mGrip.wgHP--;  mDamage = false;
            if(mGrip.wgHP <= 0) {
                ECvec pos = mGrip.wgP;
                WGBomb.wgbSet(ref pos, 2f, 8);
                pos = mGrip.wgP;
                WGEXItem.wgeSet(ref pos, EX_NUM);
                WorkAccessor.Work().wgwAddScore(SCORE);
                SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_BOMB2);
                return false;
            }
        }
        switch(mPhase) {
            case 0:
                // The vertical limit shrinks by 1 per frame from 400 until it drops below 160,
                // about 241 frames. Since the angle is still 0, the target y is 472 at first and
                // then 240 + mHosei, so the boss climbs toward roughly y 399.
                mHosei -= 1f; //半径を歪める
                if(mHosei < WGDef.WG_SCREEN_Y / 3.0f) {
                    mCt = 120;
                    mPhase++;
                }
                break;
            case 1:
                // After the 120-frame wait, the boss turns hittable, sets wgActive so the bits
                // start too, and begins shooting.
                if((--mCt) <= 0) {
                    mDamaged.endedEnable = true;
                    mGrip.wgActive = true;
                    mShooter.wgeStart((int)WGEShooter.WG_ESHOOTER_TYPE.WG_ESHOOTER_TYPE_M1, 0);
                    mPhase++;
                }
                break;
            case 2:
                // The orbit angle only advances in the last phase, in the direction chosen at
                // creation.
                mOrbitAngle += VectorMath2.RPC(20f * 60.0f) * VectorMath2.M_2PI * mOrbitSpeed;
                break;
        }
        mTarget = new ECvec(-VectorMath2.Sin(mOrbitAngle) * mOrbitRadius + WGDef.WG_SCREEN_X / 2, VectorMath2.Cos(mOrbitAngle) * mOrbitRadius + WGDef.WG_SCREEN_Y / 2, 0.0f);
        // The target lies on a radius-232 circle around the screen center, with x clamped to
        // 120..520 and y clamped to 240 ± mHosei.
        mTarget.x = VectorMath2.Clamp(mTarget.x, WGDef.WG_SCREEN_X / 2 - MARGIN_X, WGDef.WG_SCREEN_X / 2 + MARGIN_X);
        mTarget.y = VectorMath2.Clamp(mTarget.y, WGDef.WG_SCREEN_Y / 2 - mHosei, WGDef.WG_SCREEN_Y / 2 + mHosei);
        ECvec value;
        // Moves 1/16 of the remaining distance per frame, easing toward mTarget.
        value = mTarget - mGrip.wgP;   mGrip.wgP += (value * 0.0625f);//追従の拘束
        ECvec shotP = mGrip.wgP;
        // Shots come from the boss center with no rotation.
        mShooter.wgeProcess(ref shotP, 0f);
        return true;
    }
    public override void ebRender() {
        SpriteLoader.Set2D(mPtn, mGrip.wgP, 2.0f, Color.White);
    }
    //IENDamaged
    public void endedPrepare() {
        mDamage = false;
    }
    public void endedReflect() {
    }
    public bool endedAccept(ENDamager dER) {
        ECvec value = dER.enderCenter - mGrip.wgP;
        float dLen = VectorMath2.NormSqr(ref value);
        if(dLen < VectorMath2.Square(DED_RAD + dER.enderRadius)) {
            mDamage = true;
            return true;
        }
        return false;
    }
    //IWGHanged
    public ECvec HangPosition() { return mGrip.wgP; }
    public float wghRadius() { return 32f;}
    private void PutBit() {
        float angleStep, angle, ringRadius, spin;
        // The bit count grows with depth by integer division: depth 16 gives 3 + 2 × 2 = 7, and it
        // is capped at 64.
        int rest = 3 + WorkAccessor.Work().wgwGetDepth() / 8 * 2;
        rest = rest > 64 ? 64 : rest;
        ringRadius = DED_RAD;
        spin = 1f;
        int ringSize = 5;
        int count;
        // The rings hold 5, 10, 15 and so on bits, at radius 48, 96, 144, with each ring spinning
        // opposite to the one before. For 7 bits that is 5 on the first ring and 2 on the second.
        while(rest > 0) {
            count = rest > ringSize ? ringSize : rest;
            angle = VectorMath2.RandomFS(VectorMath2.M_PI);
            angleStep = VectorMath2.M_2PI / count;
            for(int i = 0; i < count; i++) {
                new WGBossBit(mGrip, angle, VectorMath2.RPC(320f) * VectorMath2.M_PI * spin, ringRadius);
                angle += angleStep;
            }
            ringRadius += DED_RAD;
            rest -= ringSize;
            ringSize  += 5;
            spin *= -1f;
        }
    }
}
