/*
 * Tests how SCGameVariablesConfigManager reads game variables from a dictionary shaped like parsed
 * JSON. Each test reinitialises the manager through Load, then checks a getter: the
 * cross-promotion level, the friend-count tiers or the ad-duration tiers.
 */
using System.Collections.Generic;
using StarChef;
using Xunit;

namespace Tests
{
	// Game variables, read from the config_variables object as SCGameConfigManager hands it over.
	public class GameVariablesTests
	{
		static SCGameVariablesConfigManager Load(Dictionary<string, object> inConfig)
		{
			SCGameVariablesConfigManager manager = SCGameVariablesConfigManager.Instance();
			manager.InitFromJSON(inConfig);
			return manager;
		}

		static Dictionary<string, object> Tier(string inKey, long inThreshold, long inValue)
		{
			// One tier as {inKey: threshold, "value": value}; for example, Tier("friend_count", 5,
			// 4) means 5 friends give 4.
			return new Dictionary<string, object> { { inKey, inThreshold }, { "value", inValue } };
		}

		[Fact]
		public void CrossPromotionOverridesTheConfig()
		{
			SCGameVariablesConfigManager manager = Load(new Dictionary<string, object> { { "remy_cross_promo_btn_display_level", 10L } });
			// The override comes after the config and wins: the config says 10, the getter returns
			// 4.
			manager.SetUpRemyCrossPromoInfo(new Dictionary<string, object> { { "remy_cross_promo_btn_display_level", 4L } });

			Assert.Equal(4, manager.GetRemyCrossPromoBtnDisplayLevel());
			// An empty override is handed back before the test ends.
			manager.SetUpRemyCrossPromoInfo(new Dictionary<string, object>());
		}

		[Fact]
		public void FriendTiersGiveCurrentAndNextStep()
		{
			SCGameVariablesConfigManager manager = Load(new Dictionary<string, object>
			{
				{ "fb_help_requests_per_day", new List<object> { Tier("friend_count", 1, 2), Tier("friend_count", 5, 4) } }
			});

			// The tiers are (1→2) and (5→4). With 0 friends, below the first threshold, the answer
			// is 0. With 3 friends the player sits in the first tier, so 2.
			Assert.Equal(0, manager.GetFBHelpRequestsPerDay(0));
			Assert.Equal(2, manager.GetFBHelpRequestsPerDay(3));
			Assert.Equal(new KeyValuePair<int, int>(5, 4), manager.GetNextFBHelpRequestInfo(3));
			// At 9, past the last tier, the next step is still reported as the last tier (5, 4).
			Assert.Equal(new KeyValuePair<int, int>(5, 4), manager.GetNextFBHelpRequestInfo(9));
			Assert.Equal(5, manager.GetMaxFBFriendsRequiredForHelpRequests());
		}

		[Fact]
		public void AdTiersFollowEachOther()
		{
			Dictionary<string, object> first = new Dictionary<string, object> { { "dur", 10L }, { "ps", new List<object> { new Dictionary<string, object> { { "id", 3L }, { "p_k", "inter" } } } } };
			Dictionary<string, object> second = new Dictionary<string, object> { { "dur", 20L }, { "ps", new List<object> { new Dictionary<string, object> { { "id", 1L }, { "p_k", "native" } } } } };
			SCGameVariablesConfigManager manager = Load(new Dictionary<string, object>
			{
				{ "asm_offr", new Dictionary<string, object> { { "offr_tiers", new List<object> { first, second } } } }
			});

			// A duration goes to the first tier whose "dur" is above it: 9 gives the 10 tier, 10
			// gives the 20 tier, and 30 gives none.
			Assert.Equal("inter", manager.GetAdTierInfoForDuration(9).GetPlacementKey(3));
			Assert.Equal("native", manager.GetAdTierInfoForDuration(10).GetPlacementKey(1));
			Assert.Null(manager.GetAdTierInfoForDuration(30));
		}
	}
}
