// Stand-in for the LZMA SDK's range decoder (SevenZip.Compression.RangeCoder): the Decoder and the
// adaptive BitDecoder that the game's BitTreeDecoder reads bits with. BitDecoder is a struct because
// BitTreeDecoder keeps them in an array and initialises them in place.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
	public class Decoder
	{
		internal const uint kTopValue = 1 << 24;
		internal uint Range;
		internal uint Code;
		internal Stream Stream;

		public void Init(Stream stream)
		{
			Stream = stream;
			Code = 0;
			Range = 0xFFFFFFFF;
			for (int i = 0; i < 5; i++) Code = (Code << 8) | (byte)Stream.ReadByte();
		}

		internal void Normalize()
		{
			while (Range < kTopValue)
			{
				Code = (Code << 8) | (byte)Stream.ReadByte();
				Range <<= 8;
			}
		}
	}

	public struct BitDecoder
	{
		private const int kNumBitModelTotalBits = 11;
		private const uint kBitModelTotal = 1 << kNumBitModelTotalBits;
		private const int kNumMoveBits = 5;

		private uint Prob;

		public void Init() { Prob = kBitModelTotal >> 1; }

		public uint Decode(Decoder rangeDecoder)
		{
			uint bound = (rangeDecoder.Range >> kNumBitModelTotalBits) * Prob;
			uint bit;
			if (rangeDecoder.Code < bound)
			{
				rangeDecoder.Range = bound;
				Prob += (kBitModelTotal - Prob) >> kNumMoveBits;
				bit = 0;
			}
			else
			{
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
