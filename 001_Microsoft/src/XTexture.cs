/*
 * Wraps a Texture2D, either given or loaded from a file path, and disposes it on Delete. After
 * that Texture returns null and a further Delete does nothing.
 */
using Sce.PlayStation.Core.Graphics;

// テクスチャインターフェース
public class XTexture : ITexture {

    //! テクスチャ本体
    private Texture2D mTex;

    public XTexture( Texture2D tex ) {
        mTex = tex;
    }
    public XTexture( string path ) {
        mTex = new Texture2D( path, false );
    }
    public void Delete() {
        if( mTex != null ) {
            mTex.Dispose();
            mTex = null;
        }
    }
    public Texture2D Texture() {
        return mTex;
    }
}
