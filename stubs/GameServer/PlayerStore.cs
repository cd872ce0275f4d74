// Stand-in for the game's server: its store of players. Each player has an id that the server gives out, the last game
// the player saved (the save message's compressed game data), what the player reported (level, star rating, community
// event contributions) and the purchases the player registered (their total and the subscriptions among them), kept as
// one JSON file per player in a folder; beside them, what players send each other (gifts, likes, listings, help
// requests), one JSON file (social.records).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class PlayerStore
	{
		readonly string m_Folder;

		public PlayerStore(string folder)
		{
			m_Folder = folder;
			Directory.CreateDirectory(folder);
		}

		public bool Exists(string id) { return IsId(id) && File.Exists(FileOf(id)); }

		// The saved record of the player: game_data, token, updated_time and what it reported; null when the player has none.
		public JsonObject Load(string id)
		{
			return Exists(id) ? JsonNode.Parse(File.ReadAllText(FileOf(id))) as JsonObject : null;
		}

		// A new player with an empty record; returns the id the server gives out.
		public string Register()
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 24);
			File.WriteAllText(FileOf(id), "{}");
			return id;
		}

		public void Save(string id, string gameData, double token, double time)
		{
			if (!IsId(id)) return;
			var record = Load(id) ?? new JsonObject();
			record["game_data"] = gameData; record["token"] = token; record["updated_time"] = time;
			File.WriteAllText(FileOf(id), record.ToJsonString());
		}

		// Every player the server holds.
		public IEnumerable<string> Ids()
		{
			return Directory.GetFiles(m_Folder, "*.json").Select(Path.GetFileNameWithoutExtension).Where(IsId).OrderBy(id => id, StringComparer.Ordinal).ToList();
		}

		// The profile_data of the player's saved game (URL-escaped base64 of gzip JSON); null when there is none.
		public JsonObject Game(string id)
		{
			var data = (string)Load(id)?["game_data"];
			if (data == null) return null;
			var json = LocalGameServer.Gunzip(Convert.FromBase64String(Uri.UnescapeDataString(data)));
			return JsonNode.Parse(json)?["profile_data"] as JsonObject;
		}

		// What the players sent each other, as the messages keep it (an empty object at first).
		public JsonObject Social()
		{
			string file = Path.Combine(m_Folder, "social.records");
			return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject : new JsonObject();
		}

		public void SaveSocial(JsonObject social) { File.WriteAllText(Path.Combine(m_Folder, "social.records"), social.ToJsonString()); }

		// A value the player reported (its level, a contribution), kept in the player's record.
		public void Note(string id, string key, JsonNode value)
		{
			var record = Load(id);
			if (record == null) return;
			record[key] = value;
			File.WriteAllText(FileOf(id), record.ToJsonString());
		}

		// A purchase the player registered: its price in US dollars, and the product when it is a subscription.
		public void AddPurchase(string id, double cost, string subscription)
		{
			var record = Load(id);
			if (record == null) return;
			record["iap_total"] = (record["iap_total"] is JsonValue total ? total.GetValue<double>() : 0) + cost;
			if (subscription != null)
			{
				if (!(record["subscriptions"] is JsonArray)) record["subscriptions"] = new JsonArray();
				record["subscriptions"].AsArray().Add(subscription);
			}
			File.WriteAllText(FileOf(id), record.ToJsonString());
		}

		public double PurchaseTotal(string id)
		{
			return Load(id)?["iap_total"] is JsonValue total ? total.GetValue<double>() : 0;
		}

		public bool HasSubscription(string id, string productId)
		{
			var subscriptions = Load(id)?["subscriptions"] as JsonArray;
			return subscriptions != null && subscriptions.Any(p => string.Equals((string)p, productId, StringComparison.OrdinalIgnoreCase));
		}

		internal static bool IsId(string id)
		{
			if (string.IsNullOrEmpty(id) || id.Length > 64) return false;
			foreach (char c in id) if (!char.IsLetterOrDigit(c)) return false;
			return true;
		}

		string FileOf(string id) { return Path.Combine(m_Folder, id + ".json"); }
	}
}
