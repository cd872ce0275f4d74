/*
 * Congratulates the player on a newly cooked recipe and offers to share it for a goodies reward or
 * simply to close. LoadRecipeCookedDialogFor must be called to set mRecipeToShowId, fill in the
 * recipe image and name, and choose which buttons show. All three buttons route to
 * HandleButtonAction, with tag 0 for share, 1 for OK and 2 for close. Every tag hides the dialog,
 * opens the recipe's menu card unless a menu tutorial is about to show, and closes. Sharing first
 * builds and publishes an Open Graph story.
 */
using UnityEngine;
using System.Collections.Generic;
using StarChef;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
	public class NewRecipeCookedScene : DialogScene
	{
		private uint mRecipeToShowId;
		public NewRecipeCookedSceneTags m_NewRecipe;

		public override void Awake ()
		{
			base.Awake ();
			mRecipeToShowId = 0;
			// Tapping outside cannot dismiss this dialog, so the player has to use one of the
			// buttons.
			CanCloseDialogForOutsideTap = false;
		}

		public override void SetupScene()
		{
			base.SetupScene ();
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_NewRecipe.m_CongratsText, "new_recipe_scene_congrats");
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_NewRecipe.m_OKText, "new_recipe_scene_ok");
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_NewRecipe.m_ShareText, "new_recipe_scene_shr");
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_NewRecipe.m_RecipeNameText, "new_recipe_scene_name");
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_NewRecipe.m_AwsomeText, "awesome_hdr");
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_NewRecipe.m_RewardAmountText, "new_recipe_scene_shr_amt");
			// Shows the share reward for the player's current level, so a configured reward of 25
			// goodies reads +25.
			m_NewRecipe.m_RewardAmountText.SetText (CUtilities.CStringWithFormat("+%d", SCShareConfigManager.Instance.GetRecipeShareGoodies((int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber())).ToString()));
			m_NewRecipe.m_NewText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NEW"));

			if (m_NewRecipe.m_CloseButton != null && m_NewRecipe.m_CloseButton.GetComponent<Button> () != null)
			{
				Button tempButtonClose = m_NewRecipe.m_CloseButton.GetComponent<Button> ();
				tempButtonClose.onClick.RemoveAllListeners ();
				tempButtonClose.onClick.AddListener (() => {
					// The close button is treated the same as OK, and neither one shares.
					HandleButtonAction(2);
				});
			}
			if (m_NewRecipe.m_OKButton != null && m_NewRecipe.m_OKButton.GetComponent<Button> () != null)
			{
				Button tempButtonOk = m_NewRecipe.m_OKButton.GetComponent<Button> ();
				tempButtonOk.onClick.RemoveAllListeners ();
				tempButtonOk.onClick.AddListener (() => {
					HandleButtonAction(1);
				});
			}
			if (m_NewRecipe.m_ShareButton != null && m_NewRecipe.m_ShareButton.GetComponent<Button> () != null)
			{
				Button tempButtonShare = m_NewRecipe.m_ShareButton.GetComponent<Button> ();
				tempButtonShare.onClick.RemoveAllListeners ();
				tempButtonShare.onClick.AddListener (() => {
					HandleButtonAction(0);
				});
			}
          
		}

		public void LoadRecipeCookedDialogFor(int inRecipeId)
		{
			// Stored here because HandleButtonAction and HideDialogAndShowMenuCard both read it
			// later.
			mRecipeToShowId = (uint)inRecipeId;
			// Old children are removed so an image from an earlier recipe does not stay in the
			// holder.
			m_NewRecipe.m_RecipeHolder.RemoveAllChilds ();
			SCGameObjectManager.Instance.FillItemForElement (m_NewRecipe.m_RecipeHolder.GetComponent<Image> (),
				SCGameEntityTypes.eSCGameEntityTypeRecipe, 
				(int)mRecipeToShowId, true, (Texture2D texObj) => {
					// Each loaded texture name is recorded once; null textures and names already
					// in the list are skipped.
					if(mLoadedTextureNames != null && texObj != null && mLoadedTextureNames.Contains(texObj.name) == false)
					{
						mLoadedTextureNames.Add(texObj.name);
					}
				});
			m_NewRecipe.m_RecipeNameText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey(SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId).GetEntityName()));
			// Everything is switched on first, and the branch below then hides either the share
			// group or the OK button, so only one of the two is left showing.
			m_NewRecipe.m_OKButton.SetActive (true);
			m_NewRecipe.m_OKText.gameObject.SetActive (true);
			m_NewRecipe.m_FBIcon.SetActive (true);
			m_NewRecipe.m_GoodiesIcon.SetActive (true);
			m_NewRecipe.m_RayGlow.SetActive (false);
			m_NewRecipe.m_ShareButton.SetActive (true);
			m_NewRecipe.m_ShareText.gameObject.SetActive (true);
			m_NewRecipe.m_RewardAmountText.gameObject.SetActive (true);

            // Sharing is offered only when Facebook is enabled and the recipe has share item info;
            // otherwise the share group is hidden and the player gets OK.
            if(SCGameStateManager.Instance.IsFacebookEnabled() == false || SCShareConfigManager.Instance.GetShareItemInfo((int)mRecipeToShowId) == null)
            {
                m_NewRecipe.m_FBIcon.SetActive (false);
                m_NewRecipe.m_GoodiesIcon.SetActive (false);
                m_NewRecipe.m_RayGlow.SetActive (false);
                m_NewRecipe.m_ShareButton.SetActive (false);
                m_NewRecipe.m_ShareText.gameObject.SetActive (false);
                m_NewRecipe.m_RewardAmountText.gameObject.SetActive (false);
            }
            else
            {
                //disable ok button
                m_NewRecipe.m_OKButton.SetActive (false);
                m_NewRecipe.m_OKText.gameObject.SetActive (false);
            }

		}

		public void HideDialogAndShowMenuCard()
		{
			SCAudioManager.SC_PLAY_SFX ("tap");
			gameObject.SetActive (false);
			// When a menu tutorial is going to show, the menu card is not opened here.
			if (SCTutorialManager.Instance().GetTutorialHandler().WillShowMenuSceneTutorial() == false)
			{
				SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, mRecipeToShowId);
				uint tempSubType = tempGameEntity.GetEntitySubType();
				SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				// The recipe entity's sub type chooses which menu to open, and the recipe id is
				// passed along.
				userInterfaceScene.ShowRecipeMenu((SCRecipeSubTypes)tempSubType, mRecipeToShowId);
			}
		}

		public void HandleButtonAction(int inButtonTag)
		{
			switch (inButtonTag)
			{
			case 0:
			{
				SCFBStoryInfo tempStoryObj = SCShareConfigManager.Instance.GetFBStoryInfo((int)(eSCFBOGStory.eSCFBOGStoryDiscoverRecipeID));
				SCShareItemInfo tempItemInfo = SCShareConfigManager.Instance.GetShareItemInfo((int)mRecipeToShowId);
				SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(mRecipeToShowId);
				// If the story, the share info or the entity is missing, nothing is published, but
				// the dialog still closes below.
				if(tempStoryObj != null && tempItemInfo != null && tempGameEntity != null)
				{
					string tempHeader = tempStoryObj.GetHeader(CLocalizationManager.Instance().GetLocalizedStringForKey(tempGameEntity.GetEntityName()));
					string tempDescription = tempStoryObj.GetDescription(CLocalizationManager.Instance().GetLocalizedStringForKey(tempGameEntity.GetEntityName()));

					Dictionary<string,object> tempDictionary = new Dictionary<string, object>();
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryObjectTitle,tempHeader);
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryObjectType,tempStoryObj.GetObjectType());
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryObjectDescription,tempDescription);
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryObjectCaption,tempDescription);
					string tempImgLink = tempItemInfo.GetImagePath();
					// Only the file name of the share image path is kept and appended to a fixed
					// web base path.
					tempImgLink = "http://www.garvitra.in/sc/share/" + CUtilities.LastPathComponent (tempImgLink);
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryObjectImagePath,tempImgLink);
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryActionType,tempStoryObj.GetActionType());
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryActionProperty,tempStoryObj.GetActionProperty());
					// The reward is recomputed from the current level, so it matches the amount
					// shown in SetupScene.
					tempDictionary.Add(SCFacebookHandler.kSCFBOGShareRewardAmount,SCShareConfigManager.Instance.GetRecipeShareGoodies((int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber())));
					tempDictionary.Add(SCFacebookHandler.kSCFBOGShareRewardType,(int)SCFBShareRewardType.eSCFBShareRewardTypeGoodies);
					tempDictionary.Add(SCFacebookHandler.kSCFBOGShareItemID,(int)mRecipeToShowId);
					tempDictionary.Add(CFacebookHandler.kFBShareLink,SCGameVariablesConfigManager.Instance().GetFBShareLink());
					tempDictionary.Add(SCFacebookHandler.kSCFBOGShareSource,(int)SCFBOGShareSource.eSCFBOGShareSourceRecipe);
					tempDictionary.Add(CFacebookHandler.kFBGraphStoryActionGraphPath,tempStoryObj.GetActionGraphPath());
					tempDictionary.Add (SCFacebookHandler.kSCFBOGShareStoryID, tempStoryObj.GetID ());
					SCFacebookHandler.Instance.PublishOpenGraphStory(tempDictionary, null, null, null);
				}
				// Share is made non-interactable before the dialog closes, so further taps on it
				// are ignored.
				m_NewRecipe.m_ShareButton.GetComponent<Button>().interactable = false;
				HideDialogAndShowMenuCard();
				CloseDialog();
				break;
			}
			case 1:
			case 2:
			{
				HideDialogAndShowMenuCard();
				CloseDialog();
				break;
			}
			// An unknown tag does nothing and leaves the dialog open.
			default:
			{
				break;
			}
			}
		}

		public override void CloseDialog()
		{
			base.CloseDialog ();
		}
	}
}
