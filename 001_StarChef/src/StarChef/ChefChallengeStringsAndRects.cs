/*
 * Holds the string keys and fixed rectangles for a challenge building's status board, plus plain
 * data classes for one challenge event: its state, reward progress, secondary-reward flag, per-day
 * records and daily goal items. The classes have no methods, only public fields with defaults. An
 * event detail links to its days through an int-keyed map, and each day keeps its own list of goal
 * items.
 */
using Neuron;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace StarChef
{
    public class ChefChallengeStrings
    {
        public const string mChefChallBuildingStatusBoardTextKey1 = "board_text_1";
        public const string mChefChallBuildingStatusBoardTextKey2 = "board_text_2";
        public const string mChefChallBuildingStatusBoardTextKey3 = "board_image_1";
    }

    public class ChefChallengeRects
    {
        /// <summary>
        /// The two board 1 rects differ only in their second value (85 against 68). Board 2's
        /// centre rect repeats board 1's centre values.
        /// </summary>
        public static readonly CRect sTextBoard1NormalRect = CGeometry.CRectMake(0f, 85f, 180f, 30f);
        public static readonly CRect sTextBoard1CentreRect = CGeometry.CRectMake(0f, 68f, 180f, 30f);

        public static readonly CRect sTextBoard2NormalRect = CGeometry.CRectMake(0f, 55f, 180f, 30f);
        public static readonly CRect sTextBoard2BottomRect = CGeometry.CRectMake(0f, 40f, 180f, 30f);
        public static readonly CRect sTextBoard2CentreRect = CGeometry.CRectMake(0f, 68f, 180f, 30f);
        /// <summary>
        /// This is the only rect with a nonzero first value (10), and it is narrowed to 130 from
        /// the 180 the others share.
        /// </summary>
        public static readonly CRect sTextBoard2NormalRightRect = CGeometry.CRectMake(10f, 40f, 130f, 30f);
    }


    public class SCChefChallengeEventStateInfo
    {
        public int mEventId = 0;

        public SCChefChallengeEventState mState;
    }

    public class SCChefChallengeEventRewardInfo
    {
        public int mEventId = 0;

        public int mRewardType;

        public SCChefChallengeRewardState mRewardState;

        /// <summary>
        /// Both start times default to zero, written as float literals that widen to double.
        /// </summary>
        public double mRwdGenerationStartTime = 0f;

        public double mRwdCreditStartTime = 0f;

        public int mRwdCreditedCount = 0;

    }

    public class SCChefChallengeEventGeneralInfo
    {
        public int mEventId = 0;

        public bool mIsUsingSecondaryReward = false;
    }

    public class SCChefChallengeDailyGoalItemInfo
    {
        public int mGoalItemType;

        public int mGoalEntityId = 0;

        public int mGoalReqCnt = 0;

        public bool mCompleted = false;
    }

    public class SCChefChallengeDayInfo
    {
        public int mDayNumber = 0;

        public bool mHasShownUnlock = false;

        public double mDayStartTime = 0f;

        public double mGoalStartTime = 0f;

        public int mGoalStatus;

        public int mDifficultyLevel = 0;

        public bool mIsUserProgressSent = false;

        /// <summary>
        /// Null by default, so the list must be created before goal items can be added.
        /// </summary>
        public List<SCChefChallengeDailyGoalItemInfo> mDailyGoalItemInfoList = null;
    }

    public class SCChefChallengeEventDetail
    {
        public int mEventId = 0;

        public int mUserLevelNoOnStart = 0;

        public bool mIsTargetedUser = false;

        public int mCurrentDay = 0;

        public double mCurrentTimeOffset = 0f;

        public double mEventStartTime = 0f;

        public int mCollectedKeyCount = 0;

        public bool mHasTappedInfoButton = false;

        /// <summary>
        /// Null until assigned, so lookups need a null check.
        /// </summary>
        public Dictionary<int, SCChefChallengeDayInfo> mDayInfoMap = null;
    }
}
