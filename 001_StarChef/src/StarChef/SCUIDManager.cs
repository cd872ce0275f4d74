using System;
using UnityEngine;
using System.IO;
using StarChef;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// This is a singleton that keeps the player's identifier in preferences and in files in one or
    /// more device folders.
    /// </summary>
    public class SCUIDManager
    {
        /// <summary>
        /// The constructor is private, so the static instance below is the only instance.
        /// </summary>
        private SCUIDManager()
        {
            // Suppress default constructor for instantiability
            mIsIDSynced = false;
        }

        public Boolean IsIDSynced
        {
            get { return mIsIDSynced; }
            set { mIsIDSynced = value; }
        }

        public static SCUIDManager Instance
        { 
            get{return instance;} 
        }

        /// <summary>
        /// This saves under the "game_id" key that GetUIDFromStore reads, and keeps the id it
        /// replaces under "old_game_id". It always returns an empty string.
        /// </summary>
        public String StoreUIDToStore(String inUIDVal)
        {
            String oldUID = PlayerPrefs.GetString("game_id", string.Empty);
            if (oldUID.Length > 0)
            {
                PlayerPrefs.SetString("old_game_id", oldUID);
            }
            PlayerPrefs.SetString("game_id", inUIDVal);

            return string.Empty;
        }

        /// <summary>
        /// If the key was never stored, this returns an empty string.
        /// </summary>
        public String GetOldUIDFromStore()
        {
            // Null Key will not throw any exception
            string retVal = string.Empty;
            if (PlayerPrefs.HasKey("old_game_id"))
            {
                retVal = PlayerPrefs.GetString("old_game_id");
            }
            return retVal;
        }

        /// <summary>
        /// The lookup order is the stored "game_id" value, then the Android ADID, then the Android
        /// ID. The first non-empty value wins.
        /// </summary>
        public String GetUIDFromStore()
        {
            // Null Key will not throw any exception
            String retVal = string.Empty;

            //Android ADID
            String key = PlayerPrefs.GetString("game_id", string.Empty);
            if (String.IsNullOrEmpty(key))
            {
                key = SCUtilities.GetAndroidADID();
            }

            if (string.IsNullOrEmpty(key))
            {
                // Android ID
                key = SCUtilities.GetAndroidID();
            }

            retVal = key;
            // Once read from the store the id is in sync, and the server time may be fetched.
            mIsIDSynced = true;

            return retVal;
        }

        public void ResetUIDInStore()
        {
            // Default is required to prevent accidental deletion and inconsistancy
        }

        public bool CanSaveToUID()
        {
            return true;
        }
        /// <summary>
        /// This writes the identifier to every folder collected below. A failed write in one folder
        /// does not stop the writes to the others.
        /// </summary>
        private void StoreUIDToFile(String inUIDVal)
        {
            // write the file at all places that are allowed
            List<String> storedPaths = new List<String>();
            
            storedPaths.Add(Application.persistentDataPath);
            #region deep dive into android specific path

            // On Android only, internal files, app external files and shared external storage are
            // added after the persistent data path.
            if (Application.platform == RuntimePlatform.Android)
            {
                //1. /data/data/android package name/files/
                string path1 = "", path2 = "";
                using (AndroidJavaClass alClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject activity = alClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (AndroidJavaObject context = activity.Call<AndroidJavaObject>("getFilesDir"))
                        {
                            path1 = context.Call<String>("getCanonicalPath");
                        }
                        // context path for external cache is different on each device.. so using the API
                        // this is where the files are stored for application that are uninstalled. 
                        // in our case this should not be used!
                        using (AndroidJavaObject context_aux = activity.Call<AndroidJavaObject>("getExternalFilesDir", (string)null))
                        {
                            path2 = context_aux.Call<String>("getCanonicalPath");
                        }
                    }
                }
                storedPaths.Add(path1);
                if (!storedPaths.Contains(path2))
                {
                    storedPaths.Add(path1);
                }

                //2. external storage directory
                AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
                String extStorageDirectory = string.Empty;
                using (AndroidJavaObject extstore = jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                {
                    extStorageDirectory = extstore.Call<String>("getPath");
                }
                String state = jc.CallStatic<String>("getExternalStorageState");

                AndroidJavaObject extStoreWriteCheck = new AndroidJavaObject("java.io.File", extStorageDirectory);
                bool canWrite = extStoreWriteCheck.Call<bool>("canWrite");
                // Shared storage is used only when it is mounted and writable; read-only or other
                // states skip it.
                if ((state == "mounted") && canWrite) // because it can also returns the read-only or nill
                {
                    storedPaths.Add(extStorageDirectory);
                }
            } 
            #endregion


            // write to all the paths that are allowed
            for (int pos = 0; pos < storedPaths.Count; ++pos)
            {
                String filePath = storedPaths[pos];
                String fullPath = filePath + kUIDSavePath;

                // Create the path if the Directory does not exists. There is a possibilty that the Donot exists.
                // When the device is newly plugged in and the app is installed, the folder will not be present.
                if (!Directory.Exists(fullPath))
                {
                    Directory.CreateDirectory(fullPath);
                }

                String fileName = fullPath + kUIDSaveFile;

                // Write the container to the file.
                try
                {
                    // An exception on one path is swallowed and the loop goes on to the next path.
                    FileStream file = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(file);
                    
                    sw.WriteLine(inUIDVal); 

                    sw.Close();
                    file.Close();
                }
                catch (Exception)
                {
                    // Does nothing special. The care has been taken that any exception in this section will be ignored.
                }
            }
        }

        /// <summary>
        /// The persistent path is read first. The other Android folders are searched only when that
        /// gives no usable value.
        /// </summary>
        private String GetUIDStringFromFile()
        {
            String retVal = string.Empty;

            // Reading a file from multiple path takes a lot of time.. So read the Persistence path only.
            String filePath = Application.persistentDataPath + kUIDSavePath + kUIDSaveFile;
            if (System.IO.File.Exists(filePath))
            {
                FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(file);
                retVal = sr.ReadLine();

                sr.Close();
                file.Close();
            }

            // A value that is null, empty, one character long or "0" is treated as missing, and
            // the fallback search starts.
            if (string.IsNullOrEmpty(retVal) || retVal.Length <= 1 || retVal == "0")
            {
                #region read from all the sources
                // Read from all possible sources
                if (Application.platform == RuntimePlatform.Android)
                {
                    List<String> storedPaths = new List<String>();

                    //1. /data/data/android package name/files/
                    String path1 = string.Empty, path2 = string.Empty;
                    using (AndroidJavaClass alClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject activity = alClass.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            using (AndroidJavaObject context = activity.Call<AndroidJavaObject>("getFilesDir"))
                            {
                                path1 = context.Call<String>("getCanonicalPath");
                                filePath = path1 + kUIDSavePath + kUIDSaveFile;
                                // Only files that already exist are queued, so the loop below
                                // never opens a missing file.
                                if (File.Exists(filePath))
                                {
                                    storedPaths.Add(filePath);
                                }
                            }

                            // context path for external cache is different on each device.. so using the API
                            // this is where the files are stored for application that are uninstalled. 
                            // in our case this should not be used!
                            using (AndroidJavaObject context_aux = activity.Call<AndroidJavaObject>("getExternalFilesDir", (string)null))
                            {
                                path2 = context_aux.Call<String>("getCanonicalPath");

                                filePath = path2 + kUIDSavePath + kUIDSaveFile;
                                if (File.Exists(filePath))
                                {
                                    storedPaths.Add(filePath);
                                }
                            }
                        }
                    }

                    //2. external storage directory
                    AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
                    String extStorageDirectory = string.Empty;
                    using (AndroidJavaObject extstore = jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                    {
                        extStorageDirectory = extstore.Call<String>("getPath");
                    }
                    String state = jc.CallStatic<String>("getExternalStorageState");

                    AndroidJavaObject extStoreWriteCheck = new AndroidJavaObject("java.io.File", extStorageDirectory);
                    bool canWrite = extStoreWriteCheck.Call<bool>("canWrite");
                    if ((state == "mounted") && canWrite) // because it can also returns the read-only or nill
                    {
                        filePath = extStorageDirectory + kUIDSavePath + kUIDSaveFile;
                        if (File.Exists(filePath))
                        {
                            storedPaths.Add(filePath);
                        }
                    }

                    // The paths are tried in the order internal, external app, then shared
                    // storage. The first value that is not empty and not "0" stops the search.
                    for (int pos = 0; pos < storedPaths.Count; ++pos)
                    {
                        filePath = storedPaths[pos];

                        FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        StreamReader sr = new StreamReader(file);
                        retVal = sr.ReadLine();
                        sr.Close();
                        file.Close();

                        if (!string.IsNullOrEmpty(retVal) && retVal != "0")
                        {
                            break; // finally got one valid id
                        }
                    }

                }
                #endregion
            }// finished reading from all the possible sources?
            // can be null or empty at the end.
            return retVal;
        }

        private static readonly SCUIDManager instance = new SCUIDManager();
        /// <summary>
        /// Together these give paths like persistentDataPath + "/.starchef/" + ".mongo.id".
        /// </summary>
        private const String kUIDSavePath = @"/.starchef/"; // File save path
        private const String kUIDSaveFile = ".mongo.id";

        private Boolean mIsIDSynced;
    }
}
