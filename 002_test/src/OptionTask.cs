/*
 * Runs the options screen and, as a nested class, the title screen engine. OptionTask puts a
 * dimmed box, a heading and one row per setting into its background queue, then snapshots every
 * setting. Each tick it moves a wrapping cursor and hands other keys to the selected row. Leaving
 * through the exit row saves only if the settings differ from the snapshot. EngineTitle steps
 * through phases that show the menu, start the game, open options or a test menu, or animate into
 * and out of the manual.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

internal class OptionTask:XProcess {
	/// <summary>
	/// Settings as they were on entry, or after UpdateAllItem(true); leaving saves only if a
	/// current value differs from these.
	/// </summary>
	int[] mLastSetting = new int[ (int)wgSetting.OPTION.MAX ];
	List<OptionItemBase> mItem = new List<OptionItemBase>();

	XMixInput mInput = new XMixInput();
	int mCursor = 0;

	public OptionTask() {
		MBoxFill mf = new MBoxFill( SpriteLoader.Textures[ (uint)Identifiers.TextureId.WG_TEX_MAIN ], 256, 400, 0f, 0f, 1280f, 720f, new Microsoft.Xna.Framework.Graphics.Color( 0, 0, 0, 192 ) );
		BGQ().Append( mf );

		BGQ().Append( new EcoAsciiString( "OPTION", 7, 2, 4 ) );


		int x = 8;
		int y = 10;

		y += 2;
		mItem.Add( new OptionItemBGMVolume( "BGM VOLUME", wgSetting.ParamAt( wgSetting.OPTION.VOLUME_BGM ), x, y, 0, 100 ) );
		y += 2;
		mItem.Add( new OptionItemSEVolume( "SE VOLUME", wgSetting.ParamAt( wgSetting.OPTION.VOLUME_SE ), x, y, 0, 100 ) );
		y += 2;
		mItem.Add( new OptionItemNumber( "WALLPAPER BRIGHTNESS", wgSetting.ParamAt( wgSetting.OPTION.WALL_BRIGHT ), x, y, min: 0, max: 100 ) );
		y += 2;


		y += 2;
		y += 2;

		mItem.Add( new OptionItemExit( "EXIT", x, y + 1 ) );

		foreach( OptionItemBase ob in mItem ) {
			BGQ().Append( ob );
		}

		// The snapshot must cover every value that Save writes.
		for( int i = 0; i < (int)wgSetting.OPTION.MAX; i++ ) {
			mLastSetting[ i ] = wgSetting.sOption[ i ].Val;
		}

		mInput.LeftStickToKey = true;

		// Only rows that report RepeatKey get auto-repeated left and right presses; the same rule
		// is applied again each time the cursor moves.
		if( mItem[ mCursor ].RepeatKey ) {
			mInput.SetKeyRepeat( ( XInput.KEY_LEFT | XInput.KEY_RIGHT ), 15, 1 );
		} else {
			mInput.SetKeyRepeat( 0, 0, 0 );
		}
	}

	protected override void OnDelete() {

		// Reapplies all settings through wgSetting.Update, which clamps them and pushes volumes
		// and vibration.
		MPVorbis.mpStop();
		wgSetting.Update();
		mInput.Delete();
		base.OnDelete();
	}

	public void UpdateAllItem( bool resetChange ) {
		// Calls every row's key handler with no keys held or pressed. With resetChange true, the
		// current values become the new snapshot, so leaving will not save them.
		for( int i = 0; i < mItem.Count; i++ ) {
			mItem[ i ].OnKey( 0, 0 );
		}
		if( resetChange ) {
			for( int i = 0; i < (int)wgSetting.OPTION.MAX; i++ ) {
				mLastSetting[ i ] = wgSetting.sOption[ i ].Val;
			}
		}
	}

	protected override void OnProcess() {
		mInput.Task();
		int oldcursor = mCursor;
		// Only exactly up or exactly down moves the cursor, wrapping between the first and last
		// row. Both at once match neither case and go to the row handler.
		switch( mInput.KeyPressed() & ( XInput.KEY_UP | XInput.KEY_DOWN ) ) {
			case XInput.KEY_UP:
				if( --mCursor < 0 ) {
					mCursor = mItem.Count - 1;
				}
				SoundManager.PlaySE( SoundManager.SoundEffectId.WG_SE_PI );
				break;
			case XInput.KEY_DOWN:
				if( ++mCursor >= mItem.Count ) {
					mCursor = 0;
				}
				SoundManager.PlaySE( SoundManager.SoundEffectId.WG_SE_PI );
				break;
			default:
				switch( mItem[ mCursor ].OnKey( mInput.Key(), mInput.KeyPressed() ) ) {
					case OptionItemBase.EVENT_EXIT:
						// The save runs in parallel with a timer of 60, and the indicator closes
						// only after both finish; without storage nothing is saved, but the exit
						// is still queued.
						if( IsSettingChanged() ) {
							if( XStorage.Available ) {
								XSerialTaskSet t = new XSerialTaskSet( true );
								StorageAccessIndicator ai = new StorageAccessIndicator( "SAVING", 25, 28 );
								AppStatus.LoadingTaskQueue.Append( ai, t );
								t.Append( new XParallelTaskSet( true ).Append( new XBGCall( wgSetting.Save ), new XTimer( 60 ) ) )
									.Append( new XCall( ai.Close ) );
							}
						}
						FGQ().Append( CreateExitTask() );
						break;
					case OptionItemBase.EVENT_RANKING:
						FGQ().Append( new RankingTask( mInput ) );
						break;
				}
				break;
		}

		if( mCursor != oldcursor ) {
			mItem[ mCursor ].OnCursor( true );
			mItem[ oldcursor ].OnCursor( false );

			if( mItem[ mCursor ].RepeatKey ) {
				mInput.SetKeyRepeat( ( XInput.KEY_LEFT | XInput.KEY_RIGHT ), 15, 1 );
			} else {
				mInput.SetKeyRepeat( 0, 0, 0 );
			}
		}

		for( int i = 0; i < mItem.Count; i++ ) {
			// The selected row is red and all others white, set again every tick.
			mItem[ i ].Color = ( i == mCursor ? Microsoft.Xna.Framework.Graphics.Color.Red : Microsoft.Xna.Framework.Graphics.Color.White );
		}
	}

	bool IsSettingChanged() {
		for( int i = 0; i < (int)wgSetting.OPTION.MAX; i++ ) {
			if( wgSetting.sOption[ i ].Val != mLastSetting[ i ] ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Saves settings on a thread while drawing SAVING plus zero to three dots, one more every 20
	/// ticks. A count of 45 gives 45 / 20 = 2, and 2 % 4 = 2 dots.
	/// </summary>
	class SaveTask:XThread {
		int mCount;
		protected override void OnThread() {
			wgSetting.Save();
		}
		protected override void OnTask() {
			mCount++;
			base.OnTask();
		}
		protected override void OnDraw() {

			string str = "SAVING";
			for( int i = 0; i <  mCount / 20 % 4 ; i++ ) {
				str += ".";
			}

			PrintFacade.Color( Microsoft.Xna.Framework.Graphics.Color.White );
			PrintFacade.Locate( 36, 26 );
			PrintFacade.PrintS( str );

			base.OnDraw();
		}
	}

	/// <summary>
	/// Title engine, stepped by eeBehave and drawn by eeRender. mPhase selects the step, and
	/// mCursor keeps the last menu choice for each new menu.
	/// </summary>
	public class EngineTitle:WGEngine {
		XParallelTaskSet mMenuTask;
		XSerialTaskSet mDestruct;

		ManualTask mManual;

		TitleMenuTask mTitleMenu;

		bool mHide = false;
		int mCursor = 0;

		MSprite mHiWallSpr;
		int mSaveBright;
		protected int mPhase;
		protected int mCt;
		protected float mAlpha;
		protected float mSinWave;
		protected float mScale;

		public EngineTitle() {
			mPhase = 0;
			mCt = 0;
			mAlpha = 0f;
			mSinWave = 0f;
			mScale = 3f;
			mMenuTask = new XParallelTaskSet();
			mDestruct = new XSerialTaskSet();
		}

		public override void Delete() {
			mMenuTask.Delete();
			base.Delete();
		}

		public void Show() {
			mHide = false;
		}
		public void Hide() {
			mHide = true;
		}

		public override void eeBehave() {
			mMenuTask.Task();
			// While mDestruct holds tasks, only those run and the tick ends here. So each manual
			// transition phase (50 to 54) begins only after the animations queued by the previous
			// phase finish, and the title animation pauses meanwhile.
			if( mDestruct.Count != 0 ) {
				mDestruct.Task();
				return;
			}

			switch( mPhase ) {
				case 0:
				case 1:
					// Phase 0 starts the title music if none is playing, builds a fresh menu and
					// falls straight into phase 1's wait in the same tick.
					if( mPhase == 0 ) {
						if( !MPVorbis.IsPlaying() ) {
							AppStatus.BGMPlayer.Play( "c70_5", true, 0 );
						}

						mMenuTask.Clear();
						mTitleMenu = new TitleMenuTask( mCursor );
						mMenuTask.Append( mTitleMenu );

						mPhase++;
					}
					if( mTitleMenu.IsFinish ) {
						mPhase++;
					} else if( mTitleMenu.WaitCount >= 1680 ) {
						MPVorbis.mpStop();
						WorkAccessor.Work().wgwInitGameStart( true, 0 );
						EcoEngine.eeKick( (int)Identifiers.WG_ENGINE.WG_ENGINE_GAME );
						return;
					}
					break;
				case 2:
					mCursor = mTitleMenu.Cursor;
					// Choice 0 starts the game at the menu's start depth, and 2 begins the manual
					// transition. Options (1) and the test menu (3) wait in phase 30 until the
					// manual task queue empties.
					switch( mTitleMenu.Cursor ) {
						case 0:
							WorkAccessor.Work().wgwInitGameStart( false, mTitleMenu.StartDepth );
							EcoEngine.eeKick( (int)Identifiers.WG_ENGINE.WG_ENGINE_GAME );
							break;
						case 1:
							mMenuTask.Clear();
							AppStatus.ManualTaskQueue.Append( new OptionTask() );
							mPhase = 30;
							break;
						case 2:
							mPhase = 50;
							break;
						case 3:
							AppStatus.ManualTaskQueue.Append( new TestMenuTask() );
							mPhase = 30;
							break;
					}
					break;
				case 30:
					if( AppStatus.ManualTaskQueue.Count == 0 ) {
						mPhase = 0;
					}
					break;

				case 50:
					// Saves the brightness for phase 54. The sprite then fades to full alpha over
					// abs(255 - A) / 16 (alpha 95 gives 10) while the manual is built in the
					// background.
					mSaveBright = wgSetting.Get( wgSetting.OPTION.WALL_BRIGHT );

					mHiWallSpr = test.AppMain.WallPaper.CreateTopInSprite();
					mHiWallSpr.SetScale( 1 );
					Microsoft.Xna.Framework.Graphics.Color c = mHiWallSpr.GetColor();
					XTask a = mHiWallSpr.CreateColorTask( c, new Microsoft.Xna.Framework.Graphics.Color( c, 1f ), (uint)Math.Abs( 255 - c.A ) / 16, 1f );
					mDestruct.Append( new XParallelTaskSet( true ).
										Append( a,
												new XBGCall( BGInitManualFunc )
											  ) );
					mPhase++;
					break;
				case 51:
					mHide = true;
					mMenuTask.Clear();
					test.AppMain.WallPaper.Mode = WallPaperTask.MODE.none;
					AppStatus.ManualTaskQueue.Append( mManual );
					c = mHiWallSpr.GetColor();
					// Darkens to grey on Vita and to black elsewhere, over abs(64 - R) / 16 in
					// both cases.
					if( Globals.isVita ) {
						mDestruct.Append( mHiWallSpr.CreateColorTask( c, new Microsoft.Xna.Framework.Graphics.Color( 64, 64, 64, 255 ), (uint)( Math.Abs(  64 - c.R ) ) / 16, 1 ) );
					} else {
						mDestruct.Append( mHiWallSpr.CreateColorTask( c, new Microsoft.Xna.Framework.Graphics.Color( 0, 0, 0, 255 ), (uint)( Math.Abs(  64 - c.R ) ) / 16, 1 ) );
					}
					mPhase++;
					break;
				case 52:
					test.AppMain.IsResize = false;

					test.AppMain.WallPaper.Mode = WallPaperTask.MODE.manual;
					a = mHiWallSpr.CreateColorTask( mHiWallSpr.GetColor(), new Microsoft.Xna.Framework.Graphics.Color( 64, 64, 64, 0 ), 8, 1 );
					if( !Globals.isVita ) {
						// Outside Vita, the sprite scales by screen height over 544; it then fades
						// to transparent over 8 and hides.
						mHiWallSpr.SetScale( Globals.screenSize.Y / 544 );
					}
					mDestruct.Append( new XSerialTaskSet( true ).Append( a, new XCall( mHiWallSpr.Hide ) ) );
					mPhase++;
					break;
				case 53:
					// Once the manual finishes, the sprite fades to grey at the saved brightness
					// (50 gives 0.5), and outside Vita on to black. The manual then exits and the
					// title shows; a brightness of 0 adds a timer of 2.
					if( mManual.IsFinished() ) {
						System.GC.Collect();
						mHiWallSpr.Show();
						float cv = mSaveBright / 100f;
						c = mHiWallSpr.GetColor();
						a = mHiWallSpr.CreateColorTask( c, new Microsoft.Xna.Framework.Graphics.Color( cv, cv, cv, 1f ), 8, 1 );
						mDestruct.Append( a );
						if( !Globals.isVita ) {
							mDestruct.Append( mHiWallSpr.CreateColorTask(
												new Microsoft.Xna.Framework.Graphics.Color( cv, cv, cv, 1f ),
												new Microsoft.Xna.Framework.Graphics.Color( 0f, 0f, 0f, 1f ),
												8,
												1 ) );
						}
						mDestruct.Append( mManual.CreateExitTask(), new XCall( Show ) );
						if( cv == 0 ) {
							mDestruct.Append( new XTimer( 2 ) );
						}
						mPhase++;
					}
					break;
				case 54:

					test.AppMain.WallPaper.Mode = WallPaperTask.MODE.main;
					test.AppMain.IsResize = true;
					// Restores the brightness saved in phase 50, then fades the sprite out and
					// removes it.
					wgSetting.Set( wgSetting.OPTION.WALL_BRIGHT, mSaveBright );
					c = mHiWallSpr.GetColor();
					mDestruct.Append( mHiWallSpr.CreateColorTask( c, new Microsoft.Xna.Framework.Graphics.Color( c, 0 ), 8, 1 ), mHiWallSpr.CreateExitTask() );
					mPhase = 0;
					break;
				case 55:
					mPhase = 0;
					break;
			}

			// Alpha rises by 1/192 per tick, up to 1. Scale moves 1/256 of the way to 2 each tick,
			// so 3 becomes 2.99609.
			mAlpha = VectorMath2.UpperClamp( mAlpha + ( 1f / 192f ), 1 );

			mSinWave += MathConstants._32PI;
			mScale += ( 2 - mScale ) * ( 1 / 256f );
			eeProcessBehave();
		}

		private void BGInitManualFunc() {
			mManual = new ManualTask();

		}
		private void ScoreReadCallback( FileStream file ) {

			BinaryReader r = new BinaryReader( file );


		}
		public override void eeRender() {
			// Hidden from phase 51 until Show runs after the manual exits.
			if( mHide ) {
				return;
			}

			Microsoft.Xna.Framework.Graphics.Color dc = Microsoft.Xna.Framework.Graphics.Color.White;

			SpriteLoader.Set2D( Identifiers.SpriteId.WG_SPR_TITLE_00, 320f, 240f, mScale, dc );
			SpriteLoader.Set2D( Identifiers.SpriteId.WG_SPR_TITLE_01, 320f, 160f + VectorMath2.Sin( mSinWave ) * 8, 2f, new Microsoft.Xna.Framework.Graphics.Color( 1, 1, 1, mAlpha ) );

			PrintFacade.Zoom( 2 );
			PrintFacade.Color( Microsoft.Xna.Framework.Graphics.Color.White );

			PrintFacade.Color( Microsoft.Xna.Framework.Graphics.Color.White );
			PrintFacade.Locate( 6, 27 );
			PrintFacade.PrintS( "(C) 2006-2013 QUABETOR WORLD" );
			PrintFacade.Locate( 20, 28 );
			PrintFacade.PrintS( "MOUNT PUNCH", 0f );
			
			mMenuTask.Draw();

			SpriteLoader.Draw2D();
			SpriteLoader.Reset2D();
		}



		public override void eeInteract() {

		}

		public override void eeBehaved() {
		}

	}
}
