// Stand-in for the game's server: the social messages, answered from what the server holds: its players and their saved
// games (the friend list is the other players; a visit gets that player's game), and what players sent it (follows,
// likes, gifts, help requests, chef store listings), kept beside the players. The notes it holds for the mailbox are
// its records' "notes".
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
					return Ok();
				case FriendGame:
					string friend = (string)data["friend_id"] ?? (string)data["unique_id"];
					if (friend == null || m_Players.Game(friend) == null) return null;
					return Visit(friend, Ok());
				case GetRandomChef:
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
						["gm_id"] = l.Key, ["r_nm_e"] = Details(l.Key)?["rest_name_e"]?.DeepClone(),
						["level"] = Details(l.Key)?["level"]?.DeepClone(), ["star"] = Details(l.Key)?["star"]?.DeepClone(),
					}).ToArray());
					answer["vtd_gme_infs"] = new JsonArray(Record(social, "likes").Where(l => ((JsonObject)l.Value).ContainsKey(id))
						.Select(l => (JsonNode)new JsonObject { ["id"] = l.Key }).ToArray());
					return answer;
				default:
					return null;
			}
		}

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
				["profile"] = new JsonObject { ["unique_id"] = other, ["name_e"] = details?["rest_name_e"]?.DeepClone() },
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
