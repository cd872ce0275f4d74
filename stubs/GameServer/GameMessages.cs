// Stand-in for the game's server: the answers to the messages that the game sends while it starts and saves, the
// player's new level and star rating (kept with the player), the community event (each player's contributions, kept with
// the player; the event's state by the times of its config, the total of all players' contributions and the top
// contributors), the registration of in-app purchases, which it accepts only with the store's signature, the total the
// player paid in the purchases registered here (in-app tracking), the status of a subscription, active only when the
// player registered its purchase here. Status 301 is success and 302 failure, as the game reads them; a message the
// server does not handle fails. The server time answer lists the files of the server's asset folder for download, when
// the game asks for them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed partial class GameMessages
	{
		const int Success = 301, Failed = 302;
		const int ServerTime = 117, GetGame = 118, SaveGame = 119, GameSettings = 101, PlayerType = 180, InappPurchaseRegister = 104, IapTracking = 124, SubscriptionStatus = 182;
		const int LevelUp = 160, StarUp = 161;
		const int CommunityEventInfo = 173, CommunityEventStatus = 174, CommunityEventUpdate = 175;

		// The public half (X.509, base64) of the store stand-in's own key pair: the store signs purchases with the private
		// half (CrossPlatformValidator's StoreSigningKey).
		const string StorePublicKey = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAtk9po3/kBeQSdbxZ3He0+1QnUN17xb5e7RRTgWwcV6Px2vP6CTggthGL4viwWtjgyrquxdZbYDAEJ7g1uAJg01tu9u32U8fCm8heyXmZroUtoKZlnqmcJnxI4PyB0wTFjzlyfkTMGR5flo5dB+WvKPP32cRJGw8QOm8M/IdO3r6lMz6U8DjXA2uQftyZhTkMZtpBgYmJHwulD/o6SQqeltMN14I1Cb2Lzo/fsL/tHeeO4jVs3Q/7l+R1+o1hg6HkCwfnWW6U+99edijJsZIMzZDF1cPSdsHoqZxxjTgM7psJ5MOgCm6oZ+HJsiZ9tSfNqWXZ2TiM3JS0iHuy6K33QQIDAQAB";

		readonly PlayerStore m_Players;
		readonly ConfigStore m_Configs;
		readonly string m_Assets, m_AssetUrl;

		// assets: the folder of the files the game may download, at assetUrl + the file's name.
		public GameMessages(PlayerStore players, ConfigStore configs, string assets, string assetUrl)
		{
			m_Players = players;
			m_Configs = configs;
			m_Assets = assets;
			m_AssetUrl = assetUrl;
		}

		static double Now() { return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds; }

		// The whole reply: the type of the answer (the request's, or the reply's as the game reads it), its data and, for
		// some messages, lists beside the data.
		public JsonObject Reply(int type, JsonObject common, JsonObject data)
		{
			var reply = new JsonObject { ["message_type"] = type };
			reply["message_data"] = Answer(type, common, data, reply);
			return reply;
		}

		JsonObject Answer(int type, JsonObject common, JsonObject data, JsonObject reply)
		{
			string id = (string)common["game_id"] ?? "";
			string language = (string)common["lan"] ?? "en";
			int deviceType = int.TryParse((string)common["device_type"], out var d) ? d : 0;
			switch (type)
			{
				case ServerTime:
					if (!m_Players.Exists(id)) id = m_Players.Register();
					var time = new JsonObject
					{
						["status"] = Success, ["server_time"] = Now(), ["game_id"] = id,
						["fingerprint"] = m_Configs.Fingerprint(language, deviceType),
					};
					if (data["need_asset_infs"] != null) time["asset_infs"] = AssetInfos();
					return time;
				case GetGame:
					var saved = m_Players.Load(id);
					if (saved != null && saved["game_data"] != null)
						return new JsonObject { ["status"] = Success, ["game_data"] = (string)saved["game_data"], ["updated_time"] = (double)saved["updated_time"], ["server_u_details"] = ServerDetails(id) };
					return new JsonObject { ["status"] = Success, ["new_user"] = 1, ["profile_data"] = NewPlayer() };
				case SaveGame:
					double token = data["token"] != null ? (double)data["token"] : 0, now = Now();
					if (!m_Players.Exists(id) || data["game_data"] == null) return new JsonObject { ["status"] = Failed, ["token"] = token };
					m_Players.Save(id, (string)data["game_data"], token, now);
					return new JsonObject { ["status"] = Success, ["token"] = token, ["updated_time"] = now };
				case GameSettings:
					var keys = (data["required_configs"] as JsonArray ?? new JsonArray()).Select(k => (string)k);
					return new JsonObject { ["status"] = Success, ["game_config"] = m_Configs.Contents(keys, language, deviceType) };
				case PlayerType:
					return new JsonObject { ["status"] = Success, ["is_master"] = false };
				case InappPurchaseRegister:
					string receipt = (string)data["receipt"] ?? "";
					if (!SignedByTheStore(receipt, (string)data["signature"] ?? "")) return new JsonObject { ["status"] = Failed };
					bool subscription = data["is_subscription"] is JsonValue s && s.GetValue<bool>();
					m_Players.AddPurchase(id, data["us_cost"] is JsonValue c ? c.GetValue<double>() : 0, subscription ? (string)data["productID"] : null);
					return new JsonObject { ["status"] = Success, ["transaction_id"] = (string)JsonNode.Parse(receipt)["orderId"] };
				case LevelUp:
				case StarUp:
					string key = type == LevelUp ? "level" : "star";
					if (!m_Players.Exists(id) || data[key] == null) return new JsonObject { ["status"] = Failed };
					m_Players.Note(id, key, (int)data[key]);
					return new JsonObject { ["status"] = Success };
				case IapTracking:
					return new JsonObject { ["status"] = Success, ["total"] = m_Players.PurchaseTotal(id) };
				case SubscriptionStatus:
					string product = (string)data["product_id"] ?? "";
					if (!m_Players.HasSubscription(id, product)) return new JsonObject { ["status"] = Failed };
					return new JsonObject { ["status"] = Success, ["transaction_details"] = new JsonObject { ["product_id"] = product, ["auto_renew_status"] = true } };
				case CommunityEventUpdate:
					if (!m_Players.Exists(id) || data["e_id"] == null) return new JsonObject { ["status"] = Failed };
					m_Players.Note(id, "com_evt_" + (int)data["e_id"], new JsonObject
					{
						["s_c"] = (int)data["s_c"], ["l"] = (int)data["l"], ["is_e_g_e"] = (bool)data["is_e_g_e"],
						["r_nm_e"] = Uri.UnescapeDataString((string)data["r_nm_e"] ?? ""),
					});
					return new JsonObject { ["status"] = Success, ["ei"] = new JsonObject { ["pi"] = new JsonObject { ["s_c"] = (int)data["s_c"] } } };
				case CommunityEventInfo:
				case CommunityEventStatus:
					var communityEvent = data["e_id"] == null ? null : CommunityEvent((int)data["e_id"]);
					if (communityEvent == null) return new JsonObject { ["status"] = Failed };
					return new JsonObject { ["status"] = Success, ["ei"] = CommunityEventState(id, communityEvent) };
				default:
					return Social(type, id, data, reply) ?? new JsonObject { ["status"] = Failed };
			}
		}

		// The community event of the server's config (com_evt_infos) with that id, once it has started.
		JsonNode CommunityEvent(int eventId)
		{
			var events = m_Configs.Json("com_evt_infos")?["es"] as JsonArray ?? new JsonArray();
			return events.FirstOrDefault(e => (int)e["id"] == eventId && (double)e["s_t"] <= Now());
		}

		// The event's state by its times (1 open to contributions, 2 ending, 3 ended), the total that the players taking part
		// in it as a whole have contributed, the top ten of them with their ranks, and the asking player's rank and count.
		JsonObject CommunityEventState(string id, JsonNode communityEvent)
		{
			string key = "com_evt_" + (int)communityEvent["id"];
			var contributors = m_Players.Ids().Select(p => (id: p, entry: m_Players.Load(p)?[key]))
				.Where(c => c.entry != null && (bool)c.entry["is_e_g_e"]).OrderByDescending(c => (int)c.entry["s_c"]).ToList();
			double now = Now();
			int state = now < (double)communityEvent["n_p_e_t"] ? 1 : now < (double)communityEvent["e_t"] ? 2 : 3;
			var top = new JsonArray();
			foreach (var c in contributors.Take(10))
				top.Add(new JsonObject
				{
					["gm_id"] = c.id, ["r_nm_e"] = (string)c.entry["r_nm_e"], ["lvl"] = (int)c.entry["l"], ["s_c"] = (int)c.entry["s_c"], ["r"] = top.Count + 1,
				});
			int rank = contributors.FindIndex(c => c.id == id) + 1;
			var own = m_Players.Load(id)?[key];
			return new JsonObject
			{
				["id"] = (int)communityEvent["id"], ["s"] = state, ["s_c"] = contributors.Sum(c => (int)c.entry["s_c"]), ["lis"] = top,
				["pi"] = new JsonObject { ["r"] = rank, ["s_c"] = own == null ? 0 : (int)own["s_c"] },
			};
		}

		// Each file of the asset folder, with its md5, for download on iOS (1) and Android (2).
		JsonArray AssetInfos()
		{
			var infos = new JsonArray();
			foreach (var file in Directory.Exists(m_Assets) ? Directory.GetFiles(m_Assets).OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>())
			{
				string name = Path.GetFileName(file);
				infos.Add(new JsonObject
				{
					["asset_name"] = name, ["asset_url"] = m_AssetUrl + Uri.EscapeDataString(name), ["can_dwnld"] = true,
					["md5"] = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLowerInvariant(),
					["platforms_infs"] = new JsonArray(new JsonObject { ["platform"] = 1 }, new JsonObject { ["platform"] = 2 }),
				});
			}
			return infos;
		}

		// A purchase is genuine when its data carries the store's signature (SHA1withRSA, base64), as Google Play signs it.
		static bool SignedByTheStore(string receipt, string signature)
		{
			try
			{
				using (RSA rsa = RSA.Create())
				{
					rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(StorePublicKey), out _);
					return rsa.VerifyData(Encoding.UTF8.GetBytes(receipt), Convert.FromBase64String(signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
				}
			}
			catch (FormatException)
			{
				return false;
			}
		}

		// The restaurant of a player who has saved nothing yet.
		public static JsonNode NewPlayer()
		{
			using (var stream = typeof(GameMessages).Assembly.GetManifestResourceStream("GameServer.NewPlayer.json"))
			using (var reader = new StreamReader(stream))
				return JsonNode.Parse(reader.ReadToEnd());
		}
	}
}
