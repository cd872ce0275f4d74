using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public partial class SCUserDetailsManager
	{
		public void SaveScoreInfoToJSONWriter( Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken )
		{
			if( mIsDataUpdated == true || 
				mIsSentToServer == true || 
				inOnlyUpdated == false )
			{
				Dictionary<string, object> userDetailsWriter = new Dictionary<string, object>();

				if(mRestaurantName == SC_DEFAULT_REST_NAME)
				{
					mRestaurantName = CLocalizationManager.Instance().
						GetLocalizedStringForKey(SC_DEFAULT_REST_NAME);
				}

				string encodedRestName = SCUtilities.Base64Encode(mRestaurantName);
								
				userDetailsWriter.Add("rest_name_e", encodedRestName);
				userDetailsWriter.Add( "coins", mCoinsCount );
				userDetailsWriter.Add( "cash", mCashCount );
				userDetailsWriter.Add( "goodies", mGoodiesCount );
				userDetailsWriter.Add( "purchased_goodies", mPurchasedGoodies );
				userDetailsWriter.Add( "xp", mXPCount );
				userDetailsWriter.Add( "star", (int)mStarRating );
				userDetailsWriter.Add( "level", (int)mLevelNumber );
				userDetailsWriter.Add( "decor", (int)mDecorPoints );
				userDetailsWriter.Add( "vip_pts", mVIPPoints );
				userDetailsWriter.Add( "vip_lvl", mVIPLevel );

				userDetailsWriter.Add( "vip_st", mVIPStartTime );
				userDetailsWriter.Add( "vip_dur", mVIPDuration );
				userDetailsWriter.Add( "vip_hs_iap_calc", mHasCalculatedAllIAPForVIP ); 

				userDetailsWriter.Add( "vip_intr_btn_tap", mHasTappedVIPIntroButtonOnce ); 
				userDetailsWriter.Add( "vip_reward_collected", SCVIPManager.Instance.IsVIPRewardCollected() ); 
				userDetailsWriter.Add( "vip_mb_coins", SCVIPManager.Instance.GetMoneyBackCoins() ); 
				userDetailsWriter.Add( "vip_mb_cash", SCVIPManager.Instance.GetMoneyBackCash() ); 
				userDetailsWriter.Add( "vip_mb_goodies", SCVIPManager.Instance.GetMoneyBackGoodies() ); 
				userDetailsWriter.Add( "vip_mb_chefhats", SCVIPManager.Instance.GetMoneyBackChefHats() ); 
				userDetailsWriter.Add( "vip_pnt_crd", SCVIPManager.Instance.GetVIPPointsToCredit() ); 
				userDetailsWriter.Add( "vip_dur_crd", SCVIPManager.Instance.GetVIPDurationToCredit() ); 
				userDetailsWriter.Add( "vip_boost_iap", SCVIPManager.Instance.GetIsBoosterIAP() ); 
				userDetailsWriter.Add( "vip_boost_iap_extnd", SCVIPManager.Instance.GetHasBoosterPackExtended() ); 

				userDetailsWriter.Add( "max_limit_of_goodies", mMaxLimitOfGoodies ); 

				userDetailsWriter.Add( "goodies_start_time", mGoodiesRefillStartTime ); 
				userDetailsWriter.Add( "last_cash_cdt_time", mLastCashCreditAsGiftTime ); 
				userDetailsWriter.Add( "shown_login_bonus_text", mHasShownLoginBonusText ); 				
				userDetailsWriter.Add( "can_rate_app", mCanRateApp ); 
				userDetailsWriter.Add( "is_logged_in_fb", mIsLoggedInToFB );
				userDetailsWriter.Add( "shn_res_lke_dlg", mHasShownRestaurantLikeDialog );

				userDetailsWriter.Add( "chef_circle_gift_day", mCurrentDayForChefCircleGift );
				userDetailsWriter.Add( "inapp_product_fetch_day", mInAppPurchaseProductFetchDay );
				userDetailsWriter.Add( "chef_circle_gift_count", mCurrentGiftSentCount );

				userDetailsWriter.Add( "regis_gift_received_count", mRegisteredGiftReceivedCount );
				userDetailsWriter.Add( "regis_req_received_count", mRegisteredRequestReceivedCount );

				userDetailsWriter.Add( "actl_fb_frd_cnt", mFacebookFriendCount ); 
				userDetailsWriter.Add( "fb_friend_count", mTotalFriendCount ); 
				userDetailsWriter.Add( "has_made_inapp", mHasMadeInApp ); 
				userDetailsWriter.Add( "has_made_subsc_inapp", mHasMadeSubscriptionInApp ); 
				userDetailsWriter.Add( "tot_inapp_cost_n", mTotalCostOfAllInApp ); 
				userDetailsWriter.Add( "last_inapp_cost", mCostOfLastInApp ); 

				userDetailsWriter.Add( "ad_hide_duration", mAdHideDuration ); 
				userDetailsWriter.Add( "shw_cb_ads", mShowChatboostAds ); 
				userDetailsWriter.Add( "shw_fb_interstitial", mShowFbInterstitialAds ); 

				userDetailsWriter.Add( "fb_lk_dlg_cnt", mFBLikeDialogShowCount ); 
				userDetailsWriter.Add( "shw_fb_lk_dlg_upd", mShowFBLikeDialogOnUpdate ); 

				userDetailsWriter.Add( "gard_unlck_for_goody_limit", mUseGardenRestGoodiesMaxLimit ); 
				userDetailsWriter.Add( "cat_unlck_inc_max_gody_lmt", mUseCaterUnlkGodyMaxLimit ); 
				userDetailsWriter.Add( "fb_frd_add_inc_max_gody_lmt", mUseFBFriendAddGodyMaxLimit ); 

				userDetailsWriter.Add( "ord_now_brk_strt_tim", mOrderNowBreakStartTime ); 
				userDetailsWriter.Add( "ord_now_state", mOrderNowState ); 
				userDetailsWriter.Add( "ord_now_ordered_item", mOrderedItem ); 
				userDetailsWriter.Add( "ord_now_free_ser_count", mFreeServiceCount ); 
				userDetailsWriter.Add( "rest_lks", mRestaurantLikes ); 
				userDetailsWriter.Add( "rest_lks_by_bot", mRestaurantLikesByBot ); 
				userDetailsWriter.Add( "bot_rest_lks", mBotRestaurantLikes ); 
				userDetailsWriter.Add( "rest_lke_lvl", mRestaurantLikeLevel ); 
				userDetailsWriter.Add( "dly_bonus_login_time", mDailyBonusLoginTime ); 
				userDetailsWriter.Add( "dly_bonus_conse_login_cnt", mConsecutiveLoginCount ); 
				userDetailsWriter.Add( "dly_bonus_credited", mIsDailyBonusCredited ); 
				userDetailsWriter.Add( "dly_bonus_rnd_gft_tap", mIsDailyBonusRandomGiftTapped ); 
				userDetailsWriter.Add( "is_lvl_up", mHasTappedLevelUpDialog ); 

				userDetailsWriter.Add( "str_ref_itm_rm_cnt", mStorageRefrigeratorItemRemoveCount ); 

				userDetailsWriter.Add( "shw_new_gft_icon", mShouldShowNewGiftIcon ); 
				userDetailsWriter.Add( "shw_new_hlp_req_icon", mShouldShowNewHelpRequestIcon ); 

				userDetailsWriter.Add( "dly_m_chk", mCheckForMysteryReward ); 
				userDetailsWriter.Add( "dly_m_rwd_typ", mMysteryRewardType ); 

				userDetailsWriter.Add( "curr_ver_no", mCurrVersionNum ); 

				userDetailsWriter.Add( "lvl_sesns",mLevelSessions);
				userDetailsWriter.Add( "vistor_cnt_tdy", mVisitorsCntForTody ); 
				userDetailsWriter.Add( "vistor_cnt_wek", mVisitorsCntForWeek ); 
				userDetailsWriter.Add( "vistor_cnt_all", mVisitorsCntOverAll ); 

				userDetailsWriter.Add( "vng_ad_tim", mVungleAddTime ); 
				userDetailsWriter.Add( "vng_ad_cnt_per_day", mVungleAddCount ); 

				userDetailsWriter.Add( "tpjy_ad_cnt_per_day", mTapjoyAdCount ); 
				userDetailsWriter.Add( "tj_ad_ofr_wal_tme", mTapjoyOfferWallTime ); 
				userDetailsWriter.Add( "tj_ad_ofr_wal_rwd_amt", mTapjoyOfferWallRewardAmount ); 
				userDetailsWriter.Add( "tpjy_viewed_ad_cnt", mTapjoyUserViewedAdCount ); 				
				userDetailsWriter.Add( "tpjy_ad_tim", mTapjoyAddTime ); 

				userDetailsWriter.Add( "lst_evnt_trig", mLastEventTriggered ); 

#if UNITY_ANDROID || UNITY_IPHONE
				userDetailsWriter.Add( "inapp_pur_num", mInAppPurchaseNumber ); 
				userDetailsWriter.Add( "supersonic_ad_tim", mSuperSonicAdTime ); 
				userDetailsWriter.Add( "supersonic_ad_cnt_per_day", mSuperSonicAdCount ); 
				userDetailsWriter.Add( "supersonic_str_ad_cnt_per_day", mSuperSonicStoreAdCount ); 
				userDetailsWriter.Add( "fb_rwd_vid_cnt_per_day", mFBRewardedVideoAdCount ); 
				userDetailsWriter.Add( "ad_mob_rwd_vid_cnt_per_day", mAdMobRewardedVideoAdCount ); 
#endif

				userDetailsWriter.Add( "prsnl_ofr_pck_tme", mPersonalOfferPackTime ); 
				userDetailsWriter.Add( "prsnl_ofr_pck_cnt", mPersonalOfferPackCount ); 

				userDetailsWriter.Add( "comp_cat_ord_cnt", mCompletedCateringOrderCount ); 
				userDetailsWriter.Add( "nw_intr_rec_unlk_lvl", mNewIntroRecipeUnlockLevel ); 
				userDetailsWriter.Add( "has_shwn_pic_evt", mHasShownPicnicCatEvent ); 
				userDetailsWriter.Add( "has_shwn_fb_alt_help_req", mHasShownFBLoginAlertForFstHelpReq ); 
				userDetailsWriter.Add( "curr_iap_pac_typ", mCurrIAPPackType ); 
				userDetailsWriter.Add( "has_hird_thrd_waitr", mHasHiredThirdWaiter ); 
				userDetailsWriter.Add( "chf_cir_has_new_hlpr", mHasAnyNewHelper ); 				
				userDetailsWriter.Add( "has_shn_chf_cir_inf_anm", mHasShownChefCircleInfoAnim ); 
				userDetailsWriter.Add( "is_reg_to_push_notif", mIsRegisteredToPushNotif ); 
				userDetailsWriter.Add( "str_zro_goal_intro", mIsStarZeroGoalIntroduced ); 				
				userDetailsWriter.Add( "fb_chf_str_slts_cnt", mFBChefStoreSlotsCount ); 
				userDetailsWriter.Add( "chf_str_plot_pur_amt", mChefStoreSpentForPlot ); 

				userDetailsWriter.Add( "appl_off_strt_tim", mApplianceOfferStartTime ); 
				userDetailsWriter.Add( "appl_freq_strt_tim", mApplianceFreqStartTime ); 
				userDetailsWriter.Add( "appl_off_seg_id", mApplianceOfferSegId ); 
				userDetailsWriter.Add( "appl_off_dura", mApplianceOfferDuration ); 

				userDetailsWriter.Add( "deco_off_strt_tim", mDecorativeOfferStartTime ); 
				userDetailsWriter.Add( "deco_freq_strt_tim", mDecorativeFreqStartTime ); 
				userDetailsWriter.Add( "deco_off_seg_id", mDecorativeOfferSegId ); 
				userDetailsWriter.Add( "deco_off_dura", mDecorativeOfferDuration ); 

				userDetailsWriter.Add( "fb_frd_chf_hat_cred_tim", mFBFriendChefHatCreditTime ); 
				userDetailsWriter.Add( "hnt_sys_spn_tim", mHintSystemSpawnTime ); 
				userDetailsWriter.Add( "pl_appl_hnt_spn_tim", mPlaceApplianceHintSpawnTime ); 
				userDetailsWriter.Add( "vip_hnt_spn_tim", mVIPHintSpawnTime ); 
				userDetailsWriter.Add( "pl_tbl_hnt_spn_tim", mPlaceTableHintSpawnTime ); 
				userDetailsWriter.Add( "unlk_plt_hnt_spn_tim", mUnlockPlotHintSpawnTime ); 
				userDetailsWriter.Add( "admy_trn_hnt_tim", mAcademyTrainingHintSpawnTime ); 
				userDetailsWriter.Add( "wrksp_upr_hnt_tim", mWorkshopHintSpawnTime ); 				
				userDetailsWriter.Add( "pl_appl_hnt_cnt", mPlaceApplicanceHintCount ); 
				userDetailsWriter.Add( "unlk_plt_hnt_cnt", mUnlockPlotHintCount ); 

				userDetailsWriter.Add( "ft_int_dlg_shwn", mFortuneHutIntroDialogShown ); 
				userDetailsWriter.Add( "ft_wait_to_coll", mFortuneHutWaitingToCollect ); 
				userDetailsWriter.Add( "ft_rwd_id", mFortuneHutRewardId ); 
				userDetailsWriter.Add( "ft_ri_gen_tme", mFortuneHutRewardGenerationTime ); 
				userDetailsWriter.Add( "ft_g_att_id", mFortuneHutGuyAttireId ); 

				userDetailsWriter.Add( "speedy_service_cnt", mSpeedyServingsCount); 
				userDetailsWriter.Add( "vid_ad_place", mVideoAdPlacement);
				userDetailsWriter.Add( "shd_shw_mat_hlp_req", mShouldShowMattHelpReq); 
				userDetailsWriter.Add( "has_cmp_mat_hlp_req", mHasCompletedMattHelpReq); 
				userDetailsWriter.Add( "has_shn_spl_evnt_anim", mHasShownSpecialGoalEventCloseAnim);
				userDetailsWriter.Add( "has_shn_dly_cal_cls_anim", mHasShownDailyCalendarCloseAnim);
				userDetailsWriter.Add( "has_shn_arr_one_rwd", mHasShownFortuneHutArrowForOneReward); 
				userDetailsWriter.Add( "has_shn_arr_two_rwd", mHasShownFortuneHutArrowForTwoReward); 

				userDetailsWriter.Add( "iap_p_coins", mInAppPurchasedCoins);
				userDetailsWriter.Add( "iap_p_cash", mInAppPurchasedCash);
				userDetailsWriter.Add( "iap_p_goodies", mInAppPurchasedGoodies);

				userDetailsWriter.Add( "shwn_ghst_slf", mShouldShowHalloweenGhostInSelf);
				userDetailsWriter.Add( "shwn_ghst_frnd", mShouldShowHalloweenGhostInFriend); 

				userDetailsWriter.Add( "ghst_time_slf", mGhostAppearedTimeInSelf); 
				userDetailsWriter.Add( "ghst_time_frnd", mGhostAppearedTimeInFriend); 

				userDetailsWriter.Add( "tut_schm_typ", mTutorialSchemaType); 

				userDetailsWriter.Add( "cf_ch_dif_lvl", mChefChallengeDifficultyLevel); 
				userDetailsWriter.Add( "cf_ch_es_ck_tm", mChefChallengeEasyCookTime); 
				userDetailsWriter.Add( "cf_ch_es_gr_tm", mChefChallengeEasyGrowTime); 
				userDetailsWriter.Add( "cf_ch_md_ck_tm", mChefChallengeMediumCookTime); 
				userDetailsWriter.Add( "cf_ch_md_gr_tm", mChefChallengeMediumGrowTime); 
				userDetailsWriter.Add( "cf_ch_hr_ck_tm", mChefChallengeHardCookTime); 
				userDetailsWriter.Add( "cf_ch_hr_gr_tm", mChefChallengeHardGrowTime); 

				userDetailsWriter.Add( "shwn_vip_intro_dlg", mShouldShowVIPSystemIntroDialog); 

				userDetailsWriter.Add( "shw_remy_cross_promo_btn", mShouldShowRemyCrossPromoBtn); 
				userDetailsWriter.Add( "remy_cross_promo_ply_stor_url", mRemyCrossPromoPlayStoreURL); 
				userDetailsWriter.Add( "remy_cross_promo_app_stor_url", mRemyCrossPromoAppStoreURL); 
				userDetailsWriter.Add( "remy_fb_gameroom_url", mRemyCrossPromoFacebookGameroomURL); 
				userDetailsWriter.Add( "remy_cross_promo_bg_image_url", mRemyCrossPromoBGImageURL); 
				userDetailsWriter.Add( "has_vst_remy_lnk", mHasVisitedRemyStoreLink); 
				userDetailsWriter.Add( "has_vwd_rmy_crs_promo", mHasViewedRemyCrossPromotion); 
				userDetailsWriter.Add( "rmy_crs_pro_seg_msg_id", mRemyCrossPromoSegMsgId); 

				userDetailsWriter.Add( "shw_admy_intro_dlg", mShouldShowAcademyIntroDlg); 
				userDetailsWriter.Add( "shd_rst_fort_hut_dis", mShouldResetFortuneHutDistribution); 
				userDetailsWriter.Add( "crd_rwds_fr_ads", mShouldCreditRewardForVideoAds); 
				userDetailsWriter.Add( "vid_rwd_typ", GetClaimVideoRewardType()); 
				userDetailsWriter.Add( "upgrde_ed_tm", mLastCharUpgradeEndTime); 

				userDetailsWriter.Add( "shw_wrksp_intro_dlg", mShouldShowWorkShopIntroDlg); 
				userDetailsWriter.Add( "chck_acdmy_achv", mUpdatePlayerDataOnAppUpdate); 
				userDetailsWriter.Add( "ent_upgrd_ed_tm", mLastEntityUpgradeEndTime); 
				userDetailsWriter.Add( "ply_typ_on_iap", mPlayerTypeOnToatalIAP); 

				userDetailsWriter.Add( "shw_pil_intro_dlg", mShouldShowTelraRaIntroDlg); 
				userDetailsWriter.Add( "pil_fre_ser_cnt", mPILJoeFreeServiceUsedCount); 

				userDetailsWriter.Add( "shw_thm_int_dlg", mShouldShowThemeIntroDialog); 
				userDetailsWriter.Add( "shw_rev_chf_chllng_int_dlg", mShouldShowRevChefChallengeIntroDlg); 

				userDetailsWriter.Add( "has_acpt_prvy_plcy", mHasPlayerAcceptedPrivaryPolicy); 
				userDetailsWriter.Add( "hs_svd_prvy_ply_accpt", mHasSavedPrivacyPolicyAcceptedState); 

				List<Dictionary<string, object>> chefHatsInfos = new List<Dictionary<string, object>>();
	
				foreach(KeyValuePair<int, int> pair in mChefHatsInfos)
				{	
					Dictionary<string, object> chefHatOwned = new Dictionary<string, object>();
					chefHatOwned.Add("id", pair.Key);
					chefHatOwned.Add("cnt", pair.Value);
					chefHatsInfos.Add(chefHatOwned);
				}
                
                userDetailsWriter.Add("chf_hat_infs", chefHatsInfos.ToArray());
                
                chefHatsInfos = new List<Dictionary<string, object>>();
                
                foreach(KeyValuePair<int, SCDistributionInfo> pair in mDistributionInfos)
                {
                    if(pair.Value != null)
                    {
    					Dictionary<string, object> distributionInfo = new Dictionary<string, object>();			
    					pair.Value.SaveToJSONWriter(distributionInfo);
    					chefHatsInfos.Add(distributionInfo);
                    }
				}

				userDetailsWriter.Add("distbns_infs", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();		
				foreach(SCRewardItemInfo chefHatRewardItemInfo in mFortuneHutRewardItemInfos)
				{
					Dictionary<string, object> chefHatOwned = new Dictionary<string, object>();
					chefHatRewardItemInfo.StartSaveToJSONWriter(chefHatOwned);
					chefHatRewardItemInfo.SaveToJSONWriter(chefHatOwned);
					chefHatRewardItemInfo.EndSaveToJSONWriter(chefHatOwned);
					chefHatsInfos.Add(chefHatOwned);
				}
				userDetailsWriter.Add("ft_ri_infs", chefHatsInfos.ToArray());


				chefHatsInfos = new List<Dictionary<string, object>>();		
				foreach(KeyValuePair<int, int> chefHatRewardItemInfo in mFortuneHutCurrencyTrialInfos)
				{
					Dictionary<string, object> chefHatOwned = new Dictionary<string, object>();
					chefHatOwned.Add("id", chefHatRewardItemInfo.Key);
					chefHatOwned.Add("cnt", chefHatRewardItemInfo.Value);
					chefHatsInfos.Add(chefHatOwned);
				}
				userDetailsWriter.Add("ft_c_t_is", chefHatsInfos.ToArray());



				chefHatsInfos = new List<Dictionary<string, object>>();	
				
				foreach(KeyValuePair<int, SCUserNativeAdInfo> pair in mNativeAdInfos)
				{
					if(pair.Value != null)
					{
						Dictionary<string, object> nativeAdInfo = new Dictionary<string, object>();
						pair.Value.SaveToJSONWriter(nativeAdInfo);
						chefHatsInfos.Add(nativeAdInfo);
					}
				}
				
				userDetailsWriter.Add("nad_infs", chefHatsInfos.ToArray());
				

				chefHatsInfos = new List<Dictionary<string, object>>();
				List<string> chefHatRewardItemInfo1 = new List<string>();	
				foreach(string playerID in mPreviouslyLikedPlayerGameIDs) 
				{
					Dictionary<string, object> chefHatOwned = new Dictionary<string, object>();
					chefHatOwned.Add("gm_id", playerID);
					chefHatsInfos.Add(chefHatOwned);
				}
				userDetailsWriter.Add("prv_lkd_plr_infs", chefHatsInfos.ToArray());

				if(mFBStarUpShareInfo != null)
				{
					Dictionary<string, object> fbStarUpInfo = new Dictionary<string, object>();		
					mFBStarUpShareInfo.SaveToJSONWriter(ref fbStarUpInfo);
					userDetailsWriter.Add("str_up_shr_inf", fbStarUpInfo);
				}

				userDetailsWriter.Add("usr_fb_id", mUserFacebookInfo.mFaceBookID);
				string encodedUserFBName = SCUtilities.Base64Encode(mUserFacebookInfo.mFaceBookName);
				userDetailsWriter.Add("usr_fb_name", encodedUserFBName);
				userDetailsWriter.Add("usr_fb_image", mUserFacebookInfo.mFaceBookImage);
				userDetailsWriter.Add("order_serve_count_for_note", mOrderServeCountForNote);
				userDetailsWriter.Add("redesign_coins_credited", mIsRedesignCoinsCredited);
				userDetailsWriter.Add("server_dn_credit_id", mLastServerDownCreditId);

				chefHatsInfos = new List<Dictionary<string, object>>();	
				
				
				foreach(KeyValuePair<uint, int> pair in mCollectibleMap )
				{
					Dictionary<string, object> collectiblesInfo = new Dictionary<string, object>();
					collectiblesInfo.Add("item", pair.Key);
					collectiblesInfo.Add("count", pair.Value);					
					chefHatsInfos.Add(collectiblesInfo);
				}

				userDetailsWriter.Add("collectibles", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();	

				for(int i = 0; i <= 4; i++)
				{
					Dictionary<string, object> countersInfo = new Dictionary<string, object>();
					countersInfo.Add("task_type", i );
					countersInfo.Add("count", SCCollectiblesConfigManager.Instance().GetCollectibleCount((SCCollectibleTasks) i ) );					
					countersInfo.Add("mstry_gft_count", SCCollectiblesConfigManager.Instance().GetMysteryGiftSelectedCount((SCCollectibleTasks) i ) );
					countersInfo.Add("gift_free", SCCollectiblesConfigManager.Instance().IsGiftFree((SCCollectibleTasks) i ) );
					countersInfo.Add("last_time", SCCollectiblesConfigManager.Instance().GetCollectibibleTime((SCCollectibleTasks) i ) );
					countersInfo.Add("first_time", SCCollectiblesConfigManager.Instance().GetFirstFreeCollectibleTime((SCCollectibleTasks)i));
					countersInfo.Add("last_selected_time", SCCollectiblesConfigManager.Instance().GetGiftBoxSelectedTime((SCCollectibleTasks)i));
					countersInfo.Add("gift_skipped", SCCollectiblesConfigManager.Instance().GetLastGiftBoxSkipped((SCCollectibleTasks)i));
					chefHatsInfos.Add(countersInfo);
				}

				userDetailsWriter.Add("collectibles_counters", chefHatsInfos);			
				userDetailsWriter.Add("Collectible_to_be_Collected" , SCCollectiblesConfigManager.Instance().GetCollectibleToBeCollectedId());
				userDetailsWriter.Add("Collectible_amount" , SCCollectiblesConfigManager.Instance().GetCollectibleToBeCollectedAmount());
				userDetailsWriter.Add("is_dly_login" , SCCollectiblesConfigManager.Instance().IsCollectibleDailyLoginReward());

				chefHatsInfos = new List<Dictionary<string, object>>();	
				
				foreach(KeyValuePair<int, int> applianceOfferInfo in mApplianceOfferInfo)
				{
					Dictionary<string, object> applianceInfo = new Dictionary<string, object>();
					applianceInfo.Add("itm_id", applianceOfferInfo.Key);
					applianceInfo.Add("perc", applianceOfferInfo.Value);
					chefHatsInfos.Add(applianceInfo);
				}
				
				userDetailsWriter.Add("appl_offr", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();	
				
				foreach(KeyValuePair<int, int> decorativeOfferInfo in mDecorativeOfferInfo)
				{
					Dictionary<string, object> decorationInfo = new Dictionary<string, object>();
					decorationInfo.Add("itm_id", decorativeOfferInfo.Key);
					decorationInfo.Add("perc", decorativeOfferInfo.Value);
					chefHatsInfos.Add(decorationInfo);
				}
				
				userDetailsWriter.Add("deco_offr", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(KeyValuePair<string, double> giftSentFriendInfo in mGiftSentFriendList)
				{
					Dictionary<string, object> giftSentInfo = new Dictionary<string, object>();
					giftSentInfo.Add("usr_fb_id", giftSentFriendInfo.Key);
					giftSentInfo.Add("usr_sent_time", giftSentFriendInfo.Value);					
					chefHatsInfos.Add(giftSentInfo);
				}

				userDetailsWriter.Add("gift_sent_info", chefHatsInfos.ToArray());

				chefHatRewardItemInfo1 = new List<string>();	
				foreach(string fbID in mGiftSentHelperList)
				{
					chefHatRewardItemInfo1.Add(fbID);
				}
				userDetailsWriter.Add("gift_sent_hlpr", chefHatRewardItemInfo1.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(KeyValuePair<string, double> requestedToFriendInfo in mRequestedToFriendList)
				{
					Dictionary<string, object> requestedToFriend = new Dictionary<string, object>();
					requestedToFriend.Add("usr_fb_id", requestedToFriendInfo.Key);
					requestedToFriend.Add("usr_sent_time", requestedToFriendInfo.Value);					
					chefHatsInfos.Add(requestedToFriend);
				}

				userDetailsWriter.Add("fb_requset_info", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(KeyValuePair<string, double> addFriendRequestInfo in mAddFriendRequestIdList)
				{
					Dictionary<string, object> addFriendRequest = new Dictionary<string, object>();
					addFriendRequest.Add("request_id", addFriendRequestInfo.Key);
					addFriendRequest.Add("request_sent_time", addFriendRequestInfo.Value);					
					chefHatsInfos.Add(addFriendRequest);
				}

				userDetailsWriter.Add("add_friend_requset_info", chefHatsInfos.ToArray());
				
			
				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(KeyValuePair<string, SCUserAchievementInfo> pair in mAchievementInfos)
				{
					if(pair.Value != null)
					{
						Dictionary<string, object> achievementInfo = new Dictionary<string, object>();
						pair.Value.SaveToJSONWriter(ref achievementInfo);
						chefHatsInfos.Add(achievementInfo);
					}
				}
				userDetailsWriter.Add("achievement_infos", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();	
				
				foreach(KeyValuePair<int, SCUserFBRewardInfo> pair in mUserFBRewardInfos)
				{
					if(pair.Value != null)
					{
						Dictionary<string, object> fbrewardInfo = new Dictionary<string, object>();			
						pair.Value.SaveToJSONWriter(ref fbrewardInfo);
						chefHatsInfos.Add(fbrewardInfo);
					}
				}

				userDetailsWriter.Add("fb_rwd_infs", chefHatsInfos.ToArray());				

				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(int id in mClaimedSpecialRewardIds)
				{
					Dictionary<string, object> specialRewardInfo = new Dictionary<string, object>();
					specialRewardInfo.Add("id", id);	
					chefHatsInfos.Add(specialRewardInfo);
				}

				userDetailsWriter.Add("spl_rwd_infs", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(KeyValuePair<int, double> specialEventGoalInfo in mSpecialEventGoalIdList)
				{
					Dictionary<string, object> specialEventGoalId = new Dictionary<string, object>();
					specialEventGoalId.Add("id", specialEventGoalInfo.Key);
					specialEventGoalId.Add("start_time", specialEventGoalInfo.Value);					
					chefHatsInfos.Add(specialEventGoalId);
				}
				userDetailsWriter.Add("spl_evnt_gol_ids",chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(KeyValuePair<int, double> dailyChallengeGoalInfo in mDailyChallengeGoalIdList)
				{
					Dictionary<string, object> dailyChallengeGoalId = new Dictionary<string, object>();
					dailyChallengeGoalId.Add("id", dailyChallengeGoalInfo.Key);
					dailyChallengeGoalId.Add("start_time", dailyChallengeGoalInfo.Value);					
					chefHatsInfos.Add(dailyChallengeGoalId);
				}
				userDetailsWriter.Add("daily_challenge_gol_ids",chefHatsInfos.ToArray());


				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(KeyValuePair<int, int> SpecialEventDecorItem in mSpecialEventDecorItemList)
				{
					Dictionary<string, object> decorationInfo = new Dictionary<string, object>();
					decorationInfo.Add("id", SpecialEventDecorItem.Key);
					decorationInfo.Add("lvl", SpecialEventDecorItem.Value);
					chefHatsInfos.Add(decorationInfo);
				}

				userDetailsWriter.Add("spl_evnt_decor_ids",chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(KeyValuePair<int, int> dailyChallengeDecorItem in mDailyChallengeDecorItemList)
				{
					Dictionary<string, object> decorationInfo = new Dictionary<string, object>();
					decorationInfo.Add("id", dailyChallengeDecorItem.Key);
					decorationInfo.Add("lvl", dailyChallengeDecorItem.Value);
					chefHatsInfos.Add(decorationInfo);
				}

				userDetailsWriter.Add("daily_challenge_decor_ids",chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(KeyValuePair<string, SCRandomGiftInfo> randGift in mSocialRandomGiftInfos)
				{
					Dictionary<string, object> decorationInfo = new Dictionary<string, object>();
					randGift.Value.SaveToJSONWriter(decorationInfo);
					chefHatsInfos.Add(decorationInfo);
				}

				userDetailsWriter.Add("scl_rand_gft_infs",chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();

				foreach(SCRequestHelperInfo reqHelperInfo in mReqHelperInfo)
				{
					Dictionary<string, object> requestHelperInfo = new Dictionary<string, object>();
					reqHelperInfo.SaveToJSONWriter(requestHelperInfo);					
					chefHatsInfos.Add(requestHelperInfo);
				}
				userDetailsWriter.Add("req_helpr_info",chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();
				foreach(SCCateringHelperSendGiftInfo cateringHelperInfo in mCateringHelperSendGiftInfoList)
				{
					Dictionary<string, object> cateringHelperInfos = new Dictionary<string, object>();
					cateringHelperInfo.SaveToJsonWriter(cateringHelperInfos);					
					chefHatsInfos.Add(cateringHelperInfos);
				}
				userDetailsWriter.Add("cat_hlp_snd_gft_inf",chefHatsInfos.ToArray());


				Dictionary<string, object> gameStartInAppInfo = new Dictionary<string, object>();

				gameStartInAppInfo.Add("game_start_time", mGameStartTime);	
				gameStartInAppInfo.Add("last_in_app_time", mLastInAppTime);	
				userDetailsWriter.Add("in_app_stat", gameStartInAppInfo);
				
				chefHatRewardItemInfo1 = new List<string>();
				foreach(string completedItemPack in mCompletedOfferPack)
				{
					chefHatRewardItemInfo1.Add(completedItemPack);
				}
				userDetailsWriter.Add("completed_offer_pack", chefHatRewardItemInfo1.ToArray());

				chefHatRewardItemInfo1 = new List<string>();
				foreach(string viewedOfferPack in mViewedOfferPack)
				{
					chefHatRewardItemInfo1.Add(viewedOfferPack);
				}
				userDetailsWriter.Add("viewed_offer_pack", chefHatRewardItemInfo1.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(KeyValuePair<string,double> offerPackStartTime in mOfferPackStartTimeList)
				{
					Dictionary<string, object> offerpackInfo = new Dictionary<string, object>();
					offerpackInfo.Add("pack_id", offerPackStartTime.Key);
					offerpackInfo.Add("start_time", offerPackStartTime.Value);					
					chefHatsInfos.Add(offerpackInfo);
				}
				userDetailsWriter.Add("offer_pack_start_time",chefHatsInfos.ToArray());


				Dictionary<string, object> starUpState = new Dictionary<string, object>();
				starUpState.Add( "ins_tables", mStarUpState.mInstalledTableCount);
				starUpState.Add( "ins_rest_deco_cnt", mStarUpState.mInstalledRestDecoCount);
				starUpState.Add( "ins_kitc_deco_cnt", mStarUpState.mInstalledKitcDecoCount);
				starUpState.Add( "ins_farm_deco_cnt", mStarUpState.mInstalledFarmDecoCount);
				starUpState.Add( "ins_garden_deco_cnt", mStarUpState.mInstalledGardenDecoCount);
				starUpState.Add( "hired_chef_cnt", mStarUpState.mHiredCheffCount);
				starUpState.Add( "added_friends_cnt", mStarUpState.mAddedFriendCount);
				starUpState.Add( "unlocked_terr_cnt", mStarUpState.mUnlockedTerrainPlotsCount);
				userDetailsWriter.Add( "star_up_state", starUpState);

				if(mInAppOfferInfo != null) 
				{
					Dictionary<string, object> offerPackInfo = new Dictionary<string, object>();
					
					mInAppOfferInfo.StartSaveToJSONWriter(offerPackInfo);
					mInAppOfferInfo.SaveToJSONWriter(offerPackInfo);
					mInAppOfferInfo.EndSaveToJSONWriter(offerPackInfo);

					userDetailsWriter.Add("offer_pack_info", offerPackInfo);
				}

				if(mCompletedIAPOfferInfo != null)
				{
					Dictionary<string, object> competedIapOfferInfo = new Dictionary<string, object>();		
					mCompletedIAPOfferInfo.SaveToJSONWriter(competedIapOfferInfo);
					userDetailsWriter.Add("cmpltd_iap_ofr_inf", competedIapOfferInfo);
				}

				if(mBoosterPackInfo != null)
				{
					Dictionary<string, object> boosterPackInfo = new Dictionary<string, object>();
					
					mBoosterPackInfo.StartSaveToJSONWriter(boosterPackInfo);
					mBoosterPackInfo.SaveToJSONWriter(boosterPackInfo);
					mBoosterPackInfo.EndSaveToJSONWriter(boosterPackInfo);

					userDetailsWriter.Add("booster_pck_inf", boosterPackInfo);
				}

				if(mOrderDeliveryOfferInfo != null && ( mOrderDeliveryOfferInfo.IsOfferActive() || mOrderDeliveryOfferInfo.IsActive()))                     
				{
					Dictionary<string, object> orderDeliveryOfferInfo = new Dictionary<string, object>();

					mOrderDeliveryOfferInfo.StartSaveToJSONWriter(orderDeliveryOfferInfo);
					mOrderDeliveryOfferInfo.SaveToJSONWriter(orderDeliveryOfferInfo);
					mOrderDeliveryOfferInfo.EndSaveToJSONWriter(orderDeliveryOfferInfo);

					userDetailsWriter.Add("ordr_dlvry_inf", orderDeliveryOfferInfo);
				}

				if(mPersonalOfferPackInfo != null) 					
				{
					Dictionary<string, object> personalOfferPackInfo = new Dictionary<string, object>();

					mPersonalOfferPackInfo.StartSaveToJSONWriter(personalOfferPackInfo);
					mPersonalOfferPackInfo.SaveToJSONWriter(personalOfferPackInfo);
					mPersonalOfferPackInfo.EndSaveToJSONWriter(personalOfferPackInfo);

					userDetailsWriter.Add("prsnl_ofr_pck", personalOfferPackInfo);
				}

				if(mComboOfferPackInfo != null)					
				{
					Dictionary<string, object> ComboOfferPackInfo = new Dictionary<string, object>();
						
					mComboOfferPackInfo.StartSaveToJSONWriter(ComboOfferPackInfo);
					mComboOfferPackInfo.SaveToJSONWriter(ComboOfferPackInfo);
					mComboOfferPackInfo.EndSaveToJSONWriter(ComboOfferPackInfo);

					userDetailsWriter.Add("cmb_ofr_pck", ComboOfferPackInfo);
				}

				if(mMysteryBoosterPackInfo != null)
				{
					Dictionary<string, object> MysteryBoosterPackInfo = new Dictionary<string, object>();
					
					mMysteryBoosterPackInfo.StartSaveToJSONWriter(MysteryBoosterPackInfo);
					mMysteryBoosterPackInfo.SaveToJSONWriter(MysteryBoosterPackInfo);
					mMysteryBoosterPackInfo.EndSaveToJSONWriter(MysteryBoosterPackInfo);
					
					userDetailsWriter.Add("dly_m_bst_pck_inf", MysteryBoosterPackInfo);
				}

				if(mMysteryRewardItemInfo != null)
				{
					Dictionary<string, object> mysteryRewardItemInfo = new Dictionary<string, object>();
					
					mMysteryRewardItemInfo.StartSaveToJSONWriter(mysteryRewardItemInfo);
					mMysteryRewardItemInfo.SaveToJSONWriter(mysteryRewardItemInfo);
					mMysteryRewardItemInfo.EndSaveToJSONWriter(mysteryRewardItemInfo);

					userDetailsWriter.Add("dly_m_rwd_itm_inf", mysteryRewardItemInfo);
				}

				if(mVideoAdItemRewardInfo != null)
				{
					Dictionary<string, object> videoAdItemRewardInfo = new Dictionary<string, object>();
					
					mVideoAdItemRewardInfo.StartSaveToJSONWriter(videoAdItemRewardInfo);
					mVideoAdItemRewardInfo.SaveToJSONWriter(videoAdItemRewardInfo);
					mVideoAdItemRewardInfo.EndSaveToJSONWriter(videoAdItemRewardInfo);

					userDetailsWriter.Add("vid_ad_itm_rwd_inf", videoAdItemRewardInfo);
				}


				if(mPoolPartyInfo != null)
				{
					Dictionary<string, object> poolPartyInfoWriter = new Dictionary<string, object>();
					mPoolPartyInfo.SaveToJSONWriter(poolPartyInfoWriter);
					userDetailsWriter.Add("pp_inf", poolPartyInfoWriter);
				}
				if(mParkingLotInfo != null)
				{
					Dictionary<string, object> parkingLotInfo = new Dictionary<string, object>();
					mParkingLotInfo.SaveToJSONWriter(parkingLotInfo);
					userDetailsWriter.Add("prk_lot_inf", parkingLotInfo);
				}

				List<int> temporaryBoosterPackInfos = new List<int>();
				
				foreach(int boosterPackId in mShownBoosterPackIds)
				{
					temporaryBoosterPackInfos.Add(boosterPackId);
				}
				userDetailsWriter.Add("shwn_boost_pck_ids", temporaryBoosterPackInfos.ToArray());

				temporaryBoosterPackInfos = new List<int>();
				
				foreach(int id in mCompletedChefChallengeEventIds)
				{
					temporaryBoosterPackInfos.Add(id);
				}

				userDetailsWriter.Add("chf_chall_comp_evnt_id", temporaryBoosterPackInfos);


				
				temporaryBoosterPackInfos = new List<int>();
				
				foreach(int id in mCompletedDailyCalendarEventIds)
				{
					temporaryBoosterPackInfos.Add(id);
				}

				userDetailsWriter.Add("dly_cal_comp_evnt_id", temporaryBoosterPackInfos);


				temporaryBoosterPackInfos = new List<int>();
				
				foreach(int boosterPackId in mViewedBoosterPackIds)
				{
					temporaryBoosterPackInfos.Add(boosterPackId);
				}
				userDetailsWriter.Add("viewed_boost_pck_ids", temporaryBoosterPackInfos.ToArray());
				
				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(SCGoalAcheivedInfo goalAchievedInfo in mGoalAcheivedInfoList)
				{
					Dictionary<string, object> goalInfo = new Dictionary<string, object>();
					goalInfo.Add("type", goalAchievedInfo.mGoalType);	
					goalInfo.Add("star", goalAchievedInfo.mStarValue);
					chefHatsInfos.Add(goalInfo);
				}

				userDetailsWriter.Add("goal_acheived_list", chefHatsInfos.ToArray());		
				userDetailsWriter.Add("cuisine_intro_shown_ids", mCuisineIntroShownIds.ToArray());	

				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(SCTransactionInfo transactionInfo in mChefStorePurchaseInfos.Values)
				{
					if(transactionInfo != null)
					{
						Dictionary<string, object> chefStorePurchaseInfo = new Dictionary<string, object>();			
						transactionInfo.SaveToJSONWriter(chefStorePurchaseInfo);
						chefHatsInfos.Add(chefStorePurchaseInfo);
					}
				}

				userDetailsWriter.Add("chf_str_prch_infos", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(SCTransactionInfo transactionInfo in mChefStoreSellInfos.Values)
				{
					if(transactionInfo != null)
					{
						Dictionary<string, object> chefStoreSoldInfos = new Dictionary<string, object>();			
						transactionInfo.SaveToJSONWriter(chefStoreSoldInfos);
						chefHatsInfos.Add(chefStoreSoldInfos);
					}
				}

				userDetailsWriter.Add("chf_str_sell_infos", chefHatsInfos.ToArray());


				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(SCUserEventInfo userEventInfo in mUserEventInfos.Values)
				{
					if(userEventInfo != null)
					{
						Dictionary<string, object> userEventDetailsWriter = new Dictionary<string, object>();
						
						userEventInfo.StartSaveToJSONWriter(userEventDetailsWriter);
						userEventInfo.SaveToJSONWriter(userEventDetailsWriter);
						userEventInfo.EndSaveToJSONWriter(userEventDetailsWriter);

						chefHatsInfos.Add(userEventDetailsWriter);
						
					}
				}
				
				userDetailsWriter.Add("evnt_infs", chefHatsInfos.ToArray());

				chefHatsInfos = new List<Dictionary<string, object>>();
				
				foreach(KeyValuePair<int, double> reducedTimePlotInfo in mReducedPlotConstructionTimeList)
				{
					Dictionary<string, object> plotInfo = new Dictionary<string, object>();
					plotInfo.Add("plt_id", reducedTimePlotInfo.Key);	
					plotInfo.Add("cnt_dur", reducedTimePlotInfo.Value);
					chefHatsInfos.Add(plotInfo);
				}

				userDetailsWriter.Add("plot_infos", chefHatsInfos.ToArray());

				inWriter.Add("u_details", userDetailsWriter);
				
				mIsDataUpdated = false;
				mIsSentToServer = true;
				mUpdateToken = inToken;
			}
		}
	}
}
