/*
 * Shows the score table until decide or cancel is pressed on the input passed in. Records 1 to 10
 * fill a left column, and the rest fill a right column starting at x 22, two rows apart from row
 * 10. Record index 12 prints at x 22 on row 14.
 */
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

class RankingTask:XProcess {
	XInput mInput;
	public RankingTask( XInput input ) {
		mInput = input;
		FGQ().Append( new XTimer( 1 ) );
	}

	protected override void OnProcess() {
		if( mInput.KeyPressed( XInput.KEY_DECIDE | XInput.KEY_CANCEL ) ) {
			Exit();
		}
	}

	protected override void OnDraw() {
		int num = WorkAccessor.Work().wgwScoreTable.wgsNum();
		for( int i = 0; i < num; i++ ) {
			uint score;
			int len;
			WorkAccessor.Work().wgwScoreTable.wgsGetRecord( i, out score, out len );
			if( i < 10 ) {
				PrintFacade.Locate( 2, 10 + i * 2 );
				PrintFacade.PrintS( AsciiPrinter.NumString( i + 1, 2, ' ' ) );
				PrintFacade.Locate( 5, 10 + i * 2 );
				PrintFacade.PrintS( AsciiPrinter.NumString( (int)score, 8, '0' ) );
				PrintFacade.Locate( 13, 10 + i * 2 );
				PrintFacade.PrintS( AsciiPrinter.NumString( len, 4, ' ' ) + "m" );
			} else {
				PrintFacade.Locate( 22, 10 + ( i - 10 ) * 2 );
				PrintFacade.PrintS( AsciiPrinter.NumString( i + 1, 2, ' ' ) );
				PrintFacade.Locate( 25, 10 + ( i - 10 ) * 2 );
				PrintFacade.PrintS( AsciiPrinter.NumString( (int)score, 8, '0' ) );
				PrintFacade.Locate( 33, 10 + ( i - 10 ) * 2 );
				PrintFacade.PrintS( AsciiPrinter.NumString( len, 4, ' ' ) + "m" );
			}
			// The colour is set after each record, so it applies to the records printed after that
			// one.
			PrintFacade.Color( Microsoft.Xna.Framework.Graphics.Color.White );
		}
	}

}
