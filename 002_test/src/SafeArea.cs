
/*
 * Overlays translucent guide bands on a scx by scy screen. Green bands cover the outer 5% on every
 * edge. Red bands cover the next 5% inward. All are appended to the background queue as MBoxFill
 * boxes.
 */
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Graphics.Color;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

class SafeArea : XProcess {
    Vector2 mSize;
    
    public SafeArea(float scx, float scy) {
        // The margin is 5% of each axis: on a 640x480 screen mSize is (32, 24), so green covers x
        // 0..32 and red covers x 32..64 on the left.
        mSize.X = scx * 0.05f;
        mSize.Y = scy * 0.05f;
        Color col = new Color(0, 255, 0, 96);
        BGQ().Append(new MBoxFill(0, 0, mSize.X, scy, col));
        BGQ().Append(new MBoxFill(scx - mSize.X, 0, mSize.X, scy, col));
        // The top and bottom bands run only between the two side strips, so the corners are not
        // painted twice with overlapping alpha.
        BGQ().Append(new MBoxFill(mSize.X, 0, scx - mSize.X * 2.0f, mSize.Y, col));
        BGQ().Append(new MBoxFill(mSize.X, scy - mSize.Y, scx - mSize.X * 2.0f, mSize.Y, col));
        // The red ring is laid out the same way, one margin further in, with the top and bottom
        // bars spanning scx - 4 margins.
        col = new Color(255, 0, 0, 96);
        BGQ().Append(new MBoxFill(mSize.X, mSize.Y, mSize.X, scy - mSize.Y * 2.0f, col));
        BGQ().Append(new MBoxFill(scx - mSize.X * 2.0f, mSize.Y, mSize.X, scy - mSize.Y * 2.0f, col));
        BGQ().Append(new MBoxFill(mSize.X * 2.0f, mSize.Y, scx - mSize.X * 4.0f, mSize.Y, col));
        BGQ().Append(new MBoxFill(mSize.X * 2.0f, scy - mSize.Y * 2.0f, scx - mSize.X * 4.0f, mSize.Y, col));
}
    
    protected override void OnProcess() {
    }
}
