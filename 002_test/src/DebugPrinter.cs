/// <summary>
/// Report accepts a message string and does nothing with it.
/// </summary>
internal class DebugPrinter {
	public static void Report(string str) {
	}
}
