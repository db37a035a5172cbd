/*
 * Draws strings as textured sprite cells on a character grid through one shared AsciiPrinter, and
 * PrintFacade forwards static calls to it. eaInitialize must run first, because eaThis returns
 * null until then. Locate, Zoom and Color set the cursor, scale and tint that eaPrintS reads.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;

using SpriteBatch = Microsoft.Xna.Framework.Graphics.SpriteBatch;
using SpriteEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects;
using Color = Microsoft.Xna.Framework.Graphics.Color;

class AsciiPrinter
{
	private const uint	BUFFER_SIZE	= 2048;	//	適当
	
	/// <summary>
	/// Cell base: character c uses WGCellList cell mOffset + c - 32, so with offset 0 the character
	/// 'A' (65) is cell 33.
	/// </summary>
	protected int	mOffset;
	protected int	mX, mY;
	protected int	mSize;
	protected int	mZoom;
	protected Color	mColor;
	protected char[] mBuf;
	
	//	Singleton----------
	private static AsciiPrinter	mThis = null;
	
	public AsciiPrinter(int inOffset, int inSize)
	{
		mOffset = inOffset;
		mX = 0; mY = 0;
		mSize = inSize; mZoom = 2;
		mColor = Color.White;
		mBuf = new char[BUFFER_SIZE];
	}
	
	~AsciiPrinter()
	{
		mBuf = null;
	}
	
	public static void eaInitialize(int inOffset, int inSize)
	{
		mThis = new AsciiPrinter(inOffset, inSize);
	}
	
	public static void eaDispose()
	{
		mThis = null;
	}
	
	public static AsciiPrinter eaThis()
	{
		return mThis;
	}
	//	-------------------
	
	public void eaLocate(int inX, int inY)
	{
		mX = inX; mY = inY;
	}
	
	public void eaZoom(int inZ)
	{
		mZoom = inZ;
	}
	
	public void eaColor(Color inCol)
	{
		mColor = inCol;
	
	}
	
	/// <summary>
	/// Pixel center of grid cell c, matching the sprite origin at the cell's middle; mSize 8, mZoom
	/// 2 and cell 3 give 3*8*2 + 4*2 = 56.
	/// </summary>
	protected float CellToScreen(int c)
	{
		return c * mSize * mZoom + (mSize / 2) * mZoom;
	}
	
	public void eaPrintS(String inS, float z = 0)
	{
		int x = mX;
		for (int i = 0; i < inS.Length; i++) {
			//	文字コードを変更
			EScellSet c = WGCellList.CellAt((uint)(mOffset + inS[i] - 32));
			//	塗りつぶしと、セル選択と
			Globals.spriteBatch.Draw(SpriteLoader.Textures[(uint)c.tex].Texture(),
				new Vector2(CellToScreen(mX), CellToScreen(mY)),
				new Microsoft.Xna.Framework.Rectangle((int)c.u, (int)c.v, (int)c.w, (int)c.h), mColor,
				0, new Vector2(c.w / 2, c.h / 2),
				new Vector2(mZoom, mZoom), SpriteEffects.None ,z);
			mX++;
		}
		// The column is restored and the row advanced so the next call prints on the line below.
		mX = x;
		mY++;
	}
	
	static int[] sDiv = new int[]{1, 10, 100, 1000, 10000, 100000,
									1000000, 10000000, 100000000, 1000000000};
	
	/// <summary>
	/// Left-pads with ume up to digit characters; ume '\0' turns padding off and longer text is not
	/// cut, so NumString(42, 5, '0') gives "00042".
	/// </summary>
	public static String NumString(int val, int digit, char ume)
	{
		String s = "" + val;
		if(ume != 0){
			int i = digit - s.Length;
			while(i > 0){
				--i;
				s = ume + s;
			}
		}
		return s;
	}
}

class PrintFacade
{
	public static void Locate(int inX, int inY) { AsciiPrinter.eaThis().eaLocate(inX, inY); }
	public static void Zoom(int inZ) { AsciiPrinter.eaThis().eaZoom(inZ); }
	public static void Color(Color inCol) {AsciiPrinter.eaThis().eaColor(inCol); }
	public static void PrintS(String inS, float z = 0) { AsciiPrinter.eaThis().eaPrintS(inS, z);}
	public static void Print(String inS, int v) { AsciiPrinter.eaThis().eaPrintS(inS, 0); }
	public static void Print(String inS, uint v) { AsciiPrinter.eaThis().eaPrintS(inS, 0); }
}
