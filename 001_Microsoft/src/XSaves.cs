/*
 * Saves and loads byte arrays under /Documents with a CRC-32 check and a two-file scheme. Save
 * wraps the data in a record of int32 length, the bytes, their CRC-32 and the path string. It
 * writes that record to an underscore-prefixed file, then replaces the main file with it by a
 * delete and a move. Load tries the main file first and then the underscore file. LoadPath accepts
 * a file only when its stored CRC matches one recomputed over the stored bytes, and returns null
 * otherwise.
 */
using System.IO;

//--------------------------------------------------------------------------------------------------
//! CRC
//--------------------------------------------------------------------------------------------------
public class XCRC
{
	/// <summary>
	/// Built by Get on first use.
	/// </summary>
	static uint[] table = null;
	static void init()
	{
		table = new uint[256];
		for( uint i = 0; i < 256; ++i )
		{
			uint r = i;
			for( int j = 0; j < 8; ++j )
			{
				// Processes one byte bit by bit with the reflected polynomial 0xEDB88320; for
				// example, table[1] ends as 0x77073096.
				r = ( r & 1 ) != 0 ? (0xEDB88320u ^ (r >> 1)) : (r >> 1);
			}
			table[ i ] = r;
		}
	}

	public static uint Get( byte[] buf )
	{
		if( table == null )
		{
			init();
		}
		// Inverts all bits at the start and at the end, as the standard CRC-32 used by zip does.
		// "123456789" gives 0xCBF43926, and an empty buffer gives 0.
		uint crc = 0xFFFFFFFF;
		for( int p = 0 ; p < buf.Length ; ++p )
		{
			crc = table[ ( crc ^ buf[ p ] ) & 0xFF ] ^ ( crc >> 8 );
		}

		return crc ^ 0xFFFFFFFF;
	}
}

//--------------------------------------------------------------------------------------------------
//! XStorage
//--------------------------------------------------------------------------------------------------
public class XStorage
{
	public static bool Available
	{
		get
		{
			return true;
		}
	}

	public static bool Save( string path, byte[] data )
	{
		using( MemoryStream stream = new MemoryStream() )
		{
			// wb.
			using( var bw = new BinaryWriter( stream ) )
			{
				// BinaryWriter writes little-endian: the int32 length, the bytes, the uint32 CRC,
				// then the path with a length prefix.
				bw.Write( data.Length );
				bw.Write( data );
				bw.Write( XCRC.Get( data ) );
				bw.Write( path );
				bw.Close();
			}

			// obNAprocument(_t@C)ɕۑ.
			string tmp = "/Documents/_" + path;
			using( var writer = File.Open( tmp, FileMode.Create) )
			{
				// ToArray still works after the writer has closed the MemoryStream.
				var b = stream.ToArray();
				writer.SetLength( b.Length );
				writer.Write( b, 0, b.Length );
				writer.Close();
			}

			// MO̕ύXĂ炷.
			path = "/Documents/" + path;
			// If the process stops after this delete and before the move, only the underscore copy
			// remains, and Load reads it as its fallback.
			if( File.Exists( path ) )
			{
				File.Delete( path );
			}
			File.Move( tmp, path );
		}
		return true;
	}

	//--------------------------------------------------------------------------------------------------
	// ʒu
	//--------------------------------------------------------------------------------------------------
	public static byte[] Load( string shortPath )
	{
		// OɊOɏĂsveĂ邩ԑΉ.
		byte[] buf = LoadPath( "/Documents/" + shortPath );
		if( buf != null ) return buf;

		// 悤ȂΖڂ̎Ŗڂ.
		buf = LoadPath( "/Documents/_" + shortPath );
		if( buf != null ) return buf;

		return null;
	}

	private static byte[] LoadPath( string path )
	{
		// OɊOɏĂsveĂ邩ԑΉ.
		if( File.Exists( path ) )
		{
			// GfReO.
			byte[] buf = File.ReadAllBytes( path );
			try
			{
				using( MemoryStream stream = new MemoryStream( buf ) )
				{
					using( var br = new BinaryReader( stream ) )
					{
						// A short file or a bad length field throws here; the catch below returns null,
						// so Load falls back to the underscore copy.
						int length = br.ReadInt32();
						buf = br.ReadBytes( length );
						uint crc = br.ReadUInt32();
						var shortPath = br.ReadString();

						// CRCZbg邩`FbN.
						if( crc == XCRC.Get( buf ) )
						{
							return buf;
						}
					}
				}
			}
			catch( EndOfStreamException )
			{
			}
			catch( System.ArgumentOutOfRangeException )
			{
			}
		}
		return null;
	}
}
