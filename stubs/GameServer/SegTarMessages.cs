// Stand-in for the SegTar events server (the game's analytics and segmentation service): its answers to the messages
// of the SegTar SDK, which come in the game's form at <server>/segtar. Each device (the common part's device_id) is kept
// as one JSON file in a folder: the token the server gave it when it first heard from it and every event, purchase, user detail
// and session report it sent. An answer's type is the message's type plus 100. Init answers the device's token;
// settings answer the fingerprint of the configs the server holds for SegTar (none) and no campaign, as does the
// campaign check: no segment is set for any player and no credit is owed. A message it does not handle fails (302).
using System.IO;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class SegTarMessages
	{
		const int Success = 301, Failed = 302;
		const int Init = 100, TrackIAPEvent = 101, TrackEvent = 102, HasCampaign = 103, SetUserDetails = 107,
			TrackBatchEvent = 110, Settings = 112, TrackBatchIAPEvent = 113, Analytics = 140;

		readonly string m_Folder;

		public SegTarMessages(string folder)
		{
			m_Folder = folder;
			Directory.CreateDirectory(folder);
		}

		public JsonObject Answer(int type, JsonObject common, JsonObject data)
		{
			string device = (string)common["device_id"] ?? "";
			if (!PlayerStore.IsId(device)) return new JsonObject { ["status"] = Failed };
			var record = Device(device) ?? new JsonObject { ["token"] = Directory.GetFiles(m_Folder).Length + 1, ["sent"] = new JsonArray() };
			switch (type)
			{
				case Init:
					Save(device, record);
					return new JsonObject { ["status"] = Success, ["token"] = (int)record["token"] };
				case Settings:
					return new JsonObject { ["status"] = Success, ["fingerprint"] = new JsonObject() };
				case HasCampaign:
					return new JsonObject { ["status"] = Success };
				case TrackIAPEvent: case TrackEvent: case SetUserDetails: case TrackBatchEvent: case TrackBatchIAPEvent: case Analytics:
					((JsonArray)record["sent"]).Add(new JsonObject { ["type"] = type, ["data"] = data.DeepClone() });
					Save(device, record);
					return new JsonObject { ["status"] = Success };
				default:
					return new JsonObject { ["status"] = Failed };
			}
		}

		// The device's record: its token and what it sent ("sent": {type, data} in order); null for a device never seen.
		public JsonObject Device(string device)
		{
			string file = Path.Combine(m_Folder, device + ".json");
			return PlayerStore.IsId(device) && File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject : null;
		}

		void Save(string device, JsonObject record) { File.WriteAllText(Path.Combine(m_Folder, device + ".json"), record.ToJsonString()); }
	}
}
