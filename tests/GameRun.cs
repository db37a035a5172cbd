using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>Starts the game as the README does, through the stand-in's launcher, with a pad script on standard input.</summary>
static class GameRun
{
	public static readonly string Root = FindRoot();

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while( !File.Exists( Path.Combine( dir, "Game.sln" ) ) ) dir = Path.GetDirectoryName( dir );
		return dir;
	}

	/// <summary>Runs the game to the end of the script; returns what it wrote to standard error.</summary>
	public static string Play( string script, int timeoutSeconds = 240 )
	{
		var info = new ProcessStartInfo( "bash", Path.Combine( Root, "stubs", "psm.sh" ) ) {
			RedirectStandardInput = true,
			RedirectStandardError = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		using( var game = Process.Start( info ) ) {
			var stderr = game.StandardError.ReadToEndAsync();
			var stdout = game.StandardOutput.ReadToEndAsync();
			game.StandardInput.Write( script );
			game.StandardInput.Close();
			if( !game.WaitForExit( timeoutSeconds * 1000 ) ) {
				game.Kill( true );
				Assert.Fail( "the game did not end:\n" + stderr.Result );
			}
			game.WaitForExit();
			Assert.True( game.ExitCode == 0, "exit code " + game.ExitCode + ":\n" + stdout.Result + stderr.Result );
			return stderr.Result;
		}
	}

	/// <summary>Asserts that the lines appear in the log in this order.</summary>
	public static void InOrder( string log, params string[] lines )
	{
		int at = 0;
		foreach( string line in lines ) {
			int found = log.IndexOf( line, at, StringComparison.Ordinal );
			Assert.True( found >= 0, "missing \"" + line + "\" after position " + at + " in:\n" + log );
			at = found + line.Length;
		}
	}
}
