/*
 * Simulates one link of the anchor chain as a point mass tied to its previous and next grips.
 * wgProcess applies a distance constraint toward each chosen neighbor, then gravity, drag and
 * integration. Calling it repeatedly per frame stiffens the chain. Each link also registers a hit
 * circle in the player's damage group. WGChainGrip is the reference-counted position that
 * neighbors share.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Graphics.Color;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

class WGChain : IENDamaged {
    private const float DED_RAD = 28f;
    protected WGPlayerGrip   mPGrip;
    protected WGChainGrip    mPrevGrip;
    protected WGChainGrip    mMyGrip;
    protected WGChainGrip    mNextGrip;
    protected ECvec          mPV;
    private ENDamaged        mDamaged;
    public WGChain(WGPlayerGrip inPGrip, ECvec inP) {
        // The chain is in the player's damage group, not the enemies'.
        mDamaged = new ENDamaged(this, (uint)ENDamaged.ENDAMAGED_TYPE.ENDAMAGED_TYPE_PLAYER);
        mPGrip = inPGrip;     EcoScratch.esRetain(mPGrip);
        mPrevGrip  = null;
        mNextGrip  = null;
        mMyGrip = new WGChainGrip(); mMyGrip.wgP = inP;
        mPV  = VectorMath2.Zero();
        mDamaged.endedEnable = true;
    }
    public void Delete () {
        mDamaged.Delete();
        // The grips set through wgSetPrevGrip and wgSetNextGrip were retained there, so they are
        // released only if set.
        if(mNextGrip != null) EcoScratch.esRelease(mNextGrip);
        if(mPrevGrip != null) EcoScratch.esRelease(mPrevGrip);
        EcoScratch.esRelease(mMyGrip);
        EcoScratch.esRelease(mPGrip);
    }
    ~WGChain() {
    }
    /// <summary>
    /// inPrev and inNext choose which neighbors pull this link, so the caller can make the chain
    /// stiff toward one end. inRate scales every correction, for example 0.25 moves the link a
    /// quarter of the way to its rest distance.
    /// </summary>
    public void wgProcess(float inDist, float inRate, bool inPrev, bool inNext) {
        ECvec value;
        float dLen;
        if(mPrevGrip != null && inPrev) {
            value = mPrevGrip.wgP - mMyGrip.wgP; dLen = VectorMath2.Norm(ref value);
            // Links closer than inDist are left alone, so the chain can slack but not stretch.
            if(dLen > inDist) {
                VectorMath2.Normalize(ref value);
                mMyGrip.wgP += value * ((dLen - inDist) * inRate);
                // The velocity is corrected only along the link direction, by -2 × inRate times
                // the velocity's component along it.
                VectorMath2.VectorAdd(ref mPV, -2f * VectorMath2.InnerProduct(ref mPV, ref value) * inRate, ref value, ref mPV);
            }
        }
        if(mNextGrip != null && inNext) {
            value = mNextGrip.wgP - mMyGrip.wgP; dLen = VectorMath2.Norm(ref value);
            if(dLen > inDist) {
                VectorMath2.Normalize(ref value);
                mMyGrip.wgP += value * ((dLen - inDist) * inRate);
                VectorMath2.VectorAdd(ref mPV, -2f * VectorMath2.InnerProduct(ref mPV, ref value) * inRate, ref value, ref mPV);
            }
        }
        // Gravity points along +y. At 12 passes with a rate of 0.25, a link gains 12 × 0.25 / 32 =
        // 0.09375 per frame, minus a drag of 1/256 × inRate per pass.
        mPV   += VectorMath2.UnitY() * (0.03125f * inRate); mPV -= mPV * (0.00390625f * inRate);
        mMyGrip.wgP += mPV * inRate;
    }
    public void wgRender() {
        SpriteLoader.Set2DR(Identifiers.SpriteId.WG_SPR_CHAIN_00, mMyGrip.wgP, 0f, 2f, Color.White);
    }
    public WGChainGrip wgGetGrip() { return mMyGrip; }
    public void wgSetPrevGrip(WGChainGrip g) { mPrevGrip = g; EcoScratch.esRetain(mPrevGrip);}
    public void wgSetNextGrip(WGChainGrip g) { mNextGrip = g; EcoScratch.esRetain(mNextGrip);}
    //IENDamaged
    public void endedPrepare() {
    }
    public void endedReflect() {
    }
    public bool endedAccept(ENDamager dER) {
        ECvec value = dER.enderCenter - mMyGrip.wgP;
        float dLen = VectorMath2.NormSqr(ref value);
        // The hit circle is 28 plus the damager's radius. A hit is reported to the caller, but the
        // link itself keeps no damage state.
        if(dLen < VectorMath2.Square(DED_RAD + dER.enderRadius)) {
            return true;
        }
        return false;
    }
}
class WGChainGrip : EcoScratch {
    ECvec mP;
    public WGChainGrip() { mP = VectorMath2.Zero(); }
    public ECvec wgP { get { return mP; } set { mP = value; } }
}
