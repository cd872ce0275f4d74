/*
 * BlockType values follow Deflate block codes; CompressionMode selects the direction.
 */
using System.Diagnostics.CodeAnalysis;

namespace Unity.IO.Compression {
	internal enum BlockType {
		Uncompressed = 0,
		Static = 1,
		Dynamic = 2
	}

	public enum CompressionMode {
		Decompress,
		Compress
	}
}
