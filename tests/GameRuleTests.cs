/*
 * Exercises game rules directly on WGWork, WGScoreTable and WGAnchor without starting the game:
 * ranking, depth-scaled score, extra lives, the anchor's return and scroll depth.
 */
using System.IO;
using System.Reflection;
using Xunit;

/// <summary>The rules that a game's score, ranking, extra lives and depth rest on.</summary>
public class GameRuleTests
{
	static WGWork NewGame( int startDepth )
	{
		EcoInput.eiInitialize();
		var work = new WGWork();
		work.wgwInitGameStart( false, startDepth );
		return work;
	}

	/// <summary>
	/// mPlayCount is static and keeps counting across tests, so callers compare against a count
	/// taken earlier.
	/// </summary>
	static int PlayCount( SoundManager.SoundEffectId id )
	{
		var counts = (int[])typeof( SoundManager ).GetField( "mPlayCount", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
		return counts[(int)id];
	}

	[Fact]
	public void ScoreTableInsertsShiftsAndRejects()
	{
		var table = new WGScoreTable();	// 20000 at rank 0 down to 1000 at rank 19
		Assert.Equal( 2, table.wgsSet( 18000, 7 ) );	// a tie goes above the old 18000
		uint score;
		int depth;
		table.wgsGetRecord( 2, out score, out depth );
		Assert.Equal( 18000u, score );
		Assert.Equal( 7, depth );
		table.wgsGetRecord( 3, out score, out depth );
		Assert.Equal( 18000u, score );
		Assert.Equal( 18, depth );
		// The insert pushed every lower entry down one, so the old rank-18 score, 2000, is now
		// last and 1000 has dropped off.
		table.wgsGetRecord( 19, out score, out depth );
		Assert.Equal( 2000u, score );
		// 1999 is below the last entry and is rejected; 2000 ties it and takes rank 19.
		Assert.Equal( -1, table.wgsSet( 1999, 50 ) );
		Assert.Equal( 19, table.wgsSet( 2000, 50 ) );
	}

	[Fact]
	public void ScoreTableLoadWithoutFileKeepsTheSeededTable()
	{
		File.Delete( "/Documents/score.dat" );
		File.Delete( "/Documents/_score.dat" );
		var table = new WGScoreTable();
		table.wgsSet( 99999, 99 );
		// With neither file present, Load is expected to bring back the seeded table and drop the
		// 99999 entry set just before.
		table.Load();
		uint score;
		int depth;
		table.wgsGetRecord( 0, out score, out depth );
		Assert.Equal( 20000u, score );
		Assert.Equal( 20, table.GetMaxDepth() );
	}

	[Fact]
	public void ScoreIsMultipliedByDepthAndCapped()
	{
		WGWork work = NewGame( 25 );
		// At start depth 25, the test expects 100 points to count as 300.
		work.wgwAddScore( 100 );
		Assert.Equal( 300u, work.wgwGetScore() );
		// 50000000 points, tripled, must clamp to SCORE_MAX.
		work.wgwAddScore( 50000000 );
		Assert.Equal( WGWork.SCORE_MAX, work.wgwGetScore() );
	}

	[Fact]
	public void ExtraLifeAtTheThresholdThenHalfAgainUpToTheCap()
	{
		WGWork work = NewGame( 0 );
		int oneUps = PlayCount( SoundManager.SoundEffectId.WG_SE_1UP );
		// The 50th gain adds a life, empties the gauge and raises the threshold by half, from 50
		// to 75.
		for( int i = 0; i < 49; i++ ) work.wgwAddEX();
		Assert.Equal( WGWork.LIFE_DEF, work.wgwLife );
		work.wgwAddEX();
		Assert.Equal( WGWork.LIFE_DEF + 1, work.wgwLife );
		Assert.Equal( 0, work.wgwGetEX() );
		Assert.Equal( 75, work.wgwGetEXMax() );
		Assert.Equal( oneUps + 1, PlayCount( SoundManager.SoundEffectId.WG_SE_1UP ) );

		// At LIFE_MAX, no life or 1UP sound comes, but the threshold still grows from 75 to 112,
		// with the half dropped.
		work.wgwLife = WGWork.LIFE_MAX;
		for( int i = 0; i < 75; i++ ) work.wgwAddEX();
		Assert.Equal( WGWork.LIFE_MAX, work.wgwLife );
		Assert.Equal( 112, work.wgwGetEXMax() );
		Assert.Equal( oneUps + 1, PlayCount( SoundManager.SoundEffectId.WG_SE_1UP ) );
	}

	[Fact]
	public void AnchorThatHooksNothingTurnsBackAtItsReachAndComesBack()
	{
		VectorMath2.Init();
		EcoScratch.esInitializeScratch();
		EcoBehave.ebInitializeEcoBehave();
		ENDamaged.endedInitializeDamaged();
		NewGame( 0 );
		var grip = new WGPlayerGrip();
		var anchor = new WGAnchor( grip, VectorMath2.Zero(), 0f, new WGChainGrip() );
		float farthest = 0;
		int frames = 0;
		// Until ANCHOR_STATE_RETURN, farthest follows wgAP.y; after that, y may not pass it, and
		// ebBehave must stop within 600 frames.
		while( anchor.ebBehave() && frames < 600 ) {
			frames++;
			if( grip.wgAnchorState != WGPlayerGrip.WG_PLAYER_GRIP.ANCHOR_STATE_RETURN ) farthest = grip.wgAP.y;
			else Assert.True( grip.wgAP.y <= farthest, "flew on to " + grip.wgAP.y + " past " + farthest );
		}
		Assert.True( frames < 600, "the anchor never came back" );
	}

	[Fact]
	public void OneMetrePerSixtyFourUnitsOfScrollAndNoneWhileDead()
	{
		WGWork work = NewGame( 0 );
		// 127 scroll steps leave the depth at 0, and the 128th reaches 1.
		for( int i = 0; i < 127; i++ ) work.wgwScrollUp();
		Assert.Equal( 0, work.wgwGetDepth() );
		work.wgwScrollUp();
		Assert.Equal( 1, work.wgwGetDepth() );
		work.wgwPlayerDead = true;
		for( int i = 0; i < 1000; i++ ) work.wgwScrollUp();
		Assert.Equal( 1, work.wgwGetDepth() );
	}
}
