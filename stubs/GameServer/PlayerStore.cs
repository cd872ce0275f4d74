// Stand-in for the game's server: its store of players. Each player has an id that the server gives out, and the last
// game the player saved (the save message's compressed game data) and what the player reported (level, star rating,
// community event contributions), kept as one JSON file per player in a folder.
using System;
using System.Collections.Generic;
using System.IO;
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

		// A value the player reported (its level, a contribution), kept in the player's record.
		public void Note(string id, string key, JsonNode value)
		{
			var record = Load(id);
			if (record == null) return;
			record[key] = value;
			File.WriteAllText(FileOf(id), record.ToJsonString());
		}

		// The ids of all the players the server holds.
		public IEnumerable<string> Ids()
		{
			foreach (var file in Directory.GetFiles(m_Folder, "*.json")) yield return Path.GetFileNameWithoutExtension(file);
		}

		static bool IsId(string id)
		{
			if (string.IsNullOrEmpty(id) || id.Length > 64) return false;
			foreach (char c in id) if (!char.IsLetterOrDigit(c)) return false;
			return true;
		}

		string FileOf(string id) { return Path.Combine(m_Folder, id + ".json"); }
	}
}
