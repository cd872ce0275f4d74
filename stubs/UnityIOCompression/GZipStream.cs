// Stand-in for Unity.IO.Compression (the managed port of .NET's GZipStream for Unity): Unity.IO.Compression.GZipStream.
// It hands the work on to the framework's System.IO.Compression.GZipStream; the port's CompressionMode is in the game's
// sources (001_StarChef/src/Unity/IO/Compression).
using System.IO;

namespace Unity.IO.Compression
{
	public class GZipStream : System.IO.Compression.GZipStream
	{
		public GZipStream(Stream stream, CompressionMode mode)
			: base(stream, mode == CompressionMode.Compress ? System.IO.Compression.CompressionMode.Compress : System.IO.Compression.CompressionMode.Decompress)
		{
		}
	}
}
