/*
 * Decodes a fixed-width symbol bit by bit from a range decoder through a binary tree of adaptive
 * bit models, in which node m has children 2m and 2m+1; Decode reads the high bit first and
 * ReverseDecode reads the low bit first.
 */
namespace SevenZip.Compression.RangeCoder {
	struct BitTreeDecoder {
		BitDecoder[] Models;
		int NumBitLevels;
		public BitTreeDecoder (int numBitLevels) {
			NumBitLevels = numBitLevels;
			Models = new BitDecoder[1 << numBitLevels];
		}

		public void Init () {
			for (uint i = 1; i < (1 << NumBitLevels); i++)
				Models[i].Init();
		}
		
		public uint Decode (Decoder rangeDecoder) {
			uint m = 1;
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
				m = (m << 1) + Models[m].Decode (rangeDecoder);
			// m ends within [2^n, 2^(n+1)), so subtracting 2^n leaves the symbol; e.g. with n = 3
			// and bits 1,0,1, m goes 1→3→6→13 and yields 5.
			return m - ((uint)1 << NumBitLevels);
		}
		
		public uint ReverseDecode (Decoder rangeDecoder) {
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++) {
				uint bit = Models[m].Decode (rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
		
		public static uint ReverseDecode (BitDecoder[] Models, uint startIndex,
				Decoder rangeDecoder, int NumBitLevels) {
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++) {
				uint bit = Models[startIndex + m].Decode (rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
	}
}
