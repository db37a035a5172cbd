/*
 * Tests the support library apart from the game: checksummed storage with its underscore backup,
 * compression, task sets, background calls, value animation and the XNA pad shim. Files and static
 * state are shared, so the assembly-wide setting runs tests one at a time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class StorageTests
{
	const string Name = "libtest.dat";

	/// <summary>
	/// Each storage test starts with neither the main file nor its underscore copy.
	/// </summary>
	static void Clean()
	{
		File.Delete( "/Documents/" + Name );
		File.Delete( "/Documents/_" + Name );
	}

	[Fact]
	public void SaveThenLoadReturnsTheRecord()
	{
		Clean();
		byte[] data = Encoding.UTF8.GetBytes( "score table" );
		Assert.True( XStorage.Save( Name, data ) );
		Assert.Equal( data, XStorage.Load( Name ) );
		Assert.False( File.Exists( "/Documents/_" + Name ) );
	}

	[Fact]
	public void CorruptOrMissingMainFileFallsBackToTheUnderscoreCopy()
	{
		Clean();
		byte[] data = { 1, 2, 3, 4, 5 };
		XStorage.Save( Name, data );
		// The backup is made by hand as a byte-for-byte copy of the good file.
		File.Copy( "/Documents/" + Name, "/Documents/_" + Name );

		byte[] bytes = File.ReadAllBytes( "/Documents/" + Name );
		bytes[5] ^= 0xFF;	// a payload byte: the CRC no longer fits
		File.WriteAllBytes( "/Documents/" + Name, bytes );
		// With the main file failing its CRC, Load is expected to return the copy's bytes, and the
		// same again once the main file is gone.
		Assert.Equal( data, XStorage.Load( Name ) );

		File.Delete( "/Documents/" + Name );
		Assert.Equal( data, XStorage.Load( Name ) );
	}

	[Fact]
	public void CrcMismatchWithoutCopyReturnsNull()
	{
		Clean();
		XStorage.Save( Name, new byte[] { 9, 8, 7 } );
		byte[] bytes = File.ReadAllBytes( "/Documents/" + Name );
		// A one-bit flip with no copy must give null, as must two missing files.
		bytes[4] ^= 0x01;
		File.WriteAllBytes( "/Documents/" + Name, bytes );
		Assert.Null( XStorage.Load( Name ) );
		Clean();
		Assert.Null( XStorage.Load( Name ) );
	}
}

public class CompressionTests
{
	[Fact]
	public void EncoderOutputDecompressesToTheSameBytes()
	{
		byte[] src = new byte[5000];
		// Every seventh byte is i*31 cut to a byte (i=7 gives 217) and the rest are i/100, so long
		// runs repeat and the packed form must come out smaller.
		for( int i = 0; i < src.Length; i++ ) src[i] = (byte)( i % 7 == 0 ? i * 31 : i / 100 );

		var ms = new MemoryStream();
		new DeflateStream( ms, CompressionMode.Compress, false ).Write( src, 0, src.Length );
		byte[] packed = ms.ToArray();

		Assert.True( packed.Length < src.Length );
		Assert.Equal( src, XCompless.DecomplessLZMA( packed ) );
		Assert.Equal( packed, XCompless.FromBase64( XCompless.ToBase64( packed ) ) );
	}
}

public class TaskSetTests
{
	/// <summary>
	/// Counts its runs, calls Exit on the run that reaches exitAfter, and records OnDelete.
	/// </summary>
	class Counter : XTask
	{
		public int Runs;
		readonly int mExitAfter;
		public bool Deleted;

		public Counter( int exitAfter ) { mExitAfter = exitAfter; }

		protected override void OnTask()
		{
			if( ++Runs >= mExitAfter ) Exit();
		}

		protected override void OnDelete() { Deleted = true; }
	}

	[Fact]
	public void SerialSetBlocksOnARunningTaskAndRemovesExitedOnes()
	{
		var first = new Counter( 2 );
		var second = new Counter( 1 );
		// Built with true, this set is expected to report EXIT itself once both tasks are gone.
		var set = new XSerialTaskSet( true );
		set.Append( first, second );

		set.Task();
		Assert.Equal( 1, first.Runs );
		Assert.Equal( 0, second.Runs );

		set.Task();	// first exits, then second runs in the same frame and exits
		Assert.True( first.Deleted );
		Assert.Equal( 1, second.Runs );
		Assert.Equal( 0u, set.Count );
		Assert.Equal( XTask.STATUS.EXIT, set.Status );
	}

	[Fact]
	public void SerialSetRunsNoSuspendedOrExitedTask()
	{
		var suspended = new Counter( 1 );
		suspended.Suspend();
		var exited = new Counter( 1 );
		exited.Exit();
		var last = new Counter( 5 );
		var set = new XSerialTaskSet();
		set.Append( suspended, exited, last );

		// One pass skips the suspended task, deletes the already exited one without running it,
		// and still reaches last.
		set.Task();
		Assert.Equal( 0, suspended.Runs );
		Assert.Equal( 0, exited.Runs );
		Assert.True( exited.Deleted );
		Assert.Equal( 1, last.Runs );
	}

	[Fact]
	public void ParallelSetRunsAllAndRemovesExitedOnTheNextPass()
	{
		var shortTask = new Counter( 1 );
		var longTask = new Counter( 3 );
		var suspended = new Counter( 1 );
		suspended.Suspend();
		var set = new XParallelTaskSet();
		set.Append( shortTask, longTask, suspended );

		// On the first pass, each running task runs once; shortTask exits, but all three stay
		// counted.
		set.Task();
		Assert.Equal( 1, shortTask.Runs );
		Assert.Equal( 1, longTask.Runs );
		Assert.Equal( 0, suspended.Runs );
		Assert.Equal( 3u, set.Count );

		// The second pass removes and deletes shortTask without running it again, and longTask
		// runs for the second time.
		set.Task();
		Assert.True( shortTask.Deleted );
		Assert.Equal( 1, shortTask.Runs );
		Assert.Equal( 2, longTask.Runs );
		Assert.Equal( 2u, set.Count );
	}

	[Fact]
	public void BackgroundCallExitsOnlyAfterItsThreadRan()
	{
		var gate = new ManualResetEventSlim();
		bool ran = false;
		var call = new XBGCall( () => { gate.Wait(); ran = true; } );

		// The thread is blocked on gate, so two calls must leave the call running.
		call.Task();
		call.Task();
		Assert.Equal( XTask.STATUS.RUN, call.Status );

		gate.Set();
		// Polls up to 500 times at 10 ms each, 5 s in all, for the thread to finish.
		for( int i = 0; i < 500 && call.Status == XTask.STATUS.RUN; i++ ) {
			Thread.Sleep( 10 );
			call.Task();
		}
		Assert.True( ran );
		Assert.Equal( XTask.STATUS.EXIT, call.Status );
	}

	[Fact]
	public void ValueAnimationEndsExactlyOnTheEndValue()
	{
		var v = new XVal<float>( 0 );
		// Animates from 0.1 to 0.7 over 3 Task calls; the third must land exactly on 0.7 and exit,
		// not on a float near it.
		var task = new ValAnimeTaskFloat( v, 0.1f, 0.7f, 3, 2.0f );
		task.Task();
		task.Task();
		Assert.NotEqual( 0.7f, v.Val );
		Assert.Equal( XTask.STATUS.RUN, task.Status );
		task.Task();
		Assert.Equal( 0.7f, v.Val );
		Assert.Equal( XTask.STATUS.EXIT, task.Status );
	}
}

public class XnaShimTests
{
	[Fact]
	public void BlackIsOpaque()
	{
		Assert.Equal( 255, Microsoft.Xna.Framework.Graphics.Color.Black.A );
	}

	[Fact]
	public void GamePadStateCarriesTheHeldButtonsAndDirections()
	{
		// Writes the stub pad's private held buttons directly, as if Circle and Up were held; the
		// finally block clears them so later tests see nothing held.
		FieldInfo held = typeof( Sce.PlayStation.Core.Input.GamePad ).GetField( "sHeld", BindingFlags.NonPublic | BindingFlags.Static );
		held.SetValue( null, Sce.PlayStation.Core.Input.GamePadButtons.Circle | Sce.PlayStation.Core.Input.GamePadButtons.Up );
		try {
			var state = Microsoft.Xna.Framework.Input.GamePad.GetState( Microsoft.Xna.Framework.PlayerIndex.One );
			Assert.Equal( Microsoft.Xna.Framework.Input.ButtonState.Pressed, state.Buttons.B );
			Assert.Equal( Microsoft.Xna.Framework.Input.ButtonState.Released, state.Buttons.A );
			Assert.Equal( Microsoft.Xna.Framework.Input.ButtonState.Pressed, state.DPad.Up );
			Assert.Equal( Microsoft.Xna.Framework.Input.ButtonState.Released, state.DPad.Down );
		} finally {
			held.SetValue( null, (Sce.PlayStation.Core.Input.GamePadButtons)0 );
		}
	}
}
