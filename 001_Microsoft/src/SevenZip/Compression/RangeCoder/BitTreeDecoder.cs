/*
 * Decodes fixed-width symbols from a range decoder, with one adaptive bit model per node of a
 * binary tree. Init resets the models before use. Decode then reads bits most significant first,
 * and ReverseDecode reads them least significant first, each walking node indices down from 1.
 */
using System;
using System.Text;

namespace SevenZip.Compression.RangeCoder
{
  struct BitTreeDecoder
  {
    BitDecoder[] Models;
    int NumBitLevels;

    public BitTreeDecoder(int numBitLevels)
    {
      NumBitLevels = numBitLevels;
      Models = new BitDecoder[1 << numBitLevels];
    }

    public void Init()
    {
      for (UInt32 i = 1; i < (1 << NumBitLevels); i++)
        Models[i].Init();
    }

    public UInt32 Decode(Decoder rangeDecoder)
    {
      UInt32 m = 1;
      for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
        m = (m << 1) + Models[m].Decode(rangeDecoder);
      // Index m starts at 1 and gains one bit per level, so removing the top bit maps leaves 8..15
      // of a 3-level tree to symbols 0..7.
      return m - ((UInt32)1 << NumBitLevels);
    }

    public UInt32 ReverseDecode(Decoder rangeDecoder)
    {
      UInt32 m = 1;
      UInt32 symbol = 0;
      for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
      {
        UInt32 bit = Models[m].Decode(rangeDecoder);
        m <<= 1;
        m += bit;
        symbol |= (bit << bitIndex);
      }
      return symbol;
    }

    public static UInt32 ReverseDecode(BitDecoder[] Models, UInt32 startIndex,
        Decoder rangeDecoder, int NumBitLevels)
    {
      UInt32 m = 1;
      UInt32 symbol = 0;
      for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
      {
        UInt32 bit = Models[startIndex + m].Decode(rangeDecoder);
        m <<= 1;
        m += bit;
        symbol |= (bit << bitIndex);
      }
      return symbol;
    }
  }

}
