// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Graphics and Imaging.
// Nothing is drawn; the screen is the handheld's 960x544, and SwapBuffers paces frames at 60 Hz.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Sce.PlayStation.Core.Imaging
{
	public struct ImageRect
	{
		public int X, Y, Width, Height;

		public ImageRect( int x, int y, int width, int height ) { X = x; Y = y; Width = width; Height = height; }
	}
}

namespace Sce.PlayStation.Core.Graphics
{
	using Sce.PlayStation.Core.Imaging;

	public enum PixelFormat { None, Rgba }
	public enum TextureFilterMode { Nearest, Linear }
	public enum TextureWrapMode { ClampToEdge, Repeat }
	public enum EnableMode { None = 0, ScissorTest = 1, DepthTest = 2, Blend = 4, All = 7 }
	public enum BlendFuncMode { Add }
	public enum BlendFuncFactor { SrcAlpha, OneMinusSrcAlpha }
	public enum DepthFuncMode { GEqual }
	public enum DrawMode { Triangles }
	public enum VertexFormat { Float2, Float3, Float4, UShort2N, UByte4N }

	public struct UByteN { public byte Bits; }
	public struct UByte4N { public UByteN X, Y, Z, W; }
	public struct UShort2N { public ushort X, Y; }

	public class FrameBuffer
	{
		public int Width { get { return 960; } }
		public int Height { get { return 544; } }
		public ImageRect Rectangle { get { return new ImageRect( 0, 0, Width, Height ); } }
	}

	public class GraphicsCaps
	{
		/// <summary>
		/// Always 2048 here, where the real GraphicsCaps reports the device's own limit.
		/// </summary>
		public int MaxTextureSize { get { return 2048; } }
	}

	public class GraphicsContext
	{
		readonly Stopwatch mClock = Stopwatch.StartNew();
		long mFrame;

		public FrameBuffer Screen { get; } = new FrameBuffer();
		public GraphicsCaps Caps { get; } = new GraphicsCaps();

		public void Enable( EnableMode mode ) { }
		public void Disable( EnableMode mode ) { }
		public void SetScissor( int x, int y, int w, int h ) { }
		public void SetDepthFunc( DepthFuncMode mode, bool writeMask ) { }
		public void SetBlendFunc( BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst ) { }
		public void SetShaderProgram( ShaderProgram program ) { }
		public void SetTexture( int index, Texture2D texture ) { }
		public void SetVertexBuffer( int index, VertexBuffer buffer ) { }
		public void DrawArrays( DrawMode mode, int first, int count ) { }
		public void SetClearColor( int r, int g, int b, int a ) { }
		public void Clear() { }

		/// <summary>Waits for the next 1/60 s tick, like vsync, then moves the pad to its next frame.</summary>
		public void SwapBuffers()
		{
			mFrame++;
			// Frame n falls due n*1000/60 ms after start, so frame 3 is due at 50 ms; when more
			// than 100 ms late, the count jumps to the clock instead of rushing the missed frames.
			long wait = mFrame * 1000 / 60 - mClock.ElapsedMilliseconds;
			if( wait > 0 ) Thread.Sleep( (int)wait );
			else if( wait < -100 ) mFrame = mClock.ElapsedMilliseconds * 60 / 1000;
			Sce.PlayStation.Core.Input.GamePad.NextFrame();
		}
	}

	/// <summary>Keeps its size; width and height come from the PNG header, pixels are not decoded.</summary>
	public class Texture2D : IDisposable
	{
		public int Width { get; }
		public int Height { get; }

		public Texture2D( int width, int height, bool mipmap, PixelFormat format ) { Width = width; Height = height; }

		public Texture2D( string fileName, bool mipmap ) : this( File.ReadAllBytes( fileName ), mipmap ) { }

		public Texture2D( byte[] fileImage, bool mipmap )
		{
			if( fileImage.Length < 24 || fileImage[1] != 'P' || fileImage[2] != 'N' || fileImage[3] != 'G' )
				throw new ArgumentException( "not a PNG image" );
			Width = ReadBigEndian( fileImage, 16 );
			Height = ReadBigEndian( fileImage, 20 );
		}

		static int ReadBigEndian( byte[] b, int p )
		{
			return ( b[p] << 24 ) | ( b[p + 1] << 16 ) | ( b[p + 2] << 8 ) | b[p + 3];
		}

		/// <summary>
		/// Pixels are dropped here, where the real texture uploads them; Width and Height stay as
		/// constructed.
		/// </summary>
		public void SetPixels( int level, uint[] pixels, PixelFormat format ) { }
		public void SetFilter( TextureFilterMode filter ) { }
		public void SetWrap( TextureWrapMode wrap ) { }
		public void Dispose() { }
	}

	/// <summary>Keeps its path and reads nothing: the shader is the renderer's input.</summary>
	public class ShaderProgram
	{
		public string FileName { get; }

		public ShaderProgram( string fileName ) { FileName = fileName; }

		public void SetUniformBinding( int index, string name ) { }
		public void SetUniformValue( int index, ref Matrix4 value ) { }
	}

	public class VertexBuffer
	{
		public VertexBuffer( int vertexCount, int indexCount, params VertexFormat[] formats ) { }

		public void SetVertices( int stream, Array vertices ) { }
		public void SetVertices( int stream, Array vertices, int to, int from, int count ) { }
		public void SetIndices( ushort[] indices ) { }
	}
}
