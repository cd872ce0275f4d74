/*
 * Helper record with id, name, level and star, loaded from and saved to a JSON-style dictionary.
 * The name is encoded on the wire: loading URL-decodes then Base64-decodes, and saving
 * Base64-encodes then URL-encodes, each the reverse of the other. If decoding throws, the
 * URL-decoded text is kept as the name; if encoding throws, the raw name is written.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//----------------------------------------------------------------------
namespace StarChef
{
public class SCRequestHelperInfo
{
	protected string mHelperId;
	protected string mHelperName;
	protected int mLevelNum;
	protected int mStar;

	public SCRequestHelperInfo()
	{
		mHelperId = string.Empty;
		mHelperName = string.Empty;
		mLevelNum = 0;
		mStar = 0;
	}
	
	~SCRequestHelperInfo()
	{
	}

	public void SetHelperID(string inID){ mHelperId = inID; }
	public string GetHelperID(){ return mHelperId; }
	
	public void SetHelperName(string inHelperName){ mHelperName = inHelperName; }
	public string GetHelperName(){ return mHelperName; }
	
	public void SetHelperLvl(int inHelperLvl){ mLevelNum = inHelperLvl; }
	public int GetHelperLvl(){ return mLevelNum; }
	
	public void SetHelperStar(int inStar){ mStar = inStar; }
	public int GetHelperStar(){ return mStar; }

	virtual public void LoadFromJson(Dictionary<string, object> inJsonValue)
	{
		if (inJsonValue != null)
		{
			if (inJsonValue.ContainsKey("id"))
				mHelperId = inJsonValue["id"] as string;			
			
			if (inJsonValue.ContainsKey("nam"))
			{
				string aHelperName = string.Empty;								
				aHelperName = inJsonValue["nam"] as string;
				
				// An empty "nam" skips decoding and leaves the previous name in place.
				if (aHelperName.Length > 0)
				{
					try
					{
						// Text that is not valid Base64 lands in the catch, so plain URL-encoded
						// names still load.
						mHelperName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(aHelperName));
					}
					catch (Exception)
					{
						mHelperName = SCUtilities.GetURLDecode(aHelperName);
					}	
				}
			}
			
			if (inJsonValue.ContainsKey("lvl"))
				mLevelNum = System.Convert.ToInt32(inJsonValue["lvl"]);
			
			if (inJsonValue.ContainsKey("str"))
				mStar = System.Convert.ToInt32(inJsonValue["str"]);
		}
	}
	
	virtual public void SaveToJSONWriter(Dictionary<string, object> inWriter)
	{
		// Dictionary.Add throws on keys already in the writer.
		inWriter.Add("id", mHelperId);
		
		// An empty name omits "nam" entirely, and loading that output then keeps whatever name the
		// reader had.
		if (mHelperName != string.Empty)
		{		
			string aHelperName = string.Empty;		
			try
			{
				aHelperName = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(mHelperName));
			}
			catch (Exception)
			{
				aHelperName = mHelperName;
			}	
			inWriter.Add("nam", aHelperName);
		}
		
		inWriter.Add("lvl", mLevelNum);
		inWriter.Add("str", mStar);		
	}
}

}
