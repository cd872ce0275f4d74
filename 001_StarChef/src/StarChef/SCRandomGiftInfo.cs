/*
 * Gift record that round-trips through a JSON-style dictionary: LoadFromJson reads "id", "itm_id",
 * "type" and "amt", and SaveToJSONWriter writes the same four keys back. Keys missing on load keep
 * the current values, which start as an empty id and zeros.
 */
using System.Collections.Generic;

//----------------------------------------------------------------------
namespace StarChef
{
public class SCRandomGiftInfo
{
	protected string mID;
	protected int mItemID;
	protected int mType;
	protected int mAmount;

	public SCRandomGiftInfo()
	{
		mID = string.Empty;
		mItemID = 0;
		mType = 0;
		mAmount = 0;
	}

	public void LoadFromJson(Dictionary<string, object> inJsonValue)
	{
		if (inJsonValue != null)
		{
			if (inJsonValue.ContainsKey("id"))
				mID = inJsonValue["id"] as string;
			if (inJsonValue.ContainsKey("itm_id"))
				mItemID = System.Convert.ToInt32(inJsonValue["itm_id"]);
			if (inJsonValue.ContainsKey("type"))
				mType = System.Convert.ToInt32(inJsonValue["type"]);
			if (inJsonValue.ContainsKey("amt"))
				mAmount = System.Convert.ToInt32(inJsonValue["amt"]);
		}
	}
	
	public void SaveToJSONWriter(Dictionary<string, object> inWriter)
	{
		// Dictionary.Add throws if the writer already holds any of these keys, so it needs a
		// dictionary without them.
		inWriter.Add("id", mID);
		inWriter.Add("itm_id", mItemID);
		inWriter.Add("type", mType);
		inWriter.Add("amt", mAmount);		
	}
	
	public void SetID(string inID) { mID = inID; }
	public string GetID() { return mID; }	

	public void SetItemID(int inItemID) { mItemID = inItemID; }
	public int GetItemID() { return mItemID; }
		
	public void SetType(int inType) { mType = inType; }
	public int GetGiftType() { return mType; }
	
	public void SetAmount(int inAmount) { mAmount = inAmount; }
	public int GetAmount() { return mAmount; }
}


}
