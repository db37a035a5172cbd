/// <summary>
/// IsThereFile ignores its path and returns false for every call.
/// </summary>
internal class FileUtil {
	public static bool IsThereFile(string path) {
		return false;
	}
}
