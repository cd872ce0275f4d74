/*
 * Restores a user's saved profile from a parsed JSON tree into SCUserDetailsManager's fields and
 * into several other singletons. LoadSavedScoreInfo finds the "u_details" object and branches on
 * the current user scene. In the player's own scene it runs once: it resets every tracked value to
 * a default, overlays each key the save contains, rebuilds the collections and sub-objects, runs a
 * few derived checks and then sets mIsLoaded. In any other scene it copies a few display fields
 * into the mFriend* fields on every call. Missing keys leave defaults or earlier values in place,
 * while present keys of the wrong shape make the Convert calls or casts throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using StarChef;

namespace StarChef 
{
	public partial class SCUserDetailsManager 
	{

		/// <summary>
		/// inJsonObject must already be a parsed tree. Objects arrive as Dictionary&lt;string,
		/// object&gt;, arrays as List&lt;object&gt;, and scalars as boxed numbers, booleans or
		/// strings. Every array below is taken with an as-cast and then indexed, so an array of any
		/// other shape becomes null and the next Count throws NullReferenceException. Nothing is
		/// returned; all results land in fields and in other managers.
		/// </summary>
		public void LoadSavedScoreInfo(Dictionary<string, object> inJsonObject)
		{
			// A null root is a no-op. A non-null root must carry "u_details": the Dictionary
			// indexer on the next line throws KeyNotFoundException when the key is absent. A value
			// that is present but not an object becomes null through the as-cast, and the whole
			// load is skipped.
			if (inJsonObject != null)
			{
				// json containing user details
				Dictionary<string, object> detailsJson = inJsonObject["u_details"] as Dictionary<string, object>;
				
				// update user details manager with the saved information
				if (detailsJson != null)
				{
					// take the info, if this is the first time this screen is being loaded
					if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
					{
						// mIsLoaded is set true only as the last step of this block, so the
						// own-profile load happens at most once per manager instance, and every
						// later call in the self scene does nothing. If a Convert call or cast
						// throws partway through, mIsLoaded stays false and the fields keep
						// whatever mix of defaults and saved values had already been written.
						if (!mIsLoaded)
						{
							// Defaults are written first so that any key missing from the save
							// leaves a known value instead of whatever was in memory, because the
							// overlay below only touches keys that exist. The restaurant name set
							// here is provisional: the rest_name_e / rest_name step further down
							// always writes the name again.
							mRestaurantName = CLocalizationManager.Instance().GetLocalizedStringForKey(SC_DEFAULT_REST_NAME, string.Empty);
							
							mCoinsCount = 0;
							mCashCount = 0;
							mGoodiesCount = 0;
							mPurchasedGoodies = 0;							

							// The level starts at 1 and the currencies at zero. The zero-amount
							// Add* calls use the same flag arguments as the calls that later apply
							// the saved amounts, so the reset and the restore go through the same
							// code paths.
							SetCurrentLevelNumber(1);
							AddToCoinsCount(0, true, false);
							AddToCashCount(0, true, false);
							AddXP(0);
							SetStarRating(0);
							AddToGoodiesCount(0, true);
							AddToPurchasedGoodies(0, true);
							AddToDecorPoints(0);
							SetMaxLimitOfGoodies(0);
							SetGoodiesRefillStartTime(0);
							SetCashCreditAsGiftTime(0);
							SetChefCircleGiftDay(0);
							SetInAppPurchaseProductFetchDay(0);
							SetChefCircleGiftCount(0);
							SetFacebookFriendCount(0);
							SetTotalFriendCount(0);
							SetRegisteredGiftReceivedCount(0);
							SetRegisHelpRequestReceivedCount(0);
							SetShouldShowNewGiftIcon(false);
							SetHasShownLoginBonusText(false);
							// Unlike the flags around them, SetCanRateThisApp and
							// SetHasTappedLevelUpDialog (further down) default to true, so a save
							// without can_rate_app or is_lvl_up leaves both true.
							SetCanRateThisApp(true);
							SetIsLoggedInToFB(false);
							SetHasShownRestaurantLikeDialog(false);				
							mUserFacebookInfo.mFaceBookID = string.Empty;
							mIsRedesignCoinsCredited = false;	
							mLastServerDownCreditId = 0;
							SetHasMadeInApp(false);
							SetHasMadeSubscriptionInApp(false);
							SetOrderNowBreakStartTime(0);
							SetOrderNowState(0);
							SetOrderedItem(0);
							SetFreeServiceCount(0);
							// Likes start at 1, bot likes at 1000 and the like level at -1. These
							// are the values the profile keeps when rest_lks, bot_rest_lks or
							// rest_lke_lvl are absent from the save.
							mRestaurantLikes = 1;
							mBotRestaurantLikes = 1000;
							mRestaurantLikeLevel = -1;
							mLevelSessions = 0;
							mVisitorsCntForTody = 0;
							mVisitorsCntForWeek = 0;
							mVisitorsCntOverAll = 0;
							SetUseGardenRestGoodiesMaxLimit(false);
							SetUseCaterUnlkGodyMaxLimit(false);
							SetUseFBFriendAddGodyMaxLimit(false);
							mTotalCostOfAllInApp = 0;
							mCostOfLastInApp = 0;
							mAdHideDuration = 0;
							SetDailyBonusLoginTime(0);
							SetDailyBonusConsecutiveLoginCount(0);
							SetDailyBonusCredited(false);
							SetIsDailyBonusRandomGiftTapped(false);
							SetHasTappedLevelUpDialog(true);
							// The mystery reward check defaults to on with reward type 0;
							// dly_m_chk and dly_m_rwd_typ below override these only when present.
							mCheckForMysteryReward = true;
							mMysteryRewardType = 0;
							SetVungleAddTime(0);
							SetVungleAddCountPerDay(0);
							SetTapjoyAdCountPerDay(0);
							SetTapjoyOfferWallTime(0);
							SetTapjoyOfferWallRewardAmount(0);
							SetPersonalOfferPackTime(0);
							SetPersonalOfferPackCount(0);
							SetCompletedCateringOrderCount(0);
							SetNewIntroRecipeUnlockLevel(0);
							SetHasShownPicnicCatEvent(false);
							SetHasShownFBLoginAlertForFstHelpReq(false);
							SetHasHiredThirdWaiter(false);
							SetHasAnyNewHelper(false);
							SetHasShownChefCircleInfoAnim(false);
							SetIsRegisteredToPushNotif(false);
							SetFBChefStoreSlotsCount(0);
							SetApplianceOfferStartTime(0);
							SetApplianceFreqStartTime(0);
							SetDecorativeOfferStartTime(0);
							SetDecorativeFreqStartTime(0);
							
							// From here on each key is read only if present, and each boxed JSON
							// value is converted with System.Convert. Convert.ToUInt32 throws
							// OverflowException for a negative level or star rating.
							// Convert.ToInt32 on a fractional number rounds to the nearest integer
							// with ties to even, so 2.5 becomes 2 and 3.5 becomes 4, and a
							// non-numeric string throws FormatException.
							if (detailsJson.ContainsKey("level"))
							{
								SetCurrentLevelNumber(Convert.ToUInt32(detailsJson["level"]));
							}							
							if (detailsJson.ContainsKey("coins")) 
							{
								// Coins, cash, goodies and purchased goodies are applied through
								// the same Add* methods and the same flag arguments as their zero
								// defaults above.
								AddToCoinsCount(Convert.ToInt32(detailsJson["coins"]), true, false);
							}			
							if (detailsJson.ContainsKey("cash")) 
							{
								AddToCashCount(Convert.ToInt32(detailsJson["cash"]), true, false);
							}			
							if (detailsJson.ContainsKey("xp")) 
							{
								AddXP(Convert.ToInt32(detailsJson["xp"]));
							}			
							if (detailsJson.ContainsKey("star")) 
							{
								SetStarRating(Convert.ToUInt32(detailsJson["star"]));
							}			
							if (detailsJson.ContainsKey("goodies")) 
							{
								AddToGoodiesCount(Convert.ToInt32(detailsJson["goodies"]), true);
							}							
							if (detailsJson.ContainsKey("purchased_goodies")) 
							{
								AddToPurchasedGoodies(Convert.ToInt32(detailsJson["purchased_goodies"]), true);
							}					
							if (detailsJson.ContainsKey("decor")) 
							{
								AddToDecorPoints(Convert.ToInt32(detailsJson["decor"]));
							}
							// The VIP values from here go straight into fields, bypassing setters.
							// Several keys read from this point on have no counterpart in the
							// reset block: VIP values, the tutorial schema type, the version
							// number, some ad counters, hint timers and purchased-currency totals.
							// When such a key is absent, the value the manager already held is
							// kept.
							if (detailsJson.ContainsKey("vip_pts"))
							{
								mVIPPoints = Convert.ToInt32(detailsJson["vip_pts"]);
							}
							if (detailsJson.ContainsKey("vip_lvl"))
							{
								mVIPLevel = Convert.ToInt32(detailsJson["vip_lvl"]);
							}
							if (detailsJson.ContainsKey("vip_st"))
							{
								mVIPStartTime = Convert.ToDouble(detailsJson["vip_st"]);
							}
							if (detailsJson.ContainsKey("vip_dur"))
							{
								mVIPDuration = Convert.ToInt32(detailsJson["vip_dur"]);
							}
							// These two VIP flags use Convert.ToBoolean. It accepts a JSON
							// true/false or a number (non-zero is true), but it throws
							// FormatException for any string other than "True" or "False"
							// (case-insensitive).
							if (detailsJson.ContainsKey("vip_hs_iap_calc"))
							{
								mHasCalculatedAllIAPForVIP = Convert.ToBoolean(detailsJson["vip_hs_iap_calc"]);
							}
							if (detailsJson.ContainsKey("vip_intr_btn_tap"))
							{
								mHasTappedVIPIntroButtonOnce = Convert.ToBoolean(detailsJson["vip_intr_btn_tap"]);
							}

							// The VIP reward, money-back amounts, pending credits and booster
							// flags are pushed into the SCVIPManager.Instance singleton rather
							// than kept here, so that instance must exist when this runs. The
							// reset block above does not touch these, so a missing key leaves the
							// VIP manager's current value.
							if (detailsJson.ContainsKey("vip_reward_collected"))
							{
								SCVIPManager.Instance.SetIsVIPRewardCollected(Convert.ToBoolean(detailsJson["vip_reward_collected"]));
							}
							if (detailsJson.ContainsKey("vip_mb_coins"))
							{
								SCVIPManager.Instance.SetMoneyBackCoins(Convert.ToInt32(detailsJson["vip_mb_coins"]));
							}
							if (detailsJson.ContainsKey("vip_mb_cash"))
							{
								SCVIPManager.Instance.SetMoneyBackCash(Convert.ToInt32(detailsJson["vip_mb_cash"]));
							}
							if (detailsJson.ContainsKey("vip_mb_goodies"))
							{
								SCVIPManager.Instance.SetMoneyBackGoodies(Convert.ToInt32(detailsJson["vip_mb_goodies"]));
							}
							if (detailsJson.ContainsKey("vip_mb_chefhats"))
							{
								SCVIPManager.Instance.SetMoneyBackChefHats(Convert.ToInt32(detailsJson["vip_mb_chefhats"]));
							}
							if (detailsJson.ContainsKey("vip_pnt_crd"))
							{
								SCVIPManager.Instance.SetVIPPointsToCredit(Convert.ToInt32(detailsJson["vip_pnt_crd"]));
							}
							if (detailsJson.ContainsKey("vip_dur_crd"))
							{
								SCVIPManager.Instance.SetVIPDurationToCredit(Convert.ToInt32(detailsJson["vip_dur_crd"]));
							}
							if (detailsJson.ContainsKey("vip_boost_iap"))
							{
								SCVIPManager.Instance.SetBoosterIAP(Convert.ToBoolean(detailsJson["vip_boost_iap"]));
							}
							if (detailsJson.ContainsKey("vip_boost_iap_extnd"))
							{
								SCVIPManager.Instance.SetHasBoosterPackExtended(Convert.ToBoolean(detailsJson["vip_boost_iap_extnd"]));
							}
							if (detailsJson.ContainsKey("max_limit_of_goodies"))
							{
								SetMaxLimitOfGoodies(Convert.ToInt32(detailsJson["max_limit_of_goodies"]));
							}
							if (detailsJson.ContainsKey("tut_schm_typ"))
							{
								SetTutorialSchemaType(Convert.ToInt32(detailsJson["tut_schm_typ"]));
							}
							if (detailsJson.ContainsKey("goodies_start_time"))
							{
								SetGoodiesRefillStartTime(Convert.ToDouble(detailsJson["goodies_start_time"]));
							}
							if (detailsJson.ContainsKey("last_cash_cdt_time"))
							{
								SetCashCreditAsGiftTime(Convert.ToDouble(detailsJson["last_cash_cdt_time"]));
							}
							if (detailsJson.ContainsKey("chef_circle_gift_day"))
							{
								SetChefCircleGiftDay(Convert.ToDouble(detailsJson["chef_circle_gift_day"]));
							}
							if (detailsJson.ContainsKey("inapp_product_fetch_day"))
							{
								SetInAppPurchaseProductFetchDay(Convert.ToDouble(detailsJson["inapp_product_fetch_day"]));
							}
							if (detailsJson.ContainsKey("chef_circle_gift_count"))
							{	
								SetChefCircleGiftCount(Convert.ToInt32(detailsJson["chef_circle_gift_count"]));
							}
							if (detailsJson.ContainsKey("actl_fb_frd_cnt"))
							{	
								SetFacebookFriendCount(Convert.ToInt32(detailsJson["actl_fb_frd_cnt"]));
							}
							if (detailsJson.ContainsKey("fb_friend_count"))
							{	
								SetTotalFriendCount(Convert.ToInt32(detailsJson["fb_friend_count"]));
							}
							if (detailsJson.ContainsKey("regis_gift_received_count"))
							{	
								SetRegisteredGiftReceivedCount(Convert.ToInt32(detailsJson["regis_gift_received_count"]));
							}
							if (detailsJson.ContainsKey("regis_req_received_count"))
							{	
								SetRegisHelpRequestReceivedCount(Convert.ToInt32(detailsJson["regis_req_received_count"]));
							}
							// Flags saved as numbers are decoded with Convert.ToInt32(...) > 0. A
							// value of 1 gives true, and 0 or any negative number gives false. A
							// JSON boolean also passes, because Convert.ToInt32(true) is 1, and so
							// does a numeric string such as "1". Any other string throws
							// FormatException.
							if (detailsJson.ContainsKey("shown_login_bonus_text"))
							{	
								SetHasShownLoginBonusText((Convert.ToInt32(detailsJson["shown_login_bonus_text"]) > 0));
							}
							if (detailsJson.ContainsKey("can_rate_app"))
							{	
								SetCanRateThisApp((Convert.ToInt32(detailsJson["can_rate_app"]) > 0));
							}
							if (detailsJson.ContainsKey("is_logged_in_fb"))
							{	
								SetIsLoggedInToFB((Convert.ToInt32(detailsJson["is_logged_in_fb"]) > 0));
							}
							if (detailsJson.ContainsKey("shn_res_lke_dlg"))
							{	
								SetHasShownRestaurantLikeDialog((Convert.ToInt32(detailsJson["shn_res_lke_dlg"]) > 0));
							}
							if (detailsJson.ContainsKey("usr_fb_id"))
							{	
								// The as-cast turns a non-string value into null instead of
								// throwing, so a usr_fb_id that is not text clears the stored id
								// rather than stopping the load.
								mUserFacebookInfo.mFaceBookID = detailsJson["usr_fb_id"] as string;
							}		
							if (detailsJson.ContainsKey("redesign_coins_credited"))
							{	
								mIsRedesignCoinsCredited = Convert.ToInt32(detailsJson["redesign_coins_credited"]) > 0;
							}							
							if (detailsJson.ContainsKey("server_dn_credit_id"))
							{	
								mLastServerDownCreditId = Convert.ToInt32(detailsJson["server_dn_credit_id"]);
							}							
							if (detailsJson.ContainsKey("has_made_inapp"))
							{	
								SetHasMadeInApp((Convert.ToInt32(detailsJson["has_made_inapp"]) > 0));
							}			
							if (detailsJson.ContainsKey("has_made_subsc_inapp"))
							{	
								SetHasMadeSubscriptionInApp((Convert.ToInt32(detailsJson["has_made_subsc_inapp"]) > 0));
							}			
							if (detailsJson.ContainsKey("ord_now_brk_strt_tim"))
							{	
								SetOrderNowBreakStartTime(Convert.ToDouble(detailsJson["ord_now_brk_strt_tim"]));
							}			
							if (detailsJson.ContainsKey("ord_now_state"))
							{	
								SetOrderNowState(Convert.ToInt32(detailsJson["ord_now_state"]));
							}			
							if (detailsJson.ContainsKey("ord_now_ordered_item"))
							{	
								SetOrderedItem(Convert.ToInt32(detailsJson["ord_now_ordered_item"]));
							}								
							if (detailsJson.ContainsKey("ord_now_free_ser_count"))
							{	
								SetFreeServiceCount(Convert.ToInt32(detailsJson["ord_now_free_ser_count"]));
							}
							if (detailsJson.ContainsKey("rest_lks"))
							{	
								mRestaurantLikes = Convert.ToInt32(detailsJson["rest_lks"]);
							}
							if (detailsJson.ContainsKey("rest_lks_by_bot"))
							{	
								mRestaurantLikesByBot = Convert.ToInt32(detailsJson["rest_lks_by_bot"]);
							}
							// SyncRestaurantLikes runs after both rest_lks and rest_lks_by_bot are
							// applied and before bot_rest_lks is read. It therefore sees the saved
							// player and by-bot like counts together. Moving either of those reads
							// below the call would make it work with the reset value of 1 for
							// likes, or with the previous by-bot value, since
							// mRestaurantLikesByBot has no reset above.
							SyncRestaurantLikes();
							if (detailsJson.ContainsKey("bot_rest_lks"))
							{	
								mBotRestaurantLikes = Convert.ToInt32(detailsJson["bot_rest_lks"]);
							}
							if (detailsJson.ContainsKey("rest_lke_lvl"))
							{	
								mRestaurantLikeLevel = Convert.ToInt32(detailsJson["rest_lke_lvl"]);
							}		
							if (detailsJson.ContainsKey("lvl_sesns"))
							{	
								mLevelSessions = Convert.ToInt32(detailsJson["lvl_sesns"]);
							}		
							if (detailsJson.ContainsKey("vistor_cnt_tdy"))
							{	
								mVisitorsCntForTody = Convert.ToInt32(detailsJson["vistor_cnt_tdy"]);
							}		
							if (detailsJson.ContainsKey("vistor_cnt_wek"))
							{	
								mVisitorsCntForWeek = Convert.ToInt32(detailsJson["vistor_cnt_wek"]);
							}		
							if (detailsJson.ContainsKey("vistor_cnt_all"))
							{	
								mVisitorsCntOverAll = Convert.ToInt32(detailsJson["vistor_cnt_all"]);
							}							
							if (detailsJson.ContainsKey("gard_unlck_for_goody_limit"))
							{	
								SetUseGardenRestGoodiesMaxLimit((Convert.ToInt32(detailsJson["gard_unlck_for_goody_limit"]) > 0));
							}			
							if (detailsJson.ContainsKey("cat_unlck_inc_max_gody_lmt"))
							{	
								SetUseCaterUnlkGodyMaxLimit((Convert.ToInt32(detailsJson["cat_unlck_inc_max_gody_lmt"]) > 0));
							}			
							if (detailsJson.ContainsKey("fb_frd_add_inc_max_gody_lmt"))
							{	
								SetUseFBFriendAddGodyMaxLimit((Convert.ToInt32(detailsJson["fb_frd_add_inc_max_gody_lmt"]) > 0));
							}		
							// The in-app totals and the ad hide duration are stored as float, so
							// the double read from JSON is narrowed to about seven significant
							// digits. mTotalCostOfAllInApp is checked again near the end of this
							// block: if has_made_inapp was positive but this total is still 0 or
							// below, the purchase details are resynced.
							if (detailsJson.ContainsKey("tot_inapp_cost_n"))
							{	
								mTotalCostOfAllInApp = (float)Convert.ToDouble(detailsJson["tot_inapp_cost_n"]);
							}		
							if (detailsJson.ContainsKey("last_inapp_cost"))
							{	
								mCostOfLastInApp = (float)Convert.ToDouble(detailsJson["last_inapp_cost"]);
							}		
							if (detailsJson.ContainsKey("ad_hide_duration"))
							{	
								mAdHideDuration = (float)Convert.ToDouble(detailsJson["ad_hide_duration"]);
							}		
							if (detailsJson.ContainsKey("dly_bonus_login_time"))
							{	
								SetDailyBonusLoginTime(Convert.ToDouble(detailsJson["dly_bonus_login_time"]));
							}							
							if (detailsJson.ContainsKey("dly_bonus_conse_login_cnt"))
							{	
								SetDailyBonusConsecutiveLoginCount(Convert.ToInt32(detailsJson["dly_bonus_conse_login_cnt"]));
							}
							if (detailsJson.ContainsKey("dly_bonus_credited"))
							{	
								SetDailyBonusCredited((Convert.ToInt32(detailsJson["dly_bonus_credited"]) > 0));
							}
							if (detailsJson.ContainsKey("dly_bonus_rnd_gft_tap"))
							{	
								SetIsDailyBonusRandomGiftTapped((Convert.ToInt32(detailsJson["dly_bonus_rnd_gft_tap"]) > 0));
							}							
							// is_lvl_up overrides the true default set above only when present; a
							// saved 0 turns the flag off.
							if (detailsJson.ContainsKey("is_lvl_up"))
							{	
								SetHasTappedLevelUpDialog((Convert.ToInt32(detailsJson["is_lvl_up"]) > 0));
							}
							if (detailsJson.ContainsKey("shw_new_gft_icon"))
							{	
								SetShouldShowNewGiftIcon((Convert.ToInt32(detailsJson["shw_new_gft_icon"]) > 0));
							}
							if (detailsJson.ContainsKey("shw_new_hlp_req_icon"))
							{	
								SetShouldShowNewHelpRequestIcon((Convert.ToInt32(detailsJson["shw_new_hlp_req_icon"]) > 0));
							}							
							if (detailsJson.ContainsKey("dly_m_chk"))
							{	
								mCheckForMysteryReward = Convert.ToInt32(detailsJson["dly_m_chk"]) > 0;
							}							
							if (detailsJson.ContainsKey("dly_m_rwd_typ"))
							{	
								mMysteryRewardType = Convert.ToInt32(detailsJson["dly_m_rwd_typ"]);
							}
							// This count has no default in the reset block, so a save without
							// str_ref_itm_rm_cnt keeps the current value.
							if (detailsJson.ContainsKey("str_ref_itm_rm_cnt"))
							{	
								mStorageRefrigeratorItemRemoveCount = Convert.ToInt32(detailsJson["str_ref_itm_rm_cnt"]);
							}							
							if (detailsJson.ContainsKey("vng_ad_tim"))
							{	
								SetVungleAddTime(Convert.ToDouble(detailsJson["vng_ad_tim"]));
							}
							if (detailsJson.ContainsKey("vng_ad_cnt_per_day"))
							{	
								SetVungleAddCountPerDay(Convert.ToInt32(detailsJson["vng_ad_cnt_per_day"]));
							}
							if (detailsJson.ContainsKey("tpjy_ad_cnt_per_day"))
							{	
								SetTapjoyAdCountPerDay(Convert.ToInt32(detailsJson["tpjy_ad_cnt_per_day"]));
							}
							if (detailsJson.ContainsKey("tj_ad_ofr_wal_tme"))
							{	
								SetTapjoyOfferWallTime(Convert.ToDouble(detailsJson["tj_ad_ofr_wal_tme"]));
							}
							if (detailsJson.ContainsKey("tj_ad_ofr_wal_rwd_amt"))
							{	
								SetTapjoyOfferWallRewardAmount(Convert.ToInt32(detailsJson["tj_ad_ofr_wal_rwd_amt"]));
							}							
							// Convert.ToString returns an empty string for a JSON null, so a
							// version number or event name saved as null becomes "" rather than
							// null.
							if (detailsJson.ContainsKey("curr_ver_no"))
							{	
								SetCurrVersionNumber(Convert.ToString(detailsJson["curr_ver_no"]));
							}							
							if (detailsJson.ContainsKey("supersonic_ad_tim"))
							{	
								SetSuperSonicAdTime(Convert.ToDouble(detailsJson["supersonic_ad_tim"]));
							}
							if (detailsJson.ContainsKey("supersonic_ad_cnt_per_day"))
							{	
								SetSuperSonicAdCountPerDay(Convert.ToInt32(detailsJson["supersonic_ad_cnt_per_day"]));
							}
							if (detailsJson.ContainsKey("supersonic_str_ad_cnt_per_day"))
							{	
								SetSuperSonicStoreAdCountPerDay(Convert.ToInt32(detailsJson["supersonic_str_ad_cnt_per_day"]));
							}
							if (detailsJson.ContainsKey("fb_rwd_vid_cnt_per_day"))
							{	
								SetFBRewardedVideoAdCountPerDay(Convert.ToInt32(detailsJson["fb_rwd_vid_cnt_per_day"]));
							}
							if (detailsJson.ContainsKey("ad_mob_rwd_vid_cnt_per_day"))
							{	
								SetAdMobRewardedVideoAdCountPerDay(Convert.ToInt32(detailsJson["ad_mob_rwd_vid_cnt_per_day"]));
							}
							if (detailsJson.ContainsKey("tpjy_ad_tim"))
							{	
								SetTapjoyAddTime(Convert.ToDouble(detailsJson["tpjy_ad_tim"]));
							}
							if (detailsJson.ContainsKey("tpjy_viewed_ad_cnt"))
							{	
								SetTapjoyUserViewedAdCountPerDay(Convert.ToInt32(detailsJson["tpjy_viewed_ad_cnt"]));
							}
							if (detailsJson.ContainsKey("lst_evnt_trig"))
							{	
								SetLastEventTriggered(Convert.ToString(detailsJson["lst_evnt_trig"]));
							}		
							if (detailsJson.ContainsKey("inapp_pur_num"))
							{	
								SetInAppPurchaseNumber(Convert.ToInt32(detailsJson["inapp_pur_num"]));
							}
							if (detailsJson.ContainsKey("prsnl_ofr_pck_tme"))
							{	
								SetPersonalOfferPackTime(Convert.ToDouble(detailsJson["prsnl_ofr_pck_tme"]));
							}
							if (detailsJson.ContainsKey("prsnl_ofr_pck_cnt"))
							{	
								SetPersonalOfferPackCount(Convert.ToInt32(detailsJson["prsnl_ofr_pck_cnt"]));
							}
							if (detailsJson.ContainsKey("comp_cat_ord_cnt"))
							{	
								SetCompletedCateringOrderCount(Convert.ToInt32(detailsJson["comp_cat_ord_cnt"]));
							}							
							if (detailsJson.ContainsKey("nw_intr_rec_unlk_lvl"))
							{	
								SetNewIntroRecipeUnlockLevel(Convert.ToInt32(detailsJson["nw_intr_rec_unlk_lvl"]));
							}
							if (detailsJson.ContainsKey("has_shwn_pic_evt"))
							{	
								SetHasShownPicnicCatEvent((Convert.ToInt32(detailsJson["has_shwn_pic_evt"]) > 0));
							}							
							if (detailsJson.ContainsKey("has_shwn_fb_alt_help_req"))
							{	
								SetHasShownFBLoginAlertForFstHelpReq((Convert.ToInt32(detailsJson["has_shwn_fb_alt_help_req"]) > 0));
							}				
							if (detailsJson.ContainsKey("has_hird_thrd_waitr"))
							{	
								SetHasHiredThirdWaiter((Convert.ToInt32(detailsJson["has_hird_thrd_waitr"]) > 0));
							}
							if (detailsJson.ContainsKey("chf_cir_has_new_hlpr"))
							{	
								SetHasAnyNewHelper((Convert.ToInt32(detailsJson["chf_cir_has_new_hlpr"]) > 0));
							}
							// The speedy service count has no zero default above and is applied
							// through AddToSpeedyService rather than a setter, so the result also
							// depends on what the manager held before this call.
							if (detailsJson.ContainsKey("speedy_service_cnt"))
							{	
								AddToSpeedyService(Convert.ToInt32(detailsJson["speedy_service_cnt"]));
							}
							if (detailsJson.ContainsKey("vid_ad_place"))
							{	
								SetVideoAdPlacement(Convert.ToInt32(detailsJson["vid_ad_place"]));
							}
							
							if (detailsJson.ContainsKey("shd_shw_mat_hlp_req"))
							{	
								SetShouldShowMattHelpReq((Convert.ToInt32(detailsJson["shd_shw_mat_hlp_req"]) > 0));
							}
							if (detailsJson.ContainsKey("has_cmp_mat_hlp_req"))
							{	
								SetHasCompletedMattHelpReq((Convert.ToInt32(detailsJson["has_cmp_mat_hlp_req"]) > 0));
							}
							if (detailsJson.ContainsKey("has_shn_spl_evnt_anim"))
							{	
								SetHasShownSpecialGoalEventCloseAnim((Convert.ToInt32(detailsJson["has_shn_spl_evnt_anim"]) > 0));
							}
							if (detailsJson.ContainsKey("has_shn_dly_cal_cls_anim"))
							{	
								SetHasShownDailyCalendarCloseAnim((Convert.ToInt32(detailsJson["has_shn_dly_cal_cls_anim"]) > 0));
							}
							// Neighbouring keys use different boolean encodings.
							// has_shn_dly_cal_cls_anim goes through the numeric > 0 test, while
							// the two arrow flags go through Convert.ToBoolean. A JSON true works
							// for both, but the string "1" passes the numeric reader and makes
							// Convert.ToBoolean throw, so each key must keep the form its reader
							// expects.
							if (detailsJson.ContainsKey("has_shn_arr_one_rwd"))
							{	
								SetHasShownFortuneHutArrowForOneReward(Convert.ToBoolean(detailsJson["has_shn_arr_one_rwd"]));
							}
							if (detailsJson.ContainsKey("has_shn_arr_two_rwd"))
							{	
								SetHasShownFortuneHutArrowForTwoReward(Convert.ToBoolean(detailsJson["has_shn_arr_two_rwd"]));
							}
							if (detailsJson.ContainsKey("curr_iap_pac_typ"))
							{
								SetCurrIAPPackType(Convert.ToInt32(detailsJson["curr_iap_pac_typ"]));
							}
							if (detailsJson.ContainsKey("has_shn_chf_cir_inf_anm"))
							{	
								SetHasShownChefCircleInfoAnim((Convert.ToInt32(detailsJson["has_shn_chf_cir_inf_anm"]) > 0));
							}
							if (detailsJson.ContainsKey("is_reg_to_push_notif"))
							{	
								SetIsRegisteredToPushNotif((Convert.ToInt32(detailsJson["is_reg_to_push_notif"]) > 0));
							}
							if (detailsJson.ContainsKey("str_zro_goal_intro"))
							{	
								SetIsStarZeroGoalIntroduced((Convert.ToInt32(detailsJson["str_zro_goal_intro"]) > 0));
							}
							if (detailsJson.ContainsKey("fb_chf_str_slts_cnt"))
							{	
								SetFBChefStoreSlotsCount(Convert.ToInt32(detailsJson["fb_chf_str_slts_cnt"]));
							}
							if (detailsJson.ContainsKey("chf_str_plot_pur_amt"))
							{	
								SetChefStoreSpentAmountForPlot(Convert.ToInt32(detailsJson["chf_str_plot_pur_amt"]));							
							}
							if (detailsJson.ContainsKey("appl_off_strt_tim"))
							{	
								SetApplianceOfferStartTime(Convert.ToDouble(detailsJson["appl_off_strt_tim"]));
							}
							if (detailsJson.ContainsKey("appl_freq_strt_tim"))
							{	
								SetApplianceFreqStartTime(Convert.ToDouble(detailsJson["appl_freq_strt_tim"]));
							}
							if (detailsJson.ContainsKey("appl_off_seg_id"))
							{	
								SetApplianceOfferSegId(Convert.ToInt32(detailsJson["appl_off_seg_id"]));
							}
							if (detailsJson.ContainsKey("appl_off_dura"))
							{	
								SetApplianceOfferDuration(Convert.ToInt32(detailsJson["appl_off_dura"]));
							}
							if (detailsJson.ContainsKey("deco_off_strt_tim"))
							{	
								SetDecorativeOfferStartTime(Convert.ToDouble(detailsJson["deco_off_strt_tim"]));
							}
							if (detailsJson.ContainsKey("deco_freq_strt_tim"))
							{	
								SetDecorativeFreqStartTime(Convert.ToDouble(detailsJson["deco_freq_strt_tim"]));
							}
							if (detailsJson.ContainsKey("deco_off_seg_id"))
							{	
								SetDecorativeOfferSegId(Convert.ToInt32(detailsJson["deco_off_seg_id"]));
							}
							if (detailsJson.ContainsKey("deco_off_dura"))
							{	
								SetDecorativeOfferDuration(Convert.ToInt32(detailsJson["deco_off_dura"]));
							}
							if (detailsJson.ContainsKey("ft_ri_gen_tme"))
							{	
								SetFortuneHutRewardGenerationTime(Convert.ToDouble(detailsJson["ft_ri_gen_tme"]));
							}
							if (detailsJson.ContainsKey("ft_int_dlg_shwn"))
							{	
								SetFortuneHutIntroDialogShown((Convert.ToInt32(detailsJson["ft_int_dlg_shwn"]) > 0));
							}
							if (detailsJson.ContainsKey("ft_wait_to_coll"))
							{	
								SetFortuneHutWaitingToCollectReward(Convert.ToBoolean(detailsJson["ft_wait_to_coll"]));
							}
							if (detailsJson.ContainsKey("ft_rwd_id"))
							{	
								SetFortuneHutRewardId(Convert.ToInt32(detailsJson["ft_rwd_id"]));
							}
							if (detailsJson.ContainsKey("ft_g_att_id"))
							{	
								SetFortuneHutGuyAttireId(Convert.ToInt32(detailsJson["ft_g_att_id"]));
							}
							if (detailsJson.ContainsKey("fb_frd_chf_hat_cred_tim"))
							{	
								SetFBFriendChefHatCreditTime(Convert.ToDouble(detailsJson["fb_frd_chf_hat_cred_tim"]));
							}
							
							if (detailsJson.ContainsKey("hnt_sys_spn_tim"))
							{	
								SetHintSystemSpawnTime(Convert.ToDouble(detailsJson["hnt_sys_spn_tim"]));
							}
							if (detailsJson.ContainsKey("pl_appl_hnt_spn_tim"))
							{	
								SetPlaceApplianceHintSpawnTime(Convert.ToDouble(detailsJson["pl_appl_hnt_spn_tim"]));
							}
							if (detailsJson.ContainsKey("vip_hnt_spn_tim"))
							{	
								SetVIPHintSpawnTime(Convert.ToDouble(detailsJson["vip_hnt_spn_tim"]));
							}
							if (detailsJson.ContainsKey("pl_tbl_hnt_spn_tim"))
							{	
								SetPlaceTableHintSpawnTime(Convert.ToDouble(detailsJson["pl_tbl_hnt_spn_tim"]));
							}
							if (detailsJson.ContainsKey("unlk_plt_hnt_spn_tim"))
							{	
								SetUnlockPlotHintSpawnTime(Convert.ToDouble(detailsJson["unlk_plt_hnt_spn_tim"]));
							}
							if (detailsJson.ContainsKey("pl_appl_hnt_cnt"))
							{	
								SetPlaceApplicanceHintCount(Convert.ToInt32(detailsJson["pl_appl_hnt_cnt"]));
							}
							if (detailsJson.ContainsKey("unlk_plt_hnt_cnt"))
							{	
								SetUnlockPlotHintCount(Convert.ToInt32(detailsJson["unlk_plt_hnt_cnt"]));
							}
							if (detailsJson.ContainsKey("admy_trn_hnt_tim"))
							{	
								SetAcademyTrainingHintSpawnTime(Convert.ToInt32(detailsJson["admy_trn_hnt_tim"]));
							}
							if (detailsJson.ContainsKey("wrksp_upr_hnt_tim"))
							{	
								SetWorkshopHintSpawnTime(Convert.ToInt32(detailsJson["wrksp_upr_hnt_tim"]));
							}
							// The in-app purchased currency totals go through Add* methods and
							// have no reset above.
							if (detailsJson.ContainsKey("iap_p_coins"))
							{	
								AddToInAppPurchasedCoins(Convert.ToInt32(detailsJson["iap_p_coins"]));
							}
							if (detailsJson.ContainsKey("iap_p_cash"))
							{	
								AddToInAppPurchasedCash(Convert.ToInt32(detailsJson["iap_p_cash"]));
							}
							if (detailsJson.ContainsKey("iap_p_goodies"))
							{	
								AddToInAppPurchasedGoodies(Convert.ToInt32(detailsJson["iap_p_goodies"]));
							}
							if (detailsJson.ContainsKey("shwn_ghst_slf"))
							{	
								SetShouldShowHalloweenGhostInSelf(Convert.ToBoolean(detailsJson["shwn_ghst_slf"]));
							}
							if (detailsJson.ContainsKey("shwn_ghst_frnd"))
							{	
								SetShouldShowHalloweenGhostInFriend(Convert.ToBoolean(detailsJson["shwn_ghst_frnd"]));
							}
							if (detailsJson.ContainsKey("ghst_time_slf"))
							{	
								SetGhostAppearedTimeInSelf(Convert.ToDouble(detailsJson["ghst_time_slf"]));
							}
							if (detailsJson.ContainsKey("ghst_time_frnd"))
							{	
								SetGhostAppearedTimeInFriend(Convert.ToDouble(detailsJson["ghst_time_frnd"]));
							}
							// The chef challenge difficulty and the per-difficulty cook and grow
							// times are whole numbers. Each is set independently, so a save that
							// carries only some of them leaves the others as they were.
							if (detailsJson.ContainsKey("cf_ch_dif_lvl"))
							{	
								SetChefChallengeDifficultyLevel(Convert.ToInt32(detailsJson["cf_ch_dif_lvl"]));
							}
							if (detailsJson.ContainsKey("cf_ch_es_ck_tm"))
							{	
								SetChefChallengeEasyCookTime(Convert.ToInt32(detailsJson["cf_ch_es_ck_tm"]));
							}
							if (detailsJson.ContainsKey("cf_ch_es_gr_tm"))
							{	
								SetChefChallengeEasyGrowTime(Convert.ToInt32(detailsJson["cf_ch_es_gr_tm"]));
							}
							if (detailsJson.ContainsKey("cf_ch_md_ck_tm"))
							{	
								SetChefChallengeMediumCookTime(Convert.ToInt32(detailsJson["cf_ch_md_ck_tm"]));
							}
							if (detailsJson.ContainsKey("cf_ch_md_gr_tm"))
							{	
								SetChefChallengeMediumGrowTime(Convert.ToInt32(detailsJson["cf_ch_md_gr_tm"]));
							}
							if (detailsJson.ContainsKey("cf_ch_hr_ck_tm"))
							{	
								SetChefChallengeHardCookTime(Convert.ToInt32(detailsJson["cf_ch_hr_ck_tm"]));
							}
							if (detailsJson.ContainsKey("cf_ch_hr_gr_tm"))
							{	
								SetChefChallengeHardGrowTime(Convert.ToInt32(detailsJson["cf_ch_hr_gr_tm"]));
							}

							if (detailsJson.ContainsKey("shwn_vip_intro_dlg"))
							{	
								SetShouldShowVIPSystemIntroDialog(Convert.ToBoolean(detailsJson["shwn_vip_intro_dlg"]));
							}
							if (detailsJson.ContainsKey("shw_remy_cross_promo_btn"))
							{
								SetShouldShowRemyCrossPromoBtn(Convert.ToBoolean(detailsJson["shw_remy_cross_promo_btn"]));
							}
							if (detailsJson.ContainsKey("remy_cross_promo_ply_stor_url"))
							{	
								SetRemyCrossPromoPlayStoreURL(Convert.ToString(detailsJson["remy_cross_promo_ply_stor_url"]));
							}
							if (detailsJson.ContainsKey("remy_cross_promo_app_stor_url"))
							{	
								SetRemyCrossPromoAppStoreURL(Convert.ToString(detailsJson["remy_cross_promo_app_stor_url"]));
							}
							if (detailsJson.ContainsKey("remy_fb_gameroom_url"))
							{	
								SetRemyFBGameroomUrl(Convert.ToString(detailsJson["remy_fb_gameroom_url"]));
							}
							
							if (detailsJson.ContainsKey("remy_cross_promo_bg_image_url"))
							{	
								SetRemyCrossPromoBGImageURL(Convert.ToString(detailsJson["remy_cross_promo_bg_image_url"]));
							}
							if (detailsJson.ContainsKey("has_vst_remy_lnk"))
							{	
								SetHasVisitedRemyStoreLink(Convert.ToBoolean(detailsJson["has_vst_remy_lnk"]));
							}
							if (detailsJson.ContainsKey("has_vwd_rmy_crs_promo"))
							{	
								SetHasViewedRemyCrossPromotion(Convert.ToBoolean(detailsJson["has_vwd_rmy_crs_promo"]));
							}
							if (detailsJson.ContainsKey("rmy_crs_pro_seg_msg_id"))
							{	
								SetRemyCrossPromoSegMsgId(Convert.ToInt32(detailsJson["rmy_crs_pro_seg_msg_id"]));
							}
							if (detailsJson.ContainsKey("shw_admy_intro_dlg"))
							{	
								SetCanShowAcademyIntroDialog(Convert.ToBoolean(detailsJson["shw_admy_intro_dlg"]));
							}
							if (detailsJson.ContainsKey("shd_rst_fort_hut_dis"))
							{	
								SetShouldResetFortuneHutDistribution(Convert.ToBoolean(detailsJson["shd_rst_fort_hut_dis"]));
							}
							if (detailsJson.ContainsKey("crd_rwds_fr_ads"))
							{	
								SetShouldCreditRewardForVideoAds(Convert.ToBoolean(detailsJson["crd_rwds_fr_ads"]));
							}
							// Enum.Parse with this overload is case-sensitive. It accepts a member
							// name of eSCVideo or a numeric string. Any other text throws
							// ArgumentException, including "", which is what Convert.ToString
							// returns for a saved null.
							if (detailsJson.ContainsKey("vid_rwd_typ"))
							{	
								SetClaimVideoRewardType((eSCVideo)Enum.Parse(typeof(eSCVideo), 
												Convert.ToString(detailsJson["vid_rwd_typ"])));
							}
							if (detailsJson.ContainsKey("upgrde_ed_tm"))
							{	
								SetLastCharUpgradeEndTime(Convert.ToDouble(detailsJson["upgrde_ed_tm"]));
							}
							if (detailsJson.ContainsKey("shw_wrksp_intro_dlg"))
							{	
								SetCanShowWorkShopIntroDialog(Convert.ToBoolean(detailsJson["shw_wrksp_intro_dlg"]));
							}
							if (detailsJson.ContainsKey("chck_acdmy_achv"))
							{	
								SetUpdatePlayerDataOnAppUpdate(Convert.ToBoolean(detailsJson["chck_acdmy_achv"]));
							}
							if (detailsJson.ContainsKey("ent_upgrd_ed_tm"))
							{	
								SetLastEntityUpgradeEndTime(Convert.ToDouble(detailsJson["ent_upgrd_ed_tm"]));
							}
							if (detailsJson.ContainsKey("ply_typ_on_iap"))
							{	
								SetPlayerTypeBasedOnTotalIAP(Convert.ToInt32(detailsJson["ply_typ_on_iap"]));
							}
							if (detailsJson.ContainsKey("shw_pil_intro_dlg"))
							{	
								SetCanShowTelraRaIntroDialog(Convert.ToBoolean(detailsJson["shw_pil_intro_dlg"]));
							}
							if (detailsJson.ContainsKey("pil_fre_ser_cnt"))
							{	
								SetPILJoeFreeServiceCount(Convert.ToInt32(detailsJson["pil_fre_ser_cnt"]));
							}
							if (detailsJson.ContainsKey("shw_thm_int_dlg"))
							{	
								SetShouldShowThemeIntroDialog(Convert.ToBoolean(detailsJson["shw_thm_int_dlg"]));
							}
							if (detailsJson.ContainsKey("shw_rev_chf_chllng_int_dlg"))
							{	
								SetCanShowRevChefChallengeIntroDialog(Convert.ToBoolean(detailsJson["shw_rev_chf_chllng_int_dlg"]));
							}
							// The privacy policy accepted state and the flag recording that it was
							// saved are read separately. Either can be present without the other,
							// and an absent one keeps its current value.
							if (detailsJson.ContainsKey("has_acpt_prvy_plcy"))
							{	
								SetPrivacyPolicyAcceptedState(Convert.ToBoolean(detailsJson["has_acpt_prvy_plcy"]));
							}
							if (detailsJson.ContainsKey("hs_svd_prvy_ply_accpt"))
							{	
								SetHasSavedPrivacyPolicyAcceptedState(Convert.ToBoolean(detailsJson["hs_svd_prvy_ply_accpt"]));
							}

							// get all the chef hats
							mChefHatsInfos.Clear();
							// Most collections from here on are emptied before they are refilled,
							// so their contents reflect only this save. Each chef hat entry must
							// be an object with both id and cnt, or the dictionary indexer throws
							// KeyNotFoundException.
							if (detailsJson.ContainsKey("chf_hat_infs"))
							{
								List<object> chefHatsJsons = detailsJson["chf_hat_infs"] as List<object>;
								for (int i = 0; i < chefHatsJsons.Count; ++i)
								{
									Dictionary<string, object> thisJson = chefHatsJsons[i] as Dictionary<string, object>;
									int id = Convert.ToInt32(thisJson["id"]);
									int count = Convert.ToInt32(thisJson["cnt"]);
									
									mChefHatsInfos.Add(id, count);
								}
							}
						
							// get all the distribution infos
							mDistributionInfos.Clear();
							// The group id used as the key is read from the info after
							// LoadFromJson, so the info must be loaded before it is added.
							if (detailsJson.ContainsKey("distbns_infs"))
							{
								List<object> infosJsons = detailsJson["distbns_infs"] as List<object>;
								for (int i = 0; i < infosJsons.Count; ++i)
								{
									SCDistributionInfo newInfo = new SCDistributionInfo();
									newInfo.LoadFromJson(infosJsons[i] as Dictionary<string, object>);
									mDistributionInfos.Add(newInfo.GetGroupId(), newInfo);
								}
							}							
							
							// get all the Fortune Hut reward item infos
							mFortuneHutRewardItemInfos.Clear();
							// Reward item infos are appended in the order the save lists them; no
							// key is taken from them.
							if (detailsJson.ContainsKey("ft_ri_infs"))
							{
								List<object> infosJsons = detailsJson["ft_ri_infs"] as List<object>;
								for (int i = 0; i < infosJsons.Count; ++i)
								{
									SCRewardItemInfo newInfo = new SCRewardItemInfo();
									newInfo.LoadFromJson(infosJsons[i] as Dictionary<string, object>);
									mFortuneHutRewardItemInfos.Add(newInfo);
								}
							}
							// get all the Fortune Hut currency trial infos
							mFortuneHutCurrencyTrialInfos.Clear();
							if (detailsJson.ContainsKey("ft_c_t_is"))
							{
								List<object> infosJsons = detailsJson["ft_c_t_is"] as List<object>;
								for (int i = 0; i < infosJsons.Count; ++i)
								{
									Dictionary<string, object> thisJson = infosJsons[i] as Dictionary<string, object>;
									int id = Convert.ToInt32(thisJson["id"]);
									int count = Convert.ToInt32(thisJson["cnt"]);
									
									mFortuneHutCurrencyTrialInfos.Add(id, count);
								}
							}
							
							// Native ad infos are keyed by the id each one reports after
							// LoadFromJson, with the map cleared first like the others.
							mNativeAdInfos.Clear();
							if (detailsJson.ContainsKey("nad_infs"))
							{
								List<object> infosJsons = detailsJson["nad_infs"] as List<object>;
								for (int i = 0; i < infosJsons.Count; ++i)
								{
									SCUserNativeAdInfo newInfo = new SCUserNativeAdInfo();
									newInfo.LoadFromJson(infosJsons[i] as Dictionary<string, object>);
									mNativeAdInfos.Add(newInfo.GetId(), newInfo);
								}
							}
							// This runs after gard_unlck_for_goody_limit was applied, so an
							// unlocked terrain group 20 forces the flag to true even when the save
							// held 0. It writes the field directly and never forces it back to
							// false.
							if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20))
								mUseGardenRestGoodiesMaxLimit = true;
							
							
							// In the same way, a level above SCDefaults.SC_STAR_ZERO_GOAL_INTRO
							// overrides a saved str_zro_goal_intro of 0. The comparison is strict,
							// so a player exactly at that level keeps the saved value. This check
							// depends on the level having been restored above.
							if (GetCurrentLevelNumber() > SCDefaults.SC_STAR_ZERO_GOAL_INTRO)
								SetIsStarZeroGoalIntroduced(true);
							
							// The name is resolved by priority. If rest_name_e is present, its
							// value is passed through SCUtilities.Base64Decode and used. Otherwise
							// the localized default is set first and then replaced by the plain
							// rest_name if that key exists. Either way, the name assigned at the
							// start of the reset is written again here.
							if (detailsJson.ContainsKey("rest_name_e"))
							{
								string restaurantName = SCUtilities.Base64Decode(detailsJson["rest_name_e"] as string);
								SetRestaurantNameOfUser(restaurantName);							
							}
							else
							{
								string restaurantName = CLocalizationManager.Instance().GetLocalizedStringForKey(SC_DEFAULT_REST_NAME, string.Empty);
 								SetRestaurantNameOfUser(restaurantName);
								if (detailsJson.ContainsKey("rest_name"))
								{
									SetRestaurantNameOfUser(detailsJson["rest_name"] as string);
								}
							}
							
							// The shw_cb_ads flag is ignored for a fresh game play, which leaves
							// mShowChatboostAds at its current value.
							if(!SCUserStateManager.Instance.IsFreshGamePlay() && detailsJson.ContainsKey("shw_cb_ads"))
							{
								mShowChatboostAds = Convert.ToInt32(detailsJson["shw_cb_ads"]) > 0;
							}
							
							// fb_lk_dlg_cnt must be read before the dialog decision below, which
							// asks GetFBLikeDialogShowCount for the show count.
							if (detailsJson.ContainsKey("fb_lk_dlg_cnt"))
							{
								mFBLikeDialogShowCount = Convert.ToInt32(detailsJson["fb_lk_dlg_cnt"]);
							}
							// A positive shw_fb_lk_dlg_upd turns the flag on only when three gates
							// pass: not a fresh game, a show count of 0 or less, and a configured
							// like level no higher than the current level. Otherwise the flag
							// keeps its previous value. Example: with flag 1, count 0, configured
							// level 5 and current level 7, it becomes true; with count 1 it stays
							// unchanged.
							if (detailsJson.ContainsKey("shw_fb_lk_dlg_upd") && Convert.ToInt32(detailsJson["shw_fb_lk_dlg_upd"]) > 0)
							{
								// do not show the dialog, if the account is fresh game play
								// also if the dialog has already being shown, do not show it
								// don't show if the level is lower than minimum level at which the fb like dialog shows
								if(!SCUserStateManager.Instance.IsFreshGamePlay() && 
									SCUserDetailsManager.Instance.GetFBLikeDialogShowCount() <= 0 && 
									SCGameVariablesConfigManager.Instance().GetFbLikeLeve() <= GetCurrentLevelNumber())
								{
									mShowFBLikeDialogOnUpdate = true;
								}
							}
							else if (detailsJson.ContainsKey("shw_fb_lk_dlg_upd"))
							{
								// Only a present value of 0 or below reaches here, so this branch
								// always sets the flag false.
								mShowFBLikeDialogOnUpdate = Convert.ToInt32(detailsJson["shw_fb_lk_dlg_upd"]) > 0;
							}
							
							// Entries without gm_id, or with an empty one, are skipped, so only
							// non-empty game ids are kept.
							mPreviouslyLikedPlayerGameIDs.Clear();
							if (detailsJson.ContainsKey("prv_lkd_plr_infs"))
							{
								List<object> infoJsons = detailsJson["prv_lkd_plr_infs"] as List<object>;
								for (int i = 0; i < infoJsons.Count; ++i)
								{
									Dictionary<string, object> json = infoJsons[i] as Dictionary<string, object>;
									
									string gId = string.Empty;
									if (json.ContainsKey("gm_id"))
									{
										gId = json["gm_id"] as string;
									}
									
									if (gId.Length > 0)
									{
										mPreviouslyLikedPlayerGameIDs.Add(gId);
									}
								}
							}
							
							// The share info is loaded into the existing mFBStarUpShareInfo object
							// rather than a new one.
							if (detailsJson.ContainsKey("str_up_shr_inf"))
							{
								Dictionary<string, object> json = detailsJson["str_up_shr_inf"] as Dictionary<string, object>;
								mFBStarUpShareInfo.LoadFromJson(json);
							}
							
							if (detailsJson.ContainsKey("usr_fb_name"))
							{
								string fBName = detailsJson["usr_fb_name"] as string;
								
								// A name saved as the single character "=" is not decoded, and the
								// stored name is left as it was. Any other value goes through
								// SCUtilities.Base64Decode. The friend branch below decodes
								// without this check.
								if (fBName != "=")
								{
									string userName = SCUtilities.Base64Decode(fBName);
									mUserFacebookInfo.mFaceBookName = userName;
								}
							}
							
							if (detailsJson.ContainsKey("usr_fb_image"))
							{
								mUserFacebookInfo.mFaceBookImage = detailsJson["usr_fb_image"] as string;
							}
							
							if (detailsJson.ContainsKey("order_serve_count_for_note"))
							{
								mOrderServeCountForNote = Convert.ToInt32(detailsJson["order_serve_count_for_note"]);
							}
							
							// The collectible map is replaced by a new Dictionary keyed by the
							// item id as uint. Dictionary.Add throws ArgumentException if the save
							// lists the same item twice, and each entry needs both item and count.
							mCollectibleMap = new Dictionary<uint, int>();
							if (detailsJson.ContainsKey("collectibles"))
							{
								List<object> collectiblesJsons = detailsJson["collectibles"] as List<object>;
								for (int i = 0; i < collectiblesJsons.Count; ++i)
								{
									Dictionary<string, object> json = collectiblesJsons[i] as Dictionary<string, object>;
									mCollectibleMap.Add(Convert.ToUInt32(json["item"]), Convert.ToInt32(json["count"]));
								}
							}

							// Each counter entry updates SCCollectiblesConfigManager one aspect at
							// a time, and each aspect has its own key. Whenever any of these keys
							// is present, task_type must be present too. Casting the int to
							// SCCollectibleTasks accepts any number, including ones that name no
							// defined member.
							if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
							{
								if (detailsJson.ContainsKey("collectibles_counters"))
								{
									List<object> counterJsons = detailsJson["collectibles_counters"] as List<object>;
									for (int i = 0; i < counterJsons.Count; ++i)
									{
										Dictionary<string, object> json = counterJsons[i] as Dictionary<string, object>;
										
										if(json.ContainsKey("count"))
										{
											SCCollectiblesConfigManager.Instance().UpdateCollectibleCount((SCCollectibleTasks)(Convert.ToInt32(json["task_type"])), Convert.ToInt32(json["count"]));
										}

										if(json.ContainsKey("mstry_gft_count"))
										{
											SCCollectiblesConfigManager.Instance().UpdateMysteryGiftSelectedCount((SCCollectibleTasks)(Convert.ToInt32(json["task_type"])), Convert.ToInt32(json["mstry_gft_count"]));
										}

										if(json.ContainsKey("gift_free"))
										{
											SCCollectiblesConfigManager.Instance().UpdateIsGiftFree((SCCollectibleTasks)(Convert.ToInt32(json["task_type"])), Convert.ToBoolean(json["gift_free"]));
										}

										if(json.ContainsKey("first_time"))
										{
											// First, last and last-selected times are passed as
											// whole numbers from Convert.ToInt32, unlike the
											// double timestamps used elsewhere in this method.
											SCCollectiblesConfigManager.Instance().UpdateFirstFreeCollectibleCollectedTime((SCCollectibleTasks)(Convert.ToInt32(json["task_type"])), Convert.ToInt32(json["first_time"]));
										}

										if(json.ContainsKey("last_time"))
										{
											SCCollectiblesConfigManager.Instance().UpdateFreeCollectibleCollectedTime((SCCollectibleTasks)(Convert.ToInt32(json["task_type"])), Convert.ToInt32(json["last_time"]));
										}

										if(json.ContainsKey("last_selected_time"))
										{
											SCCollectiblesConfigManager.Instance().UpdateLastGiftBoxSelectedTime((SCCollectibleTasks)(Convert.ToInt32(json["task_type"])), Convert.ToInt32(json["last_selected_time"]));
										}

										// Saved with each counter entry, so read back from it.
										if(json.ContainsKey("gift_skipped"))
										{
											SCCollectiblesConfigManager.Instance().SetLastGiftBoxSkipped((SCCollectibleTasks)(Convert.ToInt32(json["task_type"])),
											                                                             Convert.ToBoolean(json["gift_skipped"]));
										}
									}
								}
							}

							// The pending collectible is restored only when all three keys are
							// present; if any one is missing, nothing is updated.
							if(detailsJson.ContainsKey("Collectible_to_be_Collected") && detailsJson.ContainsKey("Collectible_amount") && detailsJson.ContainsKey("is_dly_login"))
							{
								SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(Convert.ToUInt32(detailsJson["Collectible_to_be_Collected"]),
								                                                                      Convert.ToInt32(detailsJson["Collectible_amount"]),
								                                                                      Convert.ToBoolean(detailsJson["is_dly_login"]));
							}
							
							// Appliance and decorative offers are rebuilt as new dictionaries
							// mapping itm_id to perc. A repeated itm_id makes Dictionary.Add throw
							// ArgumentException.
							mApplianceOfferInfo = new Dictionary<int, int>();
							if (detailsJson.ContainsKey("appl_offr"))
							{
								List<object> applianceOfferJsons = detailsJson["appl_offr"] as List<object>;
								for (int i = 0; i < applianceOfferJsons.Count; ++i)
								{
									Dictionary<string, object> json = applianceOfferJsons[i] as Dictionary<string, object>;
									mApplianceOfferInfo.Add(Convert.ToInt32(json["itm_id"]), Convert.ToInt32(json["perc"]));
								}
							}
							
							mDecorativeOfferInfo = new Dictionary<int, int>();
							if (detailsJson.ContainsKey("deco_offr"))
							{
								List<object> decorativeOfferJsons = detailsJson["deco_offr"] as List<object>;
								for (int i = 0; i < decorativeOfferJsons.Count; ++i)
								{
									Dictionary<string, object> json = decorativeOfferJsons[i] as Dictionary<string, object>;
									mDecorativeOfferInfo.Add(Convert.ToInt32(json["itm_id"]), Convert.ToInt32(json["perc"]));
								}
							}
							
							
							// These three friend lists are not emptied before loading, so entries
							// are added to whatever they already contain. Gift and request entries
							// pair usr_fb_id with usr_sent_time, friend requests pair request_id
							// with request_sent_time, and all the times are read as doubles.
							if (detailsJson.ContainsKey("gift_sent_info"))
							{
								List<object> requestFriendInfo = detailsJson["gift_sent_info"] as List<object>;
								for (int i = 0; i < requestFriendInfo.Count; i++)
								{
									Dictionary<string, object> giftSentFriendInfo = requestFriendInfo[i] as Dictionary<string, object>;
									mGiftSentFriendList.Add(giftSentFriendInfo["usr_fb_id"] as string, Convert.ToDouble(giftSentFriendInfo["usr_sent_time"]));
								}
							}
							
							if (detailsJson.ContainsKey("fb_requset_info"))
							{
								List<object> requestFriendInfo = detailsJson["fb_requset_info"] as List<object>;
								for (int i = 0; i < requestFriendInfo.Count; i++)
								{
									Dictionary<string, object> requestedFriendInfo = requestFriendInfo[i] as Dictionary<string, object>;
									mRequestedToFriendList.Add(requestedFriendInfo["usr_fb_id"] as string, Convert.ToDouble(requestedFriendInfo["usr_sent_time"]));
								}
							}
							
							if (detailsJson.ContainsKey("add_friend_requset_info"))
							{
								List<object> friendRequestInfo = detailsJson["add_friend_requset_info"] as List<object>;
								for (int i = 0; i < friendRequestInfo.Count; i++)
								{
									Dictionary<string, object> friendRequestSentInfo = friendRequestInfo[i] as Dictionary<string, object>;
									mAddFriendRequestIdList.Add(friendRequestSentInfo["request_id"] as string, Convert.ToDouble(friendRequestSentInfo["request_sent_time"]));
								}
							}
							
							// load all the pending achievement ids
							if (detailsJson.ContainsKey("pending_achievement_list"))
							{
								// mAchievementInfos is not cleared. Each pending value is added to
								// the achievement's current value, and a new SCUserAchievementInfo
								// holding only its id is created when the id is not yet known.
								List<object> pendingAchievementJsons = detailsJson["pending_achievement_list"] as List<object>;								
								for (int i = 0; i < pendingAchievementJsons.Count; i++)
								{
									Dictionary<string, object> anAchievement = pendingAchievementJsons[i] as Dictionary<string, object>;
									
									string id = anAchievement["achievement_id"] as string;
									int val = Convert.ToInt32(anAchievement["achievement_value"]);
									
									SCUserAchievementInfo achievement = null;
									if (mAchievementInfos.ContainsKey(id))
									{
										achievement = mAchievementInfos[id];
									}
									
									if (achievement == null)
									{
										achievement = new SCUserAchievementInfo();
										achievement.SetId(id);
										mAchievementInfos[id] = achievement;
									}
									
									// update value
									achievement.SetValue(achievement.GetValue() + val);
								}								
							}
							
							// load all the achievement infos again here, to check against the saved pending values
							if (detailsJson.ContainsKey("achievement_list"))
							{
								// achievement_list is summed into the same entries as the pending
								// list. With a pending value of 3 and a listed value of 5 for one
								// id, that achievement ends 8 above what it held before this
								// method.
								List<object> pendingAchievementJsons = detailsJson["achievement_list"] as List<object>;								
								for (int i = 0; i < pendingAchievementJsons.Count; i++)
								{
									Dictionary<string, object> anAchievement = pendingAchievementJsons[i] as Dictionary<string, object>;
									
									string id = anAchievement["achievement_id"] as string;
									int val = Convert.ToInt32(anAchievement["achievement_value"]);
									
									SCUserAchievementInfo achievement = null;
									if (mAchievementInfos.ContainsKey(id))
									{
										achievement = mAchievementInfos[id];
									}
									
									if (achievement == null)
									{
										achievement = new SCUserAchievementInfo();
										achievement.SetId(id);
										mAchievementInfos[id] = achievement;
									}
									
									// update value
									achievement.SetValue(achievement.GetValue() + val);
								}								
							}						
							
							// update the completed achievements
							if (detailsJson.ContainsKey("completed_achievement_list"))
							{
								List<object> completedAchievementJsons = detailsJson["completed_achievement_list"] as List<object>;								
								for (int i = 0; i < completedAchievementJsons.Count; i++)
								{									
									string id = completedAchievementJsons[i] as string;
									
									// Completed ids that do not resolve to a known achievement are
									// skipped without error.
									SCUserAchievementInfo anAchievement = GetUserAchievementInfoWithId(id);									
									if (anAchievement != null)
									{
										anAchievement.SetCompleted(true);
									}
								}								
							}
							
							// load other infos related to the achievements, e.g. last check, completed info etc
							if (detailsJson.ContainsKey("achievement_infos"))
							{
								// achievement_infos runs last and replaces any existing entry for
								// an id with the object loaded here, discarding the sums and
								// completed flags set above for that id. An entry that loads as
								// not completed calls CheckCompleted first. Ids that appear only
								// in the earlier lists keep their summed values.
								List<object> pendingAchievementJsons = detailsJson["achievement_infos"] as List<object>;								
								for (int i = 0; i < pendingAchievementJsons.Count; i++)
								{									
									SCUserAchievementInfo anAchievement = new SCUserAchievementInfo();
									anAchievement.LoadFromJson(pendingAchievementJsons[i] as Dictionary<string, object>);																		
									if (!anAchievement.IsCompleted())
									{
										anAchievement.CheckCompleted();
									}									
									
									if (mAchievementInfos.ContainsKey(anAchievement.GetId()))
									{
										mAchievementInfos[anAchievement.GetId()] = anAchievement;
									}
									else
									{
										mAchievementInfos.Add(anAchievement.GetId(), anAchievement);
									}
								}								
							}							
							
							// parse the user Facebook reward info
							mUserFBRewardInfos.Clear();
							if (detailsJson.ContainsKey("fb_rwd_infs"))
							{
								List<object> infoJsons = detailsJson["fb_rwd_infs"] as List<object>;
								for (int i = 0; i < infoJsons.Count; ++i)
								{
									SCUserFBRewardInfo newInfo = new SCUserFBRewardInfo();
									newInfo.LoadFromJson(infoJsons[i] as Dictionary<string, object>);
									mUserFBRewardInfos.Add(newInfo.GetId(), newInfo);
								}
							}
							
							// parse the user Special reward info
							mClaimedSpecialRewardIds.Clear();
							// TrimExcess releases the spare capacity left by Clear. An entry
							// without id is stored as 0 instead of being skipped.
							mClaimedSpecialRewardIds.TrimExcess();
							if (detailsJson.ContainsKey("spl_rwd_infs"))
							{
								List<object> infoJsons = detailsJson["spl_rwd_infs"] as List<object>;
								for (int i = 0; i < infoJsons.Count; ++i)
								{
									Dictionary<string, object> thisJson = infoJsons[i] as Dictionary<string, object>;
									int id = 0;
									if (thisJson.ContainsKey("id"))
									{
										id = Convert.ToInt32(thisJson["id"]);
									}
									
									mClaimedSpecialRewardIds.Add(id);
								}
							}
							
							
							// load special event goal ids
							mSpecialEventGoalIdList.Clear();
							// Special event and daily challenge goals map each id to its
							// start_time as a double, and the two collections are emptied first.
							if (detailsJson.ContainsKey("spl_evnt_gol_ids"))
							{
								List<object> goalIdListObj = detailsJson["spl_evnt_gol_ids"] as List<object>;
								for (int i = 0; i < goalIdListObj.Count; i++)
								{
									Dictionary<string, object> currentGoalPair = goalIdListObj[i] as Dictionary<string, object>;
									mSpecialEventGoalIdList.Add(Convert.ToInt32(currentGoalPair["id"]), Convert.ToDouble(currentGoalPair["start_time"]));
								}
							}
							
							// load daily challences goal ids
							mDailyChallengeGoalIdList.Clear();
							if (detailsJson.ContainsKey("daily_challenge_gol_ids"))
							{
								List<object> goalIdListObj = detailsJson["daily_challenge_gol_ids"] as List<object>;
								for (int i = 0; i < goalIdListObj.Count; i++)
								{
									Dictionary<string, object> currentGoalPair = goalIdListObj[i] as Dictionary<string, object>;
									mDailyChallengeGoalIdList.Add(Convert.ToInt32(currentGoalPair["id"]), Convert.ToDouble(currentGoalPair["start_time"]));
								}
							}
							
							// load special event decor item ids
							mSpecialEventDecorItemList.Clear();
							if (detailsJson.ContainsKey("spl_evnt_decor_ids"))
							{
								List<object> decorItemListObj = detailsJson["spl_evnt_decor_ids"] as List<object>;
								for (int i = 0; i < decorItemListObj.Count; i++)
								{
									Dictionary<string, object> currentDecorItemPair = decorItemListObj[i] as Dictionary<string, object>;
									// Special event and daily challenge decor items map each id to
									// its lvl, and both entries are required.
									mSpecialEventDecorItemList.Add(Convert.ToInt32(currentDecorItemPair["id"]), Convert.ToInt32(currentDecorItemPair["lvl"]));
								}
							}
							
							// load daily challenge decor item ids
							mDailyChallengeDecorItemList.Clear();
							if (detailsJson.ContainsKey("daily_challenge_decor_ids"))
							{
								List<object> decorItemListObj = detailsJson["daily_challenge_decor_ids"] as List<object>;
								for (int i = 0; i < decorItemListObj.Count; i++)
								{
									Dictionary<string, object> currentDecorItemPair = decorItemListObj[i] as Dictionary<string, object>;
									mDailyChallengeDecorItemList.Add(Convert.ToInt32(currentDecorItemPair["id"]), Convert.ToInt32(currentDecorItemPair["lvl"]));
								}
							}
							
							// The map is rebuilt as a new Dictionary keyed by GetID. The direct
							// cast throws InvalidCastException for an entry that is not an object,
							// and a repeated id makes Add throw ArgumentException.
							mSocialRandomGiftInfos = new Dictionary<string, SCRandomGiftInfo>();
							if (detailsJson.ContainsKey("scl_rand_gft_infs"))
							{
								List<object> randomGiftInfosObj = detailsJson["scl_rand_gft_infs"] as List<object>;								
								for (int i = 0; i < randomGiftInfosObj.Count; ++i)
								{
									SCRandomGiftInfo randomGiftInfo = new SCRandomGiftInfo();
									randomGiftInfo.LoadFromJson((Dictionary<string, object>)(randomGiftInfosObj[i]));
									mSocialRandomGiftInfos.Add(randomGiftInfo.GetID(), randomGiftInfo);
								}
							}
							
							// Helper infos whose helper id is empty after loading are dropped, so
							// the list holds only entries that carry an id.
							mReqHelperInfo = new List<SCRequestHelperInfo>();
							if (detailsJson.ContainsKey("req_helpr_info"))
							{
								List<object> helperInfoVal = detailsJson["req_helpr_info"] as List<object>;
								for (int i = 0; i < helperInfoVal.Count; i++)
								{
									SCRequestHelperInfo helperInfo = new SCRequestHelperInfo();
									helperInfo.LoadFromJson(helperInfoVal[i] as Dictionary<string, object>);
									if (helperInfo.GetHelperID().Length > 0)
									{
										mReqHelperInfo.Add(helperInfo);
									}
								}
							}
							
							// Catering helper gift infos are appended in save order into a freshly
							// created list.
							mCateringHelperSendGiftInfoList = new List<SCCateringHelperSendGiftInfo>();
							if (detailsJson.ContainsKey("cat_hlp_snd_gft_inf"))
							{
								List<object> catHelperGiftJsonList = detailsJson["cat_hlp_snd_gft_inf"] as List<object>;
								for (int i = 0; i < catHelperGiftJsonList.Count; ++i)
								{
									SCCateringHelperSendGiftInfo catHelperInfo = new SCCateringHelperSendGiftInfo();
									catHelperInfo.LoadFromJson(catHelperGiftJsonList[i] as Dictionary<string, object>);
									mCateringHelperSendGiftInfoList.Add(catHelperInfo);
								}
							}

							// If in_app_stat is present but lacks one of its keys, that value
							// keeps its current setting. If the section is absent entirely, the
							// else branch starts the clock now.
							if (detailsJson.ContainsKey("in_app_stat"))
							{
								Dictionary<string, object> inAppInfoJson = detailsJson["in_app_stat"] as Dictionary<string, object>;
								if (inAppInfoJson.ContainsKey("game_start_time"))
								{
									SetGameStartTime(Convert.ToDouble(inAppInfoJson["game_start_time"]));
								}
								if (inAppInfoJson.ContainsKey("last_in_app_time"))
								{
									SetLastInAppTime(Convert.ToDouble(inAppInfoJson["last_in_app_time"]));
								}
							}
							else
							{
								//If no record saved for User's in app check, set GameStart Time now but Last InApp time as 0 as player has not made any IAP
								mGameStartTime = SCGameTimeManager.Instance().GetCurrentTime();
								mLastInAppTime = 0;
							}
							
							// Unlike most collections above, these are emptied only when their key
							// is present. When completed_offer_pack, viewed_offer_pack,
							// gift_sent_hlpr or goal_acheived_list is missing, the existing
							// contents stay. Ids are taken with an as-cast, so a non-string entry
							// is stored as null.
							if (detailsJson.ContainsKey("completed_offer_pack"))
							{
								mCompletedOfferPack.Clear();
								mCompletedOfferPack.TrimExcess();
								
								List<object> offerPackJson = detailsJson["completed_offer_pack"] as List<object>;
								for (int i = 0; i < offerPackJson.Count; ++i)
								{
									// add each offer pack ids
									mCompletedOfferPack.Add(offerPackJson[i] as string);
								}
							}

							if (detailsJson.ContainsKey("viewed_offer_pack"))
							{
								mViewedOfferPack.Clear();
								mViewedOfferPack.TrimExcess();
								
								List<object> offerPackJson = detailsJson["viewed_offer_pack"] as List<object>;
								for (int i = 0; i < offerPackJson.Count; ++i)
								{
									// add each offer pack ids
									mViewedOfferPack.Add(offerPackJson[i] as string);
								}
							}
							
							if (detailsJson.ContainsKey("gift_sent_hlpr"))
							{
								mGiftSentHelperList.Clear();
								mGiftSentHelperList.TrimExcess();
								
								List<object> offerPackJson = detailsJson["gift_sent_hlpr"] as List<object>;
								for (int i = 0; i < offerPackJson.Count; ++i)
								{
									mGiftSentHelperList.Add(offerPackJson[i] as string);
								}
							}
							
							// Offer pack start times are not cleared first, and each entry maps
							// pack_id to a start_time read as a double.
							if (detailsJson.ContainsKey("offer_pack_start_time"))
							{
								List<object> startTimesJson = detailsJson["offer_pack_start_time"] as List<object>;
								for (int i = 0; i < startTimesJson.Count; ++i)
								{
									Dictionary<string, object> thisJson = startTimesJson[i] as Dictionary<string, object>;
									mOfferPackStartTimeList.Add(thisJson["pack_id"] as string, Convert.ToDouble(thisJson["start_time"]));
								}
							}
							
							// Each star-up counter is read on its own, so a partial star_up_state
							// section updates only the counts it contains.
							if (detailsJson.ContainsKey("star_up_state"))
							{
								Dictionary<string, object> starUpJson = detailsJson["star_up_state"] as Dictionary<string, object>;
								if (starUpJson.ContainsKey("ins_tables"))
								{
									mStarUpState.mInstalledTableCount = Convert.ToInt32(starUpJson["ins_tables"]);
								}
								if (starUpJson.ContainsKey("ins_rest_deco_cnt"))
								{
									mStarUpState.mInstalledRestDecoCount = Convert.ToInt32(starUpJson["ins_rest_deco_cnt"]);
								}
								if (starUpJson.ContainsKey("ins_kitc_deco_cnt"))
								{
									mStarUpState.mInstalledKitcDecoCount = Convert.ToInt32(starUpJson["ins_kitc_deco_cnt"]);
								}
								if (starUpJson.ContainsKey("ins_farm_deco_cnt"))
								{
									mStarUpState.mInstalledFarmDecoCount = Convert.ToInt32(starUpJson["ins_farm_deco_cnt"]);
								}
								if (starUpJson.ContainsKey("ins_garden_deco_cnt"))
								{
									mStarUpState.mInstalledGardenDecoCount = Convert.ToInt32(starUpJson["ins_garden_deco_cnt"]);
								}
								if (starUpJson.ContainsKey("hired_chef_cnt"))
								{
									mStarUpState.mHiredCheffCount = Convert.ToInt32(starUpJson["hired_chef_cnt"]);
								}
								if (starUpJson.ContainsKey("added_friends_cnt"))
								{
									mStarUpState.mAddedFriendCount = Convert.ToInt32(starUpJson["added_friends_cnt"]);
								}
								if (starUpJson.ContainsKey("unlocked_terr_cnt"))
								{
									mStarUpState.mUnlockedTerrainPlotsCount = Convert.ToInt32(starUpJson["unlocked_terr_cnt"]);
								}
							}
							if (detailsJson.ContainsKey("offer_pack_info"))
							{
								// The current offer store is removed before a new SCOfferStore
								// replaces it, and only when offer_pack_info is present. Without
								// that key, the existing store stays in place.
								RemoveInAppOfferInfo();
								
								mInAppOfferInfo = new SCOfferStore();
								Dictionary<string, object> offerPackInfoJson = detailsJson["offer_pack_info"] as Dictionary<string, object>;
								mInAppOfferInfo.InitFromJSON(offerPackInfoJson);
							}
							// Each sub-object below is loaded in place, and only if its field is
							// already non-null. When the field is null the saved section is
							// skipped silently, so these objects must exist before this method
							// runs for their data to be restored.
							if (detailsJson.ContainsKey("cmpltd_iap_ofr_inf") && mCompletedIAPOfferInfo != null)
							{
								Dictionary<string, object> completeIAPOfferInfoJson = detailsJson["cmpltd_iap_ofr_inf"] as Dictionary<string, object>;
								mCompletedIAPOfferInfo.LoadFromJson(completeIAPOfferInfoJson);
							}							
							if (detailsJson.ContainsKey("booster_pck_inf"))
							{
								Dictionary<string, object> boosterInfoJson = detailsJson["booster_pck_inf"] as Dictionary<string, object>;
								if (mBoosterPackInfo != null)
								{
									mBoosterPackInfo.LoadFromJson(boosterInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("ordr_dlvry_inf"))
							{
								Dictionary<string, object> orderDeliveryOfferInfoJson = detailsJson["ordr_dlvry_inf"] as Dictionary<string, object>;
								if (mOrderDeliveryOfferInfo != null)
								{
									mOrderDeliveryOfferInfo.LoadFromJson(orderDeliveryOfferInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("prsnl_ofr_pck"))
							{
								Dictionary<string, object> persoonalOfferInfoJson = detailsJson["prsnl_ofr_pck"] as Dictionary<string, object>;
								if (mPersonalOfferPackInfo != null)
								{
									mPersonalOfferPackInfo.InitFromJSON(persoonalOfferInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("cmb_ofr_pck"))
							{
								Dictionary<string, object> comboOfferInfoJson = detailsJson["cmb_ofr_pck"] as Dictionary<string, object>;
								if (mComboOfferPackInfo != null)
								{
									mComboOfferPackInfo.InitFromJSON(comboOfferInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("dly_m_bst_pck_inf"))
							{
								Dictionary<string, object> mysteryBoosterInfoJson = detailsJson["dly_m_bst_pck_inf"] as Dictionary<string, object>;
								if (mMysteryBoosterPackInfo != null)
								{
									mMysteryBoosterPackInfo.LoadFromJson(mysteryBoosterInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("dly_m_rwd_itm_inf"))
							{
								Dictionary<string, object> rewardItemInfoJson = detailsJson["dly_m_rwd_itm_inf"] as Dictionary<string, object>;
								if (mMysteryRewardItemInfo != null)
								{
									mMysteryRewardItemInfo.LoadFromJson(rewardItemInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("vid_ad_itm_rwd_inf"))
							{
								Dictionary<string, object> rewardVideoAdItemInfoJson = detailsJson["vid_ad_itm_rwd_inf"] as Dictionary<string, object>;
								if (mVideoAdItemRewardInfo != null)
								{
									mVideoAdItemRewardInfo.LoadFromJson(rewardVideoAdItemInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("pp_inf"))
							{
								Dictionary<string, object> poolPartyInfoJson = detailsJson["pp_inf"] as Dictionary<string, object>;
								if (mPoolPartyInfo != null)
								{
									mPoolPartyInfo.LoadFromJson(poolPartyInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("prk_lot_inf"))
							{
								Dictionary<string, object> parkingLotInfoJson = detailsJson["prk_lot_inf"] as Dictionary<string, object>;
								if (mParkingLotInfo != null)
								{
									mParkingLotInfo.LoadFromJson(parkingLotInfoJson);
								}
							}
							
							if (detailsJson.ContainsKey("ordr_dlvry_inf"))
							{
								Dictionary<string, object> freeOrderDeliveryJson = detailsJson["ordr_dlvry_inf"] as Dictionary<string, object>;
								if (mOrderDeliveryOfferInfo != null)
								{
									mOrderDeliveryOfferInfo.LoadFromJson(freeOrderDeliveryJson);
								}
							}
							
							// Completed chef challenge and daily calendar event ids are plain
							// integers in a JSON array, and both collections are emptied before
							// they are filled.
							mCompletedChefChallengeEventIds.Clear();
							if (detailsJson.ContainsKey("chf_chall_comp_evnt_id"))
							{
								List<object> completedEventIdJson = detailsJson["chf_chall_comp_evnt_id"] as List<object>;
								for (int i = 0; i < completedEventIdJson.Count; i++)
								{
									mCompletedChefChallengeEventIds.Add(Convert.ToInt32(completedEventIdJson[i]));
								}
							}
							
							mCompletedDailyCalendarEventIds.Clear();
							if (detailsJson.ContainsKey("dly_cal_comp_evnt_id"))
							{
								List<object> evntIdJson = detailsJson["dly_cal_comp_evnt_id"] as List<object>;
								for (int i = 0; i < evntIdJson.Count; i++)
								{
									mCompletedDailyCalendarEventIds.Add(Convert.ToInt32(evntIdJson[i]));
								}
							}

							// Shown and viewed booster pack ids are cleared and trimmed before
							// being refilled from their arrays.
							mShownBoosterPackIds.Clear();
							mShownBoosterPackIds.TrimExcess();							
							if (detailsJson.ContainsKey("shwn_boost_pck_ids"))
							{
								List<object> packTypesJson = detailsJson["shwn_boost_pck_ids"] as List<object>;
								for (int i = 0; i < packTypesJson.Count; ++i)
								{									
									mShownBoosterPackIds.Add(Convert.ToInt32(packTypesJson[i]));
								}
							}

							mViewedBoosterPackIds.Clear();
							mViewedBoosterPackIds.TrimExcess();							
							if (detailsJson.ContainsKey("viewed_boost_pck_ids"))
							{
								List<object> packTypesJson = detailsJson["viewed_boost_pck_ids"] as List<object>;
								for (int i = 0; i < packTypesJson.Count; ++i)
								{									
									mViewedBoosterPackIds.Add(Convert.ToInt32(packTypesJson[i]));
								}
							}
							
							// Cuisine intro ids are not cleared first, so ids from this save are
							// added to any already held.
							if (detailsJson.ContainsKey("cuisine_intro_shown_ids"))
							{
								List<object> cuisineTypesJson = detailsJson["cuisine_intro_shown_ids"] as List<object>;
								for (int i = 0; i < cuisineTypesJson.Count; ++i)
								{									
									mCuisineIntroShownIds.Add(Convert.ToInt32(cuisineTypesJson[i]));
								}
							}
							
							if (detailsJson.ContainsKey("goal_acheived_list"))
							{
								mGoalAcheivedInfoList.Clear();
								mGoalAcheivedInfoList.TrimExcess();
								
								SCGoalAcheivedInfo tempGoalInfo;
								List<object> goalInfoListObjs = detailsJson["goal_acheived_list"] as List<object>;
								for (int i = 0; i < goalInfoListObjs.Count; i++)
								{
									// A new goal info is created for every entry. A missing type
									// or star leaves that member at whatever SCGoalAcheivedInfo's
									// constructor sets.
									tempGoalInfo = new SCGoalAcheivedInfo();									
									
									Dictionary<string, object> goalInfoListObj = goalInfoListObjs[i] as Dictionary<string, object>;
									
									if (goalInfoListObj.ContainsKey("type"))
									{
										tempGoalInfo.mGoalType = goalInfoListObj["type"] as string;
									}
									
									if (goalInfoListObj.ContainsKey("star"))
									{
										tempGoalInfo.mStarValue = Convert.ToInt32(goalInfoListObj["star"]);
									}
									
									mGoalAcheivedInfoList.Add(tempGoalInfo);
								}
							}
							
							// Chef store purchases and sells are keyed by the item id each
							// SCTransactionInfo reports after loading. A repeated item id makes
							// Dictionary.Add throw ArgumentException.
							mChefStorePurchaseInfos = new Dictionary<int, SCTransactionInfo>();
							if (detailsJson.ContainsKey("chf_str_prch_infos"))
							{
								List<object> infoJsons = detailsJson["chf_str_prch_infos"] as List<object>;
								for (int i = 0; i < infoJsons.Count; ++i)
								{
									SCTransactionInfo newTransInfo = new SCTransactionInfo();
									newTransInfo.LoadFromJson(infoJsons[i] as Dictionary<string, object>);
									mChefStorePurchaseInfos.Add(newTransInfo.GetItemID(), newTransInfo);
								}
							}
							
							mChefStoreSellInfos = new Dictionary<int, SCTransactionInfo>();
							if (detailsJson.ContainsKey("chf_str_sell_infos"))
							{
								List<object> infoJsons = detailsJson["chf_str_sell_infos"] as List<object>;
								for (int i = 0; i < infoJsons.Count; ++i)
								{
									SCTransactionInfo newTransInfo = new SCTransactionInfo();
									newTransInfo.LoadFromJson(infoJsons[i] as Dictionary<string, object>);
									mChefStoreSellInfos.Add(newTransInfo.GetItemID(), newTransInfo);
								}
							}
							
							// Event infos are rebuilt as a new Dictionary keyed by GetID after
							// each LoadFromJson.
							mUserEventInfos = new Dictionary<int, SCUserEventInfo>();
							if (detailsJson.ContainsKey("evnt_infs"))
							{
								List<object> infoJsons = detailsJson["evnt_infs"] as List<object>;
								for (int i = 0; i < infoJsons.Count; ++i)
								{
									SCUserEventInfo newInfo = new SCUserEventInfo();
									newInfo.LoadFromJson(infoJsons[i] as Dictionary<string, object>);
									mUserEventInfos.Add(newInfo.GetID(), newInfo);
								}
							}
							
							// Each plot entry needs both plt_id and cnt_dur; the duration is read
							// as a double.
							mReducedPlotConstructionTimeList.Clear();
							if (detailsJson.ContainsKey("plot_infos"))
							{
								List<object> plotInfoJsons = detailsJson["plot_infos"] as List<object>;
								for (int i = 0; i < plotInfoJsons.Count; ++i)
								{
									Dictionary<string, object> thisJson = plotInfoJsons[i] as Dictionary<string, object>;
									mReducedPlotConstructionTimeList.Add(Convert.ToInt32(thisJson["plt_id"]), Convert.ToDouble(thisJson["cnt_dur"]));
								}
							}
							
							// Example: a save with has_made_inapp 1 but no tot_inapp_cost_n leaves
							// the total at its reset value 0, so the sync call runs to rebuild it.
							// If the save held 4.99, no sync happens.
							if (HasMadeInApp() && mTotalCostOfAllInApp <= 0)
							{
								SyncInAppPurchaseDetails(string.Empty, 0, false, false);//to update total in app cost and count of inapp of current user
							}	
							
							// This runs after star_up_state has been applied, so it works from the
							// restored star-up counters.
							UpdatedStarUpGoals();//if loaded json is without star up goal info.
							
							// These two flags are written last: the freshly loaded state is marked
							// as not yet changed, and the once-only guard closes.
							mIsDataUpdated = false;							
							mIsLoaded = true;						
						}
					}
					else
					{
						// update level number
						if (detailsJson.ContainsKey("level"))
						{
							// The friend branch runs on every call and resets nothing first. A key
							// missing from one friend's save therefore leaves the value from the
							// friend loaded before in the mFriend* field.
							mFriendLevelNumber = Convert.ToUInt32(detailsJson["level"]);
						}
						// update star number
						if (detailsJson.ContainsKey("star"))
						{
							mFriendStarRating = Convert.ToUInt32(detailsJson["star"]);
						}
						// update hasHiredThirdWaiter
						if(detailsJson.ContainsKey("has_hird_thrd_waitr"))
						{
							// The third-waiter flag uses the same numeric > 0 encoding as the
							// own-profile branch.
							mFriendHasHiredThirdWaiter = Convert.ToInt32(detailsJson["has_hird_thrd_waitr"])>0?true:false;
						}
						
						// update restaurant name
						if (detailsJson.ContainsKey("rest_name_e"))
						{
							// The restaurant name follows the same priority as the own-profile
							// branch: decoded rest_name_e first, then the localized default, then
							// the plain rest_name.
							string restaurantName = SCUtilities.Base64Decode(detailsJson["rest_name_e"] as string);
							mFriendRestaurantName = restaurantName;
						}
						else
						{
							string restaurantName = CLocalizationManager.Instance().GetLocalizedStringForKey(SC_DEFAULT_REST_NAME, string.Empty);
							mFriendRestaurantName = restaurantName;
							if (detailsJson.ContainsKey("rest_name"))
							{
								mFriendRestaurantName = detailsJson["rest_name"] as string;
							}
						}						
						
						// update Facebook Id
						if (detailsJson.ContainsKey("usr_fb_id"))
						{
							mFriendFacebookInfo.mFaceBookID = detailsJson["usr_fb_id"] as string;
						}						
						// update Facebook Name
						if (detailsJson.ContainsKey("usr_fb_name"))
						{
							// Here the name is decoded unconditionally, without the "=" check
							// applied in the own-profile branch.
							string userName = SCUtilities.Base64Decode(detailsJson["usr_fb_name"] as string);
							mFriendFacebookInfo.mFaceBookName = userName;
						}						
						// update Facebook Image
						if (detailsJson.ContainsKey("usr_fb_image"))
						{
							mFriendFacebookInfo.mFaceBookImage = detailsJson["usr_fb_image"] as string;
						}
						// update VIP level
						if (detailsJson.ContainsKey("vip_lvl"))
						{
							// Only the VIP level is copied for a friend; the friend branch reads
							// no other VIP values.
							mFriendVIPLevel = Convert.ToInt32(detailsJson["vip_lvl"]);
						}
					}
				}
			}
		}
	}
}
