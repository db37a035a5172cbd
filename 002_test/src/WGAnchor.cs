/*
 * Runs the grappling anchor fired by the player as a three-state machine: shoot, fix and return. A
 * chain of CHAIN_NUM links joins the anchor to the player's chain grip. While shooting, the anchor
 * flies along its launch velocity until it either catches a hangable object or gets too far from
 * the player. While fixed, it sticks to the caught object until the object disappears or the
 * player releases it. While returning, the chain shortens and drags the anchor back, and the
 * anchor ends once it is close to the player. Grips are reference-counted through EcoScratch, so
 * every retain here is paired with a release in Delete.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Graphics.Color;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

class WGAnchor : EcoBehave {
    /// <summary>
    /// Six links; 4 is the rest length between links; 120 is the largest anchor-to-player distance
    /// before the anchor gives up and returns.
    /// </summary>
    private const int CHAIN_NUM = 6;
    private const float CHAIN_DIST = 4f;
    private const float CHAIN_MAX = 120f;
    enum WG_ANCHOR_BEHAVE {
        WG_ANCHOR_BEHAVE_SHOOT = 0,
        WG_ANCHOR_BEHAVE_FIX,
        WG_ANCHOR_BEHAVE_RETURN,
        WG_ANCHOR_BEHAVE_EVEN
    }
    protected WGPlayerGrip mPGrip;
    protected WGChainGrip  mCGrip;//アンカー側に置く．                                    
    protected WGChainGrip  mNextGrip;//先頭のグリップ(*mChain[0])を参照する．
    protected WGChainGrip  mPrevPGrip;//一番後ろのグリップ(*mChain[CHAIN_NUM - 1])を参照する．
    protected ECvec        mP;
    protected ECvec        mPV;
    protected float        mR;
    protected float        mRV;
    protected int          mPresBehave;
    protected int          mPrevBehave;
    protected int          mPhase;
    protected bool         mCont;
    protected Identifiers.SpriteId mSprite;
    protected int          mActCount;//Pattern Changer
    protected uint         mHangName;
    protected float        mCDist;
    protected WGChain[]    mChain;
    public WGAnchor(WGPlayerGrip inPGrip, ECvec inP, float inR, WGChainGrip inPlayerCGrip) : base((int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ANCHOR) {
        //メンバ変数の初期化------------------------------------------------------------
        mPGrip  = inPGrip;      EcoScratch.esRetain(mPGrip);
        mPGrip.wgAnchorState = WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_SHOOT;
        mCGrip  = new WGChainGrip();
        mNextGrip  = null;
        mPrevPGrip = null;
        mP  = inP;
        mPV = VectorMath2.Zero();
        mR  = inR;
        mRV = 0f;
        // The launch velocity points along the anchor's facing (-sin r, cos r) with length 4 × 6 =
        // 24 units per frame.
        VectorMath2.VectorLoad(out mPV, -VectorMath2.Sin(mR), VectorMath2.Cos(mR), 0f);
        VectorMath2.ScalaMult(CHAIN_DIST * CHAIN_NUM, ref mPV);
        // wgP is a property, so it is copied out, recomputed and written back.
        ECvec p = mCGrip.wgP;   CalcConnectChain(out p);   mCGrip.wgP = p;
        //
        mPGrip.wgAP   = mP;
        mPGrip.wgARad = CHAIN_MAX;
        mPresBehave = (int)WG_ANCHOR_BEHAVE.WG_ANCHOR_BEHAVE_SHOOT;
        mPrevBehave = -1;
        mPhase = 0;
        mCont  = true;
        mSprite = Identifiers.SpriteId.WG_SPR_ANCHOR_SHOOT;
        mActCount = 0;
        mHangName = 0;
        mCDist = CHAIN_DIST;
        mChain = new WGChain[CHAIN_NUM];
        for(int i = 0; i < CHAIN_NUM; i++) mChain[i] = null;
        // Chain creation must come after mCGrip exists, because the first link is tied to it.
        CreateChain(inPlayerCGrip);
        //------------------------------------------------------------------------------
    }
    /// <summary>
    /// The links are deleted before the grips are released, and the player grip is put back to the
    /// idle state so the player can fire again.
    /// </summary>
    public override void Delete() {
        //CGrip MyGripを外す
        for(int i = 0; i < CHAIN_NUM; i++) if(mChain[i] != null) {
            mChain[i].Delete(); mChain[i] = null;
        }
        mChain = null;
        mPGrip.wgAnchorState = WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_NOP;
        EcoScratch.esRelease(mPrevPGrip);
        EcoScratch.esRelease(mNextGrip);
        EcoScratch.esRelease(mCGrip);
        EcoScratch.esRelease(mPGrip);
        base.Delete();
    }
    public WGChainGrip wgGetPrevPGrip() { return mPrevPGrip; }
    public override bool ebBehave() {
        // mPhase is reset each time the behavior changes.
        if(mPresBehave != mPrevBehave) { mPrevBehave = mPresBehave; mPhase = 0; }//新しい動作に移行した時の処理
        switch((WG_ANCHOR_BEHAVE)mPresBehave) {
            case WG_ANCHOR_BEHAVE.WG_ANCHOR_BEHAVE_SHOOT: BehaveShoot(); break;
            case WG_ANCHOR_BEHAVE.WG_ANCHOR_BEHAVE_FIX:   BehaveFix();   break;
            case WG_ANCHOR_BEHAVE.WG_ANCHOR_BEHAVE_RETURN:BehaveReturn();break;
        }
        // Every state moves by mPV; the spin velocity loses 1/32 of itself each frame, so a spin
        // of 0.32 becomes 0.31 on the next frame.
        mP += mPV; mRV -= mRV * 0.03125f; mR += mRV;
        ECvec p = mCGrip.wgP;   CalcConnectChain(out p);   mCGrip.wgP = p;
        mPGrip.wgAP = mP;
        // Returning false ends this behavior; only the return state clears mCont.
        return mCont;
    }
    public override void ebRender() {
        for(int i = 0; i < CHAIN_NUM; i++) mChain[i].wgRender();
        SpriteLoader.Set2DR(mSprite, mP, mR, 2f, Color.White);
    }
    private void BehaveShoot() {
        ECvec temp;
        //プレイヤーとアンカーとの距離をチェックする．
        temp = mPGrip.wgPP - mP;
        // The squared distance is compared with 120², which avoids a square root.
        if(VectorMath2.NormSqr(ref temp) > VectorMath2.Square(CHAIN_MAX)) { 
            mSprite = Identifiers.SpriteId.WG_SPR_ANCHOR_RETURN;
            mPresBehave = (int)WG_ANCHOR_BEHAVE.WG_ANCHOR_BEHAVE_RETURN;
            mPGrip.wgAnchorState = WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_RETURN;
            mPV = VectorMath2.Zero();
        }
        //引っかかりのチェック
        uint hvName;
        // Hooks are checked only while the player has life left. Because this check runs after the
        // range check, a hook found on the same frame overrides the switch to return.
        if(WorkAccessor.Work().wgwLife > 0) {
            hvName = WGHanged.wghEvaluate(mP, 32f);
            if(hvName != 0) {
                mHangName = hvName; mPV = VectorMath2.Zero();
                mSprite = Identifiers.SpriteId.WG_SPR_ANCHOR_FIX_00;
                mPresBehave = (int)WG_ANCHOR_BEHAVE.WG_ANCHOR_BEHAVE_FIX;
                mPGrip.wgAnchorState = WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_FIX;
                SoundManager.PlaySE(SoundManager.SoundEffectId.WG_SE_FIX);
            }
        }
        //Chainの距離を調整する．アンカー方向にいくほど硬くする．
        for(int j = 0; j < 8; j++) for(int i = 0; i < CHAIN_NUM; i++) mChain[i].wgProcess(mCDist, 0.25f, true, true);
        for(int j = 0; j < 4; j++) for(int i = 0; i < CHAIN_NUM; i++) mChain[i].wgProcess(mCDist, 0.25f, true, false);
    }
    private void BehaveFix() {
        // Alternates between the two anchor fix sprites every 4 frames.
        mSprite = Identifiers.SpriteId.WG_SPR_ANCHOR_FIX_00 + ((mActCount >> 2) & 1); mActCount++;
        //つかまった物体チェック
        WGHanged hangedDat = WGHanged.wghSeek(mHangName);
        // Clearing wgRelease consumes the player's release request, so one press causes one
        // return.
        if(hangedDat == null || mPGrip.wgRelease) {//オブジェクトが削除されていたら終了
            mSprite = Identifiers.SpriteId.WG_SPR_ANCHOR_RETURN;
            mPresBehave = (int)WG_ANCHOR_BEHAVE.WG_ANCHOR_BEHAVE_RETURN;
            mPGrip.wgAnchorState = WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_RETURN;
            mPGrip.wgRelease = false;
            return;
        }
        // The anchor is pinned to the caught object's current position every frame.
        mP = hangedDat.wghP();
        //Chainの距離を調整する．つかんだ物体にいく．
        for(int j = 0; j < 8; j++) for(int i = 0; i < CHAIN_NUM; i++) mChain[i].wgProcess(mCDist, 0.125f, true, true);
        //とどいているか
        ECvec vec, v, p;
        // If the first link is more than 1/256 away from the anchor's connection point, a turn is
        // applied. It is proportional to the cross product of the anchor's back direction and the
        // direction to that link, so it is zero when they are aligned.
        vec = mNextGrip.wgP - mCGrip.wgP;
        float dLen = VectorMath2.NormSqr(ref vec);
        if(dLen > VectorMath2.Square(0.00390625f)) {
            VectorMath2.Normalize(ref vec);//dir to move
            VectorMath2.VectorLoad(out v, VectorMath2.Sin(mR), -VectorMath2.Cos(mR), 0f);
            VectorMath2.OuterProduct(v, vec, out p);
            mRV += p.z * (0.0625f * 2.0f);
        }
    }
    private void BehaveReturn() {
        // The link rest length drops by 1 per frame, 4, 3, 2, 1, 0, and stops at 0 because 0 is
        // not above 0.5.
        if(mCDist > 0.5f) mCDist -= 1f;
        //Chainの距離を調整する．プレーヤの方にいくほど硬くする．
        for(int j = 0; j < 12; j++) for(int i = 0; i < CHAIN_NUM; i++) mChain[i].wgProcess(mCDist, 0.25f, false, true);
        ECvec vec, v, p;
        //畳んだチェインがアンカーに当たっているかどうか計算
        vec = mNextGrip.wgP - mCGrip.wgP;
        float dLen = VectorMath2.Norm(ref vec);
        if(dLen > mCDist) {
            VectorMath2.Normalize(ref vec);//dir to move
            // When the first link is farther than the rest length, the anchor is moved by exactly
            // the excess, so the shortening chain drags it home.
            mP += vec * (dLen - mCDist);
            VectorMath2.VectorLoad(out v, VectorMath2.Sin(mR), -VectorMath2.Cos(mR), 0f);
            VectorMath2.OuterProduct(v, vec, out p);
            mRV += p.z * 0.125f;
        }
        //チェインを畳み終え、アンカーとプレイヤの距離が48未満ならば終了
        if(mCDist < 3f) {
            vec = mPGrip.wgPP- mP;
            // The squared distance is compared with 48², and mCont becomes false once the chain
            // has shortened below 3.
            if(VectorMath2.NormSqr(ref vec) < VectorMath2.Square(0.5f * 32.0f * 3.0f)) mCont = false;
        }
    }
    private void CalcConnectChain(out ECvec outP) {
        VectorMath2.VectorLoad(out outP, -VectorMath2.Sin(mR), VectorMath2.Cos(mR), 0f);
        // The connection point lies 12 units behind the anchor, opposite its facing direction.
        outP = mP + (outP * (-CHAIN_DIST * 3.0f));
    }
    /// <summary>
    /// All links start at the connection point. They are ordered from link 0, whose previous grip
    /// is the anchor's mCGrip, to the last link, whose next grip is the player's chain grip. This
    /// needs CHAIN_NUM of at least 2.
    /// </summary>
    private void CreateChain(WGChainGrip inPlayerCGrip) {
        ECvec p;
        CalcConnectChain(out p);
        for(int i = 0; i < CHAIN_NUM; i++) mChain[i] = new WGChain(mPGrip, p);
        mNextGrip = mChain[0].wgGetGrip(); EcoScratch.esRetain(mNextGrip);
        mChain[0].wgSetPrevGrip(mCGrip);   mChain[0].wgSetNextGrip(mChain[1].wgGetGrip());
        for(int i = 1; i < CHAIN_NUM - 1;i++) {
            mChain[i].wgSetPrevGrip(mChain[i - 1].wgGetGrip());
            mChain[i].wgSetNextGrip(mChain[i + 1].wgGetGrip());
        }
        mChain[CHAIN_NUM - 1].wgSetPrevGrip(mChain[CHAIN_NUM - 2].wgGetGrip());
        mChain[CHAIN_NUM - 1].wgSetNextGrip(inPlayerCGrip);
        // The first and last link grips get an extra retain here, so they stay valid until Delete
        // releases them.
        mPrevPGrip = mChain[CHAIN_NUM - 1].wgGetGrip(); EcoScratch.esRetain(mPrevPGrip);
    }
}
