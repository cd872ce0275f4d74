using UnityEngine;
using System.IO;

namespace Neuron
{
	public class CFileManager
	{
		/// <summary>
		/// Paths containing "/Resources/" are cut to the part after it and always loaded as a Unity
		/// resource, whatever isUnityResourceFile says. Any other path is read from disk. A missing
		/// file gives an empty string, not null.
		/// </summary>
		public static string GetFileContent(string inFilePath, bool isUnityResourceFile = true)
		{
			int lResourcesLocation = inFilePath.LastIndexOf("/Resources/");
			if(lResourcesLocation >= 0)
			{
				inFilePath = inFilePath.Substring(lResourcesLocation + "/Resources/".Length);
				isUnityResourceFile = true;
			}
			else
			{
				isUnityResourceFile = false;
			}
			string lFileContent = string.Empty;
			if (isUnityResourceFile)
			{
				string fileExtension = ".";
				string[] filePathStr = inFilePath.Split('.');
				// "a.sanim" and "a.sobj" become the path "a/sanim" with ".bytes" for the bundle
				// lookup. Other single extensions are dropped for Resources.Load. With two dots,
				// only the last part is treated as the extension.
				if (filePathStr.Length == 2)
				{
					fileExtension += filePathStr[1];
					if(string.Compare(filePathStr[1], "sanim", System.StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(filePathStr[1], "sobj", System.StringComparison.OrdinalIgnoreCase) == 0)
					{
						inFilePath = Path.Combine(filePathStr[0], filePathStr[1]);
						fileExtension = ".bytes";
					}
					else
					{
						inFilePath = filePathStr[0];
					}
				}
				else if (filePathStr.Length == 3)
				{
					fileExtension += filePathStr[2];
					inFilePath = filePathStr[0] + '.' + filePathStr[1];
				}
				
				TextAsset lFileTextAsset = null;
				
				// Try get file from Asset Bundle first if any Asset Bundle is loaded/
				lFileTextAsset = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(inFilePath + fileExtension, typeof(TextAsset)) as TextAsset;
				
				// If not possible get it from Unity Resource Only if it Non Language or Language Specific.
				if (lFileTextAsset == null)
				{
					// Resources.Load takes the path without an extension, which is why the
					// extension is split off above.
					lFileTextAsset = Resources.Load(inFilePath, typeof(TextAsset)) as TextAsset;
				}
				
				if (null != lFileTextAsset)
				{
					lFileContent = lFileTextAsset.text;
				}
			}
			else
			{
				if (File.Exists(inFilePath))
				{
					lFileContent = File.ReadAllText(inFilePath);
				}
			}
			return lFileContent;
		}

		/// <summary>
		/// Returns null when nothing is found, unlike GetFileContent, which returns an empty
		/// string. Bundle lookups always use the ".bytes" extension. The Resources path keeps any
		/// extension it already has.
		/// </summary>
		public static byte[] GetFileContentAsByteArray(string inFilePath)
		{

			byte[] lFileContent = null;
			int lResourcesLocation = inFilePath.LastIndexOf("/Resources/");
			if(lResourcesLocation >= 0)
			{
				inFilePath = inFilePath.Substring(lResourcesLocation + "/Resources/".Length);
				
				TextAsset lFileTextAsset = null;
				// Try get file from Asset Bundle first if any Asset Bundle is loaded/
				lFileTextAsset = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(inFilePath + ".bytes", typeof(TextAsset)) as TextAsset;
				// If not possible get it from Unity Resource Only if it Non Language or Language Specific.
				if (lFileTextAsset == null)
				{
					lFileTextAsset = Resources.Load(inFilePath, typeof(TextAsset)) as TextAsset;
				}
				
				if (null != lFileTextAsset)
				{
					lFileContent = lFileTextAsset.bytes;
				}
			}
			else if(File.Exists(inFilePath))
			{
				lFileContent = File.ReadAllBytes(inFilePath);
			}
			return lFileContent;
		}
	}
}
