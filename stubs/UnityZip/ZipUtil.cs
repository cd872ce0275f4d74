// Stand-in for unity-zip: ZipUtil, which unpacks a zip archive into a folder. It hands the work on to the framework's
// System.IO.Compression.ZipFile; files already in the folder are overwritten.
using System.IO;
using System.IO.Compression;

public class ZipUtil
{
	public static void Unzip(string zipFilePath, string location)
	{
		Directory.CreateDirectory(location);
		ZipFile.ExtractToDirectory(zipFilePath, location, true);
	}
}
