/*
 * Offers a share after a level-up. SetupScene looks up share info for the current level and fills
 * the description, optional image and cash reward text from it or from localized defaults. The
 * share button builds an open graph story from that same share info, or from a default story when
 * there is none. It publishes the story, disables the button and closes. CloseDialog may start a
 * tutorial step when the current level equals the restaurant vote level.
 */
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
	public  class FBLevelUpShareDialog : DialogScene
	{
		/// <summary>
		/// Filled by SetupScene and read by OnClickShareButton, so the share uses the info for the
		/// level that was shown; it is null until setup.
		/// </summary>
		public SCShareInfo mShareInfo;
		public FBShareDialog mfbShareDialog;

		//Constructor
		public FBLevelUpShareDialog() : base()
		{
		}

		//Awake Method for Initializations
		public override void Awake()
		{
			base.Awake ();
			mShareInfo = null;
			// The buttons are wired once here; SetupScene only refills the content.
			mfbShareDialog.mShareButton.onClick.AddListener (() => { OnClickShareButton (); });
			mfbShareDialog.mCloseButton.onClick.AddListener (() => { CloseDialog(); });

		}
		//Setup scene for the Fb Level Up Share Dialog
		public override void SetupScene()
		{
			base.SetupScene();
			mfbShareDialog.SetupScene();
			//Get the share info based on the level the user has reached
			mShareInfo = SCShareConfigManager.Instance.GetLevelUpShareInfo ((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());


			GameObject lGraphicObject = null;
			UnityEngine.UI.Text lTextObj = null;

			GameObject lDiscriptionObject = mfbShareDialog.mLevelUp;
			GameObject_Ext.SetIsVisible(lDiscriptionObject, true);

			string lDefaultDescription = CLocalizationManager.Instance().GetLocalizedStringForKey("FB_LVL_UP_DESC_NEW", string.Empty);

			string lDefaultDiscription2 = CLocalizationManager.Instance().GetLocalizedStringForKey("FB_SHR_LVL_DESC_2", string.Empty); 

			lGraphicObject = mfbShareDialog.mIconBG;
			GameObject_Ext.SetIsVisible(lGraphicObject, true);

			if(mShareInfo != null)
			{
				

				//Check if there is an image to be displayed
				if (mShareInfo.GetImagePath().Length > 0)
				{
					//Load the image
					GameObject_Ext.SetGraphics(lDiscriptionObject, SCUtilities.GetStringArray(mShareInfo.GetImagePath(), null));
				}

				//Check if there is a custom header
				string lSubHeader = mShareInfo.GetSubHeader();
				// A non-empty sub header replaces the localized default description.
				if (lSubHeader.Length > 0)
				{
					lDefaultDescription = lSubHeader;
				}
			}

			//Set Header text
			lTextObj = mfbShareDialog.mDescriptionText1;
			GameObject_Ext.SetText(lTextObj, lDefaultDescription);

			// The cash for the current level is shown as "+" plus the amount, e.g. 50 gives "+50"
			// before the localized reward text; the same amount is sent with the share.
			string lCashReward = string.Format("+{0}",SCShareConfigManager.Instance.GetLevelUpShareCash((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()));
			lTextObj = mfbShareDialog.mDescriptionText2;
			GameObject_Ext.SetText(lTextObj, lDefaultDiscription2);

			GameObject_Ext.SetText(mfbShareDialog.mGetRewardDesc, lCashReward+" "+CLocalizationManager.Instance().GetLocalizedStringForKey("FB_GET_REWARD_DESC", string.Empty));
		}

		public override void CloseDialog()
		{
			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(135) && SCUserDetailsManager.Instance.GetCurrentLevelNumber() == SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel()) {
				SCTutorialManager.Instance().ShowTutorialStep(135);
			}
			base.CloseDialog ();
		}

		//On the share button click
		public void OnClickShareButton()
		{
			string lHeader = string.Empty;
			string lDesc = string.Empty;
			string lImagePath = string.Empty;

			//Default image
			lImagePath = "http://www.share-host.example/sc/share/level_up_icon.png";

			// The story info starts as a fixed default and is replaced by the share info's story
			// when one exists for its id.
			SCFBStoryInfo lFBStoryInfo = SCShareConfigManager.Instance.GetFBStoryInfo (11);

			// The header and description come from the share info when present, otherwise from the
			// story info; with neither, they stay empty.
			if (mShareInfo != null)
			{
				lHeader = mShareInfo.GetHeader();
				lDesc = mShareInfo.GetDescription();

				//Check if there is an image specified as part of the config
				if (mShareInfo.GetImagePath().Length > 0)
				{
					lImagePath = mShareInfo.GetImagePath();
				}
				// Only the last path component is kept, so a config path like "share/x/cup.png"
				// keeps just "cup.png" under the share base.
				lImagePath = "http://www.share-host.example/sc/share/" + CUtilities.LastPathComponent(lImagePath);
				//Check if there is a story to be shared
				if (SCShareConfigManager.Instance.GetFBStoryInfo(mShareInfo.GetStoryID()) != null)
				{
					lFBStoryInfo = SCShareConfigManager.Instance.GetFBStoryInfo(mShareInfo.GetStoryID());
				}
			}
			else if (lFBStoryInfo != null)
			{
				lHeader = lFBStoryInfo.GetHeader(string.Empty);
				lDesc = lFBStoryInfo.GetDescription(string.Empty);

				//Default image
				lImagePath = "http://www.share-host.example/sc/share/level_up_icon.png";
				lImagePath = "http://www.share-host.example/sc/share/" + CUtilities.LastPathComponent(lImagePath);
			}

			// Without story info nothing is published, but the button is still disabled and the
			// dialog closed.
			if (lFBStoryInfo != null)
			{
				Dictionary<string, object> lStoryUtilityData = new Dictionary<string, object>();
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryObjectTitle, lHeader);
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryObjectType, lFBStoryInfo.GetObjectType());
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryObjectDescription, lDesc);
				// The description fills both the description and caption fields. The publish call
				// gets null callbacks, so its result is not observed here.
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryObjectCaption, lDesc);
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryObjectImagePath, lImagePath);
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryActionType, lFBStoryInfo.GetActionType());
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryActionProperty, lFBStoryInfo.GetActionProperty());
				lStoryUtilityData.Add(SCFacebookHandler.kSCFBOGShareRewardAmount, SCShareConfigManager.Instance.GetLevelUpShareCash((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()));
				lStoryUtilityData.Add(SCFacebookHandler.kSCFBOGShareRewardType, 1);
				lStoryUtilityData.Add(CFacebookHandler.kFBShareLink, SCGameVariablesConfigManager.Instance().GetFBShareLink());
				lStoryUtilityData.Add(SCFacebookHandler.kSCFBOGShareSource, 1);
				lStoryUtilityData.Add(CFacebookHandler.kFBGraphStoryActionGraphPath, lFBStoryInfo.GetActionGraphPath());
				lStoryUtilityData.Add(SCFacebookHandler.kSCFBOGShareStoryID,lFBStoryInfo.GetID());
				//Publish the open graph story
				SCFacebookHandler.Instance.PublishOpenGraphStory(lStoryUtilityData, null, null, null);
			}

			mfbShareDialog.SetShareButtonActive (false);
			CloseDialog ();
		}
	}
}
