/*
 * Gathers the chef challenge enums and one struct: control tags, daily goal difficulty, item type
 * and status, daily, final and termination reward types, event and reward states, and targeted
 * users.
 */
namespace StarChef
{
    /// <summary>
    /// Tags 0 to 3; eCloseControlTag is also 0 in SCChefChallengeGoalControlTag, but the two are
    /// separate types and need a cast to convert.
    /// </summary>
    public enum SCChefChallengeControlTag
    {
        eCloseControlTag = 0,
        eDayControlTag = 1,
        eInfoControlTag = 2,
        eChallengeDetailsTag = 3
    }
    /// <summary>
    /// A three-level scale starting at 0, unlike SCChefChallengeDifficulty, which has five levels
    /// from 1 and None at 0.
    /// </summary>
    public enum SCChefChallengeDailyGoalDifficultyLevel
    {
        eLevelEasy = 0,
        eLevelMedium = 1,
        eLevelHard = 2
    }
    public enum SCChefChallengeDailyGoalItemType
    {
        eItemTypeNone = 0,
        eItemTypeRecipe = 1,
        eItemTypeFarm = 2
    }
    /// <summary>
    /// Status values 0 to 5, member for member the same as SCDailyCalendarGoal.
    /// </summary>
    public enum SCChefChallengeDailyGoalStatus
    {
        eSCStatusNone = 0,
        eSCStatusActive = 1,
        eSCStatusLocked = 2,
        eSCStatusCompleted = 3,
        eSCStatusFailed = 4,
        eSCStatusNotAttempted = 5
    }
    /// <summary>
    /// Daily rewards are XP, coin or goodie; the termination rewards below use the same numbers,
    /// except that 1 means cash instead of XP.
    /// </summary>
    public enum SCChefChallengeDailyRewardType
    {
        eRewardTypeNone = 0,
        eRewardTypeXP = 1,
        eRewardTypeCoin = 2,
        eRewardTypeGoodie = 3
    }
    /// <summary>
    /// Values 0 to 5 match SCDailyCalendarDifficulty one for one.
    /// </summary>
    public enum SCChefChallengeDifficulty
    {
        eDifficultyNone = 0,
        eDifficultyVeryEasy = 1,
        eDifficultyEasy = 2,
        eDifficultyMedium = 3,
        eDifficultyHard = 4,
        eDifficultyVeryHard = 5
    }
    /// <summary>
    /// Event states 0 to 4; eStateNotRunning is 0, so an unset field reads as not running.
    /// </summary>
    public enum SCChefChallengeEventState
    {
        eStateNotRunning = 0,
        eStateRunningEvent = 1,
        eStateRewardUnlocking = 2,
        eStateGeneratingReward = 3,
        eStateComingSoon = 4
    }
    /// <summary>
    /// Matches SCDailyCalendarEventTarget: none 0, all 1, selected 2.
    /// </summary>
    public enum SCChefChallengeEventTargetedUser
    {
        eTargetedUserNone = 0,
        eTargetedUserAll = 1,
        eTargetedUserSelected = 2
    }
    /// <summary>
    /// Final reward kinds 1 to 13 with None at 0; the four booster kinds occupy 5 to 8.
    /// </summary>
    public enum SCChefChallengeFinalRewardType
    {
        eRewardTypeNone                 = 0,
        eRewardTypeAcademyPerDisc       = 1,
        eRewardTypeFreeAcademyUpgrades  = 2,
        eRewardTypeXPRewards            = 3,
        eRewardTypeGoodieRewards        = 4,
        eRewardTypeBoosterPerXP         = 5,
        eRewardTypeBoosterPerCoin       = 6,
        eRewardTypeBoosterFasterCooking = 7,
        eRewardTypeBoosterFasterGoodies = 8,
        eRewardTypeFreeRecipeOrCrop     = 9,
        eRewardTypeFreeSkipOrSpeedup    = 10,
        eRewardTypeWorkshopPerDisc      = 11,
        eRewardTypeFreeWorkshopUpgrades = 12,
        eRewardTypePIL					= 13
    }
    public enum SCChefChallengeGoalControlTag
    {
        eCloseControlTag = 0,
        eContainerControlTag = 1,
        eGoalDetailDialogTag = 2
    }
    /// <summary>
    /// Remaining time and a whole-number reduction percent, both ints; same layout as
    /// SCDailyCalendarReduceCookTimeInfo.
    /// </summary>
    public struct SCChefChallengeReduceCookGrowTimeInfo
    {
        public int mRemainingTime;
        public int mCookGrowTimeReductionPercent;
    }
    /// <summary>
    /// Reward states 0 to 3; eStateNone is the value of an unset field.
    /// </summary>
    public enum SCChefChallengeRewardState
    {
        eStateNone = 0,
        eStateReloading = 1,
        eStateEnabledToCredit = 2,
        eStateCrediting = 3
    }
    public enum SCChefChallengeTerminationRewardType
    {
        eRewardTypeNone = 0,
        eRewardTypeCash = 1,
        eRewardTypeCoin = 2,
        eRewardTypeGoodie = 3
    }
}
