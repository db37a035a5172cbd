/*
 * Checks the title's recorded demo in two ways: by running the whole game on a pad script, and by
 * driving the input recorder and built-in recording through private fields.
 */
using System.IO;
using System.Reflection;
using Xunit;

/// <summary>Issue: the title's built-in recorded game.</summary>
public class DemoTests
{
	[Fact]
	public void IdleTitleStartsTheDemoWhichPlaysWithoutMusicAndIsNotSaved()
	{
		// Removing both score files lets the last assertion show that the demo saved no score.
		File.Delete( "/Documents/score.dat" );
		File.Delete( "/Documents/_score.dat" );
		// Idle for 120 frames, Circle for 5, then idle for 4700: 4825 frames, about 80 s at 60 Hz.
		string log = GameRun.Play( "120\n5 Circle\n4700\n" );

		// Everything after the first stop of c70_5.mp3 is read as the demo's log.
		int demo = log.IndexOf( "bgm stop c70_5.mp3" );
		Assert.True( demo > 0, log );
		string play = log.Substring( demo );
		GameRun.InOrder( play, "sound play SE_shoot.wav", "sound play SE_fix.wav", "sound play SE_hit.wav",
			"sound play SE_gover.wav", "sound play SE_dead.wav", "bgm play c70_5.mp3" );
		Assert.DoesNotContain( "bgm play c70_1.mp3", log );
		Assert.False( File.Exists( "/Documents/score.dat" ) );
	}

	[Fact]
	public void CircleDuringTheDemoReturnsToTheTitle()
	{
		// The second Circle comes 1900 idle frames (about 32 s) later and ends the demo before any
		// game-over sound.
		string log = GameRun.Play( "120\n5 Circle\n1900\n5 Circle\n120\n" );
		GameRun.InOrder( log, "bgm stop c70_5.mp3", "sound play SE_shoot.wav", "sound play SE_pi.wav", "bgm play c70_5.mp3" );
		Assert.DoesNotContain( "SE_gover", log );
	}

	/// <summary>
	/// Sets key on the first entry of XInputMan's private sPadStatus array, which eiProcess reads
	/// as the live pad.
	/// </summary>
	static void SetPad( uint key )
	{
		var pads = (System.Array)typeof( XInputMan ).GetField( "sPadStatus", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
		object pad = pads.GetValue( 0 );
		pad.GetType().GetField( "key" ).SetValue( pad, key );
	}

	[Fact]
	public void RecordedMasksPlayBackFrameByFrame()
	{
		EcoInput.eiInitialize();
		EcoInput ei = EcoInput.eiThis();
		ei.eiSetRecMode( true );
		ei.eiResetRep();
		uint[] pad = { XInput.KEY_A, XInput.KEY_A | XInput.KEY_LEFT, XInput.KEY_B, XInput.KEY_R, 0 };
		foreach( uint key in pad ) {
			SetPad( key );
			ei.eiProcess();
		}
		uint[] expected = {
			InputFacade.EI_BUTTON_1, InputFacade.EI_BUTTON_1 | InputFacade.EI_BUTTON_LEFT,
			InputFacade.EI_BUTTON_2, InputFacade.EI_BUTTON_1, 0 };
		Assert.Equal( 5u, ei.eiCheckRecSize() );
		Assert.Equal( expected, ei.eiReplayBuffer()[0..5] );

		byte[] saved = XCompless.ArrayUIntToByte( expected );
		EcoInput.eiInitialize();
		ei = EcoInput.eiThis();
		ei.LoadReplay( saved );
		ei.eiResetRep();
		ei.eiSetRepMode( true );
		SetPad( XInput.KEY_RIGHT );	// live input is not heard during playback
		// Presses are newly set bits: LEFT at frame 1, BUTTON_2 at 2, and BUTTON_1 at 3 after a
		// frame without it; there are none at 0, and at frame 5, past the recording, nothing is
		// held.
		uint[] presses = { 0, InputFacade.EI_BUTTON_LEFT, InputFacade.EI_BUTTON_2, InputFacade.EI_BUTTON_1, 0, 0 };
		for( int frame = 0; frame < 6; frame++ ) {
			ei.eiProcess();
			Assert.Equal( frame < 5 ? expected[frame] : 0u, ei.eiButton() );
			Assert.Equal( presses[frame], ei.eiPress() );
		}
	}

	[Fact]
	public void BuiltInRecordingDecodesToWholeFrames()
	{
		WGWork.InitReplay();
		var data = (byte[])typeof( WGWork ).GetField( "sReplayData", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
		// At 4 bytes per recorded frame, this means at least 60 frames and no partial one.
		Assert.True( data.Length >= 4 * 60 );
		Assert.Equal( 0, data.Length % 4 );
	}
}
