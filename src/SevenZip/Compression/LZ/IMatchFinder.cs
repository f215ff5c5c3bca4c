/*
 * Extends the input window with match searching; Create sizes the history and the buffer kept
 * before and after it.
 */
using System;

namespace SevenZip.Compression.LZ
{
	interface IMatchFinder : IInWindowStream
	{
		void Create(UInt32 historySize, UInt32 keepAddBufferBefore,
				UInt32 matchMaxLen, UInt32 keepAddBufferAfter);
		UInt32 GetMatches(UInt32[] distances);
		void Skip(UInt32 num);
	}
}
