using System.IO;
using Xunit;

/// <summary>The rules that the options and the manual rest on.</summary>
public class SettingRuleTests
{
	static SettingRuleTests()
	{
		XInput.Init();
		MPVorbis.Init();
	}

	[Fact]
	public void UpdateClampsEveryValueToItsRange()
	{
		wgSetting.Set( wgSetting.OPTION.VIBRATION, 5 );
		wgSetting.Set( wgSetting.OPTION.SCREEN_SIZE, 99 );
		wgSetting.Set( wgSetting.OPTION.VOLUME_BGM, 101 );
		wgSetting.Set( wgSetting.OPTION.VOLUME_SE, -1 );
		wgSetting.Set( wgSetting.OPTION.WALL_BRIGHT, 500 );
		wgSetting.Set( wgSetting.OPTION.HIGH_RESOLUTION, -3 );
		wgSetting.Update();
		Assert.Equal( 1, wgSetting.Get( wgSetting.OPTION.VIBRATION ) );
		Assert.Equal( 100, wgSetting.Get( wgSetting.OPTION.SCREEN_SIZE ) );
		Assert.Equal( 100, wgSetting.Get( wgSetting.OPTION.VOLUME_BGM ) );
		Assert.Equal( 0, wgSetting.Get( wgSetting.OPTION.VOLUME_SE ) );
		Assert.Equal( 100, wgSetting.Get( wgSetting.OPTION.WALL_BRIGHT ) );
		Assert.Equal( 0, wgSetting.Get( wgSetting.OPTION.HIGH_RESOLUTION ) );
		Assert.Equal( 1.0f, MPVorbis.BaseVolume );
		Assert.Equal( 0.0f, SoundManager.GetBaseVolume() );
	}

	[Fact]
	public void LoadWithoutSavedFileKeepsTheValues()
	{
		File.Delete( "/Documents/option.dat" );
		File.Delete( "/Documents/_option.dat" );
		wgSetting.Set( wgSetting.OPTION.VOLUME_BGM, 12 );
		wgSetting.Set( wgSetting.OPTION.VOLUME_SE, 34 );
		wgSetting.Load();
		Assert.Equal( 12, wgSetting.Get( wgSetting.OPTION.VOLUME_BGM ) );
		Assert.Equal( 34, wgSetting.Get( wgSetting.OPTION.VOLUME_SE ) );
		Assert.Equal( 0.12f, MPVorbis.BaseVolume );
	}

	[Fact]
	public void OptionItemsClampWrapAndExitOnDecide()
	{
		var number = new XVal<int>( 99 );
		var item = new OptionItemNumber( "N", number, 0, 0, 0, 100 );
		item.OnKey( 0, XInput.KEY_RIGHT );
		item.OnKey( 0, XInput.KEY_RIGHT );
		Assert.Equal( 100, number.Val );
		number.Val = 0;
		item.OnKey( 0, XInput.KEY_LEFT );
		Assert.Equal( 0, number.Val );

		var choice = new XVal<int>( 0 );
		var chooser = new OptionItemChoice( "C", choice, 0, 0, new[] { "OFF", "ON", "AUTO" } );
		chooser.OnKey( 0, XInput.KEY_LEFT );
		Assert.Equal( 2, choice.Val );
		chooser.OnKey( 0, XInput.KEY_RIGHT );
		Assert.Equal( 0, choice.Val );

		var exit = new OptionItemExit( "EXIT", 0, 0 );
		Assert.Equal( 0, exit.OnKey( XInput.KEY_DECIDE, 0 ) );
		Assert.Equal( 0, exit.OnKey( 0, XInput.KEY_CANCEL | XInput.KEY_RIGHT ) );
		Assert.Equal( OptionItemBase.EVENT_EXIT, exit.OnKey( 0, XInput.KEY_DECIDE ) );
	}

	class ScriptedInput : XInput
	{
		public uint Held;

		protected override void OnTask() { }

		protected override void OnVSync()
		{
			mKeyPressed = ( mKey ^ Held ) & Held;
			mKey = Held;
		}

		public void Release() { Delete(); }
	}

	[Fact]
	public void KeyRepeatWaitsThenRepeatsUntilRelease()
	{
		var input = new ScriptedInput();
		input.SetKeyRepeat( XInput.KEY_LEFT, 3, 2 );
		input.Held = XInput.KEY_LEFT;
		var pressed = new System.Collections.Generic.List<bool>();
		for( int i = 0; i < 9; i++ ) {
			input.VSync();
			pressed.Add( input.KeyPressed() != 0 );
		}
		// the press, then the first repeat after 3 frames, then one every 2 frames
		Assert.Equal( new[] { true, false, false, true, false, true, false, true, false }, pressed );
		input.Held = 0;
		input.VSync();
		input.Held = XInput.KEY_LEFT;
		input.VSync();
		input.VSync();
		Assert.Equal( 0u, input.KeyPressed() );
		input.Release();
	}

	[Fact]
	public void FontMeasuresAndBreaksBeforeClosingMarks()
	{
		int[][] glyphs = {
			new[] { 'A', 0, 0, 10, 20, 0, 2 },
			new[] { 'B', 10, 0, 10, 16, 0, 0 },
			new[] { '、', 20, 0, 10, 8, 0, 12 },
		};
		var font = new MFont( (XTexture)null, glyphs, 0 );
		Assert.Equal( 10, font.BaseSize );
		Assert.Equal( 25f, font.Size( "A B" ).X );	// a space is half the base size
		Assert.Equal( 22f, font.Size( "AB" ).Y );
		Assert.Equal( 0, font.LineDiv( "AB", 20 ) );
		Assert.Equal( 2, font.LineDiv( "ABAB", 25 ) );
		Assert.Equal( 1, font.LineDiv( "AB、B", 25 ) );
		Assert.Equal( -1, font.LineDiv( "AB", 5 ) );
	}
}
