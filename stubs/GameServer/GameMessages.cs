// Stand-in for the game's server: the answers to the messages that the game sends while it starts and saves, and the
// registration of in-app purchases, which it accepts only with the store's signature, and the sellers' listings of an
// item ordered at the Order Now booth (none: no player here lists items for sale). Status 301 is success and 302
// failure, as the game reads them; a message the server does not handle fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class GameMessages
	{
		const int Success = 301, Failed = 302;
		const int ServerTime = 117, GetGame = 118, SaveGame = 119, GameSettings = 101, PlayerType = 180, InappPurchaseRegister = 104, OrderNowGetItem = 150;

		// The app's Google Play public key (X.509, base64): the public half of the key the store signs purchases with.
		const string StorePublicKey = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAtk9po3/kBeQSdbxZ3He0+1QnUN17xb5e7RRTgWwcV6Px2vP6CTggthGL4viwWtjgyrquxdZbYDAEJ7g1uAJg01tu9u32U8fCm8heyXmZroUtoKZlnqmcJnxI4PyB0wTFjzlyfkTMGR5flo5dB+WvKPP32cRJGw8QOm8M/IdO3r6lMz6U8DjXA2uQftyZhTkMZtpBgYmJHwulD/o6SQqeltMN14I1Cb2Lzo/fsL/tHeeO4jVs3Q/7l+R1+o1hg6HkCwfnWW6U+99edijJsZIMzZDF1cPSdsHoqZxxjTgM7psJ5MOgCm6oZ+HJsiZ9tSfNqWXZ2TiM3JS0iHuy6K33QQIDAQAB";

		readonly PlayerStore m_Players;
		readonly ConfigStore m_Configs;

		public GameMessages(PlayerStore players, ConfigStore configs)
		{
			m_Players = players;
			m_Configs = configs;
		}

		static double Now() { return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds; }

		public JsonObject Answer(int type, JsonObject common, JsonObject data)
		{
			string id = (string)common["game_id"] ?? "";
			string language = (string)common["lan"] ?? "en";
			int deviceType = int.TryParse((string)common["device_type"], out var d) ? d : 0;
			switch (type)
			{
				case ServerTime:
					if (!m_Players.Exists(id)) id = m_Players.Register();
					return new JsonObject
					{
						["status"] = Success, ["server_time"] = Now(), ["game_id"] = id,
						["fingerprint"] = m_Configs.Fingerprint(language, deviceType),
					};
				case GetGame:
					var saved = m_Players.Load(id);
					if (saved != null && saved["game_data"] != null)
						return new JsonObject { ["status"] = Success, ["game_data"] = (string)saved["game_data"], ["updated_time"] = (double)saved["updated_time"] };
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
					return new JsonObject { ["status"] = Success, ["transaction_id"] = (string)JsonNode.Parse(receipt)["orderId"] };
				case OrderNowGetItem:
					// The sellers' listings of the ordered item: no player of this server lists items for sale, so there are
					// none, and the game fills the order's bundles itself.
					return new JsonObject { ["status"] = Success, ["items"] = new JsonArray() };
				default:
					return new JsonObject { ["status"] = Failed };
			}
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
		static JsonNode NewPlayer()
		{
			using (var stream = typeof(GameMessages).Assembly.GetManifestResourceStream("GameServer.NewPlayer.json"))
			using (var reader = new StreamReader(stream))
				return JsonNode.Parse(reader.ReadToEnd());
		}
	}
}
