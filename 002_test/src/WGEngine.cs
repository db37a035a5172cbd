/*
=====================================
	WGEngine.cs for PSVita
=====================================
*/
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Vector2 = Sce.PlayStation.Core.Vector2;
using Color = Microsoft.Xna.Framework.Graphics.Color;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

abstract class WGEngine : EcoEngine
{
	/// <summary>
	/// Engine IDs given to eeKick: opening is 0, title is 1, game is 2.
	/// </summary>
	public enum WG_ENGINE
	{
		WG_ENGINE_OPENING = 0,
		WG_ENGINE_TITLE,
		WG_ENGINE_GAME,
		WG_NUMBER_OF_ENGINES
	};

	public WGEngine() : base(){}
	~WGEngine(){}
	public override void Delete()
	{
		base.Delete();
	}
}

class EngineGame : WGEngine
{
	/// <summary>
	/// mPrevBehave starts at ENGINE_GAME_BEHAVE_NUM, so the first eeBehave sees a change and sets
	/// mPhase to 0.
	/// </summary>
	public enum ECenum
	{
		ENGINE_GAME_BEHAVE_NORMAL = 0,
		ENGINE_GAME_BEHAVE_OVER,
		ENGINE_GAME_BEHAVE_NUM
	};

	/// <summary>
	/// Scissor and depth test state captured at construction and restored in Delete.
	/// </summary>
	private bool saveScissorTest;
	private bool saveDepthTest;
	private XMixInput mMixInput;

	protected ECenum mPresBehave;
	protected ECenum mPrevBehave;
	protected int mPhase;
	protected int mCt;

	/// <summary>
	/// Spawn accumulators. Index 0 grows by 0.125 per frame and spawns a wall pair every 128. Index
	/// 1 grows by 0.25 and spawns every 64. Index 2 grows by 1 and spawns an effect pair every 128
	/// frames.
	/// </summary>
	protected float[] mRollCt;
	protected Identifiers.SpriteId[] mRollPtn;
	protected float mPinCt;

	/// <summary>
	/// mEnePhase steps through 0, 1, 2, 5, 6 and 7 in ProcessEnemy. mEneGroup counts finished
	/// waves. mEneBossTime is a countdown that PutPin also reads once it goes below zero.
	/// </summary>
	protected int mEnePhase;
	protected int mEneGroup;
	protected int mEneBossTime;

	protected int mBGMPhase;
	protected int mBGMCt;

	/// <summary>
	/// mOverMoji is how many GAMEOVER letters are shown, and mOverRank how many score rows are
	/// shown. mOverInRank is the rank from wgsSet, or -1 for none. mOverCt drives the blink and the
	/// timeout.
	/// </summary>
	protected int mOverMoji;
	protected int mOverRank;
	protected int mOverInRank;
	protected int mOverCt;
	
	private string[] mOverChar = { "G", "A", "M", "E", "O", "V", "E", "R" };
	private bool mHide = false;

	public EngineGame() : base()
	{
		mMixInput = new XMixInput();

		mPresBehave = ECenum.ENGINE_GAME_BEHAVE_NORMAL;
		mPrevBehave = ECenum.ENGINE_GAME_BEHAVE_NUM;
		mPhase = 0;
		mCt = 0;

		mRollCt = new float[3];
		mRollCt[0] = 0.0f;
		mRollCt[1] = 0.0f;
		// Starting at 128 makes the first ProcessScroll reach 129 and spawn an effect pair at
		// once.
		mRollCt[2] = 128.0f;

		mRollPtn = new Identifiers.SpriteId[2];
		mRollPtn[0] = Identifiers.SpriteId.WG_SPR_BG_WALL_00L;
		mRollPtn[1] = Identifiers.SpriteId.WG_SPR_BG_WALL_10L;
		mPinCt = 0.0f;

		mEnePhase = 0;
		mEneGroup = 0;
		mEneBossTime = 0;

		mBGMPhase = 0;
		mBGMCt = 0;

		mOverMoji = 0;
		mOverRank = 0;
		mOverInRank = -1;

		new WGPlayer();
		ECvec pos;
		VectorMath2.VectorLoad( out pos, 320.0f, 430.0f, 0.0f );
		new WGHakase( pos );

		// Pin initial appearance
		PutPin( 0, 296.0f );
		PutPin( 1, 392.0f );
		PutPin( 2, 488.0f );

		// BG initial appearance
		float x = 544.0f;
		Identifiers.SpriteId ptn = Identifiers.SpriteId.WG_SPR_BG_WALL_03L;
		// Pre-fills layer 0 with five pairs at 544, 416, 288, 160 and 32. This matches
		// ProcessScroll's 128 spacing and 0.125 speed. The pattern counts down from WALL_03L and
		// wraps back to it.
		for( int i = 0; i < 5; i++ )
		{
			new WGBGScroll( ptn, 96.0f, x, 0.125f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_0 );
			new WGBGScroll( ptn + 4, 544.0f, x, 0.125f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_0 );
			x -= 128.0f;
			ptn--;
			if( ptn < Identifiers.SpriteId.WG_SPR_BG_WALL_02L_COLOR_1 ) ptn = Identifiers.SpriteId.WG_SPR_BG_WALL_03L;
		}
		x = 512.0f;
		ptn = Identifiers.SpriteId.WG_SPR_BG_WALL_17L;
		// Pre-fills layer 1 with nine pairs from 512 down to 0 in steps of 64. The right column
		// uses pattern + 8, as ProcessScroll does.
		for( int i = 0; i < 9; i++ )
		{
			new WGBGScroll( ptn, 32.0f, x, 0.25f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_1 );
			new WGBGScroll( ptn + 4+4, 608.0f, x, 0.25f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_1 );
			x -= 64.0f;
			ptn--;
			if( ptn < Identifiers.SpriteId.WG_SPR_BG_WALL_10L_COLOR_1 ) ptn = Identifiers.SpriteId.WG_SPR_BG_WALL_17L;
		}
		// Pause is allowed only outside demo play.
		Globals.enablePause = !WorkAccessor.Work().wgwDemo;

		saveScissorTest = Globals.IsEnableScissorTest();
		saveDepthTest = Globals.IsEnableDepthTest();
		// On Vita, scissor is on and depth is off; otherwise the reverse.
		if( Globals.isVita )
		{
			Globals.EnableScissorTest();
			Globals.DisableDepthTest();
		}
		else
		{
			Globals.DisableScissorTest();
			Globals.EnableDepthTest();
		}
	}
	public override void Delete()
	{
		if( saveScissorTest ){
			Globals.EnableScissorTest();
		} else {
			Globals.DisableScissorTest();
		}
		if( saveDepthTest ){
			Globals.EnableDepthTest();
		} else {
			Globals.DisableDepthTest();
		}
		mMixInput.Delete();
		Globals.enablePause = false;
		base.Delete();
	}
	~EngineGame(){}

	public override void eeBehave()
	{
		// Repeat mode is switched on only for the demo's behavior pass, and is switched off again
		// straight after.
		if( WorkAccessor.Work().wgwDemo ) EcoInput.eiThis().eiSetRepMode( true );
		eeProcessBehave();
		EcoInput.eiThis().eiSetRepMode( false );

		ProcessScroll();
		ProcessPin();
		// Enemy waves start only once depth reaches 1.
		if( WorkAccessor.Work().wgwGetDepth() >= 1 ) ProcessEnemy();
		ProcessBGM();

		WorkAccessor.Work().wgwScrollUp();
		WorkAccessor.Work().wgwIntervalEX();

		// mPresBehave changes later in this method, so the reset of mPhase happens next frame. The
		// OVER handlers therefore begin at case 0.
		if( mPresBehave != mPrevBehave ){
			mPrevBehave = mPresBehave;
			mPhase = 0;
		}
		// In demo play, decide or start returns to the title at any time, skipping the mode
		// switch.
		if( WorkAccessor.Work().wgwDemo && mMixInput.KeyPressed( XInput.KEY_DECIDE|XInput.KEY_START ) )
		{
			MPVorbis.mpStop();
			SoundManager.PlaySE( SoundManager.SoundEffectId.WG_SE_PI );
			EcoEngine.eeKick( (int)WGEngine.WG_ENGINE.WG_ENGINE_TITLE );
		}
		else
		{
			switch( mPresBehave )
			{
				case ECenum.ENGINE_GAME_BEHAVE_NORMAL:
					bool flag = !WorkAccessor.Work().wgwPlayerActive;
					// A demo ends as game over once depth exceeds 5, even if the player is still
					// active.
					if( WorkAccessor.Work().wgwDemo && ( WorkAccessor.Work().wgwGetDepth() > 5 ) )
					{
						flag = true;
					}
					if( flag )
					{
						mPresBehave = ECenum.ENGINE_GAME_BEHAVE_OVER;
						Globals.enablePause = false;
					}
					break;
				case ECenum.ENGINE_GAME_BEHAVE_OVER:
					if( WorkAccessor.Work().wgwDemo )
					{
						BehaveOverDemo();
					}
					else
					{
						BehaveOver();
					}
					break;
			}
		}
	}
	public override void eeBehaved(){ eeProcessBehaved(); }
	public override void eeInteract(){ eeProcessInteract(); }
	/// <summary>
	/// Draw2D and Reset2D flush the queued sprites between groups, so each later group is drawn
	/// over the earlier ones, with the HUD last.
	/// </summary>
	public override void eeRender()
	{
		if( mHide ) return;

		WGEXItem.InitDispWork();

		// A 1x240 texel column scaled by 424x2 about origin (0.5, 120) gives a 424-wide, 480-high
		// strip centred at (320, 240).
		Globals.spriteBatch.Draw( SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN].Texture(), new Vector2( 320.0f, 240.0f ), new Rectangle( 640, 0, 1, 240 ),  Color.White, 0.0f, new Vector2( 0.5f, 120.0f ), new Vector2( 424.0f, 2.0f ), SpriteEffects.None, 0.0f );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_0 );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_1 );
		SpriteLoader.Draw2D();
		SpriteLoader.Reset2D();
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ITEM );
		SpriteLoader.Draw2D();
		SpriteLoader.Reset2D();
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY_B );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ENEMY );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_C );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_GND );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_B );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_PLAYER );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_ANCHOR );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_P_WEAPON );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_A );
		EcoBehave.ebRenderEcoBehave( (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_E_WEAPON );
		// A 1x32 texel column scaled by 650x2 gives a 650-wide, 64-high band centred at (320,
		// 464).
		Globals.spriteBatch.Draw( SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_MAIN].Texture(), new Vector2( 320.0f, 464.0f ), new Rectangle( 432, 280, 1, 32 ),  Color.White, 0.0f, new Vector2( 0.5f, 16.0f ), new Vector2( 650.0f, 2.0f ), SpriteEffects.None, 0.0f );
		SpriteLoader.Draw2D();
		SpriteLoader.Reset2D();

		PrintFacade.Color( Color.White );
		PrintFacade.Zoom( 2 );
		PrintFacade.Locate( 1, 0 );
		PrintFacade.PrintS( "EX:" + AsciiPrinter.NumString( WorkAccessor.Work().wgwGetEX(), 4, '0' ) );
		PrintFacade.Locate( 8, 0 );
		PrintFacade.PrintS( "/" + AsciiPrinter.NumString( WorkAccessor.Work().wgwGetEXMax(), 4, '0' ) );
		PrintFacade.Locate( 1, 1 );
		PrintFacade.PrintS( "LIFE:" );
		// Life marks fill columns 6 to 10, then wrap to the next row. For example, 7 lives gives 5
		// marks on row 1 and 2 on row 2.
		int x = 6, y = 1;
		for( int i = 0; i < WorkAccessor.Work().wgwLife; i++ )
		{
			PrintFacade.Locate( x, y );
			PrintFacade.PrintS( "#" );
			x++;
			if( x > 10 )
			{
				x = 6;
				y++;
			}
		}
		PrintFacade.Locate( 16, 0 );
		PrintFacade.PrintS( "SC:" + AsciiPrinter.NumString( (int)WorkAccessor.Work().wgwGetScore(), 8, '0' ) );
		PrintFacade.Locate( 30, 0 );
		PrintFacade.PrintS( "DEP:" + AsciiPrinter.NumString( WorkAccessor.Work().wgwGetDepth(), 4, ' ' ) + "m" );

		if( mPresBehave == ECenum.ENGINE_GAME_BEHAVE_OVER )
		{
			PrintFacade.Zoom( 3 );
			for( int i = 0; i < mOverMoji; i++ )
			{
				PrintFacade.Locate( 6 + i*2, 4 );
				PrintFacade.PrintS( mOverChar[i] );
			}
			PrintFacade.Zoom( 2 );
			for( int i = 0; i < mOverRank; i++ )
			{
				uint score;
				int depth;
				WorkAccessor.Work().wgwScoreTable.wgsGetRecord( i, out score, out depth );
				// (mOverCt >> 2) & 1 flips every 4 frames, so the new entry's row blinks green.
				if( i == mOverInRank && ((mOverCt >> 2) & 0x01) != 0 ) PrintFacade.Color( new Color( 0x60, 0xff, 0x80, 0xff ) );
				// Ranks 1 to 10 go in the left column. Later ranks go in a right column that
				// starts again at row 10.
				if( i < 10 )
				{
					PrintFacade.Locate( 2,  10 + i*2 ); PrintFacade.PrintS( AsciiPrinter.NumString( i+1, 2, ' ' ) );
					PrintFacade.Locate( 5,  10 + i*2 ); PrintFacade.PrintS( AsciiPrinter.NumString( (int)score, 8, '0' ) );
					PrintFacade.Locate( 13, 10 + i*2 ); PrintFacade.PrintS( AsciiPrinter.NumString( depth, 4, ' ' ) + "m" );
				}
				else
				{
					PrintFacade.Locate( 22, 10 + (i-10)*2 ); PrintFacade.PrintS( AsciiPrinter.NumString( i+1, 2, ' ' ) );
					PrintFacade.Locate( 25, 10 + (i-10)*2 ); PrintFacade.PrintS( AsciiPrinter.NumString( (int)score, 8, '0' ) );
					PrintFacade.Locate( 33, 10 + (i-10)*2 ); PrintFacade.PrintS( AsciiPrinter.NumString( depth, 4, ' ' ) + "m" );
				}
				PrintFacade.Color( Color.White );
			}
		}
		SpriteLoader.Draw2D();
		SpriteLoader.Reset2D();
	}

	private void ProcessScroll()
	{
		mRollCt[0] += 0.125f;
		if( mRollCt[0] >= 128.0f )
		{
			new WGBGScroll( mRollPtn[0], 96.0f, 544.0f,	0.125f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_0 );
			new WGBGScroll( mRollPtn[0]+4, 544.0f, 544.0f,	0.125f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_0 );
			mRollCt[0] -= 128.0f;
			mRollPtn[0]++;
			// After WALL_02R the pattern wraps back to WALL_00L.
			if( mRollPtn[0] > Identifiers.SpriteId.WG_SPR_BG_WALL_02R ) mRollPtn[0] = Identifiers.SpriteId.WG_SPR_BG_WALL_00L;
		}
		mRollCt[1] += 0.25f;
		if( mRollCt[1] >= 64.0f )
		{
			new WGBGScroll( mRollPtn[1], 32.0f, 512.0f, 0.25f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_1 );
			new WGBGScroll( mRollPtn[1]+8, 608.0f, 512.0f, 0.25f, 2.0f, 1.0f, 0.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_SCROLL_1 );
			mRollCt[1] -= 64.0f;
			mRollPtn[1]++;
			if( mRollPtn[1] > Identifiers.SpriteId.WG_SPR_BG_WALL_16R_COLOR_2 ) mRollPtn[1] = Identifiers.SpriteId.WG_SPR_BG_WALL_10L;
		}
		mRollCt[2]++;
		if( mRollCt[2] >= 128.0f )
		{
			// Two effect copies are placed 640 apart at the same random, floored x.
			float x = (float)System.Math.Floor( VectorMath2.RandomFS( 320.0f ) );
			new WGBGScroll( Identifiers.SpriteId.WG_SPR_BG_YUGE_00L, x, 672.0f, 1.0f, 4.0f, 0.75f, 1.0f/512.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_A );
			new WGBGScroll( Identifiers.SpriteId.WG_SPR_BG_YUGE_00L, x + 640.0f, 672.0f, 1.0f, 4.0f, 0.75f, 1.0f/512.0f, (int)Identifiers.WG_BEHAVIOR.WG_BEHAVIOR_EFFECT_A );
			mRollCt[2] -= 128.0f;
		}
	}
	private void ProcessPin()
	{
		// Scroll speed is accumulated. Once it passes 96, a row appears at 488 with a RandD(0, 3)
		// pattern, and PutPin spawns nothing for any value other than 0, 1 or 2.
		mPinCt += WorkAccessor.Work().wgwGetScrollSpeed();
		if( mPinCt > 96.0f )
		{
			PutPin( VectorMath2.RandD( 0, 3 ), 488.0f );
			mPinCt = 0.0f;
		}
	}
	/// <summary>
	/// Below depth 10 there are no cannons. With no boss, the chance is depth/400, limited to 0.2
	/// by UpperClamp: depth 40 gives 0.1. With a boss, it is depth/500 only after mEneBossTime goes
	/// negative, and 0 before that.
	/// </summary>
	private void PutPin( int inT, float inY )
	{
		ECvec pos;
		float ptprob = 0.0f;
		if( WorkAccessor.Work().wgwGetDepth() >= 10 )
		{
			if( WorkAccessor.Work().wgwBossN == 0 )
			{
				ptprob = WorkAccessor.Work().wgwGetDepth() / 400.0f;
				ptprob = VectorMath2.UpperClamp( ptprob, 0.2f );
			}
			else if( mEneBossTime < 0 )
			{
				ptprob = WorkAccessor.Work().wgwGetDepth() / 500.0f;
				ptprob = VectorMath2.UpperClamp( ptprob, 0.1f );
			}
		}
		else ptprob = 0.0f;
		switch( inT )
		{
			case 0:
				// Type 0 puts five objects at x 120 to 520, step 100. Type 1 puts three at 120,
				// 320 and 520. Type 2 puts two at 220 and 420.
				for( int i = 120; i <= 520; i += 100 ){
					VectorMath2.VectorLoad( out pos, i, inY, 0.0f );
					if( VectorMath2.RandomFU() < ptprob ) new WGZakoCannon( ref pos ); else new WGPin( pos );
				}
				break;
			case 1:
				for( int i = 120; i <= 520; i += 200 ){
					VectorMath2.VectorLoad( out pos, i, inY, 0.0f );
					if( VectorMath2.RandomFU() < ptprob ) new WGZakoCannon( ref pos ); else new WGPin( pos );
				}
				break;
			case 2:
				for( int i = 220; i <= 420; i += 200 ){
					VectorMath2.VectorLoad( out pos, i, inY, 0.0f );
					if( VectorMath2.RandomFU() < ptprob ) new WGZakoCannon( ref pos ); else new WGPin( pos );
				}
				break;
		}
	}
	/// <summary>
	/// Phase 0 waits until the enemy count is at most 1 + depth/32, capped at 8. Phase 1 picks type
	/// RandD(0, min(3, 1 + depth/8)) and count 3 + depth/24, capped at 12 and halved for type 2. At
	/// depth 48 the count is 5, or 2 for type 2.
	/// </summary>
	private void ProcessEnemy()
	{
		int n, type;
		switch( mEnePhase )
		{
			case 0:
				n = 1 + WorkAccessor.Work().wgwGetDepth()/32;
				if( n > 8 ) n = 8;
				if( WorkAccessor.Work().wgwZakoN <= n ) mEnePhase++;
				break;
			case 1:
				if( WorkAccessor.Work().wgwZakoGenN == 0 )
				{
					n = 1 + WorkAccessor.Work().wgwGetDepth()/8;
					n = n > 3 ? 3 : n;
					type = VectorMath2.RandD( 0, n );
					n = 3 + WorkAccessor.Work().wgwGetDepth()/24;
					if( n > 12 ) n = 12;
					if( type == 2 ) n /= 2;
					new WGZakoGen( (WGZakoGen.WG_ZAKO_GEN_TYPE)type, n );
					mEnePhase++;
				}
				break;
			case 2:
				if( WorkAccessor.Work().wgwZakoGenN == 0 )
				{
					mEneGroup++;
					// After 8 waves comes a 300-frame wait, then the boss. While it lives, the
					// timer runs down from 1800 and goes negative, which enables cannons in
					// PutPin. After the boss is gone, a 240-frame gap returns to phase 0.
					if( mEneGroup < 8 )
					{
						mEnePhase = 0;
					}
					else
					{
						mEneBossTime = 300;
						mEneGroup = 0;
						mEnePhase = 5;
					}
				}
				break;
			case 5:
				mEneBossTime--;
				if( mEneBossTime <= 0 )
				{
					new WGBossMan();
					mEneBossTime = 1800;
					mEnePhase++;
				}
				break;
			case 6:
				mEneBossTime--;
				if( WorkAccessor.Work().wgwBossN <= 0 )
				{
					mEneBossTime = 240;
					mEnePhase++;
				}
				break;
			case 7:
				mEneBossTime--;
				if( mEneBossTime <= 0 ) mEnePhase = 0;
				break;
		}
	}
	/// <summary>
	/// Starts c70_1, then fades out once depth is 100 past the start depth, waits 180 frames and
	/// loops c70_2. Demo play skips all of this.
	/// </summary>
	private void ProcessBGM()
	{
		if( !WorkAccessor.Work().wgwDemo )
		{
			switch( mBGMPhase )
			{
				case 0:
					AppStatus.BGMPlayer.Play( "c70_1", true, 0, 0 );
					mBGMPhase++;
					break;
				case 1:
					if( WorkAccessor.Work().wgwGetDepth() >= WorkAccessor.Work().wgwGetStartDepth() + 100 )
					{
						MPVorbis.mpFade( 2500 );
						mBGMCt = 180;
						mBGMPhase++;
					}
					break;
				case 2:
					mBGMCt--;
					if( mBGMCt <= 0 )
					{
						AppStatus.BGMPlayer.Play( "c70_2", true, 0, 0 );
						mBGMPhase++;
					}
					break;
			}
		}
	}
	/// <summary>
	/// Case 0 runs once. It records the score only outside the demo and only when the start depth
	/// is 0. It plays c70_4 for ranks 0 to 9, otherwise c70_3, and falls into case 1 in the same
	/// frame.
	/// </summary>
	private void BehaveOver()
	{
		switch( mPhase )
		{
			case 0:
				WorkAccessor.Work().wgwDisposeGame();
				if( !WorkAccessor.Work().wgwDemo
					 && WorkAccessor.Work().wgwGetStartDepth() == 0 )
				{
					mOverInRank = WorkAccessor.Work().wgwScoreTable.wgsSet( WorkAccessor.Work().wgwGetScore(), WorkAccessor.Work().wgwGetDepth() );
				}
				MPVorbis.mpStop();
				if( mOverInRank == -1 ) AppStatus.BGMPlayer.Play( "c70_3", false, 0, 0 );
				else if( mOverInRank < 10 ) AppStatus.BGMPlayer.Play( "c70_4", false, 0, 0 );
				else AppStatus.BGMPlayer.Play( "c70_3", false, 0, 0 );
				mCt = 0;
				mPhase++;
				goto case 1;

			case 1:
				mCt++;
				// One letter appears every 12 frames, so all 8 take 96 frames.
				if( mCt >= 12 )
				{
					SoundManager.PlaySE( SoundManager.SoundEffectId.WG_SE_GOVER );
					mCt = 0;
					mOverMoji++;
					if( mOverMoji >= 8 ) mPhase++;
				}
				break;

			case 2:
				mCt++;
				if( mCt >= 16 )
				{
					mCt = 0;
					mOverCt = 0;
					mPhase++;
				}
				break;
			case 3:
				mOverCt++;
				mCt++;
				if( mCt >= 2 )
				{
					mCt = 0;
					mOverRank++;
					// One score row appears every 2 frames until all wgsNum rows are shown.
					if( mOverRank >= WorkAccessor.Work().wgwScoreTable.wgsNum() ) mPhase++;
				}
				break;
			case 4:
				mOverCt++;
				bool decided = ( InputFacade.Press() & InputFacade.EI_BUTTON_1 ) != 0;
				// Waits for button 1 or 360 frames, whichever comes first. mHide then stops all
				// further rendering.
				if( decided || ( mOverCt >= (60*6) ) )
				{
					if( decided ) SoundManager.PlaySE( SoundManager.SoundEffectId.WG_SE_PI );
					mHide = true;
					mPhase++;
				}
				break;

			case 5:
				System.GC.Collect();
				mPhase++;
				break;

			case 6:
				MPVorbis.mpStop();
				EcoEngine.eeKick( (int)WGEngine.WG_ENGINE.WG_ENGINE_OPENING );
				// A ranked entry sets IsUpdateHiScore, and EngineOpening's eeBehave saves the
				// score table when it sees it.
				if( !WorkAccessor.Work().wgwDemo
					&& mOverInRank != -1 )
				{
					WorkAccessor.Work().IsUpdateHiScore = true;
				}
				break;
		}
	}
	/// <summary>
	/// Records no score and forces the rank to -1, so no row blinks. After the list, it counts only
	/// frames in which the player is inactive, and leaves after 120 of them.
	/// </summary>
	private void BehaveOverDemo()
	{
		switch( mPhase )
		{
			case 0:
				{
					mOverInRank = -1;
					mCt = 0;
					mPhase++;
				}
				goto case 1;

			case 1:
				mCt++;
				if( mCt >= 12 )
				{
					SoundManager.PlaySE( SoundManager.SoundEffectId.WG_SE_GOVER );
					mCt = 0;
					mOverMoji++;
					if( mOverMoji >= 8 ) mPhase++;
				}
				break;

			case 2:
				mCt++;
				if( mCt >= 16 )
				{
					mCt = 0;
					mOverCt = 0;
					mPhase++;
				}
				break;
			case 3:
				mOverCt++;
				mCt++;
				if( mCt >= 2 )
				{
					mCt = 0;
					mOverRank++;
					if( mOverRank >= WorkAccessor.Work().wgwScoreTable.wgsNum() )
					{
						mCt = 0;
						mPhase++;
					}
				}
				break;
			case 4:
				mOverCt++;
				if( !WorkAccessor.Work().wgwPlayerActive )
				{
					mCt++;
					if( mCt >= (60*2) )
					{
						mPhase = 100;
					}
				}
				break;

			case 100:
				System.GC.Collect();
				mPhase++;
				break;

			case 101:
				MPVorbis.mpStop();
				EcoEngine.eeKick( (int)WGEngine.WG_ENGINE.WG_ENGINE_OPENING );
				break;
		}
	}
}

class EngineOpening : WGEngine
{
	protected class Koma
	{
		public Identifiers.SpriteId Pattern;
		public float X, Y, Alpha;
		public Koma(){}
	};
	protected int mPhase;
	private int mCt;
	/// <summary>
	/// Render adds 160 and 120, so the four panels are centred at (480, 120), (480, 360), (160,
	/// 120) and (160, 360).
	/// </summary>
	protected Koma[] mPanels = new Koma[] { new Koma(), new Koma(), new Koma(), new Koma() };
	private int mPanelIndex;
	private XMixInput mInput = new XMixInput();

	public EngineOpening() : base()
	{
		mPhase = 0;
		mCt = 0;

		mPanels[0].Pattern = Identifiers.SpriteId.WG_SPR_OPENING_00;
		mPanels[0].X = 320.0f;
		mPanels[0].Y = 0.0f;
		mPanels[0].Alpha = 0.0f;
		mPanels[1].Pattern = Identifiers.SpriteId.WG_SPR_OPENING_01;
		mPanels[1].X = 320.0f;
		mPanels[1].Y = 240.0f;
		mPanels[1].Alpha = 0.0f;
		mPanels[2].Pattern = Identifiers.SpriteId.WG_SPR_OPENING_02;
		mPanels[2].X = 0.0f;
		mPanels[2].Y = 0.0f;
		mPanels[2].Alpha = 0.0f;
		mPanels[3].Pattern = Identifiers.SpriteId.WG_SPR_OPENING_03;
		mPanels[3].X = 0.0f;
		mPanels[3].Y = 240.0f;
		mPanels[3].Alpha = 0.0f;
		mPanelIndex = 0;
		AppStatus.BGMPlayer.Play( "c70_5", true, 0, 0 );
	}
	~EngineOpening(){}
	public override void Delete()
	{
		mInput.Delete();
		if( WorkAccessor.Work() != null )
		{
			WorkAccessor.Work().wgwClearColor = Color.Black;
		}
		base.Delete();
	}
	public override void eeBehave()
	{
		// Input is updated before the early return. While the BGM player is waiting, the whole
		// sequence, including the skip, is held.
		mInput.Task();
		if( AppStatus.BGMPlayer.IsWaiting() )
		{
			return;
		}

		if( WorkAccessor.Work().IsUpdateHiScore )
		{
			// The flag is cleared first, so the save is queued once. If storage is unavailable,
			// nothing is saved and the flag stays cleared.
			WorkAccessor.Work().IsUpdateHiScore = false;
			if( XStorage.Available )
			{
				// The save call and a 60-count timer go into a parallel set, followed by closing
				// the indicator in the serial set.
				var seq = new XSerialTaskSet( true );
				var indicator = new StorageAccessIndicator( "SAVING", 25, 28 );
				AppStatus.LoadingTaskQueue
					.Append( indicator, seq )
					;
				seq
					.Append(
						new XParallelTaskSet( true )
							.Append(
								new XBGCall( WorkAccessor.Work().wgwScoreTable.Save ),
								new XTimer( 60 )
							)
					)
					.Append( new XCall( indicator.Close ) );
			}
		}

		switch( mPhase )
		{
			// Waits 64 frames, then fades each panel in at 1/96 per frame and holds it for 180
			// frames. Each panel goes above 1 after 97 frames and is clamped.
			case 0:
				mCt++;
				if( mCt >= 64 ) mPhase++;
				break;
			case 1:
				mPanels[mPanelIndex].Alpha += 1.0f/( 12.0f * 8.0f );
				if( mPanels[mPanelIndex].Alpha > 1.0f )
				{
					mPanels[mPanelIndex].Alpha = 1.0f;
					mCt = 0;
					mPhase++;
				}
				break;
			case 2:
				mCt++;
				if( mCt >= 180 )
				{
					mPanelIndex++;
					if( mPanelIndex == 4 )
					{
						mPanelIndex = 0;
						mPhase++;
					}
					else mPhase = 1;
				}
				break;
			case 3:
				// Fade-out runs panel by panel at 1/24 per frame, so each one drops below 0 after
				// 25 frames. After the fourth, 32 frames pass before the title.
				mPanels[mPanelIndex].Alpha -= 4.0f/( 12.0f * 8.0f );
				if( mPanels[mPanelIndex].Alpha < 0.0f )
				{
					mPanels[mPanelIndex].Alpha = 0.0f;
					mPanelIndex++;
					if( mPanelIndex == 4 )
					{
						mCt = 0;
						mPhase++;
					}
				}
				break;
			case 4:
				mCt++;
				if( mCt >= 32 ) EcoEngine.eeKick( (int)WGEngine.WG_ENGINE.WG_ENGINE_TITLE );
				break;
		}

		// Decide or start skips to the title from any phase.
		if( mInput.KeyPressed( XInput.KEY_DECIDE|XInput.KEY_START ) )
		{
			SoundManager.PlaySE( SoundManager.SoundEffectId.WG_SE_PI );
			EcoEngine.eeKick( (int)WGEngine.WG_ENGINE.WG_ENGINE_TITLE );
		}
	}
	public override void eeRender()
	{
		// A 1x1 texel scaled to 640x480 fills the whole screen as the backdrop.
		Globals.spriteBatch.Draw( SpriteLoader.Textures[(uint)Identifiers.TextureId.WG_TEX_OP_HI].Texture(), new Vector2( 0.0f, 0.0f ), new Rectangle( 0, 0, 1, 1 ), Color.White, 0.0f, new Vector2( 0.0f, 0.0f ), new Vector2( 640.0f, 480.0f ), SpriteEffects.None, 0.0f );
		for( int i = 0; i < 4; i++ ) SpriteLoader.Set2D( mPanels[i].Pattern, mPanels[i].X + 160.0f, mPanels[i].Y + 120.0f, 1.0f, new Color( 1.0f, 1.0f, 1.0f, mPanels[i].Alpha ) );
		SpriteLoader.Draw2D();
		SpriteLoader.Reset2D();
	}
	public override void eeInteract(){}
	public override void eeBehaved(){}
}

class WorkAccessor
{
	/// <summary>
	/// Shorthand for the shared WGWork instance returned by WGWork.wgwThis.
	/// </summary>
	public static WGWork Work(){ return WGWork.wgwThis(); }
	public WorkAccessor(){}
}
