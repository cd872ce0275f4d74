// Stand-in for the game's server: the game configs it hands out (message 101) and their md5 digests (the "fingerprint"
// of message 117), read from a folder of gzip JSON files named as the game names them (X.gz, or X.gz.bytes as they
// ship in the game's Resources folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class ConfigStore
	{
		// The server's key of each config file, as the game's config manager pairs them.
		static readonly string[,] s_Files =
		{
			{ "virtual_items", "virtual_items" }, { "terrain_plots", "terrain_plots" }, { "level_details", "level_data" },
			{ "tutorial_details", "tutorial_data" }, { "inapp_details", "inapp_data" }, { "variable_details", "config_variables" },
			{ "star_ratings", "star_ratings_data" }, { "collectible_details", "collectibles_data" }, { "traffic_details", "traffic_data" },
			{ "bot1_profile", "example1" }, { "bot_details", "bot_info" }, { "social_info", "social_info" },
			{ "gc_achievement_info", "gc_achievement_info" }, { "cuisine_dialogs", "cuisine_intro_conf" }, { "chef_store_info", "chef_store_info" },
			{ "order_now", "order_now_info" }, { "daily_login", "daily_login_info" }, { "fest_rwd", "fest_rwd_info" },
			{ "catering_order", "catering_order_info" }, { "notif_infs", "notif_infos" }, { "wine_counter_fill_info", "wine_ctr_info" },
			{ "shr_infs", "shr_infos" }, { "evnt_infs", "evnt_infos" }, { "chf_hat_infs", "ch_infos" },
			{ "watch_cfg_info", "watch_cfg_info" }, { "misc_infs", "misc_infos" }, { "ftn_ht", "ftn_infos" },
			{ "pl_pty_infs", "pp_infos" }, { "spl_evnt_goal", "spl_evnt_goal_infos" }, { "daily_challenge_goal", "daily_challenge_goal_infos" },
			{ "cal_evnt_info", "cal_evnt_infos" }, { "cte_is", "com_evt_infos" }, { "lodg_tip", "lodg_tip_info" },
			{ "vip_infs", "vip_infos" }, { "v_ind_infs", "v_ind_infos" }, { "chf_chall_evnt_info", "chf_chall_evnt_infos" },
		};

		const int DeviceTypeTablet = 3;

		readonly string m_Folder;

		public ConfigStore(string folder) { m_Folder = folder; }

		// Every key with the digest of the file the server holds for it ("" where it holds none).
		public JsonObject Fingerprint(string language, int deviceType)
		{
			var digests = new JsonObject();
			foreach (var pair in Keys(language, deviceType))
			{
				var bytes = Read(pair.Value);
				digests[pair.Key] = bytes == null ? "" : Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
			}
			return digests;
		}

		// The base64 contents of the asked keys that the server holds.
		public JsonObject Contents(IEnumerable<string> keys, string language, int deviceType)
		{
			var all = Keys(language, deviceType);
			var contents = new JsonObject();
			foreach (var key in keys)
			{
				var bytes = all.TryGetValue(key, out var name) ? Read(name) : null;
				if (bytes != null) contents[key] = Convert.ToBase64String(bytes);
			}
			return contents;
		}

		// A config the server holds (its file name), read: the events' times, say.
		public JsonNode Json(string name)
		{
			var bytes = Read(name);
			return bytes == null ? null : JsonNode.Parse(LocalGameServer.Gunzip(bytes));
		}

		static Dictionary<string, string> Keys(string language, int deviceType)
		{
			var keys = new Dictionary<string, string>();
			for (int i = 0; i < s_Files.GetLength(0); i++) keys[s_Files[i, 0]] = s_Files[i, 1];
			keys["text_details"] = deviceType == DeviceTypeTablet ? "text_data_ipad" : "text_data_iphone";
			keys[language] = "language_" + language;
			return keys;
		}

		byte[] Read(string name)
		{
			foreach (var file in new[] { name + ".gz", name + ".gz.bytes" })
			{
				var path = Path.Combine(m_Folder, file);
				if (File.Exists(path)) return File.ReadAllBytes(path);
			}
			return null;
		}
	}
}
