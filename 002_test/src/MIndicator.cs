/*
 * Draws a string set by Print, one glyph at a time from an MFont texture, using the inherited
 * coordinate, scale, rotation and colour. The text changes only through Print, because OnTask does
 * nothing. Size applies MFont's measuring rules to the stored string.
 */
using System.Collections.Generic;

using Sce.PlayStation.Core;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

internal class MIndicator:MView {
	MFont mFont;
	string mString = "";

	public MIndicator( MFont font ) {
		mFont = font;
	}

	public void Print( string str ) {
		mString = str;
	}

	protected override void OnTask() {
	}

	Vector2 Size() {
		return Size( mString );
	}
	Vector2 Size( string str ) {
		Vector2 ret = Vector2.Zero;

		int h = mFont.BaseSize;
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
					int[] cr = mFont.GetRect( str[ i ] );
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

	List<string> LineDiv( string str, float width ) {
		List<string> ret = new List<string>();
		if( Size( str ).X > width ) {
			int len = str.Length;
		}

		return ret;
	}

	protected override void OnDraw() {
		// The pen starts at the view coordinate.
		Vector2 draw = new Vector2( mCoord.x, mCoord.y );

		int h = mFont.BaseSize;
		for( int i = 0; i < mString.Length; i++ ) {
			switch( mString[ i ] ) {
				case ' ':
					// Half the base size uses integer division before scaling: a base of 25 at
					// scale 2 moves 24.
					draw.X += h / 2 * mScale.x;
					break;
				case '\u3000':
					draw.X += h * mScale.x;
					break;
				case '\n':
					draw.X = mCoord.x;
					// A new line always advances by the base size, unlike Size, which uses the
					// tallest glyph.
					draw.Y += h * mScale.y;
					break;
				default:
					int[] cr = mFont.GetRect( mString[ i ] );
					// Characters missing from the table draw nothing and leave the pen where it
					// is.
					if( cr != null ) {
						Rectangle r = new Rectangle(
							cr[ 1 ],
							cr[ 2 ],
							cr[ 3 ],
							cr[ 4 ] );

						// The origin's negative y offset moves each glyph down by its table
						// offset; the pen advances by the scaled glyph width.
						Globals.spriteBatch.Draw( mFont.Tex.Texture(),
											draw,
											r,
											mColor.Val,
											mRotate,
											new Vector2( 0, -cr[ 6 ] ),
											new Vector2( mScale.x, mScale.y ),
											Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
											0 );
						draw.X += r.Width * mScale.x;
					}
					break;
			}
		}
	}
}
