/*
 * Batches textured quads into shared float arrays and sends them to the Sce GraphicsContext, one
 * draw call for each run of sprites that share a texture. Init must run once before any Draw that
 * takes a Color, because those Draws read the static byte-to-float table it builds. After
 * construction, Begin resets the batch and loads a matrix into the shader. Each Draw writes one
 * quad's positions, texture coordinates and colors at slot mIndex, shifted by Offset. DrawBuffer
 * uploads and draws the pending quads when the texture changes, when 512 quads are queued, or when
 * End is called.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace Microsoft.Xna.Framework.Graphics
{
	//--------------------------------------------------------------------------------------------------
	//! SpriteBatch
	//--------------------------------------------------------------------------------------------------
	public class SpriteBatch
	{
		/// <summary>
		/// Capacity of one batch in quads. At 4 vertices and 6 indices per quad, 512 quads need
		/// 2048 vertices, and the highest index, 2047, fits the ushort index array.
		/// </summary>
		private const int INDEX_MAX = 512;

		//----------
		//ݒ
		//----------
		private ShaderProgram mShader;
		/// <summary>
		/// Receives the blend state, shader, texture, vertex buffer and draw calls. The caller
		/// supplies it and this class never replaces it.
		/// </summary>
		private GraphicsContext mGraphics;

		/// <summary>
		/// Maps a color byte 0–255 to a float in 0–1 for the color stream; for example, 128 becomes
		/// about 0.502. It stays null until Init runs.
		/// </summary>
		private static float[] sColorCvt;

		// 1traianglefanQbit̂
		private BuffStruct mBuffer;
		/// <summary>
		/// Texture bound for the quads now queued. A Draw with a different texture flushes the
		/// queue before binding its own. Begin does not clear this field, so it carries over
		/// between batches.
		/// </summary>
		private Texture2D mTexture;
		/// <summary>
		/// Number of quads queued since the last flush. It picks the slot each Draw writes and sets
		/// the vertex count DrawBuffer uploads.
		/// </summary>
		private int mIndex;

		//----------
		//ePIXCeBa̍pelŎw肵AXtZbgIɍsD
		//AgĂ銎ߋɎsȂ΂Ȃѻ|W独ʂΉedeO.
		//----------
		private Vector2 mOffset;

		//--------------------------------------------------------------------------------------------------
		//! \bh
		//--------------------------------------------------------------------------------------------------
		public static void Init()
		{
			// Builds the table only once; later calls keep the existing array.
			if( sColorCvt == null )
			{
				sColorCvt = new float[256];
				for( int i = 0; i < 256; ++i )
					sColorCvt[i] = i / 255f;
			}
		}

		/// <summary>
		/// Offset added to every position passed to Draw. It is set only in the constructor.
		/// </summary>
		public Vector2 Offset
		{
			get
			{
				return mOffset;
			}
		}

		// Callback:gvObÑgp̃Rs[Ői[X.
		// (r[able, label, color)
		public delegate void DrawCallback( bool begin, string label, Color color );

		//--------------------------------------------------------------------------------------------------
		//! RXgN^
		//--------------------------------------------------------------------------------------------------
		public SpriteBatch( GraphicsContext graphics, DrawCallback callback = null )
		{
			mGraphics = graphics;

			// Centers a 640×480 layout on the screen. A 960×544 screen gives (480 − 320, 272 −
			// 240) = (160, 32). The halves use integer division before the subtraction.
			mOffset = new Vector2( graphics.Screen.Width / 2 - 320, graphics.Screen.Height / 2 - 240 );

			//Ý
			mGraphics.Enable( EnableMode.Blend );
			// Standard alpha blending: result = source × source alpha + destination × (1 − source
			// alpha). A sprite with alpha 0.25 keeps three quarters of what is behind it.
			mGraphics.SetBlendFunc( BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha );
			mShader = new ShaderProgram("/Application/shaders/Sprite.cgx");
			// Binds uniform slot 0 to u_WorldMatrix so that Begin can set the matrix by index.
			mShader.SetUniformBinding(0, "u_WorldMatrix");

			// obt@
			mBuffer.Init( INDEX_MAX );
		}

		//--------------------------------------------------------------------------------------------------
		//! NX
		//--------------------------------------------------------------------------------------------------
		public class CELL
		{
			/// <summary>
			/// Texture the cell is cut from. Draw compares it by reference to decide whether to
			/// flush.
			/// </summary>
			public Texture2D tex;
			/// <summary>
			/// Quad size in pixels before scaling.
			/// </summary>
			public float w, h;
			/// <summary>
			/// Top-left texture coordinates, used unchanged. The other Draw overloads instead
			/// divide srcRect by the texture size.
			/// </summary>
			public float tu0, tv0;
			/// <summary>
			/// Bottom-right texture coordinates, used unchanged.
			/// </summary>
			public float tu1, tv1;
			/// <summary>
			/// Pivot in unscaled pixels. Draw scales it and subtracts it from the position, so this
			/// point of the quad lands on (x, y).
			/// </summary>
			public float cx, cy;
		};

		//--------------------------------------------------------------------------------------------------
		//! \bh
		//--------------------------------------------------------------------------------------------------
		public void Begin( ref Matrix4 matrix )
		{
			// ݒ
			mIndex = 0;
			// The shader must be current before its uniform is set and before DrawBuffer draws.
			// Resetting mIndex just above drops any quads left unflushed by an earlier Begin that
			// had no End.
			mGraphics.SetShaderProgram( mShader );
			mShader.SetUniformValue(0, ref matrix);
		}

		/// <summary>
		/// Builds a pixel-space projection for the whole screen and passes it to Begin(ref).
		/// </summary>
		public void Begin()
		{
			ImageRect r = mGraphics.Screen.Rectangle;
			// Maps pixel x 0..W to −1..1 and pixel y 0..H to 1..−1, so y grows downward: x' = 2x/W
			// − 1 and y' = 1 − 2y/H. On a 960-wide screen, x = 480 gives 0, and y = 0 gives the
			// top edge at 1.
			Matrix4 m =	new Matrix4(
						 2f / r.Width, 0f, 0f, 0f,
						 0f, -2f / r.Height, 0f, 0f,
						 0f, 0f, 1f, 0f,
						 -1f, 1f, 0f, 1f);

			Begin( ref m );
		}

		//--------------------------------------------------------------------------------------------------
		//! \bh
		//--------------------------------------------------------------------------------------------------
		public void End()
		{
			// Flushes the remaining quads. Without this call, anything queued since the last
			// automatic flush is never drawn.
			DrawBuffer();
		}

		//--------------------------------------------------------------------------------------------------
		//! `
		//--------------------------------------------------------------------------------------------------
		private void DrawBuffer()
		{
			// An empty batch makes no upload and no draw call.
			if( mIndex > 0 )
			{
				// Uploads only the 4 × mIndex vertices in use, into stream 0 (xyz), stream 1 (uv)
				// and stream 2 (rgba). These match the formats declared in BuffStruct.Init.
				mBuffer.vertexBuffer.SetVertices( 0, mBuffer.vertex, 0, 0, mIndex * 4 );
				mBuffer.vertexBuffer.SetVertices( 1, mBuffer.texCoord, 0, 0, mIndex * 4 );
				mBuffer.vertexBuffer.SetVertices( 2, mBuffer.color, 0, 0, mIndex * 4 );

				mGraphics.SetVertexBuffer( 0, mBuffer.vertexBuffer );
				// Draws 6 × mIndex entries of the prebuilt index list, two triangles per quad. For
				// example, 3 queued quads upload 12 vertices and draw 18 indices.
				mGraphics.DrawArrays( DrawMode.Triangles, 0, 6 * mIndex );

				// Resetting the count lets the next Draw start again at slot 0 while the same
				// texture stays bound.
				mIndex = 0;
			}
		}

		//--------------------------------------------------------------------------------------------------
		//! DrawHNx
		//--------------------------------------------------------------------------------------------------
		public void Draw( CELL cell, float x, float y, float scale, float z )
		{
			// Every quad in a batch uses texture unit 0. A texture change therefore first draws
			// the quads queued with the old texture.
			if( mTexture != cell.tex )
			{
				DrawBuffer();
				mTexture = cell.tex;
				mGraphics.SetTexture( 0, mTexture );
			}

			// Moves the point into the centered 640×480 area that Offset describes.
			x += mOffset.X;
			y += mOffset.Y;

			//--------------------
			// UVݒ.
			//--------------------
			int idx = mIndex << 3;
			float[] uv = mBuffer.texCoord;
			float t;

			t = cell.tu0;
			uv[	idx +  0	] = t;
			uv[	idx +  2	] = t;

			t = cell.tu1;
			uv[	idx +  4	] = t;
			uv[	idx +  6	] = t;

			t = cell.tv0;
			uv[	idx +  1	] = t;
			uv[	idx +  5	] = t;

			t = cell.tv1;
			uv[	idx +  3	] = t;
			uv[	idx +  7	] = t;

			//--------------------
			// _WݒB.
			//--------------------
			float cx, cy;
			// The pivot scales with the quad. For example, cx = 16 at scale 2 moves the quad 32
			// pixels left, so the pivot stays on x.
			cx = cell.cx * scale;
			cy = cell.cy * scale;
			x -= cx;
			y -= cy;

			// Each quad holds 12 position floats (xyz for 4 vertices).
			idx = mIndex * 12;
			float[] vtx = mBuffer.vertex;
			vtx[	idx +  0	] = x;
			vtx[	idx +  3	] = x;
			vtx[	idx +  6	] = x + cell.w * scale;
			vtx[	idx +  9	] = x + cell.w * scale;

			vtx[	idx +  1	] = y;
			vtx[	idx +  4	] = y + cell.h * scale;
			vtx[	idx +  7	] = y;
			vtx[	idx + 10	] = y + cell.h * scale;

			vtx[	idx +  2	] = vtx[ idx +  5 ] = vtx[ idx +  8 ] = vtx[ idx + 11 ] = z;	// z

			//--------------------
			// Jener㏸
			//--------------------
			idx = mIndex << 4;	// * 16
			// Writes 1f into all 16 color floats (rgba for 4 vertices), which makes this quad
			// opaque white.
			for( int i = 0 ; i < 16 ; ++i )
			{
				mBuffer.color[ idx++ ] = 1f;
			}

			//--------------------
			// `Obt@.
			//--------------------
			if( ++mIndex >= INDEX_MAX )
			{
				// Draws a full batch at once, so the next quad starts at slot 0 and never writes
				// past the arrays.
				DrawBuffer();
			}
		}

		//--------------------------------------------------------------------------------------------------
		//! DrawHP
		//--------------------------------------------------------------------------------------------------
		public void Draw( Texture2D texture, Vector2 position, Rectangle srcRect,
						Color color, Vector2 center, Vector2 scale, float layerDepth )
		{
			if( mTexture != texture )
			{
				DrawBuffer();
				mTexture = texture;
				mGraphics.SetTexture( 0, mTexture );
			}
			position.X += mOffset.X;
			position.Y += mOffset.Y;

			//--------------------
			// UVݒ.
			//--------------------
			int idx = mIndex << 3;
			float[] uv = mBuffer.texCoord;
			float t;

			// Converts the source rectangle from texels to the 0..1 range. x = 64 on a 256-wide
			// texture gives u = 0.25; the float cast keeps the division from truncating.
			t = (float)srcRect.X / texture.Width;
			uv[ 	idx +  0		] = t;
			uv[ 	idx +  2		] = t;

			t = (float)( srcRect.X + srcRect.Width ) / texture.Width;
			uv[ 	idx +  4		] = t;
			uv[ 	idx +  6		] = t;

			t = (float)srcRect.Y / texture.Height;
			uv[ 	idx +  1		] = t;
			uv[ 	idx +  5		] = t;

			t = (float)( srcRect.Y + srcRect.Height ) / texture.Height;
			uv[ 	idx +  3		] = t;
			uv[ 	idx +  7		] = t;

			//--------------------
			// _WݒB.
			//--------------------
			float cx, cy;
			// The quad spans srcRect size × scale, starting from the position minus this scaled
			// pivot.
			cx = center.X * scale.X;
			cy = center.Y * scale.Y;
			float x, y;
			x = position.X - cx;
			y = position.Y - cy;

			idx = mIndex * 12;
			float[] vtx = mBuffer.vertex;
			vtx[	idx +  0	] = x;
			vtx[	idx +  3	] = x;
			vtx[	idx +  6	] = x + srcRect.Width * scale.X;
			vtx[	idx +  9	] = x + srcRect.Width * scale.X;

			vtx[	idx +  1	] = y;
			vtx[	idx +  4	] = y + srcRect.Height * scale.Y;
			vtx[	idx +  7	] = y;
			vtx[	idx + 10	] = y + srcRect.Height * scale.Y;

			vtx[	idx +  2	] = vtx[ idx +  5 ] = vtx[ idx +  8 ] = vtx[ idx + 11 ] = layerDepth;	// z

			//--------------------
			// Jener㏸
			//--------------------
			idx = mIndex << 4;	// * 16
			for( int i = 0 ; i < 16 ; i += 4 )
			{
				// Gives all four vertices the same color. Init must have run, or sColorCvt is null
				// here.
				mBuffer.color[ idx + 0 ] = sColorCvt[ color.R ];
				mBuffer.color[ idx + 1 ] = sColorCvt[ color.G ];
				mBuffer.color[ idx + 2 ] = sColorCvt[ color.B ];
				mBuffer.color[ idx + 3 ] = sColorCvt[ color.A ];
				idx += 4;
			}

			//--------------------
			// `Obt@.
			//--------------------
			if( ++mIndex >= INDEX_MAX )
			{
				DrawBuffer();
			}
		}

		//--------------------------------------------------------------------------------------------------
		//! DrawHP(Full)
		//--------------------------------------------------------------------------------------------------
		public void Draw( Texture2D texture, Vector2 position, Rectangle srcRect, Color color,
						float rotation, Vector2 center, Vector2 scale,
						SpriteEffects effects, float layerDepth )
		{
			if( mTexture != texture )
			{
				DrawBuffer();
				mTexture = texture;
				mGraphics.SetTexture( 0, mTexture );
			}
			position.X += mOffset.X;
			position.Y += mOffset.Y;

			//--------------------
			// UVݒ.
			//--------------------
			int idx = mIndex << 3;
			float[] uv = mBuffer.texCoord;

			float u0, u1;
			// A horizontal flip swaps u0 and u1, so the left corners sample the right edge of the
			// source rectangle.
			if( ( effects & SpriteEffects.FlipHorizontally ) != 0 )
			{
				u0 = (float)( srcRect.X + srcRect.Width ) / texture.Width;
				u1 = (float)srcRect.X / texture.Width;
			}
			else
			{
				u0 = (float)( srcRect.X ) / texture.Width;
				u1 = (float)( srcRect.X + srcRect.Width ) / texture.Width;
			}

			float v0, v1;
			// A vertical flip swaps v0 and v1 in the same way.
			if( ( effects & SpriteEffects.FlipVertically ) != 0 )
			{
				v0 = (float)( srcRect.Y + srcRect.Height ) / texture.Height;
				v1 = (float)srcRect.Y / texture.Height;
			}
			else
			{
				v0 = (float)( srcRect.Y ) / texture.Height;
				v1 = (float)( srcRect.Y + srcRect.Height ) / texture.Height;
			}

			float t;
			t = u0;
			uv[ 	idx +  0		] = t;
			uv[ 	idx +  2		] = t;

			t = u1;
			uv[ 	idx +  4		] = t;
			uv[ 	idx +  6		] = t;

			t = v0;
			uv[ 	idx +  1		] = t;
			uv[ 	idx +  5		] = t;

			t = v1;
			uv[ 	idx +  3		] = t;
			uv[ 	idx +  7		] = t;

			//--------------------
			// _WݒB.
			//--------------------
			float cx, cy;
			cx = center.X * scale.X;
			cy = center.Y * scale.Y;

			idx = mIndex * 12;
			float[] vtx = mBuffer.vertex;

			// Only a nonzero rotation computes sine and cosine. The else branch builds the same
			// axis-aligned quad as the simpler overload.
			if( rotation != 0 )
			{
				// cxx and cyy are the distances from the scaled pivot to the right and bottom
				// edges, while cx and cy reach the left and top edges. For example, width 32,
				// scale 1 and center 8 give cx = 8 and cxx = 24.
				float cxx = srcRect.Width * scale.X - cx;
				float cyy = srcRect.Height * scale.Y - cy;

				float cos, sin;
				sin = FMath.Sin( rotation );
				cos = FMath.Cos( rotation );

				// Each corner offset (dx, dy) from the pivot is rotated to (dx·cos − dy·sin,
				// dx·sin + dy·cos) and added to position. These terms are the shared parts for dx
				// = −cx or cxx and dy = −cy or cyy.
				float leftX = -cx * cos + position.X;
				float topSin = cy * sin;
				float leftY = -cx * sin + position.Y;
				float topCos = cy * cos;

				float bottomSin = cyy * sin;
				float bottomCos = cyy * cos;

				float rightX = cxx * cos + position.X;
				float rightY = cxx * sin + position.Y;

				// Top-left corner, with dx = −cx and dy = −cy. At rotation π/2 (cos 0, sin 1) it
				// lands at (position.X + cy, position.Y − cx).
				vtx[	idx +  0	] = leftX +topSin;
				vtx[	idx +  1	] = leftY -topCos;
				// Bottom-left corner, with dx = −cx and dy = cyy.
				vtx[	idx +  3	] = leftX -bottomSin;
				vtx[	idx +  4	] = leftY +bottomCos;

				// The right corners use dx = cxx, top then bottom, keeping the same corner order
				// as the UVs.
				vtx[	idx +  6	] = rightX +topSin;
				vtx[	idx +  7	] = rightY -topCos;
				vtx[	idx +  9	] = rightX -bottomSin;
				vtx[	idx + 10	] = rightY +bottomCos;
			}
			else
			{
				float x = position.X - cx;
				float y = position.Y - cy;

				vtx[	idx +  0	] = x;
				vtx[	idx +  3	] = x;
				vtx[	idx +  6	] = x + srcRect.Width * scale.X;
				vtx[	idx +  9	] = x + srcRect.Width * scale.X;

				vtx[	idx +  1	] = y;
				vtx[	idx +  4	] = y + srcRect.Height * scale.Y;
				vtx[	idx +  7	] = y;
				vtx[	idx + 10	] = y + srcRect.Height * scale.Y;
			}

			// One depth for the whole quad, written as the z of each of its four corners.
			vtx[	idx +  2	] = vtx[ idx +  5 ] = vtx[ idx +  8 ] = vtx[ idx + 11 ] = layerDepth;	// z

			//--------------------
			// Jener㏸
			//--------------------
			idx = mIndex << 4;	// * 16
			for( int i = 0 ; i < 16 ; i += 4 )
			{
				mBuffer.color[ idx + 0 ] = sColorCvt[ color.R ];
				mBuffer.color[ idx + 1 ] = sColorCvt[ color.G ];
				mBuffer.color[ idx + 2 ] = sColorCvt[ color.B ];
				mBuffer.color[ idx + 3 ] = sColorCvt[ color.A ];
				idx += 4;
			}

			//--------------------
			// `Obt@.
			//--------------------
			if( ++mIndex >= INDEX_MAX )
			{
				DrawBuffer();
			}
		}

		//--------------------------------------------------------------------------------------------------
		//! obt@
		//--------------------------------------------------------------------------------------------------
		private struct BuffStruct
		{
			/// <summary>
			/// One vertex buffer reused by every flush. DrawBuffer overwrites its first 4 × mIndex
			/// vertices.
			/// </summary>
			public VertexBuffer vertexBuffer;
			/// <summary>
			/// Positions as xyz per vertex, 12 floats per quad, uploaded as stream 0.
			/// </summary>
			public float[] vertex;
			/// <summary>
			/// Texture coordinates as u, v per vertex, 8 floats per quad, uploaded as stream 1.
			/// </summary>
			public float[] texCoord;
			/// <summary>
			/// Colors as r, g, b, a per vertex, 16 floats per quad, uploaded as stream 2.
			/// </summary>
			public float[] color;
			public ushort[] indices;

			/// <summary>
			/// Sizes every array for max quads and fills the index list once, because the index
			/// pattern is the same for every batch.
			/// </summary>
			public void Init( int max )
			{
				// Indexf[^
				indices = new ushort[ max * 6 ];
				for( int i = 0 ; i < max ; ++i )
				{
					// Quad i uses vertices 4i..4i+3 and indices 6i..6i+5. For i = 1 the triangles
					// are (4,5,6) and (5,6,7): top-left, bottom-left, top-right, then bottom-left,
					// top-right, bottom-right.
					int p = i * 6;
					ushort q = (ushort)( i * 4 );
					indices[ p + 0 ] = q;
					indices[ p + 1 ] = (ushort)( q + 1 );
					indices[ p + 2 ] = (ushort)( q + 2 );
					indices[ p + 3 ] = (ushort)( q + 1 );
					indices[ p + 4 ] = (ushort)( q + 2 );
					indices[ p + 5 ] = (ushort)( q + 3 );
				}

				// VertexBuffer
				vertex = new float[ max * 12 ];
				texCoord = new float[ max * 8 ];
				color = new float[ max * 16 ];

				int vertexNum = 4 * max;
				int indexNum = 6 * max;
				// Three streams, in the order the Draw methods fill them: Float3 position, Float2
				// texture coordinate, Float4 color.
				VertexFormat[] attrib = new VertexFormat[ 3 ];
				attrib[ 0 ] = VertexFormat.Float3;
				attrib[ 1 ] = VertexFormat.Float2;
				attrib[ 2 ] = VertexFormat.Float4;
				vertexBuffer = new VertexBuffer( vertexNum, indexNum, attrib );
				// The indices are uploaded here once; DrawBuffer re-uploads only vertex data.
				vertexBuffer.SetIndices(indices);
			}
		}



		//--------------------------------------------------------------------------------------------------
		//! ɗpɏd݂
		//--------------------------------------------------------------------------------------------------
		public struct Vertex
		{
			public Vector3 Position;
			public Vector2 UV;
			public Vector4 Color;
		};
		//--------------------------------------------------------------------------------------------------
		public struct SpritePrim
		{
			/// <summary>
			/// Four vertices make one quad, in the same corner order the Draw methods write.
			/// </summary>
			public Vertex V0;
			public Vertex V1;
			public Vertex V2;
			public Vertex V3;
		};
	}
}
