/*
 * Plays scripted game runs through GameRun.Play and checks the sound cues in the returned log and
 * the option file that is saved. Each script is ToTitle followed by Press sequences and bare count
 * lines. The first test deletes both option files beforehand, so the run starts with no saved
 * options.
 */
using System.IO;
using Xunit;

/// <summary>Issue: options (volumes, wallpaper brightness, saved settings) and the manual screen.</summary>
public class OptionTests
{
	const string ToTitle = "120\n5 Circle\n90\n";
	const string Tap = "\n5\n";

	static string Press( string button, int times )
	{
		string s = "";
		// Each press appends a button line and then a count line, so Press("Left", 2) yields "5
		// Left\n5\n5 Left\n5\n".
		for( int i = 0; i < times; i++ ) s += "5 " + button + Tap;
		return s;
	}

	[Fact]
	public void LoweredVolumesAreSavedAndUsedAtTheNextStart()
	{
		File.Delete( "/Documents/option.dat" );
		File.Delete( "/Documents/_option.dat" );
		string options = ToTitle + Press( "Down", 1 ) + "5 Circle\n90\n"
			+ Press( "Left", 3 ) + Press( "Down", 1 ) + Press( "Left", 2 ) + Press( "Down", 2 ) + "5 Circle\n120\n";
		string log = GameRun.Play( options );
		GameRun.InOrder( log, "sound play SE_start.wav volume 0.40", "sound play SE_pi.wav volume 0.38", "bgm play c70_5.mp3 volume 0.67" );

		byte[] saved = XStorage.Load( "option.dat" );
		// The saved file holds one 4-byte int per option, at four times its enum index. The log
		// shows the same volumes divided by 100, so 67 appears as 0.67.
		Assert.Equal( 67, System.BitConverter.ToInt32( saved, 4 * (int)wgSetting.OPTION.VOLUME_BGM ) );
		Assert.Equal( 38, System.BitConverter.ToInt32( saved, 4 * (int)wgSetting.OPTION.VOLUME_SE ) );
		Assert.Equal( 100, System.BitConverter.ToInt32( saved, 4 * (int)wgSetting.OPTION.WALL_BRIGHT ) );

		// This second run changes no options, yet it still plays at 0.67 and 0.38, which shows the
		// saved values were read back at start.
		log = GameRun.Play( ToTitle );
		GameRun.InOrder( log, "bgm play c70_5.mp3 volume 0.67", "sound play SE_pi.wav volume 0.38" );
	}

	[Fact]
	public void ManualOpensScrollsAndClosesBackToTheTitle()
	{
		string log = GameRun.Play( ToTitle + Press( "Down", 2 ) + "5 Circle\n150\n40 Down\n5 Right\n30\n5 Circle\n120\n" );
		// The title music stops when the manual opens and plays again after it closes.
		GameRun.InOrder( log, "bgm stop c70_5.mp3", "sound play SE_start.wav", "bgm play c70_5.mp3" );
	}
}
