/*
 * Keeps an on/off flag for each category of local notification, plus flags that track syncing
 * those settings to the server. CreateAllLocalNotifications clears everything already scheduled.
 * Then, only when the main scene and its tile map exist, it asks the manager of each enabled
 * category to schedule its own notifications. GenerateLocalNotification is the shared entry point
 * for scheduling one notification. Changes go through a fixed cycle:
 * SetLocalNotificationStateWithId marks data updated, SaveLocalNotificationsStateToJSONWriter
 * writes it and marks it sent with a token, and UpdatedToServer with that token clears the sent
 * mark.
 */
using System.Collections.Generic;

namespace StarChef {

public class	SCLocalNotificationManager	{

	private	static readonly	SCLocalNotificationManager	instance				= new SCLocalNotificationManager ();
	
	/// <summary>
	/// These strings are the keys in the enable dictionary and in the saved JSON, so changing one
	/// stops its stored flag from matching.
	/// </summary>
	private	const	string	kSCLocalNotificationCookingStation		=	"LOC_NOTIF_COOK_COMPLETE";
	private	const	string	kSCLocalNotificationBackyard			=	"LOC_NOTIF_HARVEST";
	private	const	string	kSCLocalNotificationTerrainPlot			=	"LOC_NOTIF_TRN_UNLOCK";
	private	const	string	kSCLocalNotificationGoodiesRestock		=	"LOC_NOTIF_GOODY_RESTK";
	private	const	string	kSCLocalNotificationSingerStage			=	"LOC_NOTIF_SING_STG";
	private	const	string	kSCLocalNotificationWineCounter			=	"LOC_NOTIF_WINE_CTR";
	private	const	string	kSCLocalNotificationGeneral				=	"LOC_NOTIF_COM_BAK";
	private	const	string	kSCLocalNotificationCatering			=	"LOC_NOTIF_CATER";
	private const   string  kSCLocalNotificationPoolParty           = "LOC_NOTIF_POOL_PARTY";
	private	const	string	kSCLocalNotificationPILSubscription	    =	"LOC_NOTIF_PIL_HDR";

	/// <summary>
	/// Holds only ids that were set explicitly or loaded; an id that is missing counts as enabled.
	/// </summary>
	private	Dictionary<string, bool>	mNotificationEnableList;
	private List<string>				mAllNotificationIds;

	/// <summary>
	/// mIsDataUpdated means changes are not yet written, mIsSentToServer means written but not yet
	/// confirmed, and mUpdateToken is the token of the last write.
	/// </summary>
	private	bool	mIsDataUpdated;
	private	bool	mIsSentToServer;
	private	double	mUpdateToken;

	List<double>  mNotificationTimeList;
	
	
	public	SCLocalNotificationManager	()	{
		mNotificationEnableList 	= new Dictionary<string, bool>();
		mAllNotificationIds			= new List<string>();
		SetAllLocalNotificationIds();

		mNotificationTimeList       = new List<double>();

		mIsDataUpdated	= false;
		mIsSentToServer	= false;

	}

	public	static	SCLocalNotificationManager	Instance
	{
		get { return instance; }
	}

	~SCLocalNotificationManager() {
		mNotificationEnableList.Clear();
		mAllNotificationIds.Clear();
		mNotificationTimeList.Clear();
	}
	
	/// <summary>
	/// GetAllLocalNotificationIds returns these ten ids in this order.
	/// </summary>
	private void	SetAllLocalNotificationIds	() {
		mAllNotificationIds.Add(kSCLocalNotificationCookingStation);
		mAllNotificationIds.Add(kSCLocalNotificationBackyard);
		mAllNotificationIds.Add(kSCLocalNotificationTerrainPlot);
		mAllNotificationIds.Add(kSCLocalNotificationGoodiesRestock);
		mAllNotificationIds.Add(kSCLocalNotificationSingerStage);
		mAllNotificationIds.Add(kSCLocalNotificationWineCounter);
		mAllNotificationIds.Add(kSCLocalNotificationCatering);
       
		mAllNotificationIds.Add(kSCLocalNotificationPoolParty);
		mAllNotificationIds.Add(kSCLocalNotificationGeneral);
		mAllNotificationIds.Add(kSCLocalNotificationPILSubscription);
	}

	/// <summary>
	/// A match means CompareTo returns 0. Example: "LOC_NOTIF_CATER" gives 8 and
	/// "LOC_NOTIF_PIL_HDR" gives 10. Pool party and any unknown id give 0, and no id gives 9. A
	/// null inID throws.
	/// </summary>
	public int getIntIDForString( string inID) 
	{
		int IDtoReturn = 0;
		
		if( inID.CompareTo(kSCLocalNotificationCookingStation) == 0 )
		{
			IDtoReturn = 1;
		}
		else if( inID.CompareTo(kSCLocalNotificationBackyard) == 0 )
		{
			IDtoReturn = 2;
		}
		else if( inID.CompareTo(kSCLocalNotificationTerrainPlot) == 0 )
		{
			IDtoReturn = 3;
		}
		else if( inID.CompareTo(kSCLocalNotificationGoodiesRestock) == 0 )
		{
			IDtoReturn = 4;
		}
		else if( inID.CompareTo(kSCLocalNotificationSingerStage) == 0 )
		{
			IDtoReturn = 5;
		}
		else if( inID.CompareTo(kSCLocalNotificationWineCounter) == 0 )
		{
			IDtoReturn = 6;
		}
		else if( inID.CompareTo(kSCLocalNotificationGeneral) == 0 )
		{
			IDtoReturn = 7;
		}
		
		else if( inID.CompareTo(kSCLocalNotificationCatering) == 0 )
		{
			IDtoReturn = 8;
		}
		else if( inID.CompareTo(kSCLocalNotificationPILSubscription) == 0 )
		{
			IDtoReturn = 10;
		}

		return IDtoReturn;
	}

	/// <summary>
	/// Returns the manager's own list, not a copy, so a caller that edits it changes this manager's
	/// ids.
	/// </summary>
	public	List<string>	GetAllLocalNotificationIds	()	{
		return mAllNotificationIds;
	}
	
	/// <summary>
	/// Accepts any id and marks data updated even if the value is unchanged. Only disabling sends
	/// an event.
	/// </summary>
	public	void	SetLocalNotificationStateWithId	(string inId, bool inState)	{
		mNotificationEnableList[inId]	= inState;
		mIsDataUpdated					= true;

		if (!inState)
			SCEventManager.Instance.SendLocalNotificationDisableEvent(inId);
	}

	public	bool	GetLocalNotificationStateWithId	(string inId)	{
		var	lState	= true;
		if (mNotificationEnableList.ContainsKey(inId))
			lState	= mNotificationEnableList[inId];
		return lState;
	}

	/// <summary>
	/// The delay is cut to whole seconds, so 90.7 becomes 90. Every call passes notification id 0,
	/// and null or empty keys schedule nothing.
	/// </summary>
	public	void	GenerateLocalNotification	(string inMessageKey, double inTimeInSeconds, int inRepeatInterval)	{

		bool	lState	= true;

		if (lState && !string.IsNullOrEmpty(inMessageKey))  {
			LocalNotifications.SendNotification(0, (int)inTimeInSeconds, "Star Chef", inMessageKey, inRepeatInterval);
			mNotificationTimeList.Add(inTimeInSeconds);
		}

	}

	public	void	CreateAllLocalNotifications	()	{

		// Clearing runs before the scene check, so an early return leaves nothing scheduled.
		LocalNotifications.ClearAllNotification();


		Neuron.CRenderScene lTileMapScene = Neuron.CSceneManager.Instance().SceneNamed("SCMainScene");
		// Expects an SCMainScene component on the found scene's game object.
		if (lTileMapScene == null || (lTileMapScene != null && lTileMapScene.gameObject.GetComponent<SCMainScene>().GetTileMapScene() == null)) 
			return ;
		

		var	lApplianceObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeAppliance,
		                                                                                             (uint)SCApplianceSubTypes.eSCApplianceCookingStation) ;

		if (GetLocalNotificationStateWithId(kSCLocalNotificationCookingStation)) {
			// The foreach casts each element to SCCookingStationObject; null entries are skipped.
			foreach (SCCookingStationObject lIter in lApplianceObjectList)	{
				if (lIter != null) {
					lIter.AddAnyCookingStationLocalNotification();
				}
			}
		}
		
		if (GetLocalNotificationStateWithId(kSCLocalNotificationBackyard)) {

			SCBackYardManager.Instance.AddAnyBackYardLocalNotification();

		}
		if (GetLocalNotificationStateWithId(kSCLocalNotificationTerrainPlot)) {
			
			SCTerrainUnlockManager.Instance.AddAnyTerrainPlotRelatedLocalNotification ();
		}
		
		if (GetLocalNotificationStateWithId(kSCLocalNotificationGoodiesRestock)) {
			
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().AddAllUILocalNotification();
			
		}
		
		
		if (GetLocalNotificationStateWithId(kSCLocalNotificationSingerStage)) {
			var	lSpecialObjectStageList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeSpecial,
			                                                                                        (uint)SCSpecialSubTypes.eSCSpecialTypeStage) ;
			foreach (SCSpecialObject lIter in lSpecialObjectStageList)	{
				if (lIter != null) {
					lIter.AddAnySpecialObjectLocalNotification();
				}
			}
		}
		
		
		if (GetLocalNotificationStateWithId(kSCLocalNotificationWineCounter)) {
			var	lSpecialObjectWineList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeSpecial,
			                                                                                          (uint)SCSpecialSubTypes.eSCSpecialTypeWineCounter) ;
			foreach (SCSpecialObject lIter in lSpecialObjectWineList)	{
				if (lIter != null) {
					lIter.AddAnySpecialObjectLocalNotification();
				}
			}
		}

		if (GetLocalNotificationStateWithId(kSCLocalNotificationPILSubscription)) {
			if (SCTelraRaManager.Instance().IsSubscriptionActive()) {
				SCTelraRaManager.Instance().SchedulePILLocalNotifications();
			}
		}

		if (GetLocalNotificationStateWithId(kSCLocalNotificationGeneral)) {
			SCGeneralLocalNotification.Instance.AddAnyGeneralNotifications();
			SCSalesManager.Instance.AddAnyOfferSalesNotification();

			SCUserBoosterPackInfo lBoosterPackInfo = SCUserDetailsManager.Instance.GetBoosterPackInfo();
			if (lBoosterPackInfo != null) {
				lBoosterPackInfo.ScheduleLocalNotification();
			}

			SCOfferStore lOfferStoreInfo	=	SCUserDetailsManager.Instance.GetInAppOfferInfo()	;
			if (lOfferStoreInfo != null) {

				// lEndTime is the seconds left in the offer, and the reminder fires when a set
				// percent of the duration remains. Example: duration 10000 and percent 20 give
				// 2000; with 5000 seconds left, the notification fires in 3000 seconds. Nothing is
				// scheduled once 2000 or fewer seconds remain.
				var lStartTime					= SCUserDetailsManager.Instance.GetOfferStartTimeWithId (lOfferStoreInfo.GetOfferStoreID());
				var lEndTime					= lStartTime + lOfferStoreInfo.GetOfferDuration() - SCGameTimeManager.Instance().GetCurrentTime();
				var lRemainingTimeToNotify		= (int)(lOfferStoreInfo.GetOfferDuration() * SCGameVariablesConfigManager.Instance().GetOfferRemainingNotifTimePercent() / 100);

				if (lEndTime > lRemainingTimeToNotify ) {
					var lTimeString         		= SCUtilities.GetShortStringForTime(lRemainingTimeToNotify);
					var lStringkeyForUnlockTime 	= CLocalizationManager.Instance().GetLocalizedStringForKey ("LOC_NOTI_OFR_PCK_REM_TIM", string.Empty) ;
					// Skips scheduling when the lookup returns the key itself.
					if (lStringkeyForUnlockTime != "LOC_NOTI_OFR_PCK_REM_TIM") {
						Instance.GenerateLocalNotification(Neuron.CUtilities.CStringWithFormat(lStringkeyForUnlockTime as string, lTimeString), (int)(lEndTime - lRemainingTimeToNotify), 0);
					}

				}
			}

			SCDailyChallengeGoalManager.Instance.AddDailyChallengeGoalLocalNotification();
			if(SCDailyCalendarEventManager.Instance.IsShowingAnyDailyCalendarEvent())
			{
				SCDailyCalendarEventManager.Instance.AddDailyCalendarGoalLocalNotification();
			}
			
			SCDailyCalendarEventManager.Instance.AddDailyCalendarEventStartNotification();
			if(SCUserDetailsManager.Instance.CanShowDailyLoginBonus())
			{
				// The offset is measured in seconds from the start of the day. Example: offset
				// 3600 at 1800 seconds into the day with the bonus not yet credited gives a delay
				// of 1800. Otherwise the delay is SC_SECONDS_PER_DAY − 1800 + 3600, which is the
				// offset on the next day.
				double lLocalNotifEventDelay = 0;
				int lDailyLoginBonusOffset = SCGameVariablesConfigManager.Instance().GetDailyLoginBonusLocalNotifOffsetDuration();
				int lTimeFromDayStart = SCUtilities.GetDiffToDayStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				if(!SCUserDetailsManager.Instance.IsDailyBonusCredited() && (lTimeFromDayStart < lDailyLoginBonusOffset))
				{
					lLocalNotifEventDelay = lDailyLoginBonusOffset - lTimeFromDayStart;
				}
				else
				{
					lLocalNotifEventDelay = SCUtilities.SC_SECONDS_PER_DAY - lTimeFromDayStart + lDailyLoginBonusOffset;
				}
				
				if(lLocalNotifEventDelay > 0)
				{
					var lDailyLoginNotification = CLocalizationManager.Instance().GetLocalizedStringForKey ("LOC_NOTI_DLY_LGN_BNS", string.Empty) as string;
					if (lDailyLoginNotification != "LOC_NOTI_DLY_LGN_BNS") {
						Instance.GenerateLocalNotification (lDailyLoginNotification, lLocalNotifEventDelay, 0);
					}
				}
			}


			if (SCVIPManager.Instance.IsVIPTimeActive())
			{
				SCVIPManager.Instance.ScheduleLocalNotifications();
			}

			SCAcademyManager.Instance().AddAnyAcademyLocalNotifications();
			SCWorkshopManager.Instance().AddAnyWorkshopLocalNotifications();

			SCAcademyManager.Instance().AddAnyAcademyOfferNotifications();
			SCWorkshopManager.Instance().AddAnyWorkshopOfferNotifications();

			SCRevChefChallengeEventManager.Instance().AddChefChallengeRelatedNotifications();
		}

		if (GetLocalNotificationStateWithId(kSCLocalNotificationCatering)) {
			SCCateringOrderManager.Instance.AddAnyCateringNotifications();
		}

		if (GetLocalNotificationStateWithId(kSCLocalNotificationPoolParty)) {
			SCPoolPartyManager.Instance.ScheduleLocalNotifications();
		}

	}

	/// <summary>
	/// Writes when there are unsaved changes, when an earlier write is unconfirmed, or when
	/// inOnlyUpdated is false. Each write sends the whole dictionary, not just the changed entries.
	/// </summary>
	public	void	SaveLocalNotificationsStateToJSONWriter	(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)	{
		if (mIsDataUpdated || mIsSentToServer || !inOnlyUpdated) {
			var	lList	= new List<object>();

			foreach (KeyValuePair<string, bool> lNotification in mNotificationEnableList) {
				var	lDictionary					= new Dictionary<string, object>();
				lDictionary["notification_id"]	= lNotification.Key;
				lDictionary["state"]				= lNotification.Value;
				lList.Add(lDictionary);
			}

			inWriter["local_notification_state"]	= lList;
			mIsDataUpdated							= false;
			mIsSentToServer							= true;
			mUpdateToken							= inToken;
		}
	}

	/// <summary>
	/// Loaded entries overwrite matching flags and leave other ids as they are; the update flags
	/// stay unchanged. Each entry must be a dictionary with a string notification_id and a bool
	/// state, or the casts throw.
	/// </summary>
	public	void	LoadSavedLocalNotificationsState	(Dictionary<string, object> inJsonObject)	{
		if (inJsonObject != null && inJsonObject.ContainsKey("local_notification_state")) {
			var	lList		=	inJsonObject["local_notification_state"] as List<object> ;
			if (lList != null && lList.Count > 0) {
				for (int lCounter = 0; lCounter < lList.Count; lCounter++) {
					var	lDictionary								=	lList[lCounter] as Dictionary<string, object> ;
					mNotificationEnableList[(string)lDictionary["notification_id"]]	=	(bool)lDictionary["state"];
				}
			}
		}
	}

	/// <summary>
	/// Compares only the whole-number parts, so tokens 12.3 and 12.9 match.
	/// </summary>
	public	void	UpdatedToServer	(double inToken)	{
		if (mIsSentToServer && (int)inToken == (int)mUpdateToken) {
			mIsSentToServer	= false;
		}
	}

	/// <summary>
	/// True while changes are unwritten or a write is still unconfirmed.
	/// </summary>
	public	bool	IsDataUpdated	()	{
		return mIsDataUpdated || mIsSentToServer;
	}

}

}
