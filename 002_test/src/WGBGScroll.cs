/*
 * Scrolls one background sprite upward while fading it out. It moves mVY per frame and stops when
 * the alpha goes below zero or the sprite passes y -64.
 */
using Microsoft.Xna.Framework.Graphics;

using Sce.PlayStation.Core;
class WGBGScroll : EcoBehave {
    protected ECvec mP;
    protected float mVY;
    protected float mS;
    protected Identifiers.SpriteId mPtn;
    protected float mA;
    protected float mAV;
    public WGBGScroll(Identifiers.SpriteId inPtn, float inX, float inY, float inVY, float inS, float inAlp, float inAlpV, int inBehavior) : base(inBehavior) {
        VectorMath2.VectorLoad(out mP, inX, inY, 0f);
        mVY = inVY;
        mS = inS;
        mPtn = inPtn;
        mA = inAlp;
        mAV = inAlpV;
    }
    ~WGBGScroll() {
    }
    public override bool ebBehave() {
        // With an alpha of 1 and mAV of 0.01, the sprite lives about 100 frames unless it leaves
        // the top first.
        mA -= mAV;
        if(mA < 0f) return false;
        if(mP.y < -64f) return false;
        mP.y -= mVY;
        return true;
    }
    public override void ebRender() {
        ECvec temp;
        temp = mP;
        // Only y is floored, which keeps the vertically scrolling image on whole pixels.
        temp.y = FMath.Floor(temp.y);
        SpriteLoader.Set2D(mPtn, temp, mS, new Color(1f, 1f, 1f, mA));
    }
    public override void ebBehaved() {
    }
}
