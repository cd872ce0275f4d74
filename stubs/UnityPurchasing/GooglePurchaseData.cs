// Stand-in for GooglePurchaseData, the helper commonly used with Unity IAP that reads the Google Play purchase data
// (INAPP_PURCHASE_DATA) out of a Unity IAP receipt. A receipt that can't be read leaves the purchase data empty.
using System;
using System.Collections.Generic;
using MiniJSON;

public class GooglePurchaseData
{
	public GooglePurchaseJson json;

	public GooglePurchaseData(string receipt)
	{
		Dictionary<string, object> wrapper = Json.Deserialize(receipt ?? string.Empty) as Dictionary<string, object>;
		object payload = null;
		if (wrapper != null) wrapper.TryGetValue("Payload", out payload);
		Dictionary<string, object> data = Json.Deserialize(payload as string ?? string.Empty) as Dictionary<string, object>;
		object purchase = null;
		if (data != null) data.TryGetValue("json", out purchase);
		Dictionary<string, object> fields = Json.Deserialize(purchase as string ?? string.Empty) as Dictionary<string, object>;
		object autoRenewing = null;
		if (fields != null) fields.TryGetValue("autoRenewing", out autoRenewing);
		json.autoRenewing = Convert.ToString(autoRenewing);
	}

	public struct GooglePurchaseJson
	{
		public string autoRenewing;
	}
}
