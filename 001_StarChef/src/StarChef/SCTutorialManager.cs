/*
 * Drives a data-driven tutorial. InitFromJSON parses step definitions into a map keyed by step
 * number. ShowTutorialStep skips completed steps along next-step links, TutorialStepStarting
 * checks the prerequisite and optional delay, TutorialStepRun shows the dialog and schedules
 * auto-complete or auto-hide, and TutorialStepCompleted records the step and moves on. The
 * completed list is shared state: it is merged from the server, marked dirty on each new entry,
 * and written back as each completed step's registration numbers, with a token handshake tracking
 * the pending save.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// One step's settings as parsed by InitFromJSON. mRequiredTutStep, mRedirectTutStep and
	/// mNextTutStep link steps by number, with 0 meaning none. mShouldRegister holds the numbers
	/// saved to the server once this step is completed.
	/// </summary>
	public class SCTutorialStep
	{
		public uint mTutuNum;
		public uint mRestMode;
		public uint mDialogTypeID;
		public bool mBlackBackground;
		public uint mMascotImageID;
		public string mMascotAnimationName;
		public uint mGreetingImageID;
		public string mHeadingTextID;
		public string mContentTextID;
		public float mTutorialDelay;
		public float mAutoCompleteDelay;
		public float mAutoHideDelay;
		public uint mRequiredTutStep;
		public uint mRedirectTutStep;
		public uint mNextTutStep;
		public bool mShowOkButton;
		public List<uint> mShouldRegister;
		public CPoint mDialogOffset;
		public CPoint mArrowOffset;
		public bool mShouldAnimateOkButton;

		public SCTutorialStep()
		{
			// Starts empty, so the blank steps returned by GetDetailsOfTutorial can be counted
			// without a null check.
			mShouldRegister = new List<uint>();
		}

		public override int GetHashCode()
		{
			return 0;
		}
	}

	public class SCTutorialManager
	{
		/// <summary>
		/// Dialog kinds of a tutorial step ("t_dia_id"); 0 shows no dialog.
		/// </summary>
		public static class TutorialDialogType
		{
			public const uint Normal = 1, Small = 2, SmallTop = 3, SmallCenter = 4, SmallIngStore = 5, Intro = 6;
			public const uint Goodie = 7, Callout = 8, NewBigDialog = 9, GoalDialog = 10, ChefHat = 11;
		}

		/// <summary>
		/// Keyed by t_num. Lookups go through GetDetailsOfTutorial, which returns a blank step for
		/// unknown numbers.
		/// </summary>
		protected Dictionary<uint, SCTutorialStep> mTutorialMap;
		protected internal uint mCurrentTutorialStep;
		protected bool mIsTutorialActive;
		protected List<uint> mCompletedTutorials;
		protected SCStarChefTutorials mTutorialHandler;

		/// <summary>
		/// Set when a new number joins the completed list; cleared when a save is written and after
		/// a server load.
		/// </summary>
		protected bool mIsDataUpdated;
		/// <summary>
		/// True from a save until UpdatedToServer receives the token that save recorded in
		/// mUpdateToken.
		/// </summary>
		protected bool mIsSentToServer;
		protected double mUpdateToken;

		/// <summary>
		/// Every number here counts as completed once the player is past level 6 and not at level
		/// 100. Duplicates are harmless because the list is only searched with Contains.
		/// </summary>
		protected List<uint> mCompletedTutorialNumbersUpto5thLevel;
		private static SCTutorialManager _instance = null;

		public SCTutorialManager()
		{
			mTutorialMap = new Dictionary<uint, SCTutorialStep>();
			mCurrentTutorialStep = 0;
			mIsTutorialActive = false;
			mCompletedTutorials = new List<uint>();
			mTutorialHandler = new SCStarChefTutorials();
			mIsDataUpdated = false;
			mIsSentToServer = false;
			mCompletedTutorialNumbersUpto5thLevel = new List<uint>(){ 10, 1, 1000, 3, 4, 5, 6, 7, 8, 10, 30, 280, 287, 29, 28, 27, 25, 24, 23, 22, 21, 19, 18, 1701, 1700, 17, 15, 14, 9210, 13, 12, 11, 9210, 14, 15, 17, 18, 19, 21, 22, 23, 24, 25, 26, 27, 28, 29, 287, 280, 30, 35, 120, 34, 33, 32, 31, 162, 161, 281, 282, 283, 284, 285, 286, 39, 172, 40, 171, 41, 42, 43, 9211, 44, 46, 9212, 47, 49, 50, 51, 52, 53, 54, 55, 60, 61, 65, 66, 67, 70, 75, 92, 91, 89, 87, 86, 85, 84, 83, 81,
				1003, 1005, 1004, 1002, 93, 9202, 9201, 181};
		}

		/// <summary>
		/// Created lazily on first call, without locking.
		/// </summary>
		public static SCTutorialManager Instance()
		{
			if (_instance == null)
			{
				_instance = new SCTutorialManager();
			}
			return _instance;
		}

		/// <summary>
		/// True while changes await saving or while a written save awaits confirmation.
		/// </summary>
		public bool IsDataUpdated()
		{
			return (mIsDataUpdated || mIsSentToServer);
		}

		public uint GetCurrentTutorialNumber()
		{
			return mCurrentTutorialStep;
		}

		/// <summary>
		/// Leaves the save flags and token untouched. The handler is replaced only if one already
		/// exists.
		/// </summary>
		private void DeleteInstance()
		{
			mTutorialMap.Clear();
			mCurrentTutorialStep = 0;
			mIsTutorialActive = false;
			mCompletedTutorials.Clear();
			if (mTutorialHandler != null)
			{
				mTutorialHandler = new SCStarChefTutorials();
			}
		}

		/// <summary>
		/// Rebuilds the map from scratch. Entries that are not dictionaries are skipped, and
		/// missing keys keep the defaults set below. A repeated t_num, or two entries with no t_num
		/// (both stored under 0), make Dictionary.Add throw.
		/// </summary>
		public void InitFromJSON(List<Object> inJsonValue)
		{
			DeleteInstance();

			if (inJsonValue != null)
	        {
				for (int i = 0; i < inJsonValue.Count; ++i)
				{
					Dictionary<string, object> tutorialInfo = inJsonValue[i] as Dictionary<string, object>;
					if (tutorialInfo != null)
					{
						SCTutorialStep tutorial = new SCTutorialStep();
						tutorial.mTutuNum = 0;
						tutorial.mRestMode = 0;
						tutorial.mDialogTypeID = 0;
						tutorial.mBlackBackground = false;
						tutorial.mMascotImageID = 0;
						tutorial.mGreetingImageID = 0;
						tutorial.mMascotAnimationName = string.Empty;
						tutorial.mHeadingTextID = string.Empty;
						tutorial.mContentTextID = string.Empty;
						tutorial.mTutorialDelay = 0.0f;
						tutorial.mAutoCompleteDelay = 0.0f;
						tutorial.mAutoHideDelay = 0.0f;
						tutorial.mRequiredTutStep = 0;
						tutorial.mRedirectTutStep = 0;
						tutorial.mNextTutStep = 0;
						tutorial.mShowOkButton = false;
						tutorial.mShouldAnimateOkButton = false;
						
						if (tutorialInfo.ContainsKey("t_num"))
							tutorial.mTutuNum = Convert.ToUInt32(tutorialInfo["t_num"]);
					
						if (tutorialInfo.ContainsKey("t_mode"))
							tutorial.mRestMode = Convert.ToUInt32(tutorialInfo["t_mode"]);

						if (tutorialInfo.ContainsKey("t_dia_id"))
							tutorial.mDialogTypeID = Convert.ToUInt32(tutorialInfo["t_dia_id"]);
					
						// Numeric flag: any nonzero value, such as 1 or 2, means true.
						if (tutorialInfo.ContainsKey("t_bkg"))
							tutorial.mBlackBackground = Convert.ToUInt32(tutorialInfo["t_bkg"]) != 0;

						if (tutorialInfo.ContainsKey("t_mascot_img_id"))
							tutorial.mMascotImageID = Convert.ToUInt32(tutorialInfo["t_mascot_img_id"]);

						if (tutorialInfo.ContainsKey("t_greeting_img_id"))
							tutorial.mGreetingImageID = Convert.ToUInt32(tutorialInfo["t_greeting_img_id"]);
					
						if (tutorialInfo.ContainsKey("t_mascot_anim_name"))
							tutorial.mMascotAnimationName = tutorialInfo["t_mascot_anim_name"] as string;
					
						if (tutorialInfo.ContainsKey("t_heading_txt_id"))
							tutorial.mHeadingTextID = tutorialInfo["t_heading_txt_id"] as string;
					
						if (tutorialInfo.ContainsKey("t_content_txt_id"))
							tutorial.mContentTextID = tutorialInfo["t_content_txt_id"] as string;
					
						if (tutorialInfo.ContainsKey("t_tut_delay"))
							tutorial.mTutorialDelay = (float)Convert.ToDouble(tutorialInfo["t_tut_delay"]);
					
						if (tutorialInfo.ContainsKey("t_tut_auto_comp_delay"))
							tutorial.mAutoCompleteDelay = (float)Convert.ToDouble(tutorialInfo["t_tut_auto_comp_delay"]);
					
						if (tutorialInfo.ContainsKey("t_tut_auto_hide_delay"))
							tutorial.mAutoHideDelay = (float)Convert.ToDouble(tutorialInfo["t_tut_auto_hide_delay"]);
					
						if (tutorialInfo.ContainsKey("t_required_step"))
							tutorial.mRequiredTutStep = Convert.ToUInt32(tutorialInfo["t_required_step"]);
					
						if (tutorialInfo.ContainsKey("t_redirect_step"))
							tutorial.mRedirectTutStep = Convert.ToUInt32(tutorialInfo["t_redirect_step"]);
					
						if (tutorialInfo.ContainsKey("t_next_step"))
							tutorial.mNextTutStep = Convert.ToUInt32(tutorialInfo["t_next_step"]);
					
						if (tutorialInfo.ContainsKey("t_show_ok"))
							tutorial.mShowOkButton = Convert.ToUInt32(tutorialInfo["t_show_ok"]) != 0;
					
						if (tutorialInfo.ContainsKey("t_should_anim_ok"))
							tutorial.mShouldAnimateOkButton = Convert.ToUInt32(tutorialInfo["t_should_anim_ok"]) != 0;
					
						// Values under a present key are converted one by one, and
						// Convert.ToUInt32 throws on text that is not a number.
						if (tutorialInfo.ContainsKey("t_register"))
						{
							List<Object> shouldRegister = tutorialInfo["t_register"] as List<Object>;
							for (int j = 0; j < shouldRegister.Count; j++)
							{
								tutorial.mShouldRegister.Add(Convert.ToUInt32(shouldRegister[j]));
							}
						}
						else
							tutorial.mShouldRegister = new List<uint>();
					
						if (tutorialInfo.ContainsKey("t_dialog_offset"))
						{
							Dictionary<string, object> option = tutorialInfo["t_dialog_offset"] as Dictionary<string, object>;
							// On the iPhone5 schema the offset falls back from the device key to
							// "ipn" and then to zero. On other schemas only the device key is
							// used; without it, the offset is left unset.
							if (SCSchemaManager.GetSchemaType() == SCSchemaType.eSCSchemaTypeIPhon5)
							{
								tutorial.mDialogOffset = new CPoint(0.0f, 0.0f);
								if (option.ContainsKey(SCUtilities.GetDeviceKey()))
								{
									tutorial.mDialogOffset = CGeometry.CPointFromString(option[SCUtilities.GetDeviceKey()] as string);
								}
								else if (option.ContainsKey("ipn"))
								{
									tutorial.mDialogOffset = CGeometry.CPointFromString(option["ipn"] as string);
								}
							}
							else
							{
								if (option.ContainsKey(SCUtilities.GetDeviceKey()))
								{
									tutorial.mDialogOffset = CGeometry.CPointFromString(option[SCUtilities.GetDeviceKey()] as string);
								}
							}
						}
						else
						{
							tutorial.mDialogOffset = new CPoint(0.0f, 0.0f);
						}
					
						if (tutorialInfo.ContainsKey("t_arrow_offset"))
						{
							// Uses the same lookup order as the dialog offset above.
							Dictionary<string, object> option = tutorialInfo["t_arrow_offset"] as Dictionary<string, object>;
							if (SCSchemaManager.GetSchemaType() == SCSchemaType.eSCSchemaTypeIPhon5)
							{
								tutorial.mArrowOffset = new CPoint(0.0f, 0.0f);
								if (option.ContainsKey(SCUtilities.GetDeviceKey()))
								{
									tutorial.mArrowOffset = CGeometry.CPointFromString(option[SCUtilities.GetDeviceKey()] as string);
								}
								else if (option.ContainsKey("ipn"))
								{
									tutorial.mArrowOffset = CGeometry.CPointFromString(option["ipn"] as string);
								}
							}
							else
							{
								if (option.ContainsKey(SCUtilities.GetDeviceKey()))
								{
									tutorial.mArrowOffset = CGeometry.CPointFromString(option[SCUtilities.GetDeviceKey()] as string);
								}
							}
						}
						else
						{
							tutorial.mArrowOffset = new CPoint(0.0f, 0.0f);
						}
						
						mTutorialMap.Add(tutorial.mTutuNum, tutorial);
					}
				}
			}
		}

		/// <summary>
		/// Runs when something is pending or when inOnlyUpdated is false. It writes the
		/// registration numbers of completed steps, not the step numbers themselves: if step 5
		/// registers [5, 6] and step 7 registers none, completing both gives [5, 6]. Add throws if
		/// the writer already holds completed_tuts.
		/// </summary>
		public void SaveTutorialInfoToJSONWriter(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
		{
			if (mIsDataUpdated || mIsSentToServer || inOnlyUpdated == false)
			{
				List<Object> saveObject = new List<Object>();
				for (int i = 0; i < mCompletedTutorials.Count; ++i)
				{
					SCTutorialStep step = GetDetailsOfTutorial(mCompletedTutorials[i]);
					if (step.mShouldRegister.Count > 0)
					{
						for (int j = 0; j < step.mShouldRegister.Count; ++j)
						{
							saveObject.Add(step.mShouldRegister[j]);
						}
					}
				}
				inWriter.Add("completed_tuts", saveObject.ToArray());
				
				// Marks the save as in flight and remembers its token so UpdatedToServer can match
				// the reply.
				mIsDataUpdated = false;
				mIsSentToServer = true;
				mUpdateToken = inToken;
			}
		}

		/// <summary>
		/// Only the reply for the latest save clears the flag: after saves with tokens 1 and 2, a
		/// reply carrying 1 is ignored.
		/// </summary>
		public void UpdatedToServer(double inToken)
		{
			if (mIsSentToServer && (inToken == mUpdateToken))
			{
				mIsSentToServer = false;
			}
		}

		/// <summary>
		/// Ignored unless the current scene is the player's own. Loaded numbers merge into the
		/// existing list, and the dirty flag is cleared afterwards because this data came from the
		/// server.
		/// </summary>
		public void LoadTutorialsInfoFromJSONObject(Dictionary<string, object> inJsonObject)
		{
			if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
			{
				return;
			}
			
			if ((inJsonObject != null) && inJsonObject.ContainsKey("completed_tuts"))
			{
				List<Object> completedTuts = inJsonObject["completed_tuts"] as List<Object>;
				for (int i = 0; i < completedTuts.Count; i++)
				{
					AddToCompletedTutorialsList(Convert.ToUInt32(completedTuts[i]));
				}
			}
			
			mIsDataUpdated = false;
		}

		/// <summary>
		/// Only steps 1 to 74 are reset. It walks back along required-step links, removing each
		/// prerequisite from the completed list, until it reaches a step that registers numbers or
		/// has no prerequisite. Play resumes at that step, or at its next step if it registers.
		/// Example: step 12 requires 11 (no registration), which requires 10 (registers); 11 and 10
		/// are removed and the current step becomes 10's next step.
		/// </summary>
		public void ResetTutorialProgress()
		{
			if ((mCurrentTutorialStep > 0) && (mCurrentTutorialStep < 75))
			{
				SCTutorialStep step = GetDetailsOfTutorial(mCurrentTutorialStep);
				while (step.mRequiredTutStep != 0 && step.mShouldRegister.Count == 0)
				{
					mCompletedTutorials.Remove(step.mRequiredTutStep);
					step = GetDetailsOfTutorial(step.mRequiredTutStep);
				}
	            
				if (step.mShouldRegister.Count == 0)
				{
					mCurrentTutorialStep = step.mTutuNum;
				}
				else
				{
					mCurrentTutorialStep = step.mNextTutStep;
				}
			}
		}

		/// <summary>
		/// Never returns null. An unknown number yields a fresh blank step with every link 0 and no
		/// registrations, and that step is not added to the map.
		/// </summary>
		public SCTutorialStep GetDetailsOfTutorial(uint inTutorialNumber)
		{
			SCTutorialStep tutorialStep = new SCTutorialStep();
			if (mTutorialMap.ContainsKey(inTutorialNumber))
			{
				tutorialStep = mTutorialMap[inTutorialNumber];
			}
			return tutorialStep;
		}

		/// <summary>
		/// If the prerequisite is not completed, the current step does not run; the redirect step,
		/// or else the prerequisite itself, is shown instead.
		/// </summary>
		public void TutorialStepStarting()
		{
			bool shouldRun = true;
			SCTutorialStep step = GetDetailsOfTutorial(mCurrentTutorialStep);
			if (step.mRequiredTutStep != 0)
			{
				uint requirementNumber = step.mRequiredTutStep;
				if (!IsTutorialStepCompleted(requirementNumber))
				{
					shouldRun = false;
					if (step.mRedirectTutStep != 0)
					{
						ShowTutorialStep(step.mRedirectTutStep);
					}
					else
					{
						ShowTutorialStep(step.mRequiredTutStep);
					}
				}
			}
			
			if (shouldRun)
			{
				mTutorialHandler.StarChefTutorialStepStarting(mCurrentTutorialStep);

				// With a delay, the dialog is hidden and TutorialStepRun is scheduled against this
				// object, so RemoveAllSelectorsForObject in TutorialStepCompleted can cancel it.
				if (step.mTutorialDelay > 0)
				{
					HideTutorial();
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCTutorialManager.Instance().TutorialStepRun), this, step.mTutorialDelay);
				}
				else
				{
					TutorialStepRun();
				}
			}
		}

		public void TutorialStepRun()
		{
			SCTutorialStep step = GetDetailsOfTutorial(mCurrentTutorialStep);

			mTutorialHandler.RunStarChefTutorial(mCurrentTutorialStep);

			// Dialog type 0 means no dialog, so any visible dialog is hidden.
			if (step.mDialogTypeID != 0)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTutorialDialogFor(mCurrentTutorialStep);
			}
			else
			{
				HideTutorial();
			}
			
			// Auto-complete takes precedence; auto-hide is scheduled only when there is no
			// auto-complete delay.
			if (step.mAutoCompleteDelay > 0)
			{
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCTutorialManager.Instance().TutorialStepCompleted), this, step.mAutoCompleteDelay);
			}
			else if (step.mAutoHideDelay > 0)
			{
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCTutorialManager.Instance().HideTutorial), this, step.mAutoHideDelay);
			}
		}

		public void TutorialStepCompleted()
		{
			// Cancels this step's timers first, so a pending auto-complete or auto-hide does not
			// act on the next step.
			CTimeManager.Instance().RemoveAllSelectorsForObject(this);
			mTutorialHandler.StarChefTutorialStepCompleted(mCurrentTutorialStep);
			
			SCTutorialStep step = GetDetailsOfTutorial(mCurrentTutorialStep);

			AddToCompletedTutorialsList(mCurrentTutorialStep);

			// A next step of 0 ends the sequence and clears the active flag.
			if (step.mNextTutStep != 0)
			{
				uint theTutu_NextTutorialToShow = step.mNextTutStep;
				ShowTutorialStep(theTutu_NextTutorialToShow);
			}
			else
			{
				HideTutorial();
				mIsTutorialActive = false;
			}
		}

		/// <summary>
		/// Completed steps are skipped along next-step links. If step 3 is done and its next step
		/// is 4, showing 3 starts 4. Reaching a completed step with no next step leaves the
		/// tutorial inactive.
		/// </summary>
		public void ShowTutorialStep(uint inTutorialStep)
		{
			SCTutorialStep tutorialStep = GetDetailsOfTutorial(inTutorialStep);
			if (!IsTutorialStepCompleted(inTutorialStep))
			{
				mIsTutorialActive = true;
				mCurrentTutorialStep = inTutorialStep;
				TutorialStepStarting();
			}
			else if (tutorialStep.mNextTutStep != 0)
			{
				ShowTutorialStep(tutorialStep.mNextTutStep);
			}
			else
			{
				mIsTutorialActive = false;
			}
		}

		public void OkButtonPressed()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			mTutorialHandler.StarChefTutorialOkButtonPressed(mCurrentTutorialStep);
		}

		public void HideTutorial()
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideTutorialDialog();
		}

		public bool GetIsTutorialActive()
		{
			return mIsTutorialActive;
		}

		public void SetIsTutorialActive(bool inVal)
		{
			mIsTutorialActive = inVal;
		}

		public void SetContentTextForTutorialId(uint inTutorialNumber, string inContextText)
		{
			// The indexer throws KeyNotFoundException for a number not in the map.
			mTutorialMap[inTutorialNumber].mContentTextID = inContextText;
		}

		/// <summary>
		/// Adding a number that is already present changes nothing and leaves the dirty flag as it
		/// was.
		/// </summary>
		public void AddToCompletedTutorialsList(uint inTutorialNum)
		{
			if (!mCompletedTutorials.Contains(inTutorialNum))
			{
				mCompletedTutorials.Add(inTutorialNum);
				mIsDataUpdated = true;
			}
		}

		/// <summary>
		/// A step counts as completed if it is in the list, or if it falls under the level rule on
		/// mCompletedTutorialNumbersUpto5thLevel. For example, at level 7 every listed number
		/// counts as completed, while at level 100 only the completed list counts.
		/// </summary>
		public bool IsTutorialStepCompleted(uint inTutorialNum)
		{
			bool isCompleted = false;
			for (int i = 0; i < mCompletedTutorials.Count; ++i)
			{
				if (mCompletedTutorials[i] == inTutorialNum)
				{
					isCompleted = true;
					break;
				}
			}
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 6
			    && SCUserDetailsManager.Instance.GetCurrentLevelNumber() != 100
			    && mCompletedTutorialNumbersUpto5thLevel.Contains(inTutorialNum))
			{
				isCompleted = true;
			}
			
			return isCompleted;
		}
		
		public SCStarChefTutorials GetTutorialHandler()
		{
			return mTutorialHandler;
		}

		/// <summary>
		/// Number 0 is ignored. Removal does not set mIsDataUpdated, so it reaches the server only
		/// with a later change or a forced save.
		/// </summary>
		public void RemoveTutorialWithId(uint inTutorialNum)
		{
			if (inTutorialNum != 0 && (mCompletedTutorials.Contains(inTutorialNum)))
			{
				mCompletedTutorials.Remove(inTutorialNum);
			}
		}

		/// <summary>
		/// Marks steps 351–356 and 361–366 completed when the academy or workshop manager reports
		/// its tutorial as shown. Each addition sets the dirty flag only if the number is new.
		/// </summary>
		public void CheckAndUpdateCompletedTutorialList()
		{
			if (SCAcademyManager.Instance().HasShownAcademyTutorial() == true)
			{
				AddToCompletedTutorialsList(351);
				AddToCompletedTutorialsList(352);
				AddToCompletedTutorialsList(353);
				AddToCompletedTutorialsList(354);
				AddToCompletedTutorialsList(355);
				AddToCompletedTutorialsList(356);
			}
			
			if (SCWorkshopManager.Instance().HasShownWorkshopTutorial() == true)
			{
				AddToCompletedTutorialsList(361);
				AddToCompletedTutorialsList(362);
				AddToCompletedTutorialsList(363);
				AddToCompletedTutorialsList(364);
				AddToCompletedTutorialsList(365);
				AddToCompletedTutorialsList(366);
			}
		}

		/// <summary>
		/// True only if all six steps 351–356 count as completed, including through the level rule
		/// in IsTutorialStepCompleted.
		/// </summary>
		public bool HasCompletedAllAcademyTutorials()
		{
			bool isCompleted = true;
			for (int i = 351; i <= 356; ++i)
			{
				if (!IsTutorialStepCompleted((uint)i))
				{
					isCompleted = false;
				}
			}
			
			return isCompleted;
		}

		/// <summary>
		/// True only if all six steps 361–366 count as completed, with the same level rule applied.
		/// </summary>
		public bool HasCompletedAllWorkshopTutorials()
		{
			bool isCompleted = true;
			for (int i = 361; i <= 366; ++i)
			{
				if (!IsTutorialStepCompleted((uint)i))
				{
					isCompleted = false;
				}
			}
			
			return isCompleted;
		}
	}
}
