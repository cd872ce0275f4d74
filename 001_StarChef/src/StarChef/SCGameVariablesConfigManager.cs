/*
 * Serves game settings from a loaded JSON config, with override layers placed above it, through
 * one typed getter per key. InitFromJSON fills mVariables and clears the sales and order
 * overrides, and SetUpRemyCrossPromoInfo replaces the cross promotion layer. Each getter reaches
 * GetValue, directly or through a typed helper, and GetValue walks the layers in a fixed order
 * ending with the config, returning the first non-null value. The typed helpers convert that
 * object with the invariant culture or fall back to a default. The table helpers read lists of
 * objects as ascending tiers and pick the entry at, above or at the end of a given value, so a
 * setting can change with level or friend count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace StarChef
{
	/// <summary>
	/// Holds the game variables: the object read from config_variables by SCGameConfigManager, and
	/// the segment-targeting overrides that replace some of its entries (order logic, order now,
	/// sales, cross promotion). Each getter reads one key, named after the getter without its "Get"
	/// prefix in lower case with underscores (GetDailyLoginMaxConsecutiveCount reads
	/// "daily_login_max_consecutive_count"), and answers false, 0 or an empty string when the key is
	/// absent. An override replaces the value of the same key in the config.
	/// Tables are lists of objects. Tables read into the game's info structs are keyed by the
	/// struct's name ("time_linear_info", "goodies_info", "goodies_gen_time_interval", "cash_info",
	/// "coins_info", "rate_now_info") with one entry key for each field ("level_number",
	/// "cash_for_hour", ...). Level tables hold {"level_number", "value"} entries, friend tables
	/// {"friend_count", "value"} entries, both in ascending order; the entry for a level or a
	/// friend count is the last one at or below it.
	/// </summary>
	public partial class SCGameVariablesConfigManager
	{
		/// <summary>
		/// Created on the first call to Instance and kept from then on. The constructor is public,
		/// so other instances can exist beside this one, and they do not share its layers.
		/// </summary>
		private static SCGameVariablesConfigManager _instance = null;

		/// <summary>
		/// The config layer, filled by InitFromJSON. GetValue consults it last, so any override
		/// layer holding the same key with a non-null value wins over it.
		/// </summary>
		protected Dictionary<string, object> mVariables;
		/// <summary>
		/// The sales and order override layers. GetValue reads them after the cross promotion layer
		/// and before the config, and InitFromJSON clears all three through DeleteInstance.
		/// </summary>
		protected Dictionary<string, object> mOrderLogicOverride;
		protected Dictionary<string, object> mOrderNowOverride;
		protected Dictionary<string, object> mSalesOverride;
		/// <summary>
		/// The layer GetValue reads first. SetUpRemyCrossPromoInfo replaces it wholesale, and
		/// DeleteInstance does not clear it, so its values keep precedence after a config reload.
		/// </summary>
		protected Dictionary<string, object> mRemyCrossPromoInfo;

		/// <summary>
		/// Every layer starts empty rather than null, so GetValue can query all five layers without
		/// null checks. Until a config is loaded, each getter answers its default.
		/// </summary>
		public SCGameVariablesConfigManager()
		{
			mVariables = new Dictionary<string, object>();
			mOrderLogicOverride = new Dictionary<string, object>();
			mOrderNowOverride = new Dictionary<string, object>();
			mSalesOverride = new Dictionary<string, object>();
			mRemyCrossPromoInfo = new Dictionary<string, object>();
		}

		/// <summary>
		/// Lazily creates the shared instance. Callers get the same object on each call, and with
		/// it the same layers.
		/// </summary>
		public static SCGameVariablesConfigManager Instance()
		{
			if (_instance == null)
			{
				_instance = new SCGameVariablesConfigManager();
			}

			return _instance;
		}

		/// <summary>
		/// Empties four of the five layers in place, leaving mRemyCrossPromoInfo as it is.
		/// InitFromJSON calls it before copying in the new config.
		/// </summary>
		private void DeleteInstance()
		{
			mVariables.Clear();
			mOrderLogicOverride.Clear();
			mOrderNowOverride.Clear();
			mSalesOverride.Clear();
		}

		/// <summary>
		/// Replaces the variables with the ones of the config. The overrides loaded before are
		/// dropped, since the config loader reads them again after the config. The sale settings of
		/// the same config go to SCSaleInfoConfigManager.
		/// </summary>
		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			// A null config is ignored. Every layer, including the config loaded earlier, stays as
			// it was.
			if (inJsonValue != null)
			{
				// Clearing first makes a key that is missing from the new config disappear,
				// instead of keeping its old value.
				DeleteInstance();
				foreach (KeyValuePair<string, object> entry in inJsonValue)
				{
					// Entries are copied one by one, but nested lists and objects are the caller's
					// own instances. Changing them after this call changes what the table getters
					// read.
					mVariables[entry.Key] = entry.Value;
				}
				// Runs after the variables are stored and receives the whole config dictionary,
				// not only its sale keys.
				SCSaleInfoConfigManager.Instance.InitFromJSON(inJsonValue);
			}
		}

		/// <summary>
		/// Cross promotion settings sent by segment targeting. They replace the config's values of
		/// the same keys ("remy_cross_promo_btn_display_level", "remy_play_store_link").
		/// </summary>
		public void SetUpRemyCrossPromoInfo(Dictionary<string, object> inJsonValue)
		{
			// A null argument keeps the current cross promotion layer.
			if (inJsonValue != null)
			{
				// Builds a new dictionary, so keys added to or removed from the caller's
				// dictionary later do not reach this layer, though the values are shared. Keys
				// that are absent from the new info stop overriding and fall back to the lower
				// layers.
				mRemyCrossPromoInfo = new Dictionary<string, object>(inJsonValue);
			}
		}

		/// <summary>
		/// The value of a key: from the overrides first, then from the config; null when absent.
		/// </summary>
		protected object GetValue(string inKey)
		{
			// The out parameter of TryGetValue overwrites this on every probe. The explicit null
			// return below is what callers see when no layer matches.
			object value = null;
			// Precedence follows the array order: cross promotion, sales, order now, order logic,
			// then the config. For example, with "order_now_break_time" set to 30 in
			// mOrderNowOverride and 60 in mVariables, the answer is 30. If the same key were also
			// in mSalesOverride, that value would win.
			Dictionary<string, object>[] sources = { mRemyCrossPromoInfo, mSalesOverride, mOrderNowOverride, mOrderLogicOverride, mVariables };
			for (int i = 0; i < sources.Length; i++)
			{
				// A key stored with a null value counts as absent in that layer, and the search
				// moves on. A null override therefore cannot hide the config's value.
				if (sources[i].TryGetValue(inKey, out value) && value != null)
				{
					return value;
				}
			}
			return null;
		}

		/// <summary>
		/// The default applies only when no layer holds a non-null value. A value that is present
		/// but cannot be converted throws instead of falling back.
		/// </summary>
		protected int GetIntValue(string inKey, int inDefault)
		{
			object value = GetValue(inKey);
			// Convert.ToInt32 accepts numbers, booleans (true becomes 1) and numeric strings. A
			// double is rounded to the nearest integer with ties to even, so 2.5 gives 2 and 3.5
			// gives 4. A string such as "1.5" throws FormatException.
			return value != null ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : inDefault;
		}

		protected double GetDoubleValue(string inKey, double inDefault)
		{
			object value = GetValue(inKey);
			// The invariant culture makes a string value such as "1.5" parse with a dot as the
			// decimal separator, whatever the device locale.
			return value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : inDefault;
		}

		protected bool GetBoolValue(string inKey, bool inDefault)
		{
			object value = GetValue(inKey);
			// Booleans pass through, and a number is true when it is nonzero. Strings must be
			// "true" or "false" in any letter case; "1" or "yes" throws FormatException.
			return value != null ? Convert.ToBoolean(value, CultureInfo.InvariantCulture) : inDefault;
		}

		protected string GetStringValue(string inKey, string inDefault)
		{
			object value = GetValue(inKey);
			// Numbers format with the invariant culture, so 1.5 gives "1.5", and booleans give
			// "True" or "False".
			return value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : inDefault;
		}

		protected List<int> GetIntListValue(string inKey)
		{
			List<int> values = new List<int>();
			// Only a List<object> is read. An absent key, or a value of any other type, yields an
			// empty list rather than null, so callers can iterate without checks.
			List<object> list = GetValue(inKey) as List<object>;
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					// A null element converts to 0. A non-numeric string throws, so the caller
					// gets an exception rather than part of the list.
					values.Add(Convert.ToInt32(list[i], CultureInfo.InvariantCulture));
				}
			}
			return values;
		}

		/// <summary>
		/// The entries of a table (a list of objects); entries that are not objects are skipped.
		/// </summary>
		protected List<Dictionary<string, object>> GetTable(string inKey)
		{
			// A new list is built on every call. Tier scans pay for the full table each time, and
			// callers can change the result freely.
			List<Dictionary<string, object>> entries = new List<Dictionary<string, object>>();
			List<object> list = GetValue(inKey) as List<object>;
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					// Elements that are not objects, such as numbers, strings, nested lists or
					// null, are dropped. Every tier helper therefore works only on objects, and
					// the positions it sees are those of the returned list.
					Dictionary<string, object> entry = list[i] as Dictionary<string, object>;
					if (entry != null)
					{
						entries.Add(entry);
					}
				}
			}
			return entries;
		}

		/// <summary>
		/// A null entry, a missing key and a null value (Convert.ToInt32 of null) all give 0. A
		/// tier lookup that finds nothing therefore reads as 0 instead of throwing.
		/// </summary>
		protected static int GetEntryInt(Dictionary<string, object> inEntry, string inKey)
		{
			int value = 0;
			if (inEntry != null && inEntry.ContainsKey(inKey))
			{
				value = Convert.ToInt32(inEntry[inKey], CultureInfo.InvariantCulture);
			}
			return value;
		}

		/// <summary>
		/// Same rules as GetEntryInt. Thresholds are compared as doubles, so fractional cash values
		/// such as 9.99 work in GetAdHideTimeForCashVal.
		/// </summary>
		protected static double GetEntryDouble(Dictionary<string, object> inEntry, string inKey)
		{
			double value = 0.0;
			if (inEntry != null && inEntry.ContainsKey(inKey))
			{
				value = Convert.ToDouble(inEntry[inKey], CultureInfo.InvariantCulture);
			}
			return value;
		}

		/// <summary>
		/// In a table sorted by inThresholdKey, the last entry whose threshold is at or below
		/// inValue, or null. For example, with thresholds {1, 10, 20} and 15 it is the entry of 10.
		/// </summary>
		protected Dictionary<string, object> GetTierEntry(string inTableKey, string inThresholdKey, double inValue)
		{
			Dictionary<string, object> tier = null;
			List<Dictionary<string, object>> entries = GetTable(inTableKey);
			for (int i = 0; i < entries.Count; i++)
			{
				// An entry without the threshold key counts as 0, so it matches any non-negative
				// value and can become the tier.
				if (GetEntryDouble(entries[i], inThresholdKey) <= inValue)
				{
					tier = entries[i];
				}
				else
				{
					// Stopping at the first entry above inValue relies on ascending order. With
					// thresholds {1, 20, 10} and 15, the scan stops at 20 and answers the entry of
					// 1. Below the first threshold, for example 0 with {1, 10, 20}, the result is
					// null, which the callers read as 0.
					break;
				}
			}
			return tier;
		}

		/// <summary>
		/// The first entry whose inFieldKey value is above inValue, or null.
		/// </summary>
		protected Dictionary<string, object> GetNextTierEntry(string inTableKey, string inFieldKey, double inValue)
		{
			List<Dictionary<string, object>> entries = GetTable(inTableKey);
			for (int i = 0; i < entries.Count; i++)
			{
				// Unlike GetTierEntry, this does not depend on where it stops; it returns the
				// first strictly greater entry. A value equal to a threshold moves past it: with
				// thresholds {0, 5, 10} and 5, the answer is the entry of 10.
				if (GetEntryDouble(entries[i], inFieldKey) > inValue)
				{
					return entries[i];
				}
			}
			return null;
		}

		protected Dictionary<string, object> GetLastTierEntry(string inTableKey)
		{
			List<Dictionary<string, object>> entries = GetTable(inTableKey);
			// Null for an absent or empty table. Callers reading through GetEntryInt then get 0.
			return entries.Count > 0 ? entries[entries.Count - 1] : null;
		}

		/// <summary>
		/// Of a friend table, the first entry whose inFieldKey value is above inValue, or the last
		/// entry when none is, as (friends, value).
		/// </summary>
		private KeyValuePair<int, int> GetNextFriendTierInfo(string inTableKey, string inFieldKey, int inValue)
		{
			// Falls back to the last tier when none is above. With an empty table, both lookups
			// give null and the pair is (0, 0).
			Dictionary<string, object> tier = GetNextTierEntry(inTableKey, inFieldKey, inValue);
			if (tier == null)
			{
				tier = GetLastTierEntry(inTableKey);
			}
			// The pair is always read from "friend_count" and "value", whichever field was used
			// for the comparison.
			return new KeyValuePair<int, int>(GetEntryInt(tier, "friend_count"), GetEntryInt(tier, "value"));
		}

		/// <summary>
		/// The value of a level table for a level.
		/// </summary>
		protected int GetLevelTableValue(string inTableKey, int inLevel)
		{
			// A level below the first entry, or an absent table, gives 0. For example, with {level
			// 1: 2, level 10: 5}, level 12 gives 5, level 9 gives 2 and level 0 gives 0.
			return GetEntryInt(GetTierEntry(inTableKey, "level_number", inLevel), "value");
		}

		// Values for a level or a count given by the caller.

		public int GetChefCircleHelperGiftCreditCount(int inLevel)
		{
			return GetLevelTableValue("chef_circle_helper_gift_credit_count", inLevel);
		}

		public int GetTapjoyOffersRewardAmount(int inLevel)
		{
			return GetLevelTableValue("tapjoy_offers_reward_amount", inLevel);
		}

		/// <summary>
		/// Extra help requests a day for a number of Facebook friends.
		/// </summary>
		public int GetFBHelpRequestsPerDay(int inFriendCount)
		{
			// With tiers {friend_count 0: 1, friend_count 5: 3}, 4 friends give 1 and 5 friends
			// give 3.
			return GetEntryInt(GetTierEntry("fb_help_requests_per_day", "friend_count", inFriendCount), "value");
		}

		/// <summary>
		/// The next friend tier above inFriendCount as (friends, requests a day); the last tier when
		/// none is above.
		/// </summary>
		public KeyValuePair<int, int> GetNextFBHelpRequestInfo(int inFriendCount)
		{
			// A friend count equal to a tier's threshold returns the tier after it, and the top
			// tier once no tier is higher.
			return GetNextFriendTierInfo("fb_help_requests_per_day", "friend_count", inFriendCount);
		}

		public int GetMaxFBHelpRequests()
		{
			// Relies on the last entry being the top tier. An empty or absent table gives 0.
			return GetEntryInt(GetLastTierEntry("fb_help_requests_per_day"), "value");
		}

		public int GetMaxFBFriendsRequiredForHelpRequests()
		{
			// Reads the threshold of the final entry, not its value. An empty table gives 0.
			return GetEntryInt(GetLastTierEntry("fb_help_requests_per_day"), "friend_count");
		}

		/// <summary>
		/// Chef store slots opened by a number of Facebook friends.
		/// </summary>
		public int GetFBChefStoreSlots(int inFriendCount)
		{
			return GetEntryInt(GetTierEntry("fb_chef_store_slots", "friend_count", inFriendCount), "value");
		}

		/// <summary>
		/// The first friend tier that opens more than inSlotCount slots as (friends, slots); the
		/// last tier when none does.
		/// </summary>
		public KeyValuePair<int, int> GetNextFBChefStoreSlotInfo(int inSlotCount)
		{
			// Compares slot counts, not friend counts. With entries {friends 0: 1 slot, friends 3:
			// 2, friends 8: 4} and 2 slots, the answer is (8, 4). With 4 slots no tier is above,
			// and the last tier, (8, 4), comes back as well.
			return GetNextFriendTierInfo("fb_chef_store_slots", "value", inSlotCount);
		}

		public int GetMaxFBChefStoreSlots()
		{
			return GetEntryInt(GetLastTierEntry("fb_chef_store_slots"), "value");
		}

		/// <summary>
		/// Gifts a day for a number of Facebook friends; 0 below the first tier.
		/// </summary>
		public int GetChefCircleSendGiftLimitForFriendCount(int inFriendCount)
		{
			return GetEntryInt(GetTierEntry("chef_circle_send_gift_limit_for_friend_count", "friend_count", inFriendCount), "value");
		}

		/// <summary>
		/// How many more friends reach the next gift tier; 0 past the last tier.
		/// </summary>
		public int GetChefCircleNextSendGiftFrdCntForFriendCount(int inFriendCount)
		{
			Dictionary<string, object> tier = GetNextTierEntry("chef_circle_send_gift_limit_for_friend_count", "friend_count", inFriendCount);
			// With thresholds {0, 5, 15} and 7 friends, the next tier is 15, so the answer is 8. A
			// count equal to a threshold looks at the following tier.
			return tier != null ? GetEntryInt(tier, "friend_count") - inFriendCount : 0;
		}

		/// <summary>
		/// Gifts a day of the next gift tier; 0 past the last tier.
		/// </summary>
		public int GetChefCircleNextSendGiftLimitForFriendCount(int inFriendCount)
		{
			// When GetNextTierEntry finds nothing, the null entry becomes 0 through GetEntryInt.
			return GetEntryInt(GetNextTierEntry("chef_circle_send_gift_limit_for_friend_count", "friend_count", inFriendCount), "value");
		}

		/// <summary>
		/// Seconds without ads for a purchase of the given cost: the "hide_time" of the last
		/// {"cash_val", "hide_time"} entry at or below the cost.
		/// </summary>
		public float GetAdHideTimeForCashVal(float inCashValue)
		{
			// The float cost widens to double for the comparison, and the double result narrows
			// back to float. With entries {cash_val 0: 0, cash_val 10: 3600}, a cost of 9.99 gives
			// 0 and 10 gives 3600.
			return (float)GetEntryDouble(GetTierEntry("ad_hide_time_for_cash_val", "cash_val", inCashValue), "hide_time");
		}

		/// <summary>
		/// The ad tier that is on after inDuration seconds of the promotion in "asm_offr" (its
		/// "offr_tiers" run one after another, each for its "dur"); null before the start and
		/// after the last tier.
		/// </summary>
		public SCAdTierInfo GetAdTierInfoForDuration(int inDuration)
		{
			// Read through GetValue, so an override layer holding "asm_offr" replaces the whole
			// offer, not single tiers. A negative duration, a non-object offer or a missing
			// "offr_tiers" gives null.
			Dictionary<string, object> offer = GetValue("asm_offr") as Dictionary<string, object>;
			if (offer != null && inDuration >= 0 && offer.ContainsKey("offr_tiers"))
			{
				List<object> tiers = offer["offr_tiers"] as List<object>;
				// tierEnd is the running end of the current tier, in seconds from the start of the
				// offer.
				int tierEnd = 0;
				for (int i = 0; tiers != null && i < tiers.Count; i++)
				{
					SCAdTierInfo tierInfo = new SCAdTierInfo();
					// A new SCAdTierInfo is built for each tier on every call, so a returned
					// object is not shared between calls.
					tierInfo.LoadFromJson(tiers[i] as Dictionary<string, object>);
					tierEnd += tierInfo.GetDuration();
					// With durations 100 and 200, an inDuration of 150 passes the first tier (end
					// 100) and falls in the second (end 300); 300 or more gives null. A tier
					// lasting 0 seconds ends where the previous one did and can never be chosen.
					if (inDuration < tierEnd)
					{
						return tierInfo;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Coins earned for a time: "equivalent_coins_for_time" coins a minute, rounded up.
		/// </summary>
		public uint GetEquivalentCoinsForTime(uint inSeconds)
		{
			// Dividing by 60.0 keeps fractional minutes. For example, 90 seconds at 4 coins a
			// minute is 6, and 100 seconds at 1 a minute is 1.67, rounded up to 2. An absent rate
			// gives 0.
			return (uint)Math.Ceiling(inSeconds / 60.0 * GetDoubleValue("equivalent_coins_for_time", 0.0));
		}

		/// <summary>
		/// XP earned for a time: "equivalent_xp_for_time" XP a minute, rounded up.
		/// </summary>
		public uint GetEquivalentXPForTime(uint inSeconds)
		{
			// Same rounding as GetEquivalentCoinsForTime: 30 seconds at 3 XP a minute is 1.5,
			// reported as 2.
			return (uint)Math.Ceiling(inSeconds / 60.0 * GetDoubleValue("equivalent_xp_for_time", 0.0));
		}

		public SCReferRewardType GetReferRewardType
		{
			get
			{
				// Casting an int to an enum does not check it, so a number with no matching
				// SCReferRewardType member passes through unchanged. An absent key gives
				// (SCReferRewardType)0.
				return (SCReferRewardType)GetIntValue("refer_reward_type", 0);
			}
		}

		// Single values.

		public bool CanCheckAndDisableGrowOffers()
		{
			return GetBoolValue("can_check_and_disable_grow_offers", false);
		}

		public bool CanCloseGDPRDialog()
		{
			return GetBoolValue("can_close_gdpr_dialog", false);
		}

		public bool CanContributeAfterCommunityEventCompletion()
		{
			return GetBoolValue("can_contribute_after_community_event_completion", false);
		}

		public bool CanOverrideStarterPack()
		{
			return GetBoolValue("can_override_starter_pack", false);
		}

		public bool CanShowAdMobRewardedVideoAds()
		{
			return GetBoolValue("can_show_ad_mob_rewarded_video_ads", false);
		}

		public bool CanShowComboOfferPackTab()
		{
			return GetBoolValue("can_show_combo_offer_pack_tab", false);
		}

		public bool CanShowFBRewardedVideoAds()
		{
			return GetBoolValue("can_show_fb_rewarded_video_ads", false);
		}

		public bool CanShowTapjoyOfferWall()
		{
			return GetBoolValue("can_show_tapjoy_offer_wall", false);
		}

		public bool CanSyncCommunityEventInfoImmediately()
		{
			return GetBoolValue("can_sync_community_event_info_immediately", false);
		}

		/// <summary>
		/// The int getters follow GetIntValue's rules: JSON true reads as 1, and a fractional
		/// number rounds to the nearest integer with ties to even.
		/// </summary>
		public int GetAcademyHintSpawnInterval()
		{
			return GetIntValue("academy_hint_spawn_interval", 0);
		}

		public int GetAcademyIntroLevel()
		{
			return GetIntValue("academy_intro_level", 0);
		}

		public int GetActiveFBFriendTimeRangeInSeconds()
		{
			return GetIntValue("active_fb_friend_time_range_in_seconds", 0);
		}

		public int GetActiveFollowerTimeRangeInSeconds()
		{
			return GetIntValue("active_follower_time_range_in_seconds", 0);
		}

		public int GetActiveGCFriendTimeRangeInSeconds()
		{
			return GetIntValue("active_gc_friend_time_range_in_seconds", 0);
		}

		public int GetAdMobAdLevel()
		{
			return GetIntValue("ad_mob_ad_level", 0);
		}

		public int GetAdMobRewardedVideoAdCountPerDayForNonPayers()
		{
			return GetIntValue("ad_mob_rewarded_video_ad_count_per_day_for_non_payers", 0);
		}

		public int GetAdMobRewardedVideoAdCountPerDayForPayers()
		{
			return GetIntValue("ad_mob_rewarded_video_ad_count_per_day_for_payers", 0);
		}

		/// <summary>
		/// The string getters give string.Empty, not null, when the key is absent. A number stored
		/// under the key comes back in its invariant text form.
		/// </summary>
		public string GetAndroidSubscrManagePageURL()
		{
			return GetStringValue("android_subscr_manage_page_url", string.Empty);
		}

		public string GetAWSS3GusteauBucketAccessKey()
		{
			return GetStringValue("awss3_gusteau_bucket_access_key", string.Empty);
		}

		public string GetAWSS3GusteauBucketRegionName()
		{
			return GetStringValue("awss3_gusteau_bucket_region_name", string.Empty);
		}

		public string GetAWSS3GusteauBucketSecretKey()
		{
			return GetStringValue("awss3_gusteau_bucket_secret_key", string.Empty);
		}

		public int GetCashToEmptyChefStoreSlot()
		{
			return GetIntValue("cash_to_empty_chef_store_slot", 0);
		}

		public int GetCatBonusCoinFactor()
		{
			return GetIntValue("cat_bonus_coin_factor", 0);
		}

		public int GetCatBonusXpFactor()
		{
			return GetIntValue("cat_bonus_xp_factor", 0);
		}

		/// <summary>
		/// Unlock levels default to 0 when absent. Any comparison a caller makes against a player
		/// level then treats the feature as open from level 0.
		/// </summary>
		public int GetCateringAreaUnlockLevel()
		{
			return GetIntValue("catering_area_unlock_level", 0);
		}

		public int GetCateringCountToUnlockExtendedArea()
		{
			return GetIntValue("catering_count_to_unlock_extended_area", 0);
		}

		public string GetCateringFirstEventName()
		{
			return GetStringValue("catering_first_event_name", string.Empty);
		}

		public int GetCateringMaxRecipeCntPerContainer()
		{
			return GetIntValue("catering_max_recipe_cnt_per_container", 0);
		}

		public int GetCateringUnlockGoodiesIncreamentLimit()
		{
			return GetIntValue("catering_unlock_goodies_increament_limit", 0);
		}

		public int GetCateringVanCoolDownDuration()
		{
			return GetIntValue("catering_van_cool_down_duration", 0);
		}

		public int GetCatEvtCancelCashVal()
		{
			return GetIntValue("cat_evt_cancel_cash_val", 0);
		}

		public int GetCatLocalNotifTriggerInPercent()
		{
			return GetIntValue("cat_local_notif_trigger_in_percent", 0);
		}

		public int GetCatLocalNotifTriggerInSeconds()
		{
			return GetIntValue("cat_local_notif_trigger_in_seconds", 0);
		}

		/// <summary>
		/// The fraction is kept here, unlike in the int getters, which round.
		/// </summary>
		public double GetCatTimeExtensionVal()
		{
			return GetDoubleValue("cat_time_extension_val", 0.0);
		}

		public int GetChartboostLevel()
		{
			return GetIntValue("chartboost_level", 0);
		}

		public int GetChefChallengeBuildingUnlockLevel()
		{
			return GetIntValue("chef_challenge_building_unlock_level", 0);
		}

		public int GetChefChallengeGoalSpeedupDuration()
		{
			return GetIntValue("chef_challenge_goal_speedup_duration", 0);
		}

		public int GetChefCircleCashSpentToSendGift()
		{
			return GetIntValue("chef_circle_cash_spent_to_send_gift", 0);
		}

		public int GetChefCircleCollectedGiftRemoveDuration()
		{
			return GetIntValue("chef_circle_collected_gift_remove_duration", 0);
		}

		public int GetChefCircleGiftAmount()
		{
			return GetIntValue("chef_circle_gift_amount", 0);
		}

		public int GetChefCircleGiftMaxCountPerDay()
		{
			return GetIntValue("chef_circle_gift_max_count_per_day", 0);
		}

		public int GetChefCircleNotCollectedGiftRemoveDuration()
		{
			return GetIntValue("chef_circle_not_collected_gift_remove_duration", 0);
		}

		public int GetChefHatPremiumGiftCount()
		{
			return GetIntValue("chef_hat_premium_gift_count", 0);
		}

		public int GetChefHatsLevel()
		{
			return GetIntValue("chef_hats_level", 0);
		}

		public int GetChefHatStandardGiftCount()
		{
			return GetIntValue("chef_hat_standard_gift_count", 0);
		}

		public int GetChefStoreStatusCheckDuration()
		{
			return GetIntValue("chef_store_status_check_duration", 0);
		}

		public int GetChurningFBFriendTimeRangeInSeconds()
		{
			return GetIntValue("churning_fb_friend_time_range_in_seconds", 0);
		}

		public int GetChurningFollowerTimeRangeInSeconds()
		{
			return GetIntValue("churning_follower_time_range_in_seconds", 0);
		}

		public int GetChurningGCFriendTimeRangeInSeconds()
		{
			return GetIntValue("churning_gc_friend_time_range_in_seconds", 0);
		}

		public int GetCommunityEventCounterAnimationDuration()
		{
			return GetIntValue("community_event_counter_animation_duration", 0);
		}

		public int GetCommunityEventCounterMaxDifference()
		{
			return GetIntValue("community_event_counter_max_difference", 0);
		}

		public int GetCommunityEventInfoFrequentRefreshInterval()
		{
			return GetIntValue("community_event_info_frequent_refresh_interval", 0);
		}

		/// <summary>
		/// Read as a double and narrowed to float. An integer in the config is accepted as well.
		/// </summary>
		public float GetCommunityEventInfoRefreshInterval()
		{
			return (float)GetDoubleValue("community_event_info_refresh_interval", 0.0);
		}

		/// <summary>
		/// Each call builds a new list from the stored values, so callers may sort or change it
		/// without affecting later reads. An absent key gives an empty list.
		/// </summary>
		public List<int> GetCommunityEventLoaderPartitions()
		{
			return GetIntListValue("community_event_loader_partitions");
		}

		public int GetCommunityEventStatusFrequentRefreshInterval()
		{
			return GetIntValue("community_event_status_frequent_refresh_interval", 0);
		}

		public float GetCommunityEventStatusRefreshInterval()
		{
			return (float)GetDoubleValue("community_event_status_refresh_interval", 0.0);
		}

		public float GetCommunityEventSyncCheckInterval()
		{
			return (float)GetDoubleValue("community_event_sync_check_interval", 0.0);
		}

		public int GetCountOfContainersForHelpByFriends()
		{
			return GetIntValue("count_of_containers_for_help_by_friends", 0);
		}

		/// <summary>
		/// Each difficulty percent comes from its own key with its own default of 0. No check here
		/// ties the six values together.
		/// </summary>
		public int GetDailyCalDiffLvlEasyPercent()
		{
			return GetIntValue("daily_cal_diff_lvl_easy_percent", 0);
		}

		public int GetDailyCalDiffLvlHardPercent()
		{
			return GetIntValue("daily_cal_diff_lvl_hard_percent", 0);
		}

		public int GetDailyCalDiffLvlMediumPercent()
		{
			return GetIntValue("daily_cal_diff_lvl_medium_percent", 0);
		}

		public int GetDailyCalDiffLvlNonePercent()
		{
			return GetIntValue("daily_cal_diff_lvl_none_percent", 0);
		}

		public int GetDailyCalDiffLvlVryEasyPercent()
		{
			return GetIntValue("daily_cal_diff_lvl_vry_easy_percent", 0);
		}

		public int GetDailyCalDiffLvlVryHardPercent()
		{
			return GetIntValue("daily_cal_diff_lvl_vry_hard_percent", 0);
		}

		public int GetDailyCalendarEventGoalDurationForSpeedup()
		{
			return GetIntValue("daily_calendar_event_goal_duration_for_speedup", 0);
		}

		public int GetDailyCalendarEvntCropDuration()
		{
			return GetIntValue("daily_calendar_evnt_crop_duration", 0);
		}

		public int GetDailyCalendarEvntRecipeDuration()
		{
			return GetIntValue("daily_calendar_evnt_recipe_duration", 0);
		}

		public int GetDailyCalenderEvntGoalDuration()
		{
			return GetIntValue("daily_calender_evnt_goal_duration", 0);
		}

		public int GetDailyChallengeUnlockLevel()
		{
			return GetIntValue("daily_challenge_unlock_level", 0);
		}

		public int GetDailyLoginBonusLocalNotifOffsetDuration()
		{
			return GetIntValue("daily_login_bonus_local_notif_offset_duration", 0);
		}

		public int GetDailyLoginBonusUnlockLevel()
		{
			return GetIntValue("daily_login_bonus_unlock_level", 0);
		}

		public int GetDailyLoginMaxConsecutiveCount()
		{
			return GetIntValue("daily_login_max_consecutive_count", 0);
		}

		public int GetDisableChefStoreDuration()
		{
			return GetIntValue("disable_chef_store_duration", 0);
		}

		public string GetEventIAPCurrencyCode()
		{
			return GetStringValue("event_iap_currency_code", string.Empty);
		}

		public string GetFbAppPageURL()
		{
			return GetStringValue("fb_app_page_url", string.Empty);
		}

		public int GetFBCashGiftProbablity()
		{
			return GetIntValue("fb_cash_gift_probablity", 0);
		}

		public int GetFBFrdAddGoodiesIncreamentLimit()
		{
			return GetIntValue("fb_frd_add_goodies_increament_limit", 0);
		}

		public int GetFBFrdCntToIncGodyMaxLmt()
		{
			return GetIntValue("fb_frd_cnt_to_inc_gody_max_lmt", 0);
		}

		public int GetFBFrndChefHatFreq()
		{
			return GetIntValue("fb_frnd_chef_hat_freq", 0);
		}

		public int GetFbInterstitialLevel()
		{
			return GetIntValue("fb_interstitial_level", 0);
		}

		public int GetFBLevelUpShareLevel()
		{
			return GetIntValue("fb_level_up_share_level", 0);
		}

		public int GetFbLikeLeve()
		{
			return GetIntValue("fb_like_leve", 0);
		}

		public string GetFbLikeURL()
		{
			return GetStringValue("fb_like_url", string.Empty);
		}

		public int GetFBLoginRemindLevel()
		{
			return GetIntValue("fb_login_remind_level", 0);
		}

		public int GetFBNativeAdRefreshInterval()
		{
			return GetIntValue("fb_native_ad_refresh_interval", 0);
		}

		public int GetFBNativeAdRequestInterval()
		{
			return GetIntValue("fb_native_ad_request_interval", 0);
		}

		public int GetFBNativeAdRequestLimit()
		{
			return GetIntValue("fb_native_ad_request_limit", 0);
		}

		public string GetFBOGStoryObjectLink()
		{
			return GetStringValue("fbog_story_object_link", string.Empty);
		}

		public int GetFBOGStoryShareMethodType()
		{
			return GetIntValue("fbog_story_share_method_type", 0);
		}

		public int GetFBRewardedVideoAdCountPerDayForNonPayers()
		{
			return GetIntValue("fb_rewarded_video_ad_count_per_day_for_non_payers", 0);
		}

		public int GetFBRewardedVideoAdCountPerDayForPayers()
		{
			return GetIntValue("fb_rewarded_video_ad_count_per_day_for_payers", 0);
		}

		public string GetFBShareLink()
		{
			return GetStringValue("fb_share_link", string.Empty);
		}

		public int GetFBStarUpShareLevel()
		{
			return GetIntValue("fb_star_up_share_level", 0);
		}

		public int GetFirstIAPVIPDuration()
		{
			return GetIntValue("first_iapvip_duration", 0);
		}

		public int GetFoodTruckMaximumDiscountPercent()
		{
			return GetIntValue("food_truck_maximum_discount_percent", 0);
		}

		public int GetFoodTruckMinimumDiscountPercent()
		{
			return GetIntValue("food_truck_minimum_discount_percent", 0);
		}

		public int GetFoodTruckStatusCheckDuration()
		{
			return GetIntValue("food_truck_status_check_duration", 0);
		}

		public int GetFriendAddedTimeRangeInSeconds()
		{
			return GetIntValue("friend_added_time_range_in_seconds", 0);
		}

		public int GetFriendGiftTimeRangeInSeconds()
		{
			return GetIntValue("friend_gift_time_range_in_seconds", 0);
		}

		public int GetFriendInfoUpdateInterval()
		{
			return GetIntValue("friend_info_update_interval", 0);
		}

		public int GetGameLocalSaveInterval()
		{
			return GetIntValue("game_local_save_interval", 0);
		}

		/// <summary>
		/// The default is -1 instead of 0, so a caller can tell an absent key from a configured 0.
		/// </summary>
		public int GetGameModeNightEndTime()
		{
			return GetIntValue("game_mode_night_end_time", -1);
		}

		/// <summary>
		/// Shares the -1 default with GetGameModeNightEndTime, so both ends read as unset together
		/// when the config lacks them.
		/// </summary>
		public int GetGameModeNightStartTime()
		{
			return GetIntValue("game_mode_night_start_time", -1);
		}

		public int GetGameSaveInterval()
		{
			return GetIntValue("game_save_interval", 0);
		}

		public int GetGardenRestaurantGoodiesIncreamentLimit()
		{
			return GetIntValue("garden_restaurant_goodies_increament_limit", 0);
		}

		public int GetGCFriendsGiftType()
		{
			return GetIntValue("gc_friends_gift_type", 0);
		}

		public int GetGiftBoxChefHatsCount()
		{
			return GetIntValue("gift_box_chef_hats_count", 0);
		}

		public int GetHelpReqTutLvl()
		{
			return GetIntValue("help_req_tut_lvl", 0);
		}

		public int GetHelpRequestRefreshInterval()
		{
			return GetIntValue("help_request_refresh_interval", 0);
		}

		public int GetHelpRequestRefreshIntervalForBot()
		{
			return GetIntValue("help_request_refresh_interval_for_bot", 0);
		}

		public int GetHelpRequestUnlockLevel()
		{
			return GetIntValue("help_request_unlock_level", 0);
		}

		public bool GetHideInAppGoodyPurchaseAlert()
		{
			return GetBoolValue("hide_in_app_goody_purchase_alert", false);
		}

		public int GetHintSystemUnlockLevel()
		{
			return GetIntValue("hint_system_unlock_level", 0);
		}

		public bool GetIsHalloweenThemeActive()
		{
			return GetBoolValue("is_halloween_theme_active", false);
		}

		public int GetJoeExtraPercentLevel()
		{
			return GetIntValue("joe_extra_percent_level", 0);
		}

		public int GetJoeExtraPercentToAdd()
		{
			return GetIntValue("joe_extra_percent_to_add", 0);
		}

		/// <summary>
		/// The key is the literal string shown, so renaming the method does not change which config
		/// entry it reads.
		/// </summary>
		public int GetLevelForFBorGPGSloginReminderBegin()
		{
			return GetIntValue("level_for_f_bor_gpg_slogin_reminder_begin", 0);
		}

		public int GetLevelToShowOfferSale()
		{
			return GetIntValue("level_to_show_offer_sale", 0);
		}

		public int GetMaxHelperCnt()
		{
			return GetIntValue("max_helper_cnt", 0);
		}

		public int GetMaxHelpRequestPerDay()
		{
			return GetIntValue("max_help_request_per_day", 0);
		}

		public int GetMaximumHelpRequestForBot()
		{
			return GetIntValue("maximum_help_request_for_bot", 0);
		}

		public int GetMaxLevelForBotToHandleHelpRequest()
		{
			return GetIntValue("max_level_for_bot_to_handle_help_request", 0);
		}

		public int GetMaxPoolPartyGeneralRecipeNeedCount()
		{
			return GetIntValue("max_pool_party_general_recipe_need_count", 0);
		}

		public int GetMaxPoolPartySpecialRecipeNeedCount()
		{
			return GetIntValue("max_pool_party_special_recipe_need_count", 0);
		}

		public int GetMaxRandomFrndCnt()
		{
			return GetIntValue("max_random_frnd_cnt", 0);
		}

		public int GetMaxRestaurantLikesByBot()
		{
			return GetIntValue("max_restaurant_likes_by_bot", 0);
		}

		public int GetMinimuFreeOrder()
		{
			return GetIntValue("minimu_free_order", 0);
		}

		/// <summary>
		/// Kept as a double, so a fractional amount such as 0.99 stays exact instead of being
		/// rounded like the int getters.
		/// </summary>
		public double GetMinimumInAppPurchaseRequired()
		{
			return GetDoubleValue("minimum_in_app_purchase_required", 0.0);
		}

		public int GetMinimumLevelToShowDailyCalendarEvent()
		{
			return GetIntValue("minimum_level_to_show_daily_calendar_event", 0);
		}

		public int GetMysteryRewardInterval()
		{
			return GetIntValue("mystery_reward_interval", 0);
		}

		public int GetNativeAdLevel()
		{
			return GetIntValue("native_ad_level", 0);
		}

		public int GetNewsLetterUpdateInterval()
		{
			return GetIntValue("news_letter_update_interval", 0);
		}

		public int GetOfferRemainingNotifTimePercent()
		{
			return GetIntValue("offer_remaining_notif_time_percent", 0);
		}

		public int GetOffPackHUDIconAnimRepeatDelay()
		{
			return GetIntValue("off_pack_hud_icon_anim_repeat_delay", 0);
		}

		public int GetOrderNowBreakTime()
		{
			return GetIntValue("order_now_break_time", 0);
		}

		/// <summary>
		/// The int is cast to uint. In C#'s default unchecked context, a negative value such as -1
		/// becomes 4294967295 rather than 0.
		/// </summary>
		public uint GetOrderNowFreeServiceCount()
		{
			return (uint)GetIntValue("order_now_free_service_count", 0);
		}

		public int GetOrderNowShortBreakTime()
		{
			return GetIntValue("order_now_short_break_time", 0);
		}

		public int GetOrderNowUnlockLevel()
		{
			return GetIntValue("order_now_unlock_level", 0);
		}

		/// <summary>
		/// Gives an empty list when the key is absent or holds something other than a list.
		/// Elements convert one by one as in GetIntListValue.
		/// </summary>
		public List<int> GetOrderSelectionClass()
		{
			return GetIntListValue("order_selection_class");
		}

		public int GetParkingLotCashMaintenanceLimit()
		{
			return GetIntValue("parking_lot_cash_maintenance_limit", 0);
		}

		public int GetParkingLotMaintenanceCost()
		{
			return GetIntValue("parking_lot_maintenance_cost", 0);
		}

		public int GetParkingLotMaintenanceDuration()
		{
			return GetIntValue("parking_lot_maintenance_duration", 0);
		}

		public int GetPersonalOfferPackLevel()
		{
			return GetIntValue("personal_offer_pack_level", 0);
		}

		public int GetPersonalOfferPackPerDay()
		{
			return GetIntValue("personal_offer_pack_per_day", 0);
		}

		public int GetPILFreeGiftGenerationInterval()
		{
			return GetIntValue("pil_free_gift_generation_interval", 0);
		}

		public int GetPILTimeRemainPrimaryThreshold()
		{
			return GetIntValue("pil_time_remain_primary_threshold", 0);
		}

		public int GetPILTimeRemainSecondaryThreshold()
		{
			return GetIntValue("pil_time_remain_secondary_threshold", 0);
		}

		public int GetPushNotifRemindLevel()
		{
			return GetIntValue("push_notif_remind_level", 0);
		}

		public int GetRecentlyCookedRecipeLevelSelectionPercent()
		{
			return GetIntValue("recently_cooked_recipe_level_selection_percent", 0);
		}

		public int GetRecipeNoteCoinCreditMaxCount()
		{
			return GetIntValue("recipe_note_coin_credit_max_count", 0);
		}

		/// <summary>
		/// This and the next three referral members are properties despite the Get prefix, so
		/// callers read them without parentheses.
		/// </summary>
		public int GetReferFriendMinLevel
		{
			get
			{
				return GetIntValue("refer_friend_min_level", 0);
			}
		}

		public string GetReferImageUrl
		{
			get
			{
				return GetStringValue("refer_image_url", string.Empty);
			}
		}

		public int GetReferRewardPerInstall
		{
			get
			{
				return GetIntValue("refer_reward_per_install", 0);
			}
		}

		public int GetReferRewardPerReferral
		{
			get
			{
				return GetIntValue("refer_reward_per_referral", 0);
			}
		}

		/// <summary>
		/// Read through GetValue like every getter, so a value in the cross promotion layer set by
		/// SetUpRemyCrossPromoInfo comes before the config's.
		/// </summary>
		public int GetRemyCrossPromoBtnDisplayLevel()
		{
			return GetIntValue("remy_cross_promo_btn_display_level", 0);
		}

		/// <summary>
		/// Empty when neither the cross promotion layer nor the config has the key.
		/// </summary>
		public string GetRemyPlayStoreLink()
		{
			return GetStringValue("remy_play_store_link", string.Empty);
		}

		public int GetRepeatIntervalForGPGSorFBloginReminder()
		{
			return GetIntValue("repeat_interval_for_gpg_sor_f_blogin_reminder", 0);
		}

		public int GetRequiredCashToRemoveStorageItem()
		{
			return GetIntValue("required_cash_to_remove_storage_item", 0);
		}

		public int GetRestaurantLikeMaximumListSize()
		{
			return GetIntValue("restaurant_like_maximum_list_size", 0);
		}

		public int GetRestaurantLikeRefreshInterval()
		{
			return GetIntValue("restaurant_like_refresh_interval", 0);
		}

		public int GetRestaurantVoteLevel()
		{
			return GetIntValue("restaurant_vote_level", 0);
		}

		/// <summary>
		/// The four reward-unlock thresholds are read independently, each defaulting to 0. Their
		/// relative order is not enforced here.
		/// </summary>
		public int GetRevChefChallengeRewardUnlockNotifyThresholdTime()
		{
			return GetIntValue("rev_chef_challenge_reward_unlock_notify_threshold_time", 0);
		}

		public int GetRevChefChallengeRewardUnlockPrimaryThreshold()
		{
			return GetIntValue("rev_chef_challenge_reward_unlock_primary_threshold", 0);
		}

		public int GetRevChefChallengeRewardUnlockSecondaryThreshold()
		{
			return GetIntValue("rev_chef_challenge_reward_unlock_secondary_threshold", 0);
		}

		public int GetRevChefChallengeRewardUnlockTertiaryThreshold()
		{
			return GetIntValue("rev_chef_challenge_reward_unlock_tertiary_threshold", 0);
		}

		public int GetSameHintRepeatCount()
		{
			return GetIntValue("same_hint_repeat_count", 0);
		}

		/// <summary>
		/// Returns an int although the name reads like a flag. A JSON true converts to 1 and false
		/// to 0 through Convert.ToInt32, and any other number passes through unchanged.
		/// </summary>
		public int GetShouldCheckHelpAndChefStorePurOnMultitask()
		{
			return GetIntValue("should_check_help_and_chef_store_pur_on_multitask", 0);
		}

		public int GetShouldShowAddFriend()
		{
			return GetIntValue("should_show_add_friend", 0);
		}

		public int GetShouldShowFoodTruckDiscountPercent_New()
		{
			return GetIntValue("should_show_food_truck_discount_percent_new", 0);
		}

		public int GetShouldShowOfferPacksTab()
		{
			return GetIntValue("should_show_offer_packs_tab", 0);
		}

		/// <summary>
		/// A bool getter despite the Get prefix. It follows GetBoolValue's rules, so the string
		/// "true" works but "1" throws.
		/// </summary>
		public bool GetShouldShowStarterPackFromRobinhood()
		{
			return GetBoolValue("should_show_starter_pack_from_robinhood", false);
		}

		public int GetStarterPack2Level()
		{
			return GetIntValue("starter_pack2_level", 0);
		}

		public int GetStorageItemRemoveFreeCount()
		{
			return GetIntValue("storage_item_remove_free_count", 0);
		}

		public int GetStoreMaxPlusMinusCount()
		{
			return GetIntValue("store_max_plus_minus_count", 0);
		}

		public int GetSuperSonicAdCountPerDayForNonPayers()
		{
			return GetIntValue("super_sonic_ad_count_per_day_for_non_payers", 0);
		}

		public int GetSuperSonicAdCountPerDayForPayers()
		{
			return GetIntValue("super_sonic_ad_count_per_day_for_payers", 0);
		}

		/// <summary>
		/// The key is the literal string shown; an absent key gives 0.
		/// </summary>
		public int GetTableCntToUnlktirdWaiter()
		{
			return GetIntValue("table_cnt_to_unlktird_waiter", 0);
		}

		public int GetTapjoyAdLimitPerDayForNonPayers()
		{
			return GetIntValue("tapjoy_ad_limit_per_day_for_non_payers", 0);
		}

		public int GetTapjoyAdLimitPerDayForPayers()
		{
			return GetIntValue("tapjoy_ad_limit_per_day_for_payers", 0);
		}

		public int GetTapjoyOffersUnlockLevel()
		{
			return GetIntValue("tapjoy_offers_unlock_level", 0);
		}

		public int GetTelraRaIntroLevel()
		{
			return GetIntValue("telra_ra_intro_level", 0);
		}

		public int GetTutorialCreamBuyCnt()
		{
			return GetIntValue("tutorial_cream_buy_cnt", 0);
		}

		/// <summary>
		/// Like the other string getters, answers string.Empty when the key is absent in every
		/// layer.
		/// </summary>
		public string GetUserIdEncryptionSecretKey()
		{
			return GetStringValue("user_id_encryption_secret_key", string.Empty);
		}

		public int GetVideoAdShowLevel()
		{
			return GetIntValue("video_ad_show_level", 0);
		}

		public int GetVIPIntroDlgBtnDisplayLevel()
		{
			return GetIntValue("vip_intro_dlg_btn_display_level", 0);
		}

		public int GetVIPTimeRemainPrimaryThreshold()
		{
			return GetIntValue("vip_time_remain_primary_threshold", 0);
		}

		public int GetVIPTimeRemainSecondaryThreshold()
		{
			return GetIntValue("vip_time_remain_secondary_threshold", 0);
		}

		public int GetWorkshopHintSpawnInterval()
		{
			return GetIntValue("workshop_hint_spawn_interval", 0);
		}

		public int GetWorkShopIntroLevel()
		{
			return GetIntValue("work_shop_intro_level", 0);
		}

		public int GetWorkShopMaxUpgradeLevels()
		{
			return GetIntValue("work_shop_max_upgrade_levels", 0);
		}

		/// <summary>
		/// Flags from here on default to false. An override layer can switch one on or off only
		/// with a non-null value, since a null falls through to the config.
		/// </summary>
		public bool HasChefChallengeSpeedupEnabled()
		{
			return GetBoolValue("has_chef_challenge_speedup_enabled", false);
		}

		public bool HasDailyCalendarEventEnabledForSpeedup()
		{
			return GetBoolValue("has_daily_calendar_event_enabled_for_speedup", false);
		}

		public bool IsAdMobBannerAdEnabled()
		{
			return GetBoolValue("is_ad_mob_banner_ad_enabled", false);
		}

		public bool IsAdMobInterstitialAdEnabled()
		{
			return GetBoolValue("is_ad_mob_interstitial_ad_enabled", false);
		}

		public bool IsChefCircleFetchDisabled()
		{
			return GetBoolValue("is_chef_circle_fetch_disabled", false);
		}

		public bool IsChefStoreDisabled()
		{
			return GetBoolValue("is_chef_store_disabled", false);
		}

		public bool IsChristmasRecipeEnabled()
		{
			return GetBoolValue("is_christmas_recipe_enabled", false);
		}

		public bool IsEnabledApplVirtualItemSale()
		{
			return GetBoolValue("is_enabled_appl_virtual_item_sale", false);
		}

		public bool IsEnabledDecoVirtualItemSale()
		{
			return GetBoolValue("is_enabled_deco_virtual_item_sale", false);
		}

		public bool IsEnabledSpaclOccOffSale()
		{
			return GetBoolValue("is_enabled_spacl_occ_off_sale", false);
		}

		public bool IsEnabledVirtualItemSale()
		{
			return GetBoolValue("is_enabled_virtual_item_sale", false);
		}

		/// <summary>
		/// A true value given as a number (any nonzero) or as the string "True" in any letter case
		/// reads as true.
		/// </summary>
		public bool IsEventIAPPriceConversionEnabled()
		{
			return GetBoolValue("is_event_iap_price_conversion_enabled", false);
		}

		public bool IsHelpRequestEnabled()
		{
			return GetBoolValue("is_help_request_enabled", false);
		}

		public bool IsLocalyticsEnabled()
		{
			return GetBoolValue("is_localytics_enabled", false);
		}

		public bool IsMysteryGiftEnabled()
		{
			return GetBoolValue("is_mystery_gift_enabled", false);
		}

		public bool IsNativeAdEnabled()
		{
			return GetBoolValue("is_native_ad_enabled", false);
		}

		public bool IsPoolPartySliderEnabled()
		{
			return GetBoolValue("is_pool_party_slider_enabled", false);
		}

		public bool IsRestaurantLikeEnabled()
		{
			return GetBoolValue("is_restaurant_like_enabled", false);
		}

		public bool IsSetTarEventsEnabled()
		{
			return GetBoolValue("is_set_tar_events_enabled", false);
		}

		public bool IsStrictPurchaseFromFoodTruck()
		{
			return GetBoolValue("is_strict_purchase_from_food_truck", false);
		}

		public bool ShouldAllowToOverrideMinFontSize()
		{
			return GetBoolValue("should_allow_to_override_min_font_size", false);
		}

		public bool ShouldConsiderExcessiveItemsForOrders()
		{
			return GetBoolValue("should_consider_excessive_items_for_orders", false);
		}

		public bool ShouldEnableParkingLotMaintenance()
		{
			return GetBoolValue("should_enable_parking_lot_maintenance", false);
		}

		public bool ShouldFetchOrderedItemFromServer()
		{
			return GetBoolValue("should_fetch_ordered_item_from_server", false);
		}

		/// <summary>
		/// Defaults to false when absent, like every other flag here.
		/// </summary>
		public bool ShouldSaveDataInstantly()
		{
			return GetBoolValue("should_save_data_instantly", false);
		}

		public bool ShouldShowAllOrderGuyAnimation()
		{
			return GetBoolValue("should_show_all_order_guy_animation", false);
		}

		public bool ShouldShowFreshDeskSupportPage()
		{
			return GetBoolValue("should_show_fresh_desk_support_page", false);
		}

		public bool ShouldShowGDPRDialogToPlayer()
		{
			return GetBoolValue("should_show_gdpr_dialog_to_player", false);
		}

		public bool ShouldShowHintSystem()
		{
			return GetBoolValue("should_show_hint_system", false);
		}

		public bool ShouldShowLocalNotificationForEachDish()
		{
			return GetBoolValue("should_show_local_notification_for_each_dish", false);
		}

		/// <summary>
		/// Defaults to false when absent. A non-boolean string under this key throws
		/// FormatException rather than reading as false.
		/// </summary>
		public bool ShouldShowSuperSonicVideoAds()
		{
			return GetBoolValue("should_show_super_sonic_video_ads", false);
		}
	}
}
