/*
 * Draws one rectangular region of a texture as a rotatable, scalable sprite. The region comes
 * either from a top-left corner and size or from a ready-made Rectangle. Position, color, rotation
 * and scale come from the inherited MView fields at draw time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Graphics.Color;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

public class MSprite : MView {
    //----------------------------------------------------------------
    /**
     * テクスチャ。
     */
    private ITexture mTexture;
    /**
     * 矩形位置。
     */
    private Rectangle mRect;
    
    /**
     * 設定テクスチャの半分をサイズにします。
     * @param tex     テクスチャ。
     * @param lt      テクスチャの矩形領域の左上座標。
     * @param size    サイズ。
     */
    public MSprite(ITexture tex, MPoint lt, MPoint size) {
        mTexture = tex;
        // The pivot is the middle of the region, so rotation and scaling turn around its center: a
        // 32x16 region gets the pivot (16, 8).
        mCenter = new MPoint(size.x, size.y) / 2.0f;
        mRect = new Rectangle((int)lt.x, (int)lt.y, (int)size.x, (int)size.y);
    }

    /**
     * コンストラクタ。
     * @param tex     テクスチャ。
     * @param rect    テクスチャの矩形領域。
     */
    public MSprite(ITexture tex, Rectangle rect) {
        mTexture = tex;
        mCenter = new MPoint(rect.Width, rect.Height) / 2.0f;
        mRect    = rect;
    }
    
    //----------------------------------------------------------------
    protected override void OnTask() {
    }

    protected override void OnDraw() {
        // A sprite with no texture draws nothing and does not fail.
        if(mTexture == null) return;
        SpriteEffects spe = SpriteEffects.None;
        Vector2 v = new Vector2(mScale.x, mScale.y);
        // A negative scale is turned into a positive scale plus a flip flag, so a scale of (-2, 1)
        // draws the region mirrored left to right at double width.
        if(v.X < 0) { v.X = -v.X; spe |= SpriteEffects.FlipHorizontally; }
        if(v.Y < 0) { v.Y = -v.Y; spe |= SpriteEffects.FlipVertically; }
        Globals.spriteBatch.Draw(mTexture.Texture(),
            new Vector2(mCoord.x, mCoord.y),
                        mRect, mColor.Val, mRotate,
            new Vector2(mCenter.x, mCenter.y),
                        v, spe, 0.0f);
    }
}
