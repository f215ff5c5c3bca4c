/*
 * Declares a byte window over an input stream that LZ match finders read from; the stream is
 * attached with SetStream and detached with ReleaseStream.
 */
using System;
using System.IO;

namespace SevenZip.Compression.LZ
{
	interface IInWindowStream
	{
		void SetStream(Stream inStream);
		void Init();
		void ReleaseStream(); 
		Byte GetIndexByte(int index);
		UInt32 GetMatchLen(int index, UInt32 distance, UInt32 limit);
		UInt32 GetNumAvailableBytes();
	};
}
