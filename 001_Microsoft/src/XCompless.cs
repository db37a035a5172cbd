/*
 * Provides byte-array helpers for LZMA compression, Base64 text and uint/byte conversion, using
 * the LZMA encoder and decoder from the SevenZip library. DeflateStream.Write and DecomplessLZMA
 * share one layout: 5 bytes of coder properties, then the uncompressed length as 8 little-endian
 * bytes, then the LZMA stream. No end marker is written, so the decoder relies on that length to
 * stop. The two uint/byte converters undo each other, packing each value as 4 little-endian bytes.
 */
using System;
using System.IO;
using SevenZip;
using SevenZip.Compression.LZMA;

//--------------------------------------------------------------------------------------------------
/*
	Deflateɂпbȍoac.
	B64Ƃ\XNODE\ǂgΕ񈳏kۂƂ悢ȋC.
*/
//--------------------------------------------------------------------------------------------------
class DeflateStream
{
	/// <summary>
	/// Destination of Write's output, and the source that Read passes through.
	/// </summary>
	System.IO.MemoryStream mStream;
	CompressionMode mMode;
    bool mLeaveOpen;

    public DeflateStream(System.IO.MemoryStream stream, CompressionMode mode, bool leaveOpen)
    {
		mStream = stream;
		mMode = mode;
		mLeaveOpen = leaveOpen;
    }

	/// <summary>
	/// Appends one complete LZMA record for array[offset .. offset+count) to mStream, starting at
	/// its current position.
	/// </summary>
	public void Write(byte[] array, int offset, int count)
	{
		// A dictionary of 8,388,608 bytes, the longest back-reference distance the encoder
		// searches.
		Int32 dicSize = 1 << 23;	// 2^23=音.
		Int32 posStateBits = 2;
		Int32 litContextBits = 3; // for normal files
		Int32 litPosBits = 0;
		Int32 algorithm = 2;
		Int32 numFastBytes = 128;
		string mf = "bt4";
		// With no end marker, a reader must know the uncompressed length; the 8 size bytes written
		// below carry it.
		bool eos = false;
		// IDs and values are matched by position, so this array and the properties array must keep
		// the same order.
		CoderPropID[] propIDs =  {
				CoderPropID.DictionarySize,
				CoderPropID.PosStateBits,
				CoderPropID.LitContextBits,
				CoderPropID.LitPosBits,
				CoderPropID.Algorithm,
				CoderPropID.NumFastBytes,
				CoderPropID.MatchFinder,
				CoderPropID.EndMarker
			};
		object[] properties = { dicSize,
					  posStateBits,
					  litContextBits,
					  litPosBits,
					  algorithm,
					  numFastBytes,
					  mf,
					  eos };

		var encoder = new SevenZip.Compression.LZMA.Encoder();
		encoder.SetCoderProperties(propIDs, properties);
		// Writes the 5-byte properties header that DecomplessLZMA reads back first.
		encoder.WriteCoderProperties(mStream);
		// Copies the input slice into its own stream so the encoder can read it from position 0.
		var inStream = new MemoryStream();
		inStream.Write(array, offset, count);
		inStream.Seek(0, SeekOrigin.Begin);
		Int64 fileSize = inStream.Length;
		// Writes the length little-endian: 300 bytes becomes 2C 01 00 00 00 00 00 00.
		for (int i = 0; i < 8; i++)
			mStream.WriteByte((Byte)(fileSize >> (8 * i)));
		// Sizes of −1 leave the input length to the stream itself.
		encoder.Code(inStream, mStream, -1, -1, null);
	}

	/// <summary>
	/// Returns bytes from mStream as stored, with no decoding.
	/// </summary>
	public int Read(byte[] array, int offset, int count)
	{
		return mStream.Read(array, offset, count);
	}

    public void Close()
    {
        mStream.Close();
    }
}

//--------------------------------------------------------------------------------------------------
//! XCompless
//--------------------------------------------------------------------------------------------------
public class XCompless
{
	//--------------------------------------------------------------------------------------------------
	//! MFS
	//--------------------------------------------------------------------------------------------------
	public static byte[] ComplessLZMA( byte[] src )
	{
		return src;	// tFbV邽߁Aȉ̂͏Ȃ.
	}
	public static byte[] DecomplessLZMA( byte[] src )
	{
		// Expects exactly the layout that DeflateStream.Write produces and returns the decoded
		// bytes.
		using( var msIn = new MemoryStream( src ) )
		using( var msOut = new MemoryStream() )
		{
			// fR[Uǂݎ.
			byte[] properties = new byte[ 5 ];
			msIn.Read( properties, 0, 5 );

			var decoder = new SevenZip.Compression.LZMA.Decoder();
			decoder.SetDecoderProperties( properties );

			long fileSize = 0;
			for( int i = 0 ; i < 8 ; i++ )
			{
				int v = msIn.ReadByte();
				// Rebuilds the little-endian length one byte at a time; 2C 01 00 … gives 300.
				fileSize |= ( (long)(byte)v ) << ( 8 * i );
			}

			// Everything after the 13 header bytes is compressed data.
			long compressedSize = msIn.Length - msIn.Position;
			decoder.Code( msIn, msOut, compressedSize, fileSize, null );

			return msOut.ToArray();
		}
	}

	//--------------------------------------------------------------------------------------------------
	//! Base64
	//--------------------------------------------------------------------------------------------------
	public static string ToBase64( byte[] src )
	{
		// Converts to standard Base64 text; FromBase64 below reverses it.
		return System.Convert.ToBase64String( src );
	}
	public static byte[] FromBase64( string str )
	{
		return System.Convert.FromBase64String( str );
	}
	public static void WriteLineBase64( byte[] src )
	{
	}

	//--------------------------------------------------------------------------------------------------
	//! uint[] <--> byte[]ϊ.
	//--------------------------------------------------------------------------------------------------
	public static byte[] ArrayUIntToByte( uint[] src )
	{
		// RsΎ.
		uint len = (uint)src.Length;
		// Writes four bytes per value, lowest byte first: 0x11223344 becomes 44 33 22 11.
		byte[] ret = new byte[ len * 4 ];

		uint p = 0;
		for( uint i = 0 ; i < len ; ++i )
		{
			uint data = src[ i ];
			ret[ p++ ] = (byte)( ( data >> 0 ) & 0xFF );
			ret[ p++ ] = (byte)( ( data >> 8 ) & 0xFF );
			ret[ p++ ] = (byte)( ( data >> 16 ) & 0xFF );
			ret[ p++ ] = (byte)( ( data >> 24 ) & 0xFF );
		}
		return ret;
	}
	public static uint[] ArrayByteToUInt( byte[] src )
	{
		// Integer division drops a trailing 1–3 bytes: 10 bytes give 2 values, and bytes 8 and 9
		// are ignored.
		uint len = (uint)src.Length / 4;
		uint[] ret = new uint[ len ];

		uint p = 0;
		for( int i = 0 ; i < len ; ++i )
		{
			// Reassembles the same byte order that ArrayUIntToByte writes, so the two convert back
			// and forth without loss.
			ret[ i ] =	  ( src[ p + 0 ] )
						| ( (uint)src[ p + 1 ] << 8 )
						| ( (uint)src[ p + 2 ] << 16 )
						| ( (uint)src[ p + 3 ] << 24 );
			p += 4;
		}
		return ret;
	}
}
