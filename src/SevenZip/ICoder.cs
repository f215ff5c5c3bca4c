/*
 * Declares the 7-Zip SDK's coder contracts: a coder streams data from input to output and can
 * report progress, while separate interfaces pass coder properties in, write them out to a stream,
 * or load decoder properties from bytes.
 */
using System.IO;

namespace SevenZip
{
	#region properties

	public enum CoderPropID
	{
		/// <summary>
		/// DefaultProp is pinned to 0, so the remaining IDs count upward from 1.
		/// </summary>
		DefaultProp = 0,
		DictionarySize,
		UsedMemorySize,
		Order, 
		BlockSize, 
		PosStateBits,
		LitContextBits,
		LitPosBits,
		NumFastBytes,
		MatchFinder, 
		MatchFinderCycles,
		NumPasses,
		Algorithm,
		NumThreads,
		EndMarker
	}

	#endregion

	public interface ICodeProgress
	{
		void SetProgress(long inSize, long outSize);
	};

	public interface ICoder
	{
		void Code(Stream inStream, Stream outStream,
				long inSize, long outSize, ICodeProgress progress);
	};

	public interface ISetCoderProperties
	{
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	};

	public interface IWriteCoderProperties
	{
		void WriteCoderProperties(Stream outStream);
	}

	public interface ISetDecoderProperties
	{
		void SetDecoderProperties(byte[] properties);
	}
}
