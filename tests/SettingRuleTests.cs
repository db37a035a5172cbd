/*
 * Checks, without full game runs, the option clamping and loading, option menu items, key repeat,
 * stick dead zone, font measuring and the manual's line layout. ScriptedInput replaces the
 * hardware poll with fields set by the test, so each VSync yields a chosen key state. Manual
 * layout is read through reflection on ManualTask's private object list and SetString.
 */
using System.Collections;
using System.IO;
using System.Reflection;
using Sce.PlayStation.Core;
using Xunit;

/// <summary>The rules that the options and the manual rest on.</summary>
public class SettingRuleTests
{
	/// <summary>
	/// Initialises input and audio before any test uses them.
	/// </summary>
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
		// Update clamps every value. Vibration goes from 5 to 1, screen size from 99 up to 100,
		// and high resolution from -3 to 0. It also pushes volumes to the players: BGM 100 gives a
		// base of 1.0 and SE 0 gives 0.0.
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
		// With no file, Load leaves the values set, yet still applies BGM 12 as a base volume of
		// 0.12.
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
		// The number item clamps to 0..100: from 99, two Right presses stop at 100, and Left at 0
		// stays at 0. The choice item wraps instead: Left from 0 goes to 2, and Right from 2 goes
		// back to 0.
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
		// The exit event comes only from KEY_DECIDE in the second argument; the same key in the
		// first argument returns 0.
		Assert.Equal( 0, exit.OnKey( XInput.KEY_DECIDE, 0 ) );
		Assert.Equal( 0, exit.OnKey( 0, XInput.KEY_CANCEL | XInput.KEY_RIGHT ) );
		Assert.Equal( OptionItemBase.EVENT_EXIT, exit.OnKey( 0, XInput.KEY_DECIDE ) );
	}

	class ScriptedInput : XInput
	{
		public uint Held;
		public Vector2 Stick;

		protected override void OnTask() { }

		protected override void OnVSync()
		{
			// Bits held now but not on the last frame count as pressed. Going from 0 to LEFT gives
			// LEFT, and the next frame with LEFT still held gives 0.
			mKeyPressed = ( mKey ^ Held ) & Held;
			mKey = Held;
			mLeftStick = Stick;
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
		// After a release the repeat wait starts over: a fresh press reports once, and the next
		// frame reports nothing.
		input.VSync();
		Assert.Equal( 0u, input.KeyPressed() );
		input.Release();
	}

	[Fact]
	public void StickDeadZoneIsARadiusAndTheRestScalesUpToOne()
	{
		var input = new ScriptedInput();
		input.Stick = new Vector2( 0.3f, 0.4f );	// length 0.5: a third of the way from 0.25 to 1
		input.VSync();
		// A length of 0.5 maps to (0.5 - 0.25) / 0.75 = 1/3 along the direction (0.6, 0.8), giving
		// (0.2, 0.2667). At (1, 1) the length is capped at 1, so X = 0.7071.
		Vector2 v = input.LeftStick( 0.25f );
		Assert.Equal( 0.2f, v.X, 4 );
		Assert.Equal( 0.8f / 3, v.Y, 4 );
		input.Stick = new Vector2( 1f, 1f );
		input.VSync();
		Assert.Equal( 0.7071f, input.LeftStick( 0.25f ).X, 4 );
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
		// The width is 10 + 5 + 10.
		Assert.Equal( 25f, font.Size( "A B" ).X );	// a space is half the base size
		Assert.Equal( 22f, font.Size( "AB" ).Y );
		// LineDiv returns 0 when the text fits and -1 when not even one glyph fits. Otherwise it
		// gives the break index. The mark 、 may not start a line, so "AB、B" breaks at 1 instead of
		// 2.
		Assert.Equal( 0, font.LineDiv( "AB", 20 ) );
		Assert.Equal( 2, font.LineDiv( "ABAB", 25 ) );
		Assert.Equal( 1, font.LineDiv( "AB、B", 25 ) );
		Assert.Equal( -1, font.LineDiv( "AB", 5 ) );
	}

	[Fact]
	public void IndicatorDrawsNothingBeforeItsFirstPrint()
	{
		var indicator = new MIndicator( new MFont( (XTexture)null, new[] { new[] { 'A', 0, 0, 10, 20, 0, 2 } }, 0 ) );
		// Drawing before any print must not throw.
		indicator.Draw();
	}

	static float[] RunLefts( ManualTask manual, string line )
	{
		// Counts the objects already in the list, so only those added by this SetString call are
		// returned, each as its left X.
		var objects = (IList)typeof( ManualTask ).GetField( "mObj", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( manual );
		int first = objects.Count;
		typeof( ManualTask ).GetMethod( "SetString", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( manual, new object[] { line, new Vector2( 16, 72 ) } );
		var lefts = new float[objects.Count - first];
		for( int i = 0; i < lefts.Length; i++ ) {
			object o = objects[first + i];
			lefts[i] = ( (Vector2)o.GetType().GetField( "coord" ).GetValue( o ) ).X;
		}
		return lefts;
	}

	[Fact]
	public void ManualCentresEachLineAsAWholeAcrossColourRunsAndWraps()
	{
		Globals.graphics = new Sce.PlayStation.Core.Graphics.GraphicsContext();
		Globals.screenSize = new Vector2( 960, 544 );
		Globals.spriteBatch = new Microsoft.Xna.Framework.Graphics.SpriteBatch( Globals.graphics );
		SpriteLoader.Textures = new XTexture[(int)Identifiers.TextureId.WG_TEX_NUM];
		ManualTask.Init();
		var manual = new ManualTask();
		var font = (MFont)typeof( ManualTask ).GetField( "mFont", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( manual );

		float whole = RunLefts( manual, "$CENTER$012345" )[0];
		float[] runs = RunLefts( manual, "$CENTER$01#{23#}45" );
		// Colour runs sit end to end from the same left as the plain line, so the line is centred
		// as a whole.
		Assert.Equal( new[] { whole, whole + font.Size( "01" ).X, whole + font.Size( "0123" ).X }, runs );

		string text = "";
		for( int i = 0; i < 10; i++ ) text += "0123456789";
		float[] lines = RunLefts( manual, "$CENTER$" + text );
		// The test takes 760 as the wrap width; each wrapped line must share the centre of the
		// unwrapped six-digit line.
		int split = font.LineDiv( text, 760 );
		float centre = whole + font.Size( "012345" ).X / 2;
		Assert.Equal( centre, lines[0] + font.Size( text.Substring( 0, split ) ).X / 2, 3 );
		Assert.Equal( centre, lines[1] + font.Size( text.Substring( split ) ).X / 2, 3 );
	}
}
