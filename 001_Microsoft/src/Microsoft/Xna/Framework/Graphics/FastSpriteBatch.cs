/*
 * Batches textured screen-space quads into preallocated vertex arrays and draws each batch with
 * one DrawArrays call. Begin binds the shader and projection matrix and zeroes the quad count.
 * Each Draw overload first flushes the queued quads when its texture differs from the last one
 * bound, then writes four corners of position, UV and colour, and flushes again once 512 quads are
 * queued. End flushes whatever remains. Every position is shifted by Offset, which centres a
 * 640x480 area on the screen.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace Microsoft.Xna.Framework.Graphics
{
	public class FastSpriteBatch
	{
		/// <summary>
		/// A ready-made sprite cell used as-is by the first Draw overload: its texture, its size in
		/// pixels, its UV corners and a pivot (cx, cy) measured from its top-left.
		/// </summary>
		public class CELL {
			public Texture2D	tex;
			public float	w, h;
			public float	tu0, tv0, tu1, tv1;
			public float cx, cy;
		}

		private const int INDEX_MAX = 512;

		private ShaderProgram  mShader;
		private GraphicsContext mGraphics;
		private static float[] sColorCvt; // color(8bit) to float value cvt table

		/// <summary>
		/// Builds the table once, so later calls find it non-null and return. Entry n is n/255; for
		/// example, 51 gives 0.2.
		/// </summary>
		public static void Init() {
			if (sColorCvt == null) {
				sColorCvt = new float[256];
				for( int n = 0; n < 256; n++ ) {
					sColorCvt[n] = n / 255.0f;
				}
			}
		}

		/// <summary>
		/// CPU-side staging for one batch: per quad, 12 position floats, 8 UV floats and 4 colours,
		/// plus an index list built once.
		/// </summary>
		private struct BuffStruct {
			public VertexBuffer vertexBuffer;

			public float[] vertex;
			public float[] texCoord;
			public UByte4N[] color;
			public ushort[] indices;

			public void Init(int max) {
				vertex   = new float[max * 4 * 3];
				texCoord = new float[max * 4 * 2];
				color    = new UByte4N[max * 4];
				indices  = new ushort[max*6];
				// Quad i owns vertices 4i..4i+3 and indices 6i..6i+5, which form triangles
				// (4i,4i+1,4i+2) and (4i+1,4i+2,4i+3); for i=2 that is 8,9,10 and 9,10,11. The
				// Draw overloads write corners as top-left, bottom-left, top-right, bottom-right
				// to match.
				for( int i = 0; i < max; i++ ) {
					int index = i*6;
					ushort vert = (ushort)(i*4);
					indices[index + 0] = vert;
					indices[index + 1] = (ushort)(vert+1);
					indices[index + 2] = (ushort)(vert+2);
					indices[index + 3] = (ushort)(vert+1);
					indices[index + 4] = (ushort)(vert+2);
					indices[index + 5] = (ushort)(vert+3);
				}

				int vertCount = max * 4;
				int indicesCount = max * 6;
				var formats = new VertexFormat[] {
					VertexFormat.Float3, VertexFormat.UShort2N, VertexFormat.UByte4N};
				vertexBuffer = new VertexBuffer(vertCount, indicesCount, formats);
				vertexBuffer.SetIndices(indices);
			}
		}
		private BuffStruct mBuffer;

		/// <summary>
		/// The texture last bound to unit 0. Begin and End don't clear it, so a frame whose first
		/// sprite uses that same texture skips SetTexture.
		/// </summary>
		private Texture2D mTexture;
		/// <summary>
		/// The number of quads queued since the last flush, which is also the slot the next Draw
		/// writes.
		/// </summary>
		private int	mIndex;
		private Vector2 mOffset;
		public Vector2 Offset { get { return mOffset; } }

		public FastSpriteBatch(GraphicsContext graphics, DrawCallback callback = null)
		{
			mGraphics = graphics;

			// Integer halves of the screen size minus 320 and 240 centre a 640x480 area; on a
			// 960x544 screen the offset is (160, 32).
			mOffset = new Vector2( graphics.Screen.Width/2-320, graphics.Screen.Height/2-240);

			// Alpha blending is set once for the whole context, not per batch: colour =
			// src*srcAlpha + dst*(1-srcAlpha).
			mGraphics.Enable(EnableMode.Blend);
			mGraphics.SetBlendFunc(BlendFuncMode.Add,BlendFuncFactor.SrcAlpha,BlendFuncFactor.OneMinusSrcAlpha);
			mShader = new ShaderProgram("/Application/shaders/Sprite.cgx");
			mShader.SetUniformBinding(0, "u_WorldMatrix");

			mBuffer.Init(INDEX_MAX);
		}

		public void Begin(ref Matrix4 matrix) {
			// Zeroing the count drops any quads not yet flushed, so each Begin needs a matching
			// End before the next Begin.
			mIndex = 0;
			mGraphics.SetShaderProgram(mShader);
			mShader.SetUniformValue(0, ref matrix);
		}

		public void Begin() {
			ImageRect rectScreen = mGraphics.Screen.Rectangle;
			// Maps pixels to clip space by scaling x by 2/width and y by -2/height, then shifting
			// by (-1, 1). Pixel (0,0) lands at the top-left corner (-1,1) and (width,height) lands
			// at (1,-1).
			Matrix4 matrix = new Matrix4(
				2f/rectScreen.Width,       0.0f, 0.0f, 0.0f,
				0.0f, -2f/rectScreen.Height, 0.0f, 0.0f,
				0.0f,                  0.0f, 1.0f, 0.0f,
				-1.0f,                  1.0f, 0.0f, 1.0f
			);
			Begin(ref matrix);
		}

		public void End() {
			DrawBuffer();
		}

		private void DrawBuffer() {
			// An empty batch issues no upload or draw. Only the first mIndex*4 vertices of each
			// stream are uploaded, and 6 per quad are drawn to cover its two triangles. Resetting
			// mIndex lets the arrays be reused.
			if( mIndex > 0 ) {
				mBuffer.vertexBuffer.SetVertices(0, mBuffer.vertex  , 0, 0, mIndex * 4);
				mBuffer.vertexBuffer.SetVertices(1, mBuffer.texCoord, 0, 0, mIndex * 4);
				mBuffer.vertexBuffer.SetVertices(2, mBuffer.color   , 0, 0, mIndex * 4);
				mGraphics.SetVertexBuffer(0, mBuffer.vertexBuffer);
				mGraphics.DrawArrays(DrawMode.Triangles, 0,  6 * mIndex);
				mIndex = 0;
			}
		}

		public void Draw(
			CELL			cell,
			float			x,
			float			y,
			float			scale,
			float			z
			) {

			// All quads in a batch share one texture, so a texture change first draws what was
			// queued with the old one.
			if (mTexture != cell.tex) {
				DrawBuffer();
				mTexture = cell.tex;
				mGraphics.SetTexture(0, mTexture);
			}


			x += mOffset.X;
			y += mOffset.Y;

			{// UV
				int i2 = mIndex<<3;
				mBuffer.texCoord[i2+0] = cell.tu0;
				mBuffer.texCoord[i2+2] = cell.tu0;
				mBuffer.texCoord[i2+4] = cell.tu1;
				mBuffer.texCoord[i2+6] = cell.tu1;
				mBuffer.texCoord[i2+1] = cell.tv0;
				mBuffer.texCoord[i2+3] = cell.tv1;
				mBuffer.texCoord[i2+5] = cell.tv0;
				mBuffer.texCoord[i2+7] = cell.tv1;
			}
			{// vertex
				int i3 = mIndex*12;
				// The pivot scales with the sprite, so cx=16 at scale 2 places the quad 32 pixels
				// left of x.
				float	ox = cell.cx * scale;
				float	oy = cell.cy * scale;
				x -= ox;
				y -= oy;

				mBuffer.vertex[i3+ 0] = mBuffer.vertex[i3+ 3] = x;
				mBuffer.vertex[i3+ 6] = mBuffer.vertex[i3+ 9] = x + cell.w * scale;
				mBuffer.vertex[i3+ 1] = mBuffer.vertex[i3+ 7] = y;
				mBuffer.vertex[i3+ 4] = mBuffer.vertex[i3+10] = y + cell.h * scale;
				mBuffer.vertex[i3+ 2] = mBuffer.vertex[i3+ 5] = mBuffer.vertex[i3+ 8] = mBuffer.vertex[i3+11] = z;
			}

			{// color
				int i4 = mIndex<<2;
				for (int n = 0; n < 4; n++) {
					mBuffer.color[i4].X.Bits = 0xff;
					mBuffer.color[i4].Y.Bits = 0xff;
					mBuffer.color[i4].Z.Bits = 0xff;
					mBuffer.color[i4].W.Bits = 0xff;
					i4++;
				}
			}

			// The pre-increment counts this quad. At 512 the batch is flushed and mIndex returns
			// to 0, so the next write never passes the array ends.
			if (++mIndex >= INDEX_MAX) DrawBuffer();
		}

		public void Draw(
			Texture2D		texture,
			Vector2			position,
			Rectangle		srcRect,
			Color			color,
			Vector2			center,
			Vector2			scale,
			float			layerDepth
			) {

			if (mTexture != texture) {
				DrawBuffer();
				mTexture = texture;
				mGraphics.SetTexture(0, mTexture);
			}


			position.X += mOffset.X;
			position.Y += mOffset.Y;

			{// UV
				int i2 = mIndex<<3;
				// The cast to float avoids integer division: srcRect.X=32 on a 128-wide texture
				// gives 0.25 rather than 0.
				float pu0 = (float)srcRect.X/texture.Width;
				float pu1 = (float)(srcRect.X+srcRect.Width)/texture.Width;
				float pv0 = (float)srcRect.Y/texture.Height;
				float pv1 = (float)(srcRect.Y+srcRect.Height)/texture.Height;

				mBuffer.texCoord[i2+0] = pu0;
				mBuffer.texCoord[i2+2] = pu0;
				mBuffer.texCoord[i2+4] = pu1;
				mBuffer.texCoord[i2+6] = pu1;
				mBuffer.texCoord[i2+1] = pv0;
				mBuffer.texCoord[i2+3] = pv1;
				mBuffer.texCoord[i2+5] = pv0;
				mBuffer.texCoord[i2+7] = pv1;
			}
			{// vertex
				int i3 = mIndex*12;
				float	ox = center.X * scale.X;
				float	oy = center.Y * scale.Y;
				float	xa = position.X - ox;
				float	ya = position.Y - oy;

				mBuffer.vertex[i3+ 0] = mBuffer.vertex[i3+ 3] = xa;
				mBuffer.vertex[i3+ 6] = mBuffer.vertex[i3+ 9] = xa + srcRect.Width * scale.X;
				mBuffer.vertex[i3+ 1] = mBuffer.vertex[i3+ 7] = ya;
				mBuffer.vertex[i3+ 4] = mBuffer.vertex[i3+10] = ya + srcRect.Height * scale.Y;
				mBuffer.vertex[i3+ 2] = mBuffer.vertex[i3+ 5] = mBuffer.vertex[i3+ 8] = mBuffer.vertex[i3+11] = layerDepth;
			}

			{// color
				int i4 = mIndex<<2;
				for (int n = 0; n < 4; n++) {
					mBuffer.color[i4].X.Bits = color.R;
					mBuffer.color[i4].Y.Bits = color.G;
					mBuffer.color[i4].Z.Bits = color.B;
					mBuffer.color[i4].W.Bits = color.A;
					i4++;
				}
			}

			if (++mIndex >= INDEX_MAX) DrawBuffer();
		}



		public delegate void DrawCallback(bool begin, string label, Color color);

		public void Draw(
			Texture2D		texture,
			Vector2			position,
			Rectangle		srcRect,
			Color			color,
			float			rotation,
			Vector2			center,
			Vector2			scale,
			SpriteEffects	effects,
			float			layerDepth
			) {

			if (mTexture != texture) {
				DrawBuffer();
				mTexture = texture;
				mGraphics.SetTexture(0, mTexture);
			}

			position.X += mOffset.X;
			position.Y += mOffset.Y;

			{// UV
				int i2 = mIndex<<3;

				float   pu0;
				float   pu1;
				// Flipping swaps the two U values, so the left corners sample the right edge. For
				// srcRect X=32 and Width=16 on a 128-wide texture, this gives pu0=0.375 and
				// pu1=0.25 instead of 0.25 and 0.375.
				if ((effects & SpriteEffects.FlipHorizontally) != 0 ) {
					pu1 = (float)srcRect.X/texture.Width;
					pu0 = (float)(srcRect.X+srcRect.Width)/texture.Width;
				} else {
					pu0 = (float)srcRect.X/texture.Width;
					pu1 = (float)(srcRect.X+srcRect.Width)/texture.Width;
				}

				float pv0;
				float pv1;
				if ((effects & SpriteEffects.FlipVertically) != 0 ) {
					pv1 = (float)srcRect.Y/texture.Height;
					pv0 = (float)(srcRect.Y+srcRect.Height)/texture.Height;
				} else {
					pv0 = (float)srcRect.Y/texture.Height;
					pv1 = (float)(srcRect.Y+srcRect.Height)/texture.Height;
				}

				mBuffer.texCoord[i2+0] = pu0;
				mBuffer.texCoord[i2+2] = pu0;
				mBuffer.texCoord[i2+4] = pu1;
				mBuffer.texCoord[i2+6] = pu1;
				mBuffer.texCoord[i2+1] = pv0;
				mBuffer.texCoord[i2+3] = pv1;
				mBuffer.texCoord[i2+5] = pv0;
				mBuffer.texCoord[i2+7] = pv1;
			}
			{// vertex
				int i3 = mIndex*12;
				float	ox = center.X * scale.X;
				float	oy = center.Y * scale.Y;

				// Each corner's offset from the pivot (-ox or ox2, -oy or oy2) is rotated by the
				// angle and added to position. With rotation π/2, ox=oy=0 and a 10-pixel width,
				// the top-right offset (10,0) becomes (0,10), so on this y-down screen positive
				// angles turn clockwise.
				if (rotation != 0) {
					// These are the distances from the pivot to the right and bottom edges, in
					// scaled pixels.
					float ox2 = srcRect.Width * scale.X - ox;
					float oy2 = srcRect.Height * scale.Y - oy;
					float sin_w = FMath.Sin(rotation);
					float cos_w = FMath.Cos(rotation);
					float leftX = -ox * cos_w + position.X;
					float leftY = -ox * sin_w + position.Y;
					float topSin =  oy * sin_w;
					float topCos =  oy * cos_w;
					float rightY = ox2 * sin_w + position.Y;
					float rightX = ox2 * cos_w + position.X;
					float bottomSin = oy2 * sin_w;
					float bottomCos = oy2 * cos_w;
					mBuffer.vertex[i3   ] = leftX + topSin;
					mBuffer.vertex[i3+ 1] = leftY - topCos;
					mBuffer.vertex[i3+ 3] = leftX - bottomSin;
					mBuffer.vertex[i3+ 4] = leftY + bottomCos;
					mBuffer.vertex[i3+ 6] = rightX + topSin;
					mBuffer.vertex[i3+ 7] = rightY - topCos;
					mBuffer.vertex[i3+ 9] = rightX - bottomSin;
					mBuffer.vertex[i3+10] = rightY + bottomCos;
				} else {
					float xa = position.X - ox;
					float ya = position.Y - oy;

					mBuffer.vertex[i3+ 0] = mBuffer.vertex[i3+ 3] = xa;
					mBuffer.vertex[i3+ 6] = mBuffer.vertex[i3+ 9] = xa + srcRect.Width * scale.X;
					mBuffer.vertex[i3+ 1] = mBuffer.vertex[i3+ 7] = ya;
					mBuffer.vertex[i3+ 4] = mBuffer.vertex[i3+10] = ya + srcRect.Height * scale.Y;
				}

				mBuffer.vertex[i3+ 2] = mBuffer.vertex[i3+ 5] = mBuffer.vertex[i3+ 8] = mBuffer.vertex[i3+11] = layerDepth;
			}

			{// color
				int i4 = mIndex<<2;
				for (int n = 0; n < 4; n++) {
					mBuffer.color[i4].X.Bits = color.R;
					mBuffer.color[i4].Y.Bits = color.G;
					mBuffer.color[i4].Z.Bits = color.B;
					mBuffer.color[i4].W.Bits = color.A;
					i4++;
				}
			}

			if (++mIndex >= INDEX_MAX) DrawBuffer();
		}



		protected struct Vertex {
			public float x, y, z;
			public UByte4N Color;
			public UShort2N UV;
		}

		protected struct SpritePrim {
			public Vertex V0;
			public Vertex V1;
			public Vertex V2;
			public Vertex V3;
		}
	}
}
