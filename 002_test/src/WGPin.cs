/*
 * Creates a pin that stays put apart from scrolling, drawn at scale 2. Through IWGHanged it
 * reports its position and a fixed radius of 16, and it owns a WGHanged built with itself in the
 * constructor, which Delete releases and nulls before the base cleanup. Each ebBehave call
 * subtracts the shared scroll speed from y, ends the object once y falls below -8, and alternates
 * between the two PIN sprites.
 */
using Microsoft.Xna.Framework.Graphics;
using Sce.PlayStation.Core;

//
// WGPin.cs
//

internal class WGPin :
    EcoBehave,
    IWGHanged
{
    public WGHanged mHanged;
    
    
    //---------------------------------
    // IWGHanged implementation
    public ECvec HangPosition()
    {
        return mP;
    }
    
    public float wghRadius()
    {
        return 16f;
    }
    // End of IWGHanged implementation
    //---------------------------------
    
    //
    // Parameter
    //
    protected ECvec mP;
    protected Identifiers.SpriteId mPtn;
    protected int mAnimCounter;
    
    
    public WGPin(
        ECvec inP):
        base( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_GND )
    {
        mHanged = new WGHanged(this);
        
        mP = inP;
        
        mPtn=Identifiers.SpriteId.WG_SPR_PIN_00;
        mAnimCounter=0;
    }
    
    public override void Delete()
    {
        mHanged.Delete();
        mHanged=null;
        base.Delete();
    }
    
    ~WGPin( ){
    }
    
    //-----------------------------------------------------------------
    // Behavior
    //
    public override  bool ebBehave(
    )
    {
        // scroll off check
        mP.y -= WorkAccessor.Work().wgwGetScrollSpeed();
        if( mP.y < -8f ){
            return  false;       
        }
        
        // Stander pose effect
        mPtn = Identifiers.SpriteId.WG_SPR_PIN_00 + ((mAnimCounter>>4) & 0x1);
        mAnimCounter++;
        
        return  true;
    }

    //-----------------------------------------------------------------
    // Render
    //
    public override void ebRender( ){
        SpriteLoader.Set2DR(
            mPtn,
            mP,
            0.0f,
            2.0f,
            Microsoft.Xna.Framework.Graphics.Color.White
            );
    }

    public override void ebBehaved(
    )
    {
    }
    

}
