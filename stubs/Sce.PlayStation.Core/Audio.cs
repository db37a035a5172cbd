// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Audio.
// Files are read but not decoded; each Play and Stop writes one line to standard error instead of sound.
using System;
using System.Globalization;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public enum BgmStatus { Stopped, Playing, Paused }

	public class Bgm
	{
		internal readonly string mName;

		public Bgm( string fileName )
		{
			File.ReadAllBytes( fileName );
			mName = Path.GetFileName( fileName );
		}

		public BgmPlayer CreatePlayer() { return new BgmPlayer( mName ); }
	}

	public class BgmPlayer : IDisposable
	{
		readonly string mName;

		internal BgmPlayer( string name ) { mName = name; Volume = 1.0f; }

		/// <summary>
		/// Loop, LoopStart and LoopEnd are stored but never read, so nothing ever repeats; on
		/// PlayStation Mobile they control how the music loops.
		/// </summary>
		public bool Loop { get; set; }
		public double LoopStart { get; set; }
		public double LoopEnd { get; set; }
		public float Volume { get; set; }
		public BgmStatus Status { get; private set; }

		public void Play()
		{
			Status = BgmStatus.Playing;
			Console.Error.WriteLine( "bgm play " + mName + " volume " + Volume.ToString( "0.00", CultureInfo.InvariantCulture ) );
		}

		public void Stop()
		{
			Status = BgmStatus.Stopped;
			Console.Error.WriteLine( "bgm stop " + mName );
		}

		public void Pause() { if( Status == BgmStatus.Playing ) Status = BgmStatus.Paused; }
		public void Resume() { if( Status == BgmStatus.Paused ) Status = BgmStatus.Playing; }
		public void Dispose() { Status = BgmStatus.Stopped; }
	}

	public class Sound
	{
		readonly string mName;

		public Sound( string fileName )
		{
			File.ReadAllBytes( fileName );
			mName = Path.GetFileName( fileName );
		}

		public SoundPlayer CreatePlayer() { return new SoundPlayer( mName ); }
	}

	public class SoundPlayer
	{
		readonly string mName;

		internal SoundPlayer( string name ) { mName = name; Volume = 1.0f; }

		public float Volume { get; set; }

		public void Play()
		{
			Console.Error.WriteLine( "sound play " + mName + " volume " + Volume.ToString( "0.00", CultureInfo.InvariantCulture ) );
		}
	}
}
