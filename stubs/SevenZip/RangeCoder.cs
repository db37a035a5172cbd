// Replacement for the parts of the LZMA SDK that the first commit lacks: the range decoder and its
// adaptive bit, as BitTreeDecoder uses them.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
	class Decoder
	{
		public const uint kTopValue = 1u << 24;

		public uint Range;
		public uint Code;
		public Stream Stream;

		/// <summary>The stream starts with 5 bytes that fill the code.</summary>
		public void Init( Stream stream )
		{
			Stream = stream;
			Range = 0xFFFFFFFF;
			Code = 0;
			for( int i = 0; i < 5; i++ )
				Code = ( Code << 8 ) | (byte)Stream.ReadByte();
		}

		public void Normalize()
		{
			while( Range < kTopValue ) {
				Code = ( Code << 8 ) | (byte)Stream.ReadByte();
				Range <<= 8;
			}
		}
	}

	/// <summary>One adaptive bit: Prob is the chance of a 0, in 1/2048.</summary>
	struct BitDecoder
	{
		const int kNumBitModelTotalBits = 11;
		const uint kBitModelTotal = 1u << kNumBitModelTotalBits;
		const int kNumMoveBits = 5;

		uint Prob;

		public void Init() { Prob = kBitModelTotal >> 1; }

		public uint Decode( Decoder rangeDecoder )
		{
			uint bound = ( rangeDecoder.Range >> kNumBitModelTotalBits ) * Prob;
			uint bit;
			if( rangeDecoder.Code < bound ) {
				rangeDecoder.Range = bound;
				Prob += ( kBitModelTotal - Prob ) >> kNumMoveBits;
				bit = 0;
			} else {
				rangeDecoder.Range -= bound;
				rangeDecoder.Code -= bound;
				Prob -= Prob >> kNumMoveBits;
				bit = 1;
			}
			rangeDecoder.Normalize();
			return bit;
		}
	}
}
