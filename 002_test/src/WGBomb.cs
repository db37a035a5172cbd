/*
 * Animates one explosion puff and spawns whole explosions. Each WGBomb can wait out a start delay,
 * then steps through eight sprite frames while drifting by its velocity, and removes itself after
 * the last frame. The static wgbSet builds an explosion from one center puff, a ring of delayed
 * puffs moving outward, and a set of WGFragment debris.
 */
using Microsoft.Xna.Framework.Graphics;

using Sce.PlayStation.Core;
class WGBomb : EcoBehave {
    protected ECvec  mP;
    protected ECvec  mPV;
    protected float  mR;
    protected float  mScale;
    protected int    mPhase;
    protected Identifiers.SpriteId mSprite;
    protected int    mCt;
    public WGBomb(ref ECvec inP, ECvec inPV, float inR, float inScale, int inDeray) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_C){
        mP      = inP;
        mPV     = inPV;
        mR      = inR;
        mScale  = inScale;
        mPhase  = 0;
        mSprite  = Identifiers.SpriteId.WG_SPR_BOMB_00;
        // A negative start value acts as a delay: with -16 the counter reaches 0 after 16 frames
        // and the puff then appears.
        mCt     = inDeray;
    }
    ~WGBomb() {
    }
    public override bool ebBehave() {
        if(mPhase == 0) {
            // The counter is reset on leaving the delay, so the first frame gets its full three
            // ticks.
            if((++mCt) >= 0) {
                mCt = 0;
                mPhase++;
            }
        } else {
            if((++mCt) > 2) {
                // Advances a frame every 3 ticks and ends past WG_SPR_BOMB_07, so the sprite ids
                // must be contiguous.
                mSprite++;  mCt = 0;
                if(mSprite > Identifiers.SpriteId.WG_SPR_BOMB_07) return false;
            }
        }
        // The puff drifts even while hidden in its delay phase.
        mP += mPV;
        return true;
    }
    public override void ebRender() {
        // Nothing is drawn while the puff is still in its delay phase.
        if(mPhase > 0) SpriteLoader.Set2DR(mSprite, mP, mR, mScale * 2f, Color.White);
    }
    public static void wgbSet(ref ECvec inP, float inScale, int inNum) {
        // The constructors register themselves through the EcoBehave base, so the new objects are
        // not stored here.
        new WGBomb(ref inP, VectorMath2.Zero(), VectorMath2.RandomFS(VectorMath2.M_PI), inScale, 0);
        ECvec cloud, p, pv;
        float rad = VectorMath2.RandomFS(VectorMath2.M_PI);
        // The ring puffs are evenly spaced: with inNum 3 the step is 2π/3, 120 degrees apart from
        // a random start angle.
        float rv  = VectorMath2.M_2PI / inNum;
        for(int i = 0; i < inNum; i++) {
            VectorMath2.VectorLoad(out cloud,    -VectorMath2.Sin(rad), VectorMath2.Cos(rad), 0f);
            // Ring puffs start 64 × inScale from the center (44.8 for scale 0.7) and move outward
            // at 0.125 × inScale per frame, each with its own random size and a delay between -16
            // and 0.
            p = inP + (cloud * 32f * 2f * inScale);
            VectorMath2.ScalaMult(0.125f * inScale, cloud, out pv);
            new WGBomb(ref p, pv, VectorMath2.RandomFS(VectorMath2.M_PI), inScale * VectorMath2.RandF(0.75f, 1.25f), VectorMath2.RandD(-16, 0));
            rad += rv;
        }
        // Twice as many fragments as ring puffs are thrown in random directions from within 32 ×
        // inScale of the center, at speeds between 4 and 12.
        for(int i = 0; i < inNum * 2; i++) {
            rad = VectorMath2.RandomFS(VectorMath2.M_PI);
            VectorMath2.VectorLoad(out cloud, -VectorMath2.Sin(rad), VectorMath2.Cos(rad), 0f);
            p = inP + (cloud * VectorMath2.RandomFU(32f) * inScale);
            VectorMath2.ScalaMult(VectorMath2.RandF(4f, 12f), cloud, out pv);
            new WGFragment(ref p, ref pv, VectorMath2.RandF(0.5f, 2.5f));
        }
    }
}
