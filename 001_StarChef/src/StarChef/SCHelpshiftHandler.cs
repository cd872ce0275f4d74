/*
 * Connects the game to the Helpshift SDK through a single GameObject component created on demand.
 * Start installs the SDK with the configured keys, registers delegates and push, asks for the
 * unread count, and applies the game language. ShowFAQs collects player data, sorts it into
 * segment and weight tags, and opens the FAQ screen with them as custom metadata. The SDK callback
 * methods store unread counts in PlayerPrefs and stop or restart music around support sessions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Helpshift;

namespace StarChef
{
    public class SCHelpshiftHandler : MonoBehaviour
    {

        //This is the Helpshift Keys
		private const string kApiKey = "YOUR_HELPSHIFT_API_KEY";
        private const string kDomainName = "YOUR_HELPSHIFT_DOMAIN";
        private const string kAppId = "YOUR_HELPSHIFT_APP_ID";

        private const string kAppId_ios = "YOUR_HELPSHIFT_IOS_APP_ID";

        /// <summary>
        /// Only Instance() sets this; it holds the component that callers reach through Instance().
        /// </summary>
        public static SCHelpshiftHandler s_globalRef;

        public static SCHelpshiftHandler Instance()
        {
            if (s_globalRef == null)
            {
                // Names the GameObject SCHelpshiftHandler, the same name Start passes as
                // unityGameObject.
                GameObject lObj = new GameObject("SCHelpshiftHandler");
                s_globalRef = lObj.AddComponent<SCHelpshiftHandler>(); 
            }

            return s_globalRef;
        }

        void Start()
        {
            Dictionary<string, object> config = new Dictionary<string, object>();
            config.Add("unityGameObject", "SCHelpshiftHandler");
            // install comes first; the registrations and requests below it go to the instance it
            // set up.
            HelpshiftSdk.getInstance().install(kApiKey, kDomainName, kAppId, config);
            HelpshiftSdk.getInstance().registerDelegates();
            HelpshiftSdk.getInstance().registerForPush("YOUR_PUSH_SENDER_ID");
            HelpshiftSdk.getInstance().requestUnreadMessagesCount(true);
            // Takes the language from the localization manager's current selection.
            // SetHelpShiftSDKLanguage is public, so it can be called again if the language
            // changes.
            Instance().SetHelpShiftSDKLanguage(CLocalizationManager.Instance().GetSelectedLanguage());
        }

        public void SetHelpShiftSDKLanguage(string inLang)
        {
            HelpshiftSdk.getInstance().setSDKLanguage(inLang);
        }


        /// <summary>
        /// type 1 marks the request as chef challenge feedback; any other value tags it with the
        /// talk-to-us button.
        /// </summary>
        public void ShowFAQs(int type = 0)
        {
            string lUID =  SCUIDManager.Instance.GetUIDFromStore();
            string lLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber().ToString();
            CLocalizationManager lLocalize = new CLocalizationManager();
            string lLang = lLocalize.GetSelectedLanguage();
            bool lHasMadeIAP = SCUserDetailsManager.Instance.HasMadeInApp();
            int lTime = SCStarChefDelegate.Instance().GetUserAgeInSeconds();
            int lChurn = SCStarChefDelegate.Instance().GetUserChurnPercentage();
            int lTransactions = SCStarChefDelegate.Instance().GetUserTransactions();
            double lCostIAP = SCStarChefDelegate.Instance().GetUserTotalIAPCost();
            string lFBLogin = string.Empty;
            // Segment is 11 for players who have made an in-app purchase and 22 otherwise,
            // whatever their spend total.
            int lSegment = 22;
            if (lHasMadeIAP)
            {
                lSegment = 11;
            }
            
            double lSegmentCostIAP = SCStarChefDelegate.Instance().GetUserTotalIAPCost();
            // When the delegate reports exactly 0 spend, the stored total cost of all in-app
            // purchases is used instead.
            if (lSegmentCostIAP == 0)
            {
                lSegmentCostIAP = SCUserDetailsManager.Instance.GetTotalCostOfAllInApp();
            }

            // Spend tiers: up to 0 non-payer, up to 3 minnow, up to 10 dolphin, up to 300 whale,
            // and above that super whale; 4.99 is a dolphin.
            string lIAPSegment = null;
            if (lSegmentCostIAP <= 0)
            {
                lIAPSegment = "sc_non_payer";
            }
            else if (lSegmentCostIAP <= 3)
            {
                lIAPSegment = "sc_minnow";
            }
            else if (lSegmentCostIAP <= 10)
            {
                lIAPSegment = "sc_dolphin";
            }
            else if (lSegmentCostIAP <= 300)
            {
                lIAPSegment = "sc_whale";
            }
            else
            {
                lIAPSegment = "sc_super_whale";
            }

            int lConfigId = SCGameConfigManager.Instance().GetConfigId();

            if (SCUserDetailsManager.Instance.GetIsLoggedInToFB())
            {
                lFBLogin = "sc_fb_logged";
            }
            else
            {
                lFBLogin = "sc_fb_not_logged";
            }
            //Algo To Calculate Spend Weight
            int userSpend = 0;
            // userSpend adds points from four bands (age, churn, spend and level), and the total
            // picks SpendWeightage. For example, 10 days old (+2), churn 50 (+3), spend 5 (+3) and
            // level 25 (+3) give 11, tagged sc_weight_10_15.
            string AgeWigetValue = "no_age_data";
            string ChurnWigetValue = "no_chrn_data";
            string SpendWigetValue = "no_spend_data";
            string levelSpendWigetValue = "no_lvl_data";
            string SpendWeightage = "no_weight_data";

            // Integer division gives whole days, so anyone under one full day counts as a newbie.
            int ageInDays = lTime / SCUtilities.SC_SECONDS_PER_DAY;
            if (ageInDays == 0)
            {
                AgeWigetValue = "newbie";
                userSpend += 5;
            }

            else if(ageInDays <8)
            {
                AgeWigetValue = "new_d1_d7";
                userSpend += 1;
            }
            else if(ageInDays <30)
            {
                AgeWigetValue = "inter_d8_d29";
                userSpend += 2;
            }
            else if(ageInDays <60)
            {
                AgeWigetValue = "mature_d1_d7";
                userSpend += 3;
            }
            else
            {
                AgeWigetValue = "elder_d60+";
                userSpend += 5;
            }
            // Churn of 100 or more is tagged churned and adds no points.
            if (lChurn < 20)
            {
                ChurnWigetValue = "active_payer";
                userSpend += 1;
            }

            else if (lChurn < 40)
            {
                ChurnWigetValue = "low_churner";
                userSpend += 2;
            }
            else if (lChurn < 60)
            {
                ChurnWigetValue = "medium_churner";
                userSpend += 3;
            }
            else if (lChurn < 80)
            {
                ChurnWigetValue = "high_churner";
                userSpend += 4;
            }
            else if (lChurn < 100)
            {
                ChurnWigetValue = "vhigh_churner";
                userSpend += 10;
            }
            else
                ChurnWigetValue = "churned";

            if (lSegmentCostIAP <= 0)
            {
                SpendWigetValue = "sc_non_payer";
                userSpend += 1;
            }
            else if (lSegmentCostIAP <= 3)
            {
                SpendWigetValue = "sc_minnow";
                userSpend += 2;
            }
            else if (lSegmentCostIAP <= 10)
            {
                SpendWigetValue = "sc_dolphin";
                userSpend += 3;
            }
            else if (lSegmentCostIAP <= 300)
            {
                SpendWigetValue = "sc_whale";
                userSpend += 5;
            }
            else
            {
                SpendWigetValue = "sc_super_whale";
                userSpend += 20;
            }

            // Comes from GetCurrentUserLevelNumber, a different call from the
            // GetCurrentLevelNumber value sent as Player Level. Every level from 40 upward adds 5.
            int userLevel = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();

            if (userLevel<10)
            {
                levelSpendWigetValue = "sc_lev_1_10";
                userSpend += 5;
            }
            else if(userLevel<20)
            {
                levelSpendWigetValue = "sc_lev_10_20";
                userSpend += 2;
            }
            else if(userLevel<30)
            {
                levelSpendWigetValue = "sc_lev_20_30";
                userSpend += 3;
            }
            else if(userLevel <40)
            {
                levelSpendWigetValue = "sc_lev_30_40";
                userSpend += 4;
            }
            else if(userLevel<50)
            {
                levelSpendWigetValue = "sc_lev_40_50";
                userSpend += 5;
            }
            else if(userLevel<60)
            {
                levelSpendWigetValue = "sc_lev_50_60";
                userSpend += 5;
            }
            else
            {
                levelSpendWigetValue = "sc_lev_above_60";
                userSpend += 5;
            }

            // The bands are half-open: 5 falls in 5_8, 10 in 10_15, and 20 or more in 20_above.
            if(userSpend<5)
            {
                SpendWeightage = "sc_weight_1_5";
            }
            else if(userSpend<8)
            {
                SpendWeightage = "sc_weight_5_8";
            }
            else if(userSpend<10)
            {
                SpendWeightage = "sc_weight_8_10";
            }
            else if (userSpend < 15)
            {
                SpendWeightage = "sc_weight_10_15";
            }
            else if (userSpend < 20)
            {
                SpendWeightage = "sc_weight_15_20";
            }
            else
            {
                SpendWeightage = "sc_weight_20_above";
            }

            string CButtonSource = "talk_to_us_btn";
            if (type == 1)
            {
                CButtonSource = "chef_chlg_feedback";
            }
            string IsHacker = "genuine";
            if (SCUserStateManager.Instance.IsPlayerHacker())
            {
                IsHacker = "is_hacker";
            }
            // AppStore and an empty package name are the defaults handed by ref to
            // GetInstallSourceAndPackageName.
            string lSource = "AppStore";
            string lPackageName = string.Empty;
            SCUtilities.GetInstallSourceAndPackageName(ref lSource, ref lPackageName);
            Dictionary<string, object> metadata = new Dictionary<string, object>();
            Dictionary<string, object> config = new Dictionary<string, object>();
            metadata.Add("Player ID", lUID);
            metadata.Add("Player Level", lLevel);
            metadata.Add("Game Language", lLang);
            metadata.Add("Config Version", lConfigId.ToString());
            metadata.Add("Segment", lSegment.ToString());
            metadata.Add("SegmentName", lIAPSegment);
            // Formats with two decimals, so 4.5 becomes 4.50.
            metadata.Add("Total Purchase", lSegmentCostIAP.ToString("0.00"));            
            metadata.Add("Bundle ID", Application.identifier);
            metadata.Add("Install Source", lSource);
            metadata.Add("Package Name", lPackageName);
            metadata.Add("End Tag", "Ignore");
            // Sends every computed label plus the raw weight total as tags; a total of 11 is sent
            // as "11".
            metadata.Add("hs-tags", new string[] { lIAPSegment, lConfigId.ToString(), lLevel,AgeWigetValue,ChurnWigetValue,SpendWigetValue,SpendWeightage,levelSpendWigetValue,userSpend.ToString(), CButtonSource,lFBLogin,IsHacker});
            config.Add("showSearchOnNewConversation", "yes");
            config.Add("gotoConversationAfterContactUs", "yes");
            config.Add("hs-custom-metadata", metadata);
            HelpshiftSdk.getInstance().showFAQs(config);
        }


        /// <summary>
        /// Opens the FAQs with only the player ID and bundle ID as metadata.
        /// </summary>
        public void ShowHelpShiftSupportFAQs(int type = 0)
        {
            string lUID =  SCUIDManager.Instance.GetUIDFromStore();
            Dictionary<string, object> metadata = new Dictionary<string, object>();
            Dictionary<string, object> config = new Dictionary<string, object>();
            metadata.Add("Player ID", lUID);
            metadata.Add("Bundle ID", Application.identifier);
            config.Add("hs-custom-metadata", metadata);
            HelpshiftSdk.getInstance().showFAQs(config);
        }

        /// <summary>
        /// The three count callbacks follow the same path: parse the string, store it under
        /// unread_msg_cnt, then call updateUnreadNotesCount. Convert.ToInt32 gives 0 for null and
        /// throws on non-numeric text.
        /// </summary>
        public void didReceiveUnreadMessagesCount(string unreadMessagesCount)
        {
            PlayerPrefs.SetInt("unread_msg_cnt", Convert.ToInt32(unreadMessagesCount));
            SCStarChefDelegate.Instance().updateUnreadNotesCount();
        }

        public void didReceiveNotificationCount(string unreadMessagesCount)
        {
            PlayerPrefs.SetInt("unread_msg_cnt", Convert.ToInt32(unreadMessagesCount));
            SCStarChefDelegate.Instance().updateUnreadNotesCount();
        }

        public int GetNotificationCount()
        {
            int count = 0;
            // Asks the SDK directly instead of reading the value stored in PlayerPrefs.
            count = HelpshiftSdk.getInstance().getNotificationCount(false);
            return count;
        }

        public void didReceiveInAppNotificationCount(string count)
        {
            PlayerPrefs.SetInt("unread_msg_cnt", Convert.ToInt32(count));
            SCStarChefDelegate.Instance().updateUnreadNotesCount();
        }

        public void helpshiftSupportSessionHasBegun(string message)
        {
            // Music stops for the support session, and the default track starts again when the
            // session ends.
            SCAudioManager.SC_STOP_MUSIC();
        }

        public void helpshiftSupportSessionHasEnded(string message)
        {
            SCAudioManager.SC_PLAY_MUSIC(SCDefaults.kDefaultMusic);
        }
    }



}
