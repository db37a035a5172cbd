/*
 * Declares the SevenZip coder contracts. These are property IDs, with DefaultProp at 0 and the
 * rest numbered 1 to 14 in order; a progress callback taking input and output sizes; a
 * stream-to-stream Code call; and interfaces that set or write coder properties.
 */
using System.IO;

namespace SevenZip {
	public enum CoderPropID {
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

	public interface ICodeProgress {
		void SetProgress(long inSize, long outSize);
	}

	public interface ICoder {
		void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress);
	}

	public interface ISetCoderProperties {
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	}

	public interface ISetDecoderProperties {
		void SetDecoderProperties(byte[] properties);
	}

	public interface IWriteCoderProperties {
		void WriteCoderProperties(Stream outStream);
	}
}
