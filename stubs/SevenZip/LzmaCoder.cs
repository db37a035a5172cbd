// Replacement for the parts of the LZMA SDK that the first commit lacks: the LZMA Encoder and Decoder,
// handing on to the SharpCompress package.
using System;
using System.IO;
using SharpLzma = SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
	public class Encoder : ICoder, ISetCoderProperties, IWriteCoderProperties
	{
		int mDictionarySize = 1 << 22;
		int mNumFastBytes = 32;
		bool mEndMarker;

		/// <summary>Takes the dictionary size, the fast bytes and the end marker; the rest keep SharpCompress's defaults (lc 3, lp 0, pb 2, bt4).</summary>
		public void SetCoderProperties( CoderPropID[] propIDs, object[] properties )
		{
			for( int i = 0; i < propIDs.Length; i++ ) {
				switch( propIDs[i] ) {
				case CoderPropID.DictionarySize: mDictionarySize = (int)properties[i]; break;
				case CoderPropID.NumFastBytes: mNumFastBytes = (int)properties[i]; break;
				case CoderPropID.EndMarker: mEndMarker = (bool)properties[i]; break;
				}
			}
		}

		SharpLzma.LzmaEncoderProperties Properties()
		{
			return new SharpLzma.LzmaEncoderProperties( mEndMarker, mDictionarySize, mNumFastBytes );
		}

		/// <summary>Writes the 5 property bytes.</summary>
		public void WriteCoderProperties( Stream outStream )
		{
			byte[] props = new SharpLzma.LzmaStream( Properties(), false, Stream.Null ).Properties;
			outStream.Write( props, 0, props.Length );
		}

		public void Code( Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress )
		{
			var lzma = new SharpLzma.LzmaStream( Properties(), false, outStream );
			inStream.CopyTo( lzma );
			lzma.Dispose();
		}
	}

	public class Decoder : ICoder, ISetDecoderProperties
	{
		readonly SharpLzma.Decoder mDecoder = new SharpLzma.Decoder();

		public void SetDecoderProperties( byte[] properties )
		{
			mDecoder.SetDecoderProperties( properties );
		}

		public void Code( Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress )
		{
			mDecoder.Code( inStream, outStream, inSize, outSize, null );
		}
	}
}
