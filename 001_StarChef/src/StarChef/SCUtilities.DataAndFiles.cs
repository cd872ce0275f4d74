using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Neuron;
using SegTar;

namespace StarChef
{
	/// <summary>
	/// The rest of SCUtilities: JSON, base64, compression and files.
	/// </summary>
	public static partial class SCUtilities
	{
		#region JSON

		/// <summary>
		/// A JSON text as Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double,
		/// bool or null.
		/// </summary>
		public static object Deserialize(string inJsonString)
		{
			return MiniJSON.Json.Deserialize(inJsonString);
		}

		public static string Serialize(object inObject)
		{
			return MiniJSON.Json.Serialize(inObject);
		}

		#endregion

		#region Base64 and compression

		public static string Base64Encode(string inPlainString)
		{
			return STEUtilities.Base64Encode(inPlainString);
		}

		public static string Base64Decode(string inBase64String)
		{
			return STEUtilities.Base64Decode(inBase64String);
		}

		public static byte[] Base64DecodeToByte(string inBase64String)
		{
			return STEUtilities.Base64DecodeToByte(inBase64String);
		}

		/// <summary>
		/// True on a rooted (jail broken) device.
		/// </summary>
		public static bool IsBrokenPlateOrGlass()
		{
			return STEUtilities.isJailBroken();
		}

		/// <summary>
		/// Inflates gzip data into UTF-8 text. With inUseZip, data without the gzip header is read
		/// as a zlib stream (as servers send with "gzcompress"). Returns false, with an empty
		/// text, when the data cannot be inflated.
		/// </summary>
		public static bool GzipInflate(byte[] inRawData, out string outString, bool inUseZip = false)
		{
			outString = string.Empty;
			if (inRawData == null || inRawData.Length == 0)
			{
				return false;
			}
			bool isGzip = inRawData.Length >= 2 && inRawData[0] == 0x1f && inRawData[1] == 0x8b;
			try
			{
				using (MemoryStream input = new MemoryStream(inRawData))
				using (Stream inflater = (isGzip || !inUseZip) ? (Stream)new GZipStream(input, CompressionMode.Decompress) : new ZLibStream(input, CompressionMode.Decompress))
				using (MemoryStream output = new MemoryStream())
				{
					inflater.CopyTo(output);
					outString = Encoding.UTF8.GetString(output.ToArray());
				}
			}
			catch (Exception exception)
			{
				DebugLog.Log("GzipInflate: " + exception.Message);
				outString = string.Empty;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compresses the UTF-8 text with gzip and gives it as base64, ready to be URL-encoded into
		/// a request. inLevel is zlib's 0 (none) to 9 (smallest).
		/// </summary>
		public static bool GzipCompress_For_Server(string inString, out string outBase64String, int inLevel)
		{
			outBase64String = string.Empty;
			CompressionLevel level = CompressionLevel.Optimal;
			if (inLevel <= 0)
			{
				level = CompressionLevel.NoCompression;
			}
			else if (inLevel < 6)
			{
				level = CompressionLevel.Fastest;
			}
			else if (inLevel > 6)
			{
				level = CompressionLevel.SmallestSize;
			}
			try
			{
				byte[] plain = Encoding.UTF8.GetBytes(inString ?? string.Empty);
				using (MemoryStream output = new MemoryStream())
				{
					using (GZipStream deflater = new GZipStream(output, level, true))
					{
						deflater.Write(plain, 0, plain.Length);
					}
					outBase64String = Convert.ToBase64String(output.ToArray());
				}
			}
			catch (Exception exception)
			{
				DebugLog.Log("GzipCompress_For_Server: " + exception.Message);
				return false;
			}
			return true;
		}

		#endregion

		#region Files

		/// <summary>
		/// A path as given when the file is there, else the game's effective path for it (a
		/// leading "/" dropped).
		/// </summary>
		private static string GetExistingPathForPath(string inPath)
		{
			if (File.Exists(inPath))
			{
				return inPath;
			}
			string relativePath = inPath.TrimStart('/');
			return CPathUtilities.GetEffectivePathForPath(relativePath);
		}

		/// <summary>
		/// The MD5 of the file's bytes as 32 lowercase hex digits; empty when there is no file.
		/// </summary>
		public static string GetMD5DigestForFileAtPath(string inPath)
		{
			if (string.IsNullOrEmpty(inPath))
			{
				return string.Empty;
			}
			byte[] content = CFileManager.GetFileContentAsByteArray(GetExistingPathForPath(inPath));
			if (content == null)
			{
				return string.Empty;
			}
			return Convert.ToHexString(MD5.HashData(content)).ToLowerInvariant();
		}

		/// <summary>
		/// Moves the file, replacing any file already at the destination.
		/// </summary>
		public static bool MoveFileAtPathToPath(string inSourcePath, string inDestinationPath)
		{
			try
			{
				string directory = Path.GetDirectoryName(inDestinationPath);
				if (!string.IsNullOrEmpty(directory))
				{
					Directory.CreateDirectory(directory);
				}
				File.Move(inSourcePath, inDestinationPath, true);
			}
			catch (Exception exception)
			{
				DebugLog.Log("MoveFileAtPathToPath: " + exception.Message);
				return false;
			}
			return true;
		}

		public static bool RemoveFileAtPath(string inPath)
		{
			try
			{
				if (File.Exists(inPath))
				{
					File.Delete(inPath);
					return true;
				}
			}
			catch (Exception exception)
			{
				DebugLog.Log("RemoveFileAtPath: " + exception.Message);
			}
			return false;
		}

		#endregion
	}
}
