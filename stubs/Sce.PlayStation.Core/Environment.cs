// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Environment.
// The user closes the app when the pad script on standard input has been played to its end.
using System;

namespace Sce.PlayStation.Core.Environment
{
	public enum GamePadButtonMeaning { CircleIsEnter, CrossIsEnter }

	public static class SystemParameters
	{
		public static GamePadButtonMeaning GamePadButtonMeaning { get { return GamePadButtonMeaning.CircleIsEnter; } }
	}

	public class RestoredEventArgs : EventArgs { }

	public static class SystemEvents
	{
		/// <summary>Never raised: the stand-in is never suspended.</summary>
		public static event EventHandler<RestoredEventArgs> OnRestored { add { } remove { } }

		public static void CheckEvents()
		{
			if( Sce.PlayStation.Core.Input.GamePad.ScriptDone ) {
				Console.Out.Flush();
				System.Environment.Exit( 0 );
			}
		}
	}
}
