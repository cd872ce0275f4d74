using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

/// <summary>
/// Turns ints and floats into Base64 text and back with one fixed key and IV. Values from SetInt or
/// SetFloat can only be read back through this class.
/// </summary>
public class D3Encoding : MonoBehaviour
{
    /// <summary>
    /// k1 supplies the IV and k2 the key, as ASCII bytes. They must stay 16 and 32 characters long,
    /// or assigning IV or Key throws.
    /// </summary>
    private static string k1 = "1234567812345678";

    private static string k2 = "12345678123456781234567812345678";

    public string SetFloat(float value)
    {
        return Encrypt(value.ToString());
    }

    /// <summary>
    /// Null or empty input reads as 0, but text that doesn't parse as a number throws.
    /// </summary>
    public float GetFloat(string enValue)
    {
        if (!System.String.IsNullOrEmpty(enValue))
        {
            return System.Single.Parse(Decrypt(enValue));
        }

        return 0f;
    }

    public string SetInt(int value)
    {
        return Encrypt(value.ToString());
    }

    public int GetInt(string enValue)
    {
        if (!System.String.IsNullOrEmpty(enValue))
        {
            return System.Int32.Parse(Decrypt(enValue));
        }

        return 0;
    }

    /// <summary>
    /// Example: "42" becomes 4 UTF-16 bytes. PKCS7 pads these to one 16-byte block, which is 24
    /// Base64 characters.
    /// </summary>
    public string Encrypt(string data)
    {
        if (String.IsNullOrEmpty(data))
        {
            return String.Empty;
        }

        Rijndael rijndael = Rijndael.Create();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.IV = System.Text.Encoding.ASCII.GetBytes(k1);
        rijndael.Key = System.Text.Encoding.ASCII.GetBytes(k2);


        // Decrypt also reads with Encoding.Unicode, so changing one side alone garbles every
        // stored value.
        byte[] rawData = System.Text.Encoding.Unicode.GetBytes(data);

        MemoryStream memStream = new MemoryStream();

        CryptoStream cStream = new CryptoStream(memStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);

        cStream.Write(rawData, 0, rawData.Length);

        // The final padded block is written only here, so calling ToArray before this would miss
        // it.
        cStream.FlushFinalBlock();
        cStream.Close();


        // ToArray still works after closing the CryptoStream has also closed memStream.
        byte[] encrypted = memStream.ToArray();
        memStream.Close();

        return System.Convert.ToBase64String(encrypted);
    }

    public string Decrypt(string data)
    {
        if (System.String.IsNullOrEmpty(data))
        {
            return System.String.Empty;
        }


        byte[] rawData = System.Convert.FromBase64String(data);
        if (rawData.Length < 8)
        {
            // Be safe, corrupt data.
            return null;
        }

        Rijndael rijndael = Rijndael.Create();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.IV = System.Text.Encoding.ASCII.GetBytes(k1);
        rijndael.Key = System.Text.Encoding.ASCII.GetBytes(k2);

        MemoryStream memStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(memStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
        cStream.Write(rawData, 0, rawData.Length);

        // Input that isn't a whole number of blocks, or that has bad padding, throws here instead
        // of returning null.
        cStream.FlushFinalBlock();
        cStream.Close();

        byte[] retVal = memStream.ToArray();
        memStream.Close();

        return Encoding.Unicode.GetString(retVal);
    }


    /// <summary>
    /// <para>
    /// Returns an encrypted copy of the passed in data.
    /// </para>
    /// </summary>
    /// <param name="rawData">Raw, unencrypted data file to encrypt</param>
    /// <returns>Returns the encrypted byte[], or <b>null</b> on any error during crypto operations.</returns> 
    public static byte[] Encrypt(byte[] rawData)
    {
        if (rawData == null)
        {
            return null;
        }

        Rijndael rijndael = Rijndael.Create();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.IV = System.Text.Encoding.ASCII.GetBytes(k1);
        rijndael.Key = System.Text.Encoding.ASCII.GetBytes(k2);

        MemoryStream memStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(memStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);

        cStream.Write(rawData, 0, rawData.Length);

        cStream.FlushFinalBlock();
        cStream.Close();


        byte[] encrypted = memStream.ToArray();
        memStream.Close();

        return encrypted;
    }

    /// <summary>
    /// <para>
    /// Returns a decrypted copy of the passed in encrypted data. You are responsible for checking inside the datafile 
    /// to make sure it starts with {"b3":{ and ends with something like }} as a simple tag test before passing the data
    /// into a json parser or similar.
    /// </para>
    /// </summary>
    /// <param name="rawData">Encrypted file data..</param>
    /// <returns>Returns the decrypted file, or <b>null</b> if a decryption error occurs. Note that returns null for
    /// zero byte files, files larger than 0 and smaller than 8 bytes are reported as an error too.</returns> 
    public static byte[] Decrypt(byte[] rawData)
    {
        if (rawData == null)
        {
            return null;
        }

        if (rawData.Length < 8)
        {
            // Be safe, corrupt data.
            return null;
        }

        Rijndael rijndael = Rijndael.Create();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.IV = System.Text.Encoding.ASCII.GetBytes(k1);
        rijndael.Key = System.Text.Encoding.ASCII.GetBytes(k2);

        MemoryStream memStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(memStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);

        cStream.Write(rawData, 0, rawData.Length);

        cStream.FlushFinalBlock();
        cStream.Close();

        byte[] outBytes = memStream.ToArray();
        memStream.Close();
        return outBytes;
    }
};
