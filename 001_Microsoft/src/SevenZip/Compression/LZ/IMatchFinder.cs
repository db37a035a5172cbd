/*
 * Declares a windowed input contract (attach stream, read byte, match length, bytes available) and
 * a match finder that adds sizing, match collection into a distance array, and skipping.
 */
using System.IO;

namespace SevenZip.Compression.LZ {
	interface IInWindowStream {
		void SetStream(Stream inStream);
		void Init();
		void ReleaseStream();
		byte GetIndexByte(int index);
		uint GetMatchLen(int index, uint distance, uint limit);
		uint GetNumAvailableBytes();
	}

	interface IMatchFinder : IInWindowStream {
		void Create(uint historySize, uint keepAddBufferBefore, uint matchMaxLen, uint keepAddBufferAfter);
		uint GetMatches(uint[] distances);
		void Skip(uint num);
	}
}
