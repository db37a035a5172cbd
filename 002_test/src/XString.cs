/// <summary>
/// Left-pads a string with spaces up to width max, adding at most num spaces.
/// </summary>
class XString
{
	// 先頭に空白を挿入して桁を揃える（挿入数はnum個まで）
	public static string InsertSpace(string str, int num, int max)
	{
		int space = max - str.Length;

		if (space > num)
			space = num;

		while (space > 0)
		{
			str = " " + str;
			--space;
		}

		return str;
	}
}
