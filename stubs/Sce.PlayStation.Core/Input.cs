// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Input.
// The pad is played from a script on standard input: each line "<frames> [Button ...]" holds the named
// buttons for that many frames; lines play in order; with no line waiting nothing is held.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons : uint
	{
		Left = 1 << 0, Up = 1 << 1, Right = 1 << 2, Down = 1 << 3,
		Square = 1 << 4, Cross = 1 << 5, Circle = 1 << 6, Triangle = 1 << 7,
		L = 1 << 8, R = 1 << 9, Start = 1 << 10, Select = 1 << 11,
	}

	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public float AnalogLeftX, AnalogLeftY, AnalogRightX, AnalogRightY;
	}

	public static class GamePad
	{
		static readonly object sLock = new object();
		static readonly Queue<KeyValuePair<int, GamePadButtons>> sLines = new Queue<KeyValuePair<int, GamePadButtons>>();
		static GamePadButtons sHeld;
		static int sLeft;
		static bool sInputEnded;

		static GamePad()
		{
			var reader = new Thread( ReadScript ) { IsBackground = true };
			reader.Start();
		}

		static void ReadScript()
		{
			string line;
			while( ( line = Console.In.ReadLine() ) != null ) {
				string[] words = line.Split( new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
				int frames;
				if( words.Length == 0 || !int.TryParse( words[0], out frames ) || frames <= 0 ) continue;
				GamePadButtons held = 0;
				for( int i = 1; i < words.Length; i++ )
					held |= (GamePadButtons)Enum.Parse( typeof( GamePadButtons ), words[i], true );
				lock( sLock ) sLines.Enqueue( new KeyValuePair<int, GamePadButtons>( frames, held ) );
			}
			lock( sLock ) sInputEnded = true;
		}

		public static GamePadData GetData( int index )
		{
			lock( sLock ) return new GamePadData { Buttons = index == 0 ? sHeld : 0 };
		}

		/// <summary>Called at the end of each frame (SwapBuffers).</summary>
		internal static void NextFrame()
		{
			lock( sLock ) {
				if( sLeft > 0 ) sLeft--;
				if( sLeft == 0 ) {
					sHeld = 0;
					if( sLines.Count > 0 ) {
						var next = sLines.Dequeue();
						sLeft = next.Key;
						sHeld = next.Value;
					}
				}
			}
		}

		/// <summary>Standard input has ended and every line has been played.</summary>
		internal static bool ScriptDone
		{
			get { lock( sLock ) return sInputEnded && sLines.Count == 0 && sLeft == 0; }
		}
	}
}
