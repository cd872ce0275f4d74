// Stand-in for the game's server: the social messages, answered from what the server holds: its players and their saved
// games (the friend list is the other players; a visit gets that player's game), and what players sent it (follows,
// likes, gifts, help requests, chef store listings, which the food truck and the Order Now booth offer), kept beside
// the players. The notes it holds for the mailbox and the Facebook reward links it gives out are its records' "notes"
// and "fb_rewards".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed partial class GameMessages
	{
		const int GetFriendList = 109, FriendGame = 115, GetRandomChef = 126, AddFollowers = 128, RemoveFollowees = 152;
		const int VoteRestaurant = 151, RestaurantLikes = 162;
		const int RequestItemsToFriends = 111, RequestItemsFromFriends = 112, ClearGiftList = 166, GetNotes = 154;
		const int HelpGetList = 142, HelpUpdate = 143, HelpCheckStatus = 144, HelpDoHelp = 146;
		const int FBRewardInfo = 140;
		const int ChefStoreSell = 130, ChefStoreCheckStatus = 131, ChefStoreRemoveItem = 132;
		const int FoodTruckGetItems = 136, FoodTruckBuyItem = 137, FoodTruckCheckStatus = 138;
		const int OrderNowGetItem = 150;
		const int ForSale = 1, Sold = 2;
		const int HelpEmpty = 0, HelpRequested = 1, HelpShared = 2, HelpServed = 3;

		// The answer's data for a social message (its type set in reply as the game reads it), or null for any other.
		JsonObject Social(int type, string id, JsonObject data, JsonObject reply)
		{
			if (!m_Players.Exists(id)) return null;
			var social = m_Players.Social();
			JsonObject answer;
			switch (type)
			{
				case GetFriendList:
					reply["message_type"] = type + 100;
					reply["followers"] = new JsonArray(Others(id).Select(other => Friend(social, id, other)).ToArray());
					reply["help_req_lst"] = new JsonArray(Others(id).Select(other => HelpWanted(social, other)).Where(h => h != null).ToArray());
					return Ok();
				case FriendGame:
					string friend = (string)data["friend_id"] ?? (string)data["unique_id"];
					if (friend == null || m_Players.Game(friend) == null) return null;
					return Visit(friend, Ok());
				case GetRandomChef:
					reply["message_type"] = type + 100;
					var chefs = Others(id).ToList();
					if (chefs.Count == 0) return null;
					string chef = chefs[new Random().Next(chefs.Count)];
					var player = Visit(chef, new JsonObject { ["unique_id"] = chef });
					answer = Ok();
					answer["recent_players"] = new JsonArray(player);
					return answer;
				case AddFollowers:
				case RemoveFollowees:
					var follows = Record(Record(social, "follows"), id);
					foreach (var followed in (data[type == AddFollowers ? "friends" : "gme_ids"] as JsonArray ?? new JsonArray()).Select(f => (string)f))
						if (type == AddFollowers && m_Players.Exists(followed)) follows[followed] = Now();
						else follows.Remove(followed);
					m_Players.SaveSocial(social);
					return Ok();
				case VoteRestaurant:
					reply["message_type"] = type + 100;
					var votes = new JsonArray();
					foreach (var vote in (data["votes"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
					{
						string liked = (string)vote["id"];
						if (liked == id || !m_Players.Exists(liked)) continue;
						Record(Record(social, "likes"), liked)[id] = Now();
						votes.Add(new JsonObject { ["id"] = liked });
					}
					m_Players.SaveSocial(social);
					answer = Ok();
					answer["votes"] = votes;
					return answer;
				case RestaurantLikes:
					reply["message_type"] = type + 100;
					var likers = Record(Record(social, "likes"), id);
					answer = Ok();
					answer["rest_lks"] = likers.Count;
					answer["lkd_plr_infs"] = new JsonArray(likers.Select(l => (JsonNode)new JsonObject
					{
						["gm_id"] = l.Key, ["r_nm_e"] = EncodedName(l.Key),
						["lvl"] = Details(l.Key)?["level"]?.DeepClone(), ["str"] = Details(l.Key)?["star"]?.DeepClone(),
					}).ToArray());
					answer["vtd_gme_infs"] = new JsonArray(Record(social, "likes").Where(l => ((JsonObject)l.Value).ContainsKey(id))
						.Select(l => (JsonNode)new JsonObject { ["id"] = l.Key }).ToArray());
					return answer;
				case RequestItemsToFriends:
					reply["message_type"] = type + 100;
					var gifts = Gifts(social);
					foreach (var to in (data["friends"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
					{
						if (!m_Players.Exists((string)to["id"])) continue;
						gifts.Add(new JsonObject
						{
							["usr_gft_id"] = Guid.NewGuid().ToString("N"), ["from"] = id, ["to"] = (string)to["id"], ["item_state"] = to["item_state"]?.DeepClone(),
							["type"] = to["type"]?.DeepClone(), ["count"] = to["count"]?.DeepClone(), ["time"] = Now(),
						});
					}
					m_Players.SaveSocial(social);
					return Ok();
				case RequestItemsFromFriends:
					reply["message_type"] = type + 100;
					reply["items"] = new JsonArray(Gifts(social).OfType<JsonObject>().Where(g => (string)g["to"] == id).Select(g =>
					{
						var item = (JsonObject)g.DeepClone();
						item["unique_id"] = item["from"]?.DeepClone();
						item["name_e"] = EncodedName((string)g["from"]);
						item["level"] = Details((string)g["from"])?["level"]?.DeepClone();
						item["star"] = Details((string)g["from"])?["star"]?.DeepClone();
						return (JsonNode)item;
					}).ToArray());
					answer = Ok();
					answer["gift_time"] = Now();
					return answer;
				case ClearGiftList:
					double delivered = data["gift_time"] != null ? (double)data["gift_time"] : 0;
					Gifts(social).RemoveAll(g => (string)g["to"] == id && (double)g["time"] <= delivered);
					m_Players.SaveSocial(social);
					return Ok();
				case GetNotes:
					answer = Ok();
					answer["notes"] = social["notes"]?.DeepClone() ?? new JsonArray();
					return answer;
				case FBRewardInfo:
					// A reward link the server holds, which rewards while its time lasts.
					reply["message_type"] = type + 100;
					var reward = (social["fb_rewards"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().FirstOrDefault(r => int.TryParse((string)data["rwd_id"], out int rewardId) && (int)r["id"] == rewardId);
					if (reward == null) return null;
					var info = (JsonObject)reward.DeepClone();
					info["can_rwd"] = (double)reward["s_t"] <= Now() && Now() <= (double)reward["e_t"] ? 1 : 0;
					answer = Ok();
					answer["rwd_inf"] = info;
					return answer;
				case ChefStoreSell:
					var listings = Listings(social, id);
					int slot = (int)data["slot_id"];
					listings.RemoveAll(l => (int)l["slot_id"] == slot);
					var listing = new JsonObject { ["m_id"] = Guid.NewGuid().ToString("N"), ["user_id"] = id, ["sale_status"] = ForSale };
					foreach (var key in new[] { "slot_id", "entity_id", "sale_count", "sale_price", "sale_time" }) listing[key] = data[key]?.DeepClone();
					listings.Add(listing);
					m_Players.SaveSocial(social);
					answer = Ok();
					answer["slot_id"] = slot;
					answer["m_id"] = (string)listing["m_id"];
					return answer;
				case ChefStoreCheckStatus:
					answer = Ok();
					answer["items"] = Listings(social, (string)data["user_id"] ?? id).DeepClone();
					return answer;
				case ChefStoreRemoveItem:
					Listings(social, id).RemoveAll(l => (string)l["m_id"] == (string)data["m_id"] || (int)l["slot_id"] == (int)data["slot_id"]);
					m_Players.SaveSocial(social);
					answer = Ok();
					answer["slot_id"] = data["slot_id"]?.DeepClone();
					return answer;
				case FoodTruckGetItems:
					// What other players have for sale, and nothing of the asking player's.
					reply["message_type"] = type + 100;
					answer = Ok();
					answer["items"] = new JsonArray(Others(id).SelectMany(other => Listings(social, other).OfType<JsonObject>().Where(l => (int)l["sale_status"] == ForSale)
						.Select(l => (JsonNode)TruckItem(l))).ToArray());
					return answer;
				case FoodTruckBuyItem:
					// The buy of a listing still for sale: it is sold to the buyer; one already sold is refused as sold to
					// its buyer.
					reply["message_type"] = type + 100;
					var bought = Listings(social, (string)data["user_id"] ?? "").OfType<JsonObject>().FirstOrDefault(l => (string)l["m_id"] == (string)data["m_id"]);
					if (bought == null || (string)data["user_id"] == id) return null;
					answer = new JsonObject { ["seq_num"] = data["seq_num"]?.DeepClone() };
					if ((int)bought["sale_status"] != ForSale)
					{
						answer["status"] = Failed;
						answer["sale_status"] = Sold;
						answer["sold_to_user_id"] = bought["sold_to_user_id"]?.DeepClone();
						answer["name_e"] = bought["name_e"]?.DeepClone();
						return answer;
					}
					bought["sale_status"] = Sold;
					bought["sold_to_user_id"] = id;
					bought["name_e"] = EncodedName(id);
					m_Players.SaveSocial(social);
					answer["status"] = Success;
					return answer;
				case FoodTruckCheckStatus:
					reply["message_type"] = type + 100;
					answer = Ok();
					answer["items"] = new JsonArray((data["items"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(item =>
					{
						var held = Listings(social, (string)item["user_id"] ?? "").OfType<JsonObject>().FirstOrDefault(l => (string)l["m_id"] == (string)item["m_id"]);
						return (JsonNode)new JsonObject { ["seq_num"] = item["seq_num"]?.DeepClone(), ["sale_status"] = held == null ? Sold : (int)held["sale_status"] };
					}).ToArray());
					return answer;
				case OrderNowGetItem:
					// The other players' listings of the ordered item for sale, as many as the booth has bundles; with none
					// the order fails, and the game fills the order's bundles itself.
					var offered = Others(id).SelectMany(other => Listings(social, other).OfType<JsonObject>())
						.Where(l => (int)l["sale_status"] == ForSale && (int)l["entity_id"] == (int?)data["item"]).Take(3).Select(l => (JsonNode)TruckItem(l)).ToArray();
					if (offered.Length == 0) return null;
					answer = Ok();
					answer["items"] = new JsonArray(offered);
					return answer;
				case HelpUpdate:
					var requests = HelpRequests(social, id);
					var request = requests.OfType<JsonObject>().FirstOrDefault(r => SameRequest(r, data));
					if ((int)data["req_state"] == HelpEmpty) requests.Remove(request);
					else
					{
						if (request == null) requests.Add(request = new JsonObject { ["m_id"] = Guid.NewGuid().ToString("N"), ["req_time"] = Now() });
						foreach (var key in new[] { "obj_id", "slot_id", "recp_id", "req_state", "req_type", "end_time" })
							if (data[key] != null) request[key] = data[key].DeepClone();
					}
					m_Players.SaveSocial(social);
					return Ok();
				case HelpGetList:
				case HelpCheckStatus:
					answer = Ok();
					answer["help_req_lst"] = HelpRequests(social, (string)data["user_id"] ?? id).DeepClone();
					return answer;
				case HelpDoHelp:
					var helped = HelpRequests(social, (string)data["game_id"] ?? "").OfType<JsonObject>().FirstOrDefault(r => SameRequest(r, data));
					if (helped == null || (int)helped["req_state"] == HelpServed) return null;
					helped["req_state"] = HelpServed;
					helped["helper_id"] = new JsonObject
					{
						["u"] = id, ["rn"] = Name(id), ["lvl"] = Details(id)?["level"]?.DeepClone(), ["str"] = Details(id)?["star"]?.DeepClone(),
					};
					m_Players.SaveSocial(social);
					return Ok();
				default:
					return null;
			}
		}

		// What a player has put up for sale in the chef store (and what of it is sold).
		static JsonArray Listings(JsonObject social, string id)
		{
			var all = Record(social, "listings");
			if (!(all[id] is JsonArray listings)) all[id] = listings = new JsonArray();
			return listings;
		}

		// A listing as the food truck shows it, with its seller's name.
		JsonObject TruckItem(JsonObject listing)
		{
			var item = new JsonObject { ["seller_name_e"] = EncodedName((string)listing["user_id"]), ["fb_id"] = "" };
			foreach (var key in new[] { "m_id", "slot_id", "entity_id", "sale_count", "sale_price", "sale_time", "user_id", "sale_status" }) item[key] = listing[key]?.DeepClone();
			return item;
		}

		static JsonArray Gifts(JsonObject social)
		{
			if (!(social["gifts"] is JsonArray gifts)) social["gifts"] = gifts = new JsonArray();
			return gifts;
		}

		// The help requests a player has asked for.
		static JsonArray HelpRequests(JsonObject social, string id)
		{
			var help = Record(social, "help");
			if (!(help[id] is JsonArray requests)) help[id] = requests = new JsonArray();
			return requests;
		}

		// The request the message names: by its id when it has one, else by its object, slot and recipe.
		static bool SameRequest(JsonObject request, JsonObject data)
		{
			string mongoId = (string)data["m_id"];
			if (!string.IsNullOrEmpty(mongoId)) return (string)request["m_id"] == mongoId;
			return (int)request["obj_id"] == (int)data["obj_id"] && (int)request["slot_id"] == (int)data["slot_id"] &&
				(int)(request["recp_id"] ?? 0) == (int)(data["recp_id"] ?? 0);
		}

		// What a player's open help requests ask of friends: how many, of each kind, and the dishes of catering ones; null
		// when none is open.
		static JsonObject HelpWanted(JsonObject social, string other)
		{
			var open = HelpRequests(social, other).OfType<JsonObject>().Where(r => (int)r["req_state"] == HelpRequested || (int)r["req_state"] == HelpShared).ToList();
			if (open.Count == 0) return null;
			Func<int, int> kind = t => open.Count(r => (int)(r["req_type"] ?? 0) == t);
			return new JsonObject
			{
				["unique_id"] = other, ["count"] = open.Count, ["rt_none"] = kind(0), ["rt_water"] = kind(1), ["rt_cook"] = kind(2), ["rt_cate"] = kind(3),
				["rt_rec_ids"] = new JsonArray(open.Where(r => (int)(r["req_type"] ?? 0) == 3).Select(r => (JsonNode)(int)r["recp_id"]).ToArray()),
			};
		}

		// The restaurant name of the player's saved game (kept there in base64), plain and as the messages give names
		// (URL-escaped base64).
		string Name(string id)
		{
			string encoded = (string)Details(id)?["rest_name_e"];
			return encoded == null ? "" : System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
		}

		string EncodedName(string id) { return Uri.EscapeDataString((string)Details(id)?["rest_name_e"] ?? ""); }

		static JsonObject Ok() { return new JsonObject { ["status"] = Success }; }

		// The object under the key, made when missing.
		static JsonObject Record(JsonObject parent, string key)
		{
			if (!(parent[key] is JsonObject record)) parent[key] = record = new JsonObject();
			return record;
		}

		// The other players who have saved a game.
		IEnumerable<string> Others(string id) { return m_Players.Ids().Where(other => other != id && m_Players.Game(other) != null); }

		// The u_details of the player's saved game.
		JsonObject Details(string id) { return m_Players.Game(id)?["u_details"] as JsonObject; }

		// A player as the friend list gives it: the profile (id, encoded restaurant name), level, star, the time the player
		// last saved and, when id follows the player, the time of the follow.
		JsonObject Friend(JsonObject social, string id, string other)
		{
			var details = Details(other);
			var friend = new JsonObject
			{
				["profile"] = new JsonObject { ["unique_id"] = other, ["name_e"] = EncodedName(other) },
				["level"] = details?["level"]?.DeepClone(), ["star"] = details?["star"]?.DeepClone(),
				["f_at_t"] = (double)m_Players.Load(other)["updated_time"],
			};
			var followed = Record(Record(social, "follows"), id)[other];
			if (followed != null) friend["f_ad_t"] = followed.DeepClone();
			return friend;
		}

		// What a visit loads: the player's id and saved game, with the likes counted on it.
		JsonObject Visit(string id, JsonObject into)
		{
			into["user_id"] = id;
			into["game_data"] = (string)m_Players.Load(id)["game_data"];
			into["server_u_details"] = ServerDetails(id);
			return into;
		}

		// What the server counts on a player: the likes of the restaurant.
		JsonObject ServerDetails(string id) { return new JsonObject { ["rest_lks"] = Record(Record(m_Players.Social(), "likes"), id).Count }; }
	}
}
