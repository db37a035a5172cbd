
/*
 * Builds a per-cell table of texture, size, normalized UV bounds and center from the cell list,
 * and draws cells from it by index through the shared sprite batch.
 */
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Graphics.Color;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

class wgSprite {
    static SpriteBatch.CELL[] sCell;

    public static void Init() {
        int num = WGCellList.CellNum();
        sCell = new SpriteBatch.CELL[num];
        for(int i = 0; i < num; i++) {
            EScellSet ecs = WGCellList.CellAt((uint)i);
            // Cells whose texture is not loaded are left null in the table.
            if(SpriteLoader.Textures[(uint)ecs.tex] == null) continue;
            SpriteBatch.CELL c = new SpriteBatch.CELL();
            c.tex = SpriteLoader.Textures[(uint)ecs.tex].Texture();
            c.w = ecs.w; c.h = ecs.h;
            // UVs are normalized by the texture size: u 32 on a 256-wide texture gives 0.125.
            c.tu0 = (float)ecs.u / c.tex.Width; c.tv0 = (float)ecs.v / c.tex.Height;
            c.tu1 = (float)(ecs.u + ecs.w) / c.tex.Width; c.tv1 = (float)(ecs.v + ecs.h) / c.tex.Height;
            // The pivot is the cell's center.
            c.cx = c.w * 0.5f; c.cy = c.h * 0.5f;
            sCell[i] = c;
        }
    }

    public static void Draw(int id, float x, float y, float s) {
        // Init must have run first, and id must index a cell whose texture was loaded.
        Globals.spriteBatch.Draw(sCell[id], x, y, s, 0.0f);
    }
}
