// Stand-in for the PlayStation Mobile sample code Sce.Pss.Utility.SimpleSprite: one textured quad.
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Sce.Pss.Utility
{
	public class SimpleSprite
	{
		readonly GraphicsContext mGraphics;
		readonly Texture2D mTexture;
		readonly VertexBuffer mVertices = new VertexBuffer( 4, 0, VertexFormat.Float3, VertexFormat.Float2 );

		public Vector3 Position;

		public SimpleSprite( GraphicsContext graphics, Texture2D texture )
		{
			mGraphics = graphics;
			mTexture = texture;
		}

		public void Render()
		{
			float x = Position.X, y = Position.Y, w = mTexture.Width, h = mTexture.Height;
			mVertices.SetVertices( 0, new float[] { x, y, 0, x, y + h, 0, x + w, y, 0, x + w, y + h, 0 } );
			mVertices.SetVertices( 1, new float[] { 0, 0, 0, 1, 1, 0, 1, 1 } );
			mGraphics.SetTexture( 0, mTexture );
			mGraphics.SetVertexBuffer( 0, mVertices );
			mGraphics.DrawArrays( DrawMode.Triangles, 0, 4 );
		}
	}
}
