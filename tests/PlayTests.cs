/*
 * Runs whole games through GameRun.Play and checks the ranking, pause and start-depth rules
 * against the sound log and the saved score table. SeedScores writes a known table of 20 records
 * before a run. SavedTable reads back what the game stored, and tests compare it against the
 * seeded values. Which music plays after death shows whether a run made the top ten.
 */
using System.IO;
using Xunit;

/// <summary>Issue: a game to game over, the ranking and its record; pause; the start-depth choice.</summary>
public class PlayTests
{
	const string SkipOpeningThenStart = "120\n5 Circle\n90\n5 Circle\n";

	/// <summary>
	/// Writes 20 records of (uint score, int depth), with scores 19 down to 0 and depth 1, except
	/// record 0, which takes firstDepth. It returns the bytes as stored on disk, so a later run can
	/// be checked for leaving the file byte-identical.
	/// </summary>
	static byte[] SeedScores( int firstDepth )
	{
		var ms = new MemoryStream();
		var w = new BinaryWriter( ms );
		for( int i = 0; i < 20; i++ ) {
			w.Write( (uint)( 19 - i ) );
			w.Write( i == 0 ? firstDepth : 1 );
		}
		w.Flush();
		File.Delete( "/Documents/_score.dat" );
		XStorage.Save( "score.dat", ms.ToArray() );
		return File.ReadAllBytes( "/Documents/score.dat" );
	}

	static WGScoreTable SavedTable()
	{
		var table = new WGScoreTable();
		table.Load();
		return table;
	}

	[Fact]
	public void GameOverRanksTheRunAndSavesTheTable()
	{
		SeedScores( 1 );
		string log = GameRun.Play( SkipOpeningThenStart + "2000\n" );

		WGScoreTable table = SavedTable();
		uint score;
		int depth, rank = 0;
		table.wgsGetRecord( 0, out score, out depth );
		// Skips the unchanged leading records to find where the new run was inserted. For example,
		// if records 0 to 2 still hold 19, 18 and 17 at depth 1, rank stops at 3.
		while( rank < 20 && score == (uint)( 19 - rank ) && depth == 1 ) {
			rank++;
			table.wgsGetRecord( rank, out score, out depth );
		}
		Assert.True( rank < 20 && score >= (uint)( 19 - rank ) && depth > 0, "no new record in the table" );
		// Every record after the insertion point has moved down one place: with rank 3, record 4
		// holds the old 16.
		for( int i = rank + 1; i < 20; i++ ) {
			uint s;
			int d;
			table.wgsGetRecord( i, out s, out d );
			Assert.Equal( (uint)( 19 - ( i - 1 ) ), s );
		}
		GameRun.InOrder( log, "sound play SE_start.wav", "bgm play c70_1.mp3", "sound play SE_dead.wav",
			rank < 10 ? "bgm play c70_4.mp3" : "bgm play c70_3.mp3", "bgm play c70_5.mp3" );
		Assert.Equal( 8, log.Split( "sound play SE_gover.wav" ).Length - 1 );
	}

	[Fact]
	public void PauseReturnToTitlePlaysTheTitleMusicAgain()
	{
		string log = GameRun.Play( SkipOpeningThenStart + "120\n5 Start\n30\n5 Down\n10\n5 Circle\n120\n" );
		GameRun.InOrder( log, "bgm play c70_1.mp3", "sound play SE_pi.wav", "sound play SE_pi.wav", "sound play SE_pi.wav",
			"bgm stop c70_1.mp3", "bgm play c70_5.mp3" );
	}

	[Fact]
	public void DeepRecordUnlocksTheStartDepthAndThatRunIsNotRanked()
	{
		byte[] seeded = SeedScores( 250 );
		string log = GameRun.Play( "120\n5 Circle\n90\n200 Right\n10\n5 Right\n10\n5 Right\n10\n5 Circle\n2000\n" );

		int start = log.IndexOf( "sound play SE_start.wav" );
		Assert.True( start > 0 );
		string menu = log.Substring( 0, start );
		// The menu before the start cue must hold exactly three SE_pi cues, so pressing Right
		// beyond the unlocked 200 gives no further step.
		Assert.Equal( 3, menu.Split( "sound play SE_pi.wav" ).Length - 1 );	// the opening's skip, the unlock, one step (200 is the limit)
		GameRun.InOrder( log, "sound play SE_start.wav", "sound play SE_dead.wav", "bgm play c70_3.mp3", "bgm play c70_5.mp3" );
		// An unchanged file shows that a run begun from a deeper start is not ranked.
		Assert.Equal( seeded, File.ReadAllBytes( "/Documents/score.dat" ) );
	}
}
