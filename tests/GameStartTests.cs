/*
 * Boots the game, presses Circle once, and expects c70_5.mp3 then SE_pi.wav.
 */
using Xunit;

public class GameStartTests
{
	[Fact]
	public void LoadsPlaysTheOpeningSkipsItAndSitsAtTheTitle()
	{
		string log = GameRun.Play( "120\n5 Circle\n300\n" );
		GameRun.InOrder( log, "bgm play c70_5.mp3", "sound play SE_pi.wav" );
	}
}
