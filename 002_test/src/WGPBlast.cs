/*
 * Creates a short effect that travels from a start point along the direction given by its
 * rotation, stepping through the four PBLAST sprites drawn at scale 2. ebBehave advances the
 * sprite every 4 calls and moves the position each call. ebRender draws the current sprite at the
 * current position and rotation.
 */
using Sce.PlayStation.Core;

//
// WGPBlast.cs
//

internal class WGPBlast : EcoBehave
{
    /// <summary>
    /// Moves every frame by mVelocity and is never reset, so the blast drifts throughout its life.
    /// </summary>
    protected ECvec mPosition;
    protected float mRotation;
    protected ECvec mVelocity;
    protected Identifiers.SpriteId mPattern;
    protected int mCounter;
    
    
    //--------------------------------------------------
    // constructor
    //
    public WGPBlast( 
        ref ECvec inP,
        float inR
        ):
        base( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_B )
    {
        mPosition=inP;
        mRotation=inR;
        // The unit direction is (-sin r, cos r), so r = 0 points along +y; the next line scales it
        // to 2 units per ebBehave call.
        VectorMath2.VectorLoad( out mVelocity, -VectorMath2.Sin(mRotation), VectorMath2.Cos(mRotation), 0.0f );
        VectorMath2.ScalaMult( 2.0f, ref mVelocity );
        
        mPattern = Identifiers.SpriteId.WG_SPR_PBLAST_00;
        mCounter = 0;
    }
    
    //--------------------------------------------------
    // destractor
    //
    ~WGPBlast( ){
    }
    
    public override  bool ebBehave(
    )
    {
        if( ++mCounter >=4 ){
            mPattern++;
            mCounter=0;
            // mPattern++ steps the enum value by one, which assumes PBLAST_00 to PBLAST_03 are
            // consecutive. Tracing it: the sprite advances on calls 4, 8 and 12, and call 16
            // passes PBLAST_03 and returns false before moving, so the blast moves 15 times in
            // all.
            if( mPattern > Identifiers.SpriteId.WG_SPR_PBLAST_03 ) return false;
        }
        mPosition += mVelocity;
        
        return true;
    }
    
    //
    // ebRender
    //    Render handling
    //
    public override void ebRender( )
    {
        SpriteLoader.Set2DR(
            mPattern,
            mPosition,
            mRotation,
            2f,
            Microsoft.Xna.Framework.Graphics.Color.White
            );
    }
}
