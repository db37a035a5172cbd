/// <summary>
/// Computes the reflected CRC-32 bit by bit, with polynomial 0xEDB88320 and initial and final XOR
/// of 0xFFFFFFFF. The string overload hashes the string's ASCII bytes, so non-ASCII characters hash
/// as '?'.
/// </summary>
class XCRC32
{
	// 値を取得
	public static uint Get(string str)
	{
		return Get(System.Text.Encoding.ASCII.GetBytes(str));
	}

	// 値を取得
	public static uint Get(byte[] data)
	{
		uint crc = 0xFFFFFFFFU;
		
		for (int j = 0; j < data.Length; ++j)
		{
			crc ^= (uint)data[j];

			for (int i = 0; i < 8 ; ++i)
			{
				// XORのほうは多項式を意味するビット反転
				if ((crc & 1) != 0)
					crc = (crc >> 1) ^ 0xEDB88320U;
				else
					crc >>= 1;
			}
		}
	
		crc ^= 0xFFFFFFFFU;
		
		return crc;
	}
}
