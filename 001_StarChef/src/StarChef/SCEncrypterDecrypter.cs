using System;
using System.Security.Cryptography;

namespace StarChef {
	public class SCEncrypterDecrypter {
		
		public SCEncrypterDecrypter () {
		}
		
		/// <summary>
		/// Always returns a remainder in 0..b-1, so a negative shift during deciphering wraps
		/// around: Mod(-3, 26) = 23.
		/// </summary>
		static int Mod(int a, int b) {
			return ((a % b) + b) % b;
		}
		
		static string Cipher(string input, string key, bool encipher)
    	{
        	for (int i = 0; i < key.Length; ++i)
	    	    if (!Char.IsLetter(key[i])) {
	        	    return null;
	    	    }
	 
	        string output = string.Empty;
	        int nonAlphaCharCount = 0;
	 
	        for (int i = 0; i < input.Length; ++i)
	        {
	            if (Char.IsLetter(input[i]))
	            {
	                bool cIsUpper = Char.IsUpper(input[i]);
	                char offset = cIsUpper ? 'A' : 'a';
	                // The key position advances only on letters, so non-letters are copied
	                // unchanged and use no key character. For input "a b" with key "bc", 'a' is
	                // shifted by 'b', the space is kept, and 'b' is shifted by 'c'.
	                int keyIndex = (i - nonAlphaCharCount) % key.Length;
	                int k = (cIsUpper ? Char.ToUpper(key[keyIndex]) : Char.ToLower(key[keyIndex])) - offset;
	                k = encipher ? k : -k;
	                // Example: 'Y' with key letter 'c' gives k = 2, and (89 + 2 - 65) mod 26 = 0,
	                // which yields 'A'.
	                char ch = (char)((Mod(((input[i] + k) - offset), 26)) + offset);
	                output += ch;
	            }
	            else
	            {
	                output += input[i];
	                ++nonAlphaCharCount;
	            }
	        }
	 
	        return output;
		}
		
		static string ReverseString(string inText)
		{
			char[] charArray = inText.ToCharArray ();
			Array.Reverse (charArray);
			return new string (charArray);
		}
		
		
		static string Encipher(string input, string key)
	    {
	        return Cipher(input, key, true);
	    }
	 
	    static string Decipher(string input, string key)
	    {
	        return Cipher(input, key, false);
	    }
		
		public static string EncryptString (string inText, string inKey) 
		{
			/* Steps For Encryption
			 * Chunk string into 4 pieces
			 * Now combine them to a new string in this order: (chunk 4 + chunk 1 + chunk 3 + chunk 2)
			 * Now pass this new string to Vigenère Cipher Algorithm with provided Passkey
			 * --- This will create the final string to be used to store the save data ---
			 * 
			 * Parameter: inText -> String to be encrypted
			 * 
			 * Parameter: inKey -> Vigenère cipher square encryption alphabet
			   */
			
			string retString = string.Empty;
			int textLength = inText.Length;
			// Text shorter than 4 characters gives a chunk length of 0 and returns an empty string
			// without enciphering.
			int chunkLength = textLength / 4;
			
			if (textLength > 0 && chunkLength > 0) 
			{	
				/// Step 1 :: Chunk inText into four parts
				string cText = inText;
				
				int startOffset = 0;
				
				// With "ABCDEFGH", the chunks are AB, CD, EF and GH, which combine to "GHABEFCD".
				// The last chunk takes the remainder, so a length of 10 splits as 2, 2, 2, 4.
				string cChunk1 = cText.Substring(startOffset , chunkLength);
				startOffset = startOffset + chunkLength;
				
				string cChunk2 = cText.Substring(startOffset , chunkLength);
				startOffset = startOffset + chunkLength;
				
				string cChunk3 =  cText.Substring(startOffset , chunkLength);
				startOffset = startOffset + chunkLength;
				
				string cChunk4 = cText.Substring(startOffset ,( textLength - startOffset));
				/// End of Step 1
				
				//Step 2 :: Combine in given way
				string combinedString = cChunk4 + cChunk1 + cChunk3 + cChunk2;
				DebugLog.Log("After Slicing and merging: " + combinedString);
				/// End of Step 2
			
				//Step 3 :: Passs final string to Viginere Cipher Algorithms with  passkey and get encrypted string
				retString  = Encipher(combinedString,inKey);
				///End of Step 3
			}
			
			return retString;
			
		}
		
		public static string DecryptString (string inText, string inKey)
		{
			/* Steps For Decryption
			 * Pass encrypted string through Vigenère Cipher Algorithm to get Decrypted String
			 * Now Reverse this string.
			 * Chunk the string into four pieces. Each chunk will be reversed
			 * Now combine these reversed chunks in this order: (chunk 3 + chunk 1 + chunk 2 + chunk 4)
			 * 
			 * Parameter: inText -> String encrypted
			 * 
			 * Parameter: inKey -> Vigenère cipher square encryption alphabet
			  */
			
			string returnChunkText = string.Empty;
			int textLength = inText.Length;
			int chunkLength = textLength / 4;
			
			if (textLength > 0 && chunkLength > 0) 
			{	
				// Step 1 :: Pass the text through vigenere cipher Algo
				string initialStep = Decipher(inText, inKey);
				DebugLog.Log("After Decrypting: " + initialStep);
				/// End of Step 1
				
				/// Step 2 :: Reverse the intial step string
				string reverseString = ReverseString(initialStep);
				///End of Step 2
				
				/// Step 3 :: Chunk the string into four
				string cText = reverseString;
				
				int startOffset = 0;
				
				// Chunks are cut from the reversed text, so any remainder falls in the last chunk
				// of the reversed string.
				string cChunk1 = cText.Substring(startOffset , chunkLength);
				startOffset = startOffset + chunkLength;
				
				string cChunk2 = cText.Substring(startOffset , chunkLength);
				startOffset = startOffset + chunkLength;
				
				string cChunk3 =  cText.Substring(startOffset , chunkLength);
				startOffset = startOffset + chunkLength;
				
				string cChunk4 = cText.Substring(startOffset ,( textLength - startOffset));
				/// End of Step 3
				
				///Step 4 :: Re-verse the Chunks and merge them
				cChunk3 = ReverseString(cChunk3);
				cChunk1 = ReverseString(cChunk1);
				cChunk2 = ReverseString(cChunk2);
				cChunk4 = ReverseString(cChunk4);
				
				// Example: a deciphered "HGFEDCBA" reverses to "ABCDEFGH", whose chunks AB, CD,
				// EF, GH reversed and joined give "FEHGBADC".
				returnChunkText = cChunk3 + cChunk1 + cChunk2 + cChunk4;
				DebugLog.Log("After Slicing and merging Decrypted: " + returnChunkText);
				
				///End of Step 4
			}
			
			return returnChunkText;
		}
	}
}
