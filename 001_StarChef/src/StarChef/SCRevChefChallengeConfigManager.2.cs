using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Singleton that answers per-event configuration queries and holds the list of entity ids that
	/// daily goal selection must skip.
	/// </summary>
	class SCRevChefChallengeConfigManager
	{
		/// <summary>
		/// Created on first call to Instance(); never reset by this class.
		/// </summary>
		static SCRevChefChallengeConfigManager mInstance = null;
		private List<SCEntityExcludeInfo> mEntityExcludeInfoList;
		public const int SC_DAILY_EXTENTED_CYCLE_DURATION = 1;

		private SCRevChefChallengeConfigManager()
		{
			mEntityExcludeInfoList = new List<SCEntityExcludeInfo>();
		}
		
		~SCRevChefChallengeConfigManager()
		{

		}
		
		
		/// <summary>
		/// Lazily creates the single instance. There is no locking, so it assumes all callers run
		/// on one thread.
		/// </summary>
		public static SCRevChefChallengeConfigManager Instance()
		{
			if (mInstance == null) 
			{
				mInstance = new SCRevChefChallengeConfigManager();
			}	
			return mInstance;
		}

		/// <summary>
		/// Each call appends to mEntityExcludeInfoList without clearing it first. Calling it twice
		/// lists every id twice, which only lengthens the scan in IsItemExcluded.
		/// </summary>
		public void LoadCurrentEventData()
		{
			LoadExcludedEntityListDataFromServerResponse ();
		}
		
		public int GetCurrentEventId()
		{
			int eventId = 0;
			return eventId;
		}
		
		public int GetDifficultyLevel(int inEventId)
		{
			int diffLvl = 0;
			return diffLvl;
		}
		
		public int GetDailyGoalRewardDivisionFactor(int inEventId)
		{
			int factor = 0;
			return factor;
		}
		
		public double GetEventEntryStartDate(int inEventId)
		{
			double startDate = 0;
			return startDate;
		}
		
		public double GetEventEntryEndDate(int inEventId)
		{
			double endDate = 0;
			return endDate;
		}
		
		public double GetEventEntryPrevDate(int inEventId)
		{
			double prevDate = 0;
			return prevDate;			
		}
		
		public double GetEventHaltDate(int inEventId)
		{
			double endDate = 0;
			return endDate;			
		}
		
		public int GetEventDurationInDays(int inEventId)
		{
			int duration = 0;
			return duration;
		}
		
		public int GetNumberOfCropGoals(int inEventId)
		{
			int numOfCrops = 0;
			return numOfCrops;
		}
		
		public int GetNumberOfRecipeGoals(int inEventId)
		{
			int numOfRecipes = 0;
			return numOfRecipes;
		}
		
		public int GetMaxCropQuantity(int inEventId)
		{
			int maxqty = 0;
			return maxqty;
		}
		
		public int GetMaxRecipeQuantity(int inEventId)
		{
			int maxqty = 0;
			return maxqty;
		}
		
		public int GetEasyGrowDuration(int inEventId)
		{
			int easyDur = 0;
			return easyDur;
		}
		
		public int GetMediumGrowDuration(int inEventId)
		{
			int medDur = 0;
			return medDur;
		}
		
		public int GetHardGrowDuration(int inEventId)
		{
			int hardDur = 0;
			return hardDur;
		}

		public int GetEasyCookDuration(int inEventId)
		{
			int easyDur = 0;
			return easyDur;
		}
		
		public int GetMediumCookDuration(int inEventId)
		{
			int medDur = 0;
			return medDur;
		}
		
		public int GetHardCookDuration(int inEventId)
		{
			int hardDur = 0;
			return hardDur;
		}
		
		/// <summary>
		/// The extended reward window, in seconds, is SC_DAILY_EXTENTED_CYCLE_DURATION days times
		/// the seconds in one day. With the constant at 1, that is exactly one day. Callers divide
		/// this back by SC_SECONDS_PER_DAY when they need a day count.
		/// </summary>
		public int GetExtentedRewardDuration(int inEventId)
		{
			int extDur = SC_DAILY_EXTENTED_CYCLE_DURATION * SCUtilities.SC_SECONDS_PER_DAY;
			return extDur;
		}
		
		public bool ShouldUseSecondaryReward(int inEventId)
		{
			bool result = false;
			return result;
		}
		
		public float GetItemSelectionOffset(int inEventId)
		{
			float offsetValue = 0.0f;
			return offsetValue;
		}

		/// <summary>
		/// Read as a percentage elsewhere, for example 33 means 33 percent.
		/// </summary>
		public int GetRewardUnlockThresholdPrimary(int inEventId)
		{
			int value = 33;
			return value;
		}

		public int GetRewardUnlockThresholdSecondary(int inEventId)
		{
			int value = 66;
			return value;
		}
		
		public int GetRewardUnlockThresholdTertiary(int inEventId)
		{
			// Unlike the two thresholds above, this one is expressed in seconds.
			int value = 86400;
			return value;
		}

        public int GetRewardUnlockNotifyThresholdTime(int inEventId)
        {
            // Expressed in seconds, like the tertiary threshold.
            int value = 43200;
            return value;
        }

		public int GetFinalRewardType(int inEventId, bool inUseSecondary)
		{
			int rewardType = 0;
			return rewardType;			
		}
		
		public int GetFinalRewardPercentOrMultiplier(int inEventId, bool inUseSecondary)
		{
			int multiplier = 0;
			return multiplier;			
		}
		
		public int GetFinalRewardAmtOrDura(int inEventId, bool inUseSecondary)
		{
			int value = 0;
			return value;			
		}
		
		public int GetFinalRewardFrequency(int inEventId, bool inUseSecondary)
		{
			int value = 0;
			return value;			
		}
		
		public double GetPilApparenceDelayTime(int inEventId)
		{
			float value = 0;
			return value;
		}
		
		public double GetPilExtentsionDelayTime(int inEventId)
		{
			float value = 0;
			return value;
		}
	
		/// <summary>
		/// Only upgrades that are still locked get their level-up flag set; unlocked upgrades are
		/// left as they are.
		/// </summary>
		public void ResetLevelUpValues()
		{
			// This is to reset all level ups to true so that all upgrade tutorials can be shown.
			// Whether we are leveling up or not we actually need to do this so that all tutorials can be triggered by the player - so do not control this!!
			foreach (SCUpgradeState Upgrade in SCUpgradeManager.Instance.GetUpgrades().Values)
			{
				if (!Upgrade.mIsUnlocked)
				{
					Upgrade.SetLevelUp(true);
				}
			}
		}

		public bool GetShouldTerminateEvent(int inEventId){
			bool status = false;
			return status;
		}

		public bool IsPreviewPeriodOfChefChallengeEvent()
		{
			bool result = false;
			return result;
		}
		
		public bool HasAnyChefChallengeEventToShow()
		{
			bool result = false;
			return result;
		}

		/// <summary>
		/// Parses an embedded JSON document of the form {"entities":[...]}. Some ids appear more
		/// than once in the array, and each occurrence is added, so the list is not a set.
		/// </summary>
		void LoadExcludedEntityListDataFromServerResponse ()
		{
			string serverResponse = "{\"entities\":[200511,200600,200601,200602,75014,75018,75019,75020,75021,75022,75023,200501,200502,200503,200504,200505,200506,200507,200508,200509,100163,200412,200512,200513,200514,200515,200612,200613,200614,200615,200880,200881,200882,200883,200884,200885,200886,200887,200888,200889,200890,200891,200892,200893,200894,200895,200896,200897,200898,200899,200900,200901,200902,200903,200904,200905,200906,200907,200908,200909,200910,200911,200912,200913,200914,200801,200802,200803,200804,200805,200806,200807,200808,200809,200902,200917,200915,200916,200918,50138,50139,50140,130145,130146,100021,100022,100023,100024,100041,100164,100165,100166,100167,100168,100169,100170,100171,100177,100178,100179,100200,100201,100202,100203,100204,100205,100206,113118,113119,100030,100031,100035,100036,100042,100132,100043,100044,100045,100046,100051,100053,100056,100057,100059,100061,100062,100063,100064,100066,100067,100068,100069,100070,100071,100072,100073,100074,100075,100076,100077,100078,100079,100080,100081,100082,100083,100084,100085,100086,100087,100089,100090,100091,100092,100093,100094,100095,100106,100107,100109,100111,100112,100113,100115,100116,100117,100118,100123,100127,100134,100135,100136,100137,100150,100151,100152,100153,100154,100173,100225,100226,100227,100240,100241,100242,100243,100244,100245,100246,100247,100248,100249,100250,100251,100254,100255,100256,100257,200401,200404,200405,200406,200407,200408,200409,200410,200424,200425,200498,200499,75712,200381,200661,200450,200451,200452,200453,200454,200458,200459,200460,200461,200462,200463,200464,200465,200466,200467,200468,200570,200616,200621,200616,200615,200614,200613,200612,200556,200512,200513,200514,200515,200536,200537,200500,200456,200457,200524,200525,200545,200496,200494,200495,200553,200535,200500,200502,200503,200504,200505,200506,200507,200508,47771,47843,119031,119032,119033,119034,119035,119036,119038,200428,200429,200430,200431,200432,200433,200198,200893,200892,200891,200890,200889,200888,200887,200886,200885,200884,200506,200473,200875,200543,200464,200468,200458,200455,200452,200427,104241,104243,104245,104247,104249,104251,904243,904245,904247,904249,904251,104242,104244,104246,104248,104250,104252,904242,904244,904246,904248,904250,904252,105001,105005,94401,104628,94402,104629,200278,200300,200301,200302,200310,200492,200493,120401,120402,200415,200534,200254,200256,200260,200261,200262,200263,200264,200265,200266,200267,200495,200227,200228,200229,200230,200231,200232,200233,200234,200235,200236,200237,200238,200239,200240,200241,200242,200243,200244,200245,200260,200246,200271,200415,200909,200914,200248,200249,200250,200451,200452,200274,200932,200933,200934,200488,200180,200181,200189,200199,200483,200482,200515,200200,200201,200202,200389,200416,200417,200418,200419,200279,200283,200284,200285,200286,200331,200332,200341,200342,200343,200361,200377,200383,200384,200385,200303,200304,200305,200306,200307,200308,200309,200411,200311,200312,200313,200314,200315,200316,200317,200318,200319,200321,200351,200363,200378,200322,200323,200324,200325,200327,200352,200353,200354,200355,200364,200379,200386,200423,200426,200466,200473,200474,200487,200510,200531,200537,200545,200443,200444,200445,200501,200204,200635,200636,200619,200620,200621,200622,200623,200624,200625,200626,200627,200628,200629,200630,200631,200632,200633,200634,200930,200904,200910,200180,200181,200189,200199,200223,200225,200260,200261,200262,200879,200927,200928,200929,200930,200931,200232,200891,200905,200911,200915,200918,200534,200535,200517,200536,200537,200539,200540,200541,200544,200540,200536,200329,200316,200318,200319,200322,200324,200324,200325,200331,200334,200330,200331,200335,200339,200342,200344,200354,200356,200358,200359,200501,200495,200482,200483,200502,200525,127666,200870,200542,200504,200506,200507,200508,200535,200881,200882,200883,200884,200885,200886,200887,200888,200889,200890,200891,200892,200893,200894,200895,200896,200897,200898,200899,200900,200901,200902,200903,200904,200905,200906,200907,200908,200909,200910,200911,200912,200913,200914,200921,200923,200922,200924,200920,200929,200933,200934,200940,200941,200936,200937,200938,200939,200519,200559,200186,200473,200501,200502,200503,200537,200457,200416,200539,200493,200262,200281,200260,200261,200537,200536,200475,200220,200221,200224,200416,200240,200241,200242,200260,200279,200260,200474,200475,200543,200510,200527,200528,200529,200516,200541,200542,200193,200198,200187,200190,200191,200192,200543,200181,200189,200199,113023,88233,200464,200465,120345,120351,120346,120352,120347,120353,120348,120354,120349,120355,120350,120356,200485,200182,200381]}";

			// MiniJSON returns a Dictionary<string, object> for a JSON object, so the cast holds
			// for this literal.
			Dictionary<string, object> mJSonObject = (Dictionary<string,object>)MiniJSON.Json.Deserialize (serverResponse);

			// When the "entities" key is absent, the list is left unchanged.
			if (mJSonObject.ContainsKey ("entities")) {

				List<object> mEntityExcludeList = mJSonObject ["entities"] as List<object>;

				int count = mEntityExcludeList.Count;

				for (var i = 0; i < count; ++i) {
					// MiniJSON yields integer literals as long, so Convert.ToInt32 is used instead
					// of a direct (int) cast, which would fail on a boxed long.
					int entityId = System.Convert.ToInt32 (mEntityExcludeList [i]);
					mEntityExcludeInfoList.Add (new SCEntityExcludeInfo (entityId));
				}
			}
		}

		/// <summary>
		/// Linear scan that stops at the first match. It returns false when the list is null or
		/// empty.
		/// </summary>
		public bool IsItemExcluded(int inEntityId){
			bool isExcluded = false;

			if (null != mEntityExcludeInfoList) {
				foreach (SCEntityExcludeInfo info in mEntityExcludeInfoList) {
					if (info.mGoalEntityId == inEntityId) {
						isExcluded = true;
						break;
					}
				}
			}

			return isExcluded;
		}
	}
}
