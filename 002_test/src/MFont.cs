/*
 * Measures text and looks up glyph rectangles in a glyph table. Each row of the table is an int
 * array, and the rows are sorted by the character code in column 0. Column 3 serves as the advance
 * width, and columns 4 and 6 as the height and vertical offset. The base size sets the width of
 * spaces and the minimum line height; it is either given or derived from the widest glyph.
 */
using System;
using System.Linq;

using Sce.PlayStation.Core;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

internal class MFont {
	XTexture mTex;
	int[][] mParam;
	int mBaseSize;
	public int BaseSize { get { return mBaseSize; } }

	public MFont( string id, int[][] fontParam, int baseSize = 0 )
		: this( new XTexture( Globals.content.LoadTexture2D( id ) ), fontParam, baseSize ) {

	}
	char[] chFinds = new char[]{'、','。'};

	public MFont( XTexture tex, int[][] fontParam, int baseSize = 0 ) {
		mParam = fontParam;
		mTex = tex;

		mBaseSize = baseSize;

		if( mBaseSize == 0 ) {
			foreach( int[] cp in mParam ) {
				if( cp[ 3 ] > mBaseSize ) {
					mBaseSize = cp[ 3 ];
				}
			}
			// Rounds up to an even number: a widest glyph of 23 gives 24, and 24 stays 24.
			mBaseSize = ( ( mBaseSize + 1 ) / 2 ) * 2;
		}
	}

	/**
	 * 文字列の指定座標で折り返すか否かを判定
	 */
	public int LineDiv( string str, float width ) {
		// Returns 0 if the string fits. Otherwise it returns the index of the first character that
		// pushes the summed widths past the limit, one earlier if that character is '、' or '。',
		// and -1 when that index is 0. Example: with glyphs 20 wide and a limit of 50, the sums
		// are 20, 40, 60, so it returns 2.
		if( Size( str ).X > width ) {
			float w = 0;
			for( int i = 0 ; i < str.Length ; ++i ) {
				w += Size( str.Substring( i, 1 ) ).X;
				if( w > width ) {
					if( chFinds.Contains( str[ i ] ) ) {
						i--;
					}

					return ( ( i == 0 ) ? -1 : i );
				}
			}
			return -1;
		}
		return 0;
	}


	/// <summary>
	/// Width is the longest line, counted only up to its last glyph; each line's height is the base
	/// size or its tallest glyph plus offset, whichever is larger.
	/// </summary>
	public Vector2 Size( string str ) {
		Vector2 ret = Vector2.Zero;

		int h = BaseSize;
		int w = h;
		int cw = 0;
		for( int i = 0; i < str.Length; i++ ) {
			switch( str[ i ] ) {
				case ' ':
					cw += h / 2;
					break;
				case '\u3000':
					cw += h;
					break;
				case '\n':
					cw = 0;
					ret.Y += w;
					w = h;
					break;
				default:
					int[] cr = GetRect( str[ i ] );
					if( cr != null ) {
						cw += cr[ 3 ];
						if( cw > ret.X ) {
							ret.X = cw;
						}
						int ch = ( cr[ 4 ] + cr[ 6 ] );
						if( ch > w ) {
							w = ch;
						}
					}
					break;
			}
		}

		ret.Y += w;

		return ret;
	}

	public XTexture Tex {
		get { return mTex; }
	}

	/// <summary>
	/// A binary search, so the rows must be in ascending code order; a missing code returns null.
	/// </summary>
	public int[] GetRect( int code ) {
		int min = 0;
		int max = mParam.GetLength( 0 ) - 1;
		while( min <= max ) {
			int mid = ( min + max ) >> 1;
			int pc = mParam[ mid ][ 0 ];
			if( pc == code ) {
				return mParam[ mid ];
			} else if( code > pc ) {
				min = mid + 1;
			} else {
				max = mid - 1;
			}
		}
		return null;
	}
	public int[] GetRect2( int code ) {
		foreach( int[] cp in mParam ) {
			if( cp[ 0 ] == code ) {
				return cp;
			}
		}
		return null;
	}
}
