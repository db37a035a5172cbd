using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Graphics.Color;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

/// <summary>
/// Fills a box by stretching a single texel of a texture to w by h pixels.
/// </summary>
class MBoxFill : MView {
    private Texture2D mTex;
    private Rectangle mRect;
    private MPoint mSize;

    /**
     * 引数で指定したテクスチャの指定座標の色で矩形を塗りつぶします。
     * @param tex    テクスチャ。
     * @param u      テクスチャの座標X。
     * @param v      テクスチャの座標Y。
     * @param x      表示X座標。
     * @param y      表示Y座標。
     * @param w      表示幅。
     * @param h      表示高さ。
     * @param color  色。
     */
    public MBoxFill(XTexture tex, int u, int v, float x, float y, float w, float h, Color color)
    : this(new MPoint(x, y), new MPoint(w, h), color) {
        // The chained constructor first sets the dot texture; these lines then replace it with the
        // given texel.
        mTex = tex.Texture();
        // One-texel source rectangle, so the fill colour is that texel tinted by mColor.
        mRect = new Rectangle(u, v, 1, 1);
        mCoord.x = x; mCoord.y = y;
        mSize = new MPoint(w, h);
        mColor.Val = color;
    }
    
    /**
     * ドット無しで四角を描く。
     * @param x      表示X座標。
     * @param y      表示Y座標。
     * @param w      サイズX。
     * @param h      サイズY。
     * @param color  色。
     */
    public MBoxFill(float x, float y, float w, float h, Color color)
    : this(new MPoint(x, y), new MPoint(w, h), color) {
    }
    
    /// <summary>
    /// Layer depth passed to the sprite batch; defaults to 0.
    /// </summary>
    float mZ = 0;

    /**
     * 矩形を塗りつぶします。
     * @param lt     矩形の左上位置。
     * @param size   矩形のサイズ。
     * @param color  色。
     */
    public MBoxFill(MPoint lt, MPoint size, Color color) {
        mTex   = Globals.dotTexture.Texture();
        mRect  = new Rectangle(0, 0, 1, 1);
        mCoord.x = lt.x;   mCoord.y   = lt.y;
        mSize  = new MPoint(size.x, size.y);
        mColor.Val = color;
    }

    public void SetZ(float z) {
        mZ = z;
    }
    
    //----------------------------------------------------------------
    /**
     * タスク。
     */
    protected override void OnTask() {
    }
    
    /**
     * 描画イベント。
     */
    protected override void OnDraw() {
        // Fully transparent boxes are skipped entirely.
        if(mColor.Val.A <= 0) return;
        Globals.spriteBatch.Draw(mTex,
            new Vector2(mCoord.x, mCoord.y),
                        mRect, mColor.Val, mRotate,
            new Vector2(mCenter.x, mCenter.y),
            new Vector2(mScale.x * mSize.x, mScale.y * mSize.y),
                        SpriteEffects.None, mZ);
    }
}
