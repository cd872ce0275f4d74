using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Friends and the Chef Circle, likes and referrals, gifts, help requests and the mailbox, Facebook, Play Games and
	// achievements, the Chef Store and the Food Truck (J28-J32). Server replies are handed to the handler each manager
	// registers with its request, in the form that handler reads.
	public class SocialTests
	{
		static T Json<T>(string inText)
		{
			return (T)SCUtilities.Deserialize(inText.Replace('\'', '"'));
		}

		static double Now()
		{
			return SCGameTimeManager.Instance().GetCurrentTime();
		}

		// A fresh level-1 profile, the given game variables and one bot (Matt, "bot1").
		static void Fresh(string inVariables = "{}")
		{
			PlayerLoop.Reset();
			SCUserDetailsManager.Instance.DeleteInstance();
			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>(inVariables));
			SCBotConfigManager.Instance().InitFromJSON(Json<List<object>>("[{'id':'bot1','name':'Matt','level':12,'star':3}]"));
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
		}

		// The friend manager as the game first creates it: it reads the saved gift file, if any.
		static SCFriendInfoManager NewFriendManager()
		{
			typeof(SCFriendInfoManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			return SCFriendInfoManager.Instance;
		}

		static string GiftFile()
		{
			return CPathUtilities.GetApplicationDocumentsDirectory() + SCFriendInfoManager.SC_GIFT_INFO_PATH;
		}

		// A server reply: {"message_type": type, "message_data": {"status": status, ...data}} plus top-level keys.
		static Dictionary<string, object> Reply(SC_MESSAGE_TYPE inType, int inStatus, string inData = "{}", string inTop = "{}")
		{
			Dictionary<string, object> data = Json<Dictionary<string, object>>(inData);
			data["status"] = (long)inStatus;
			Dictionary<string, object> reply = Json<Dictionary<string, object>>(inTop);
			reply["message_type"] = (long)(int)inType;
			reply["message_data"] = data;
			return reply;
		}

		// J28: the friend list reply builds the Chef Circle: bots first, then recent gift senders, active and other
		// followers; Facebook friends stay out while no Facebook session is open, but count as Facebook friends.
		[Fact]
		public void FriendListReplyBuildsTheChefCircleInItsOrder()
		{
			Fresh("{'friend_gift_time_range_in_seconds':3600,'active_follower_time_range_in_seconds':3600,'fb_frd_cnt_to_inc_gody_max_lmt':99}");
			SCFriendInfoManager friends = NewFriendManager();
			string now = ((long)Now()).ToString();
			friends.FriendInfosFetchDidComplete(Reply(SC_MESSAGE_TYPE.SCR_GET_FRIEND_LIST, 301, "{}",
				"{'followers':[{'profile':{'unique_id':'f3','name':'Cy'}},{'profile':{'unique_id':'f2','name':'Bo'},'f_at_t':" + now + "}," +
				"{'profile':{'unique_id':'f1','name':'Al'},'level':5,'f_g_t':" + now + "}]," +
				"'friends':[{'profile':{'unique_id':'u9','name':'Fe'},'fb_id':'fb9','f_at_t':" + now + "}]}"));

			Assert.Equal(new[] { "bot1", "f1", "f2", "f3" }, friends.GetFriendInfo().Select(f => f.mFriendUniqueID));
			Assert.Equal(5, friends.GetFriendInfoWithUniqueId("f1").mLevelNumber);
			Assert.Equal(1, friends.GetFacebookFriendCount());
			Assert.True(friends.CheckIsFriendForId("fb9"));
			Assert.Equal(4, SCUserDetailsManager.Instance.GetTotalFriendCount());
			Assert.False(friends.IsFetchingFriendInfos());
		}
	}
}
