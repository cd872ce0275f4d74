/*
 * Collects the user's currencies, progress, visitor, Facebook and purchase state into a nested
 * dictionary stored under "u_details" in the caller's dictionary, and clears the pending-send flag
 * once the server echoes a matching token. Saving also changes state: it can overwrite the
 * restaurant name with its localized form, and it marks privacy-policy acceptance as saved after
 * writing it once.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public partial class SCUserDetailsManager
    {
        /// <summary>
        /// The result goes into inWriter under "u_details", and Dictionary.Add throws
        /// ArgumentException on a duplicate key, so a second call with the same inWriter fails.
        /// </summary>
        public void SaveScoreInfoToAuxJSONWriter(Dictionary<string, object> inWriter)
        {
            Dictionary<string, object> aJSONWriter = new Dictionary<string, System.Object>();
            // While the name still equals the default key, the field itself is replaced with the
            // localized text. Later saves then send that text, and this check no longer matches.
            if (mRestaurantName == SC_DEFAULT_REST_NAME)
            {
                mRestaurantName = CLocalizationManager.Instance().GetLocalizedStringForKey(SC_DEFAULT_REST_NAME, string.Empty);
            }
            // The name is Base64-encoded first and then URL-encoded, so the stored value is the
            // URL-escaped form of the Base64 text.
            string urlencodedString = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(mRestaurantName));
            aJSONWriter.Add("rest_name_e", urlencodedString);
            aJSONWriter.Add("coins", mCoinsCount);
            aJSONWriter.Add("cash", mCashCount);
            aJSONWriter.Add("goodies", mGoodiesCount);
            aJSONWriter.Add("purchased_goodies", mPurchasedGoodies);
            aJSONWriter.Add("xp", mXPCount);
            aJSONWriter.Add("chf_hat_std", GetChefHats(1));
            aJSONWriter.Add("chf_hat_prm", GetChefHats(2));
            aJSONWriter.Add("star", mStarRating);
            aJSONWriter.Add("level", mLevelNumber);
            aJSONWriter.Add("decor", mDecorPoints);
            aJSONWriter.Add("bjpl", GetVIPLevel());
            aJSONWriter.Add("bjpp", GetVIPPoints());
            aJSONWriter.Add("bjpd", GetVIPDuration());
            aJSONWriter.Add("max_limit_of_goodies", mMaxLimitOfGoodies);
            aJSONWriter.Add("goodies_start_time", mGoodiesRefillStartTime);
            aJSONWriter.Add("last_cash_cdt_time", mLastCashCreditAsGiftTime);
            aJSONWriter.Add("is_logged_in_fb", mIsLoggedInToFB);
            aJSONWriter.Add("actl_fb_frd_cnt", mFacebookFriendCount);
            aJSONWriter.Add("fb_friend_count", mTotalFriendCount);
            aJSONWriter.Add("has_made_inapp", mHasMadeInApp);
            aJSONWriter.Add("has_made_subsc_inapp", mHasMadeSubscriptionInApp);
            aJSONWriter.Add("rest_lke_lvl", mRestaurantLikeLevel);
            aJSONWriter.Add("vistor_cnt_tdy", mVisitorsCntForTody);
            aJSONWriter.Add("vistor_cnt_wek", mVisitorsCntForWeek);
            aJSONWriter.Add("vistor_cnt_all", mVisitorsCntOverAll);
            aJSONWriter.Add("acad_cnst", SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24));

            // The transaction id is added only once the user's level reaches the configured intro
            // level and the id is non-empty. Otherwise the key is left out entirely rather than
            // written as null.
            if (Instance.GetCurrentUserLevelNumber() >= SCGameVariablesConfigManager.Instance().GetTelraRaIntroLevel())
            {
                string transactionId = SCTelraRaManager.Instance().GetTransactionId();
                if (!string.IsNullOrEmpty(transactionId))
                {
                    aJSONWriter.Add("pil_transaction_id", transactionId);
                }
            }

            aJSONWriter.Add("usr_fb_id", mUserFacebookInfo.mFaceBookID);
            // Only the Facebook name is Base64-encoded; the id and image are written as held.
            string base64encoded = SCUtilities.Base64Encode(mUserFacebookInfo.mFaceBookName);
            aJSONWriter.Add("usr_fb_name", base64encoded);
            aJSONWriter.Add("usr_fb_image", mUserFacebookInfo.mFaceBookImage);

            // The two timestamps are nested in their own sub-dictionary under "in_app_stat" rather
            // than added at the top level.
            Dictionary<string, object> aInAppDetails = new Dictionary<string, object>();
            aInAppDetails.Add("game_start_time", mGameStartTime);
            aInAppDetails.Add("last_in_app_time", mLastInAppTime);
            aJSONWriter.Add("in_app_stat", aInAppDetails);
            // The event manager adds entries to this same dictionary, so its keys must not repeat
            // any key added above, because Add rejects duplicates.
            SCRevChefChallengeEventManager.Instance().SaveStateToAuxilaryData(aJSONWriter);

            // The acceptance time is written only on the first save after acceptance, because the
            // saved flag set next causes later saves to skip "pry_ply".
            if (!Instance.HasSavedPrivacyPolicyAcceptedState() && Instance.HasPlayerAcceptedPrivaryPolicy())
            {
                aJSONWriter.Add("pry_ply", SCGameTimeManager.Instance().GetCurrentTime());
                Instance.SetHasSavedPrivacyPolicyAcceptedState(true);
            }
            inWriter.Add("u_details", aJSONWriter);
        }

        public void UpdatedToServer(double inToken)
        {
            // Both tokens are truncated to int before comparing, so fractions are ignored: 12.7
            // matches a stored 12.2, since both become 12.
            if (mIsSentToServer == true && (int)inToken == (int)mUpdateToken)
            {
                mIsSentToServer = false;
            }
        }
    }
}
