/*
 * Part of the user details manager. It keeps a flag for whether the privacy policy acceptance was
 * saved, and a list of catering helper orders, keyed by truck, recipe and container, whose
 * thank-you gifts wait to be sent together. It also keeps a per-terrain table of reduced plot
 * construction times. It sends analytics events when the user levels up. The gift list is
 * deduplicated on add and cleared one truck at a time.
 */
using StarChef;

namespace StarChef
{
    public partial class SCUserDetailsManager
    {
        public void SetHasSavedPrivacyPolicyAcceptedState(bool state)
        {
            mHasSavedPrivacyPolicyAcceptedState = state;
        }

        public bool HasSavedPrivacyPolicyAcceptedState()
        {
            return mHasSavedPrivacyPolicyAcceptedState;
        }

        /* These method below are used to store a list of Catering Helper Orders whose thank you gifts need to be sent to the customer. Send in bulk in single pass. */
        public bool IsCateringHelperAddedToThankyouGiftList(int inTruckId, int inRecipeId, int inContainerId)
        {
            bool listContainsTheInfo = false;
            // This is a linear scan with no early exit. The result is true if any entry matches
            // all three ids.
            foreach (SCCateringHelperSendGiftInfo cateringHelperInfo in mCateringHelperSendGiftInfoList)
            {
                if (cateringHelperInfo.GetTruckId() == inTruckId && cateringHelperInfo.GetRecipeId() == inRecipeId && cateringHelperInfo.GetContainerId() == inContainerId)
                {
                    listContainsTheInfo = true;
                }
            }
            return listContainsTheInfo;
        }
        
        public void AddCateringHelperToThankyouGiftList(int inTruckId, int inRecipeId, int inContainerId)
        {
            // This check keeps each truck, recipe and container triple in the list at most once,
            // at the cost of a full scan on every add.
            if (!IsCateringHelperAddedToThankyouGiftList(inTruckId, inRecipeId, inContainerId))
            {
                SCCateringHelperSendGiftInfo cateringInfo = new SCCateringHelperSendGiftInfo(inTruckId, inRecipeId, inContainerId);
                mCateringHelperSendGiftInfoList.Add(cateringInfo);
            }
        }
        
        public void RemoveAllCateringHelperFromThankyouGiftListForTruck(int inTruckId)
        {
            // This drops every entry for the truck, whatever its recipe or container. It does
            // nothing if there are none.
            mCateringHelperSendGiftInfoList.RemoveAll(info => info.GetTruckId() == inTruckId);
        }

        public void SetUserVideoAdRewardDetails(eSCVideo adType, bool shouldCredit) {
            SetClaimVideoRewardType(adType);
            SetShouldCreditRewardForVideoAds(shouldCredit);
        }

        public void SendLevelUpRelatedEvents()
        {
            int user_current_level = (int)GetCurrentLevelNumber();

            // send "LevelvsSessions" CTU event
            if (GetLevelSessions() > 0) {
                SCEventManager.Instance.SendLevelvsSessionsEvent(user_current_level, GetLevelSessions());
                // The counter is reset after sending, so the next level reports only its own
                // sessions.
                SetLevelSessions(0);
            }

            // send "LevelvsDay" CTU event
            int daysSinceInstall = GetDaysSinceInstall();
            // A negative day count skips this event.
            if (daysSinceInstall >= 0) {
                SCEventManager.Instance.SendLevelVsDayEvent(user_current_level, daysSinceInstall);
            }

            // send "Day1LevelXEvent" CTU event
            if (daysSinceInstall == 0) {
                // This fires only on install day. The string sent is one below the current level:
                // 9 sends "8", 12 sends "11" and 15 sends "14". Any other level sends nothing.
                if (user_current_level == 9) {
                    SCEventManager.Instance.SendDay1LevelCompleteEvents("8");
                } else if (user_current_level == 12) {
                    SCEventManager.Instance.SendDay1LevelCompleteEvents("11");
                } else if (user_current_level == 15) {
                    SCEventManager.Instance.SendDay1LevelCompleteEvents("14");
                }
            }
        }

        public void AddReducedPlotConstructionInfoForTerrainId(int terrainId,double constructionTime)
        {
            // The first time stored for a terrain is kept. Later calls for the same terrain are
            // ignored, not overwritten.
            if(!mReducedPlotConstructionTimeList.ContainsKey(terrainId))
            {
                mReducedPlotConstructionTimeList.Add(terrainId, constructionTime);
            } 
        }
        
        public double GetReducedConstructionTimeFor(int terrainId)
        {
            // A terrain with no stored entry yields 0.
            double constructionTime = 0;
            if (mReducedPlotConstructionTimeList.ContainsKey(terrainId))
            {
                constructionTime = mReducedPlotConstructionTimeList[terrainId];
            }
            return constructionTime;
        }
    }
}
