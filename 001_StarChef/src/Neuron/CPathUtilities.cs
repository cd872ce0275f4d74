/*
 * Works out where game files and resources live. It checks whether a text resource exists in an
 * asset bundle or under a Resources folder, creates folders and files on disk, and builds paths
 * under the cache folder, the persistent data folder or the bundled location.
 * GetEffectivePathForPath tries those three places in turn. IsFileExistsAtPath is the shared
 * existence test behind that lookup and behind both create methods. The two data folders are read
 * from Application once, into static fields.
 */
using UnityEngine;
using System;
using System.IO;

namespace Neuron
{
  public class CPathUtilities
  {
    private static string mAppCachePath = Application.temporaryCachePath;
    private static string mAppDataPath = Application.persistentDataPath;
    /// <summary>
    /// Prefix for bundled paths. It contains the "/Resources/" marker that IsFileExistsAtPath
    /// treats as always present, so a path built from it is never checked on disk.
    /// </summary>
    private static string mAppBundlePath = "/Resources/";

    static public bool IsResourceExistsAtPath(string inPath)
    {
      bool doesExist = false;
      // The path is split at every dot. "Assets/Resources/Levels/level1.json" gives two parts, a
      // name with no dot gives one, and "a/b.c.d" gives three. Four or more parts fall through and
      // return false.
      string[] arrFilePath = inPath.Split('.');
      string extension = ".";
      if (arrFilePath.Length <= 2)
      {
        inPath = arrFilePath[0];
        if (arrFilePath.Length == 2)
        {
          extension += arrFilePath[1];
        }
        else
        {
          // With no dot, the bundle key gets ".bytes" as its extension.
          extension = ".bytes";
        }

        int sIndex = inPath.LastIndexOf("/Resources/");
        if (sIndex >= 0)
        {
          // 11 is the length of "/Resources/", so everything up to the end of the last such folder
          // is cut. The example becomes "Levels/level1", which is the relative, extension-free
          // form that Resources.Load takes.
          inPath = inPath.Substring(11 + sIndex);
        }

        TextAsset textFile = null;
        bool bundleFound = false;

        //if bundle is found, forget about looking at Resources folder.

        bundleFound = CAssetBundleManager.Instance.IsAssetExistsInAssetBundle(inPath + extension, typeof(TextAsset));

        // Resources.Load is tried only when no bundle holds the key, so a bundled copy wins.
        if (!bundleFound)
          textFile = Resources.Load(inPath, typeof(TextAsset)) as TextAsset;
        // If Text asset is not null
        if(bundleFound || (null != textFile))
          doesExist = true;

        // else check for normal asset
        if (!bundleFound)
        {
          // This untyped load also counts assets of other types stored under the name. Only the
          // one- and two-part branch does this.
          UnityEngine.Object data = Resources.Load(inPath);
          if(null != data)
            doesExist = true;
        }
      }
      else if(arrFilePath.Length == 3)
      {
        // Only the last dot starts the extension, so "a/b.c.d" keeps "a/b.c" as the name and ".d"
        // as the extension.
        inPath = arrFilePath[0] + '.' + arrFilePath[1];
        
        if (arrFilePath.Length == 3)
        {
          // The same bundle key as CFileManager.GetFileContent loads: "a.b" + ".ext".
          extension += arrFilePath[2];
        }

        int sIndex = inPath.LastIndexOf("/Resources/");
        if (sIndex >= 0)
        {
          inPath = inPath.Substring(11 + sIndex);
        }
        TextAsset textFile = null;
        bool bundleFound = false;

        //if bundle is found, forget about looking at Resources folder.

        bundleFound = CAssetBundleManager.Instance.IsAssetExistsInAssetBundle(inPath + extension, typeof(TextAsset));

        if (!bundleFound)
          textFile = Resources.Load(inPath, typeof(TextAsset)) as TextAsset;
        // If Text asset is not null
        if(bundleFound || (null != textFile))
          doesExist = true;
      }
      return doesExist;
    }

    static public bool IsFileExistsAtPath(string inPath)
    {
      // Any path containing "/Resources/" counts as existing without a disk check. So both create
      // methods do nothing for such a path, and GetEffectivePathForPath returns its cache
      // candidate at once.
      if (inPath.IndexOf("/Resources/") >= 0)
        return true;
      return File.Exists(inPath);
    }

    static public void CreateDirectory(string inPath, bool inCreateIntermediateDirectories) //Bool is just to follow as per ios calls in Hem.
    {
      if (!IsFileExistsAtPath(inPath))
      {
        try
        {
          // Directory.CreateDirectory also creates missing parent folders. Failures are only
          // logged, so callers get no signal that the folder is missing.
          Directory.CreateDirectory(inPath);
        }
        catch (Exception exception)
        {
          DebugLog.Log("CreateDirectory: " + exception.Message);
        }
      }
    }

    static public void CreateDirectory(string inPath)
    {
      CreateDirectory(inPath, false);
    }


    static public void CreateFileAtPath(string inPath)
    {
      if (!IsFileExistsAtPath(inPath))
      {
        try
        {
          // Dispose closes the stream that File.Create opens, leaving an empty file that is not
          // held open.
          File.Create(inPath).Dispose();
        }
        catch (Exception exception)
        {
          DebugLog.Log("CreateFileAtPath: " + exception.Message);
        }
      }
    }

    static public string GetFullPathForFile(string inFileName)
    {
      string filePath = inFileName;
      // Tries the name as given, then relative to persistent data. If neither exists, the original
      // name comes back, so a returned path does not prove the file exists.
      if (!File.Exists(inFileName))
      {
        filePath = Application.persistentDataPath + "/" + inFileName;
      }
      if (!File.Exists(filePath))
        filePath = inFileName;
      return filePath;
    }

    static public string GetApplicationDocumentsDirectory()
    {
      return mAppDataPath;
    }

    static public string GetFullPathForPathFromDocumentDirectory(string inPath)
    {
      string path = mAppDataPath + "/" + inPath;
      return path;
    }

    static public string GetApplicationLibraryCachesDirectory()
    {
      return mAppCachePath;
    }

    static public string GetFullPathForPathFromLibraryCachesDirectory(string inPath)
    {
      string path = mAppCachePath + "/" + inPath;
      return path;
    }

    static public string GetEffectivePathForPath(string inPath, bool useStreaminAssetPAth = false)
    {
      // Order is cache, then persistent data, then the bundled path, which is returned unchecked.
      // For example, "maps/a.json" present only in persistent data returns persistentDataPath +
      // "/maps/a.json".
      string path = CPathUtilities.GetFullPathForPathFromLibraryCachesDirectory(inPath);
      if (!CPathUtilities.IsFileExistsAtPath(path))
      {
        path = CPathUtilities.GetFullPathForPathFromDocumentDirectory(inPath);
        if (!CPathUtilities.IsFileExistsAtPath(path))
        {
          path = GetFullPathForPath(inPath, useStreaminAssetPAth);
        }
      }
      return path;
    }

    static public string GetFullPathForPath(string inPath, bool useStreaminAssetPAth = false)
    {
      string path = mAppBundlePath + inPath;
      if (useStreaminAssetPAth)
        path = "jar:file://" + Application.dataPath + "!/assets/" + inPath;
      return path;
    }

    static public string GetPathForBundleResource(string inPath)
    {
      string path = mAppBundlePath + inPath;
      return path;
    }




  }
}
