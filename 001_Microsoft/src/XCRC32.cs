/// <summary>
/// Computes reflected CRC-32 bit by bit with polynomial 0xEDB88320, starting from all ones and
/// inverting the result; strings are hashed as their UTF-8 bytes.
/// </summary>
public class XCRC32
{
	public static uint Get(string str)
	{
		return (Get(System.Text.Encoding.UTF8.GetBytes(str)));
	}

	public static uint Get(byte[] data)
	{
		uint sum = uint.MaxValue;

		for ( int i = 0; i < data.Length; i++ ){
			sum ^= data[i];

			for ( int j = 0; j < 8; j++ ){
				if ( (sum & 1) != 0 ) {
					sum = (sum >> 1) ^ 0xedb88320;
				} else {
					sum >>= 1;
				}
			}
		}

		return ( sum ^ uint.MaxValue );
	}

	public XCRC32()
	{
	}
}
