/*
 * Holds the textures indexed by Identifiers.TextureId and draws sprite cells from WGCellList
 * through Globals.spriteBatch. LoadContent1st creates the array and loads the main and sys
 * textures; LoadContent fills the rest and must come after it, since it writes into that array.
 * Set2D and Set2DR read a cell's texture, source rectangle and flip flag and draw it centred on
 * the given point.
 */
using Microsoft.Xna.Framework.Graphics;
using Sce.PlayStation.Core;



internal class SpriteLoader {
	public static XTexture[] Textures;
	
	public static void LoadContent1st() {
		// The array is sized by WG_TEX_NUM; slots not loaded yet stay null, and calling this again
		// replaces the whole array.
		Textures = new XTexture[(uint)Identifiers.TextureId.WG_TEX_NUM];
		Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN] = new XTexture(Globals.content.LoadTexture2D("main"));
		Textures[(uint)Identifiers.TextureId.WG_TEX_SYS] = new XTexture(Globals.content.LoadTexture2D("sys"));
	}
	public static void LoadContent() {
		Textures[(uint)Identifiers.TextureId.WG_TEX_BG] = new XTexture(Globals.content.LoadTexture2D("bg"));
		Textures[(uint)Identifiers.TextureId.WG_TEX_TITLE] = new XTexture(Globals.content.LoadTexture2D("tit"));
		Textures[(uint)Identifiers.TextureId.WG_TEX_CHR] = new XTexture(Globals.content.LoadTexture2D("chr"));
		Textures[(uint)Identifiers.TextureId.WG_TEX_WALL] = new XTexture(Globals.content.LoadTexture2D("wallpaper"));
		Textures[(uint)Identifiers.TextureId.WG_TEX_OP_HI] = new XTexture(Globals.content.LoadTexture2D("op_hi"));
	}
	
	/// <summary>
	/// Replaces one slot; id is cast to uint to use as the index.
	/// </summary>
	public static void SetTexture(Identifiers.TextureId id, XTexture tex) {
		Textures[(uint)id] = tex;
	}
	
	public static void Set2D(Identifiers.SpriteId cellId, float x, float y, float scale, Microsoft.Xna.Framework.Graphics.Color color) {
		// Set2D reads the cell through WGCellList.CellAt, while Set2DR indexes WGCellList.sCell
		// directly.
		EScellSet cell = WGCellList.CellAt((uint)cellId);
		// The origin is half the cell size, so x, y is the cell's centre and scaling pivots there:
		// a 32x16 cell at (100, 50) with scale 1 covers x 84 to 116 and y 42 to 58. A non-zero
		// flipX mirrors it horizontally; layer depth is 0.
		Globals.spriteBatch.Draw(Textures[(uint)cell.tex].Texture(),
							new Vector2(x,y),
		                   new Microsoft.Xna.Framework.Rectangle((int)cell.u,(int)cell.v,(int)cell.w,(int)cell.h),
		                   color,
		                   0,
		                   new Vector2(cell.w/2.0f,cell.h/2.0f),
		                   new Vector2(scale,scale),
		                   cell.flipX!=0 ? Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally : 
							   Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
		                   0);
	}
	/// <summary>
	/// Same drawing as Set2D, plus a rotation in radians around the cell's centre.
	/// </summary>
	public static void Set2DR(Identifiers.SpriteId cellId, ECvec coord, float rot, float scale, Microsoft.Xna.Framework.Graphics.Color color) {
		EScellSet cell = WGCellList.sCell[(uint)cellId];
		Globals.spriteBatch.Draw(Textures[(uint)cell.tex].Texture(),
							new Vector2(coord.X,coord.Y),
		                   new Microsoft.Xna.Framework.Rectangle((int)cell.u,(int)cell.v,(int)cell.w,(int)cell.h),
		                   color,
		                   rot,
		                   new Vector2(cell.w/2.0f,cell.h/2.0f),
		                   new Vector2(scale,scale),
		                   cell.flipX!=0 ? Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally : 
							   Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
		                   0);
	}
	/// <summary>
	/// Unpacks the vector; its Z is ignored.
	/// </summary>
	public static void Set2D(Identifiers.SpriteId cellId, ECvec coord, float scale, Microsoft.Xna.Framework.Graphics.Color color) {
		Set2D(cellId, coord.X, coord.Y, scale, color);
	}
	
	public static void Draw2D() {
	}
	
	public static void Reset2D() {
	}
}
