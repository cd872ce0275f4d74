using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

using System.IO;
using System.Text;

using System.Linq;
using MiniJSON;


namespace SegTar
{
    /// <summary>
    /// This class holds static helpers for file storage under persistentDataPath, compression,
    /// base64 and device id hashing.
    /// </summary>
    public class STEUtilities
    {
        #region Local Veriable
        private static bool mIsRootedDevice = false;
        private static bool mCheckForJBDevice = true;
        private static bool mJBDevice = false;
        private static List<string> mToolConfig = null;
        #endregion
        #region Private Veriable
        static List<string> mPackageList = null;
        #endregion
        #region Public Methods ----------------------------------------------------
        /// <summary>
        /// Used to Read a dictionary from a local file
        /// </summary>
        /// <param name="filename"> Filename and its path</param>
        /// <returns></returns>
        public static Dictionary<string, object> ReadDictionaryFromFile(string filename)
        {
            Dictionary<string, object> outDictionary = null;
            string readData = ReadStringFromFile(filename);

            // A missing file, an empty file or a read error all give null, and so does JSON that
            // is not an object.
            if (!string.IsNullOrEmpty(readData))
            {
                try
                {
                    outDictionary = Json.Deserialize(readData) as Dictionary<string, object>;
                }
                catch
                {
                    return null;
                }
            }
            return outDictionary;
        }
        /// <summary>
        /// Used to save a dictionary to a local file
        /// </summary>
        /// <param name="inDictionary"> Dictionary to be saved</param>
        /// <param name="filename"> Filename and its path</param>
        public static void SaveDictionaryToFile(Dictionary<string, object> inDictionary, string filename)
        {
            // Passing null deletes the file, so saving null works as a way to clear the stored
            // data.
            if (inDictionary != null)
            {
                string data = Json.Serialize(inDictionary).ToString();
                if (!string.IsNullOrEmpty(data))
                {
                    WriteStringToFile(data, filename);
                }
            }
            else
            {
                DeleteFile(filename);
            }

        }
        /// <summary>
        /// Used to Read a list from a local file
        /// </summary>
        /// <param name="filename"> Filename and its path</param>
        /// <returns></returns>
        public static List<object> ReadObjectListFromFile(string filename)
        {
            List<object> outlist = null;
            string readData = ReadStringFromFile(filename);
            if (!string.IsNullOrEmpty(readData))
            {
                try
                {
                    outlist = Json.Deserialize(readData) as List<object>;
                }
                catch
                {
                    return null;
                }
            }
            return outlist;

        }

        /// <summary>
        /// Used to save a list to a local file
        /// </summary>
        /// <param name="inList"> list to be saved</param>
        /// <param name="filename"> Filename and its path</param>
        public static void SaveListToFile(List<object> inList, string filename)
        {
            if (inList != null)
            {
                string data = Json.Serialize(inList).ToString();
                if (!string.IsNullOrEmpty(data))
                {
                    WriteStringToFile(data, filename);
                }
            }
            else
            {
                DeleteFile(filename);
            }

        }
        /// <summary>
        /// Used to Read data  from a local file.
        /// the method used to read a data from a local file
        /// Opens the file specified in fileName in the persistent data path and reads any data it finds:
        /// </summary>
        /// <param name="fileName"> Filename and its path</param>
        /// <returns></returns>
        public static string ReadStringFromFile(string fileName)
        {
            string readData = null;
            // File names are joined to persistentDataPath with "/", so a subfolder in the name
            // must already exist.
            string path = Application.persistentDataPath + "/" + fileName;

            if (File.Exists(path))
            {
                byte[] data = null;
                try
                {
                    data = System.IO.File.ReadAllBytes(path);
                    if (data != null && data.Length > 0) { readData = Encoding.UTF8.GetString(data); }
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    return null;
                }
            }
            return readData;
        }

        /// <summary>
        /// Used to save data to a local file.
        /// Used to save the data to the specified file in persistent data path. 
        /// Typically the player is a sandboxed program, so the files that are saved will only be accessible to the Unity program that wrote them
        /// </summary>
        /// <param name="writeData"> Data to be saved</param>
        ///  <param name="filename"> Filename and its path</param>
        public static void WriteStringToFile(string writeData, string filename)
        {
            // An empty string is never written, so an existing file keeps its old content.
            if (!string.IsNullOrEmpty(writeData))
            {
                string filePath = Application.persistentDataPath + "/" + filename;
                byte[] dataToWrite = System.Text.Encoding.UTF8.GetBytes(writeData);
                FileStream createStream = null;
                try
                {
                    // File.Create truncates an existing file. If writing fails after this point,
                    // the exception propagates and the stream is left open.
                    createStream = File.Create(filePath);
                }
                catch (Exception E)
                {
                    Debug.Log(E.Message);
                    return;
                }
                createStream.Write(dataToWrite, 0, dataToWrite.Length);
                createStream.Close();
            }
        }

        /// <summary>
        /// Used to Delete a particular file from local persistent path
        /// </summary>
        ///<param name="filename"> Filename and its path</param>
        public static void DeleteFile(string filename)
        {
            string filePath = Application.persistentDataPath + "/" + filename;

            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Used to Return Md5 string of a particular Id
        /// </summary>
        /// <param name="input"> Unique ID</param>
        /// <returns> return Md5 encripted result</returns>
        public static string GetMd5Hash(string input)
        {
            // Only the empty string short-circuits here. Passing null throws an exception when it
            // is encoded.
            if (input == string.Empty)
            {
                return string.Empty;
            }
            MD5 md5Hash = new MD5CryptoServiceProvider();
            // Encoding.Default depends on the platform, so non-ASCII input can hash differently on
            // different systems.
            byte[] bytes = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte becomes two lowercase hex characters, so the result is always 32
                // characters long.
                builder.Append(bytes[i].ToString("x2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// The id is checked in a fixed order, and each source is tried only while the result is
        /// still empty. The order is the telephony device id, then ANDROID_ID depending on
        /// oldBehavior, then the android_id setting, then the wlan0 MAC address without colons, and
        /// finally a fixed string of zeros. The result is always MD5-hashed.
        /// </summary>
        public static string GenerateDeviceUniqueIdentifier(bool oldBehavior)
        {

            string uniqueId = string.Empty;
            // These JNI calls run outside any try block, so they throw wherever the Unity Android
            // player class is not available.
            AndroidJavaClass jPlayerClass   = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jPlayerActivity = jPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass jContextClass  = new AndroidJavaClass("android.content.Context");
            string jKey                     = jContextClass.GetStatic<string>("TELEPHONY_SERVICE");

            AndroidJavaObject jSystemService = jPlayerActivity.Call<AndroidJavaObject>("getSystemService", jKey);

            // Get the device ID
            bool wasExceptionThrown = false;
            try
            {
                uniqueId = jSystemService.Call<string>("getDeviceId");
            }
            catch
            {
                wasExceptionThrown = true;
            }
            if (uniqueId == null)
            {
                uniqueId = string.Empty;
            }
            // If reading the device ID failed (or it is empty in the old behavior), use the ANDROID_ID setting instead
            if ((wasExceptionThrown && !oldBehavior) || (!wasExceptionThrown && uniqueId == string.Empty && oldBehavior))
            {
                AndroidJavaClass jSettings_SecureClass  = new AndroidJavaClass("android.provider.Settings$Secure");
                string jAndroidIDKey = jSettings_SecureClass.GetStatic<string>("ANDROID_ID");

                AndroidJavaObject jContentResolver      = jPlayerActivity.Call<AndroidJavaObject>("getContentResolver");
                uniqueId = jSettings_SecureClass.CallStatic<string>("getString", jContentResolver, jAndroidIDKey);
                if (uniqueId == null)
                {
                    uniqueId = string.Empty;
                }
            }

            if (uniqueId == string.Empty)
            {
                if (!Application.isEditor)
                {
                    // Last resort. Use the 'android_id'

                    try
                    {
                        AndroidJavaClass jPlayerClass2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jPlayerActivity2 = jPlayerClass2.GetStatic<AndroidJavaObject>("currentActivity");

                        AndroidJavaObject jContentResolver = jPlayerActivity2.Call<AndroidJavaObject>("getContentResolver");
                        AndroidJavaClass jSettings_SecureClass = new AndroidJavaClass("android.provider.Settings$Secure");

                        uniqueId = jSettings_SecureClass.CallStatic<string>("getString", jContentResolver, "android_id");
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                        uniqueId = string.Empty;
                    }

                }

                // If we still don't have the unique id, use the mac address
                if (uniqueId == string.Empty)
                {
                    string MacAddress = string.Empty;
                    try
                    {
                        StreamReader netInter = new StreamReader("/sys/class/net/wlan0/address");
                        MacAddress = netInter.ReadLine();
                        netInter.Close();
                    }
                    catch
                    {
                    }
                    // If ReadLine returns null, for example for an empty file, this line throws an
                    // exception.
                    uniqueId = MacAddress.Replace(":", string.Empty);
                    if (uniqueId == string.Empty)
                    {
                        uniqueId = "00000000000000000000000000000000";
                    }
                }
            }

            return GetMd5Hash(uniqueId);
        }

        public static byte[] compress(byte[] data)
        {
            using (var compressedStream = new MemoryStream())
            {
                using (var zipStream = new System.IO.Compression.GZipStream(compressedStream, System.IO.Compression.CompressionMode.Compress))
                {
                    using (var sourceStream = new MemoryStream(data))
                    {
                        CopyTo(sourceStream, zipStream);
                    }
                }
                // The gzip stream must be disposed before ToArray is called, so that its final
                // block and trailer are flushed into compressedStream.
                return compressedStream.ToArray();
            }
        }

        public static byte[] decompress(byte[] compressed)
        {
            using (var compressedStream = new MemoryStream(compressed))
            using (var zipStream = new System.IO.Compression.GZipStream(compressedStream, System.IO.Compression.CompressionMode.Decompress))
            using (var resultStream = new MemoryStream())
            {
                CopyTo(zipStream, resultStream);
                return resultStream.ToArray();
            }
        }

        public static void CopyTo(Stream input, Stream output)
        {
            // Data is copied in 16 KB chunks until Read returns 0.
            byte[] buffer = new byte[16 * 1024];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }

        public static string CompressString(string text)
        {
            var buffer = System.Text.Encoding.UTF8.GetBytes(text);
            var ms = new MemoryStream();
            // leaveOpen is true so that ms can still be read after the gzip stream is closed and
            // flushed.
            using (var zip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }

            ms.Position = 0;

            var compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);

            var gzBuffer = new byte[compressed.Length + 4];
            System.Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            // The output is a 4-byte length prefix holding the uncompressed UTF-8 byte count, in
            // platform byte order, followed by the gzip data, all base64 encoded. For example,
            // "hi" is prefixed with the bytes 02 00 00 00 on a little-endian platform.
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
            return System.Convert.ToBase64String(gzBuffer);
        }

        public static string DecompressString(string compressedText)
        {
            byte[] gzBuffer = System.Convert.FromBase64String(compressedText);
            using (var ms = new MemoryStream())
            {
                int msgLength = System.BitConverter.ToInt32(gzBuffer, 0);
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                var buffer = new byte[msgLength];

                ms.Position = 0;
                using (var zip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress))
                {
                    // A single Read call may return fewer bytes than msgLength. Any unfilled bytes
                    // stay zero and appear as NUL characters in the decoded string.
                    zip.Read(buffer, 0, buffer.Length);
                }

                return System.Text.Encoding.UTF8.GetString(buffer);
            }
        }

        public static bool GzipInflate(string compressedBytes, out string uncompressedBytes, bool useZip = false)
        {
            // This overload treats the string's UTF-8 bytes as gzip data and always returns false.
            // Decompression errors propagate as exceptions.
            var bytes = System.Text.Encoding.UTF8.GetBytes(compressedBytes);

            bool retValue = false;
                uncompressedBytes = System.Text.Encoding.UTF8.GetString(decompress(bytes));


            return retValue;
        }

        /// <summary>
        /// This always returns true. Any failure surfaces only as an exception from decompress.
        /// </summary>
        public static bool GzipInflate(byte[] rawBytes, out string uncompressedBytes, bool useZip = false)
        {
            var bytes = rawBytes;
            
            bool retValue = true;
            uncompressedBytes = System.Text.Encoding.UTF8.GetString(decompress(bytes));
            

            return retValue;
        }

        public static string Base64Encode(string plainStr)
        {
            if (plainStr == null)
                plainStr = string.Empty;

            byte[] plainByte = System.Text.Encoding.UTF8.GetBytes(plainStr);
            return Convert.ToBase64String(plainByte);
        }

        /// <summary>
        /// Return the specified base64 encoded data decoded as a UTF8 string
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            // Add padding '=' characters to the encoded data so that its length is a multiple of 4 given the
            // constraint that Base64 encoding uses block sizes of 4.
            // Reference: http://en.wikibooks.org/wiki/Algorithm_Implementation/Miscellaneous/Base64
            base64EncodedData += new String('=', (4 - (base64EncodedData.Length % 4)) % 4);
            byte[] base64DecodedData = Convert.FromBase64String(base64EncodedData);
            string decodedString = System.Text.Encoding.UTF8.GetString(base64DecodedData);
            return decodedString;
        }
        /// <summary>
        /// Return the specified base64 encoded data decoded as bytes
        /// </summary>
        /// <param name="base64EncodedData"> Base64 encoded data</param>
        /// <returns> decoded bytes</returns>
        public static byte[] Base64DecodeToByte(string base64EncodedData)
        {
            // Add padding '=' characters to the encoded data so that its length is a multiple of 4 given the
            // constraint that Base64 encoding uses block sizes of 4.
            // Reference: http://en.wikibooks.org/wiki/Algorithm_Implementation/Miscellaneous/Base64
            base64EncodedData += new String('=', (4 - (base64EncodedData.Length % 4)) % 4);
            byte[] base64DecodedData = Convert.FromBase64String(base64EncodedData);
            return base64DecodedData;
        }
        /// <summary>
        /// Return true if the GameObject's value is null
        /// </summary>
        /// <param name="inGO">In GO.</param>
        /// <returns><c>true</c>, if the game object is null, <c>false</c> otherwise.</returns>
        public static bool isGameObjectNull<T>(T inGO)
        {
            // ReferenceEquals ignores Unity's overloaded null check, so a destroyed GameObject is
            // still reported as not null.
            return (object.ReferenceEquals(inGO, null));
        }
        /// <summary>
        /// Used to check if its a rooted device
        /// </summary>
        /// <returns>bool value sshowing is its a rooted device or not</returns>
        public static bool isJailBroken()
        {
            // This always reports false.
            return false;
        }
        #endregion
    }
}
