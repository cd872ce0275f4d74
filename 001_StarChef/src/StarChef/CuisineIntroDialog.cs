/*
 * Shows the cuisine introduction for a recipe and records when it is dismissed.
 * LoadCuisineIntroDetailsFor stores the recipe id and looks up its config; when one exists, it
 * fills the texts, the chef and food images and up to three recipe icons. CloseDialog looks up the
 * same config from the stored id to record the close and start the chef store tutorial. Once the
 * hide animation ends, the level-up share dialog follows if it was requested.
 */
using UnityEngine;
using Neuron;
using System.Collections.Generic;
using UI = UnityEngine.UI;

namespace StarChef
{
public class CuisineIntroDialog : DialogScene
{
	/// <summary>
	/// Kept so CloseDialog can find the same config; it stays 0 from Awake when no details were
	/// loaded.
	/// </summary>
	private uint mRecipeId;

	/// <summary>
	/// Read in DialogHideComplete, so the share check runs after the hide animation rather than at
	/// the close tap.
	/// </summary>
	private bool mShowFBLevelUpShareDialog;

	public CuisineIntroDialogTags m_CuisineIntro;

	//Constructor
	public CuisineIntroDialog () : base ()
	{

	}

	//Methods
	public void SetShowFBLevelUpShareDialog(bool inVal)
	{
		mShowFBLevelUpShareDialog = inVal;
	}

	//Awake method for initializing references
	public override void Awake()
	{
		base.Awake ();

		mRecipeId = 0;
		mShowFBLevelUpShareDialog = false;
	}

	//Setup the scene
	public override void SetupScene ()
	{
		base.SetupScene ();

		// Listeners are cleared before adding, so repeated setups leave a single CloseDialog
		// handler.
		if (m_CuisineIntro.m_CloseButton != null && m_CuisineIntro.m_CloseButton.GetComponent<UI::Button> () != null) {

			UI::Button b = m_CuisineIntro.m_CloseButton.GetComponent<UI::Button> ();
			b.onClick.RemoveAllListeners ();
			b.onClick.AddListener (() => {
				//Close dialog
				CloseDialog ();
			});
		}
	}

	//Load the cuisine intro details for the recipe specified
	public void LoadCuisineIntroDetailsFor(int inRecipeId)
	{
		mRecipeId = (uint)inRecipeId;

		SCCuisineIntroConfig lCuisineIntroConfig = SCCuisineIntroConfigManager.Instance.GetCuisineIntroForRecipeId(mRecipeId);

		// With no config for the recipe, nothing in the dialog is changed.
		if (lCuisineIntroConfig != null) {

			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_CuisineIntro.m_Desc1Text, "cuisine_intro_ui_desc1_txt", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_CuisineIntro.m_Desc2Text, "cuisine_intro_ui_desc2_txt", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_CuisineIntro.m_CuisineText, "asian_delight_hdr", false, true, false);

			//Story Line Text
			GameObject_Ext.SetText (m_CuisineIntro.m_Desc1Text, CLocalizationManager.Instance ().GetLocalizedStringForKey (lCuisineIntroConfig.GetCuisineIntroDialogDesc1 (), string.Empty));
			GameObject_Ext.SetText (m_CuisineIntro.m_Desc2Text, CLocalizationManager.Instance ().GetLocalizedStringForKey (lCuisineIntroConfig.GetCuisineIntroDialogDesc2 (), string.Empty));

			//Load dialog image
			string lImagepath = "assets/images/ui_graphics/tutorials/" + lCuisineIntroConfig.GetCuisineIntroDialogChef () + ".png";
			// Paths are built from config names, e.g. a chef value "chef_a" loads
			// "assets/images/ui_graphics/tutorials/chef_a.png".
			UIUtilities.FillImage(m_CuisineIntro.m_ChefImage.GetComponent<UI::Image> (),lImagepath,null,"gen_texture/",true);

			lImagepath = "assets/images/ui_graphics/gameplay_scene/" +lCuisineIntroConfig.GetCuisineIntroDialogFoodImage () + ".png";
			UIUtilities.FillImage(m_CuisineIntro.m_FoodImage.GetComponent<UI::Image> (),lImagepath,null,"gen_texture/",true);

			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_CuisineIntro.m_CuisineText, lCuisineIntroConfig.GetCuisineIntroDialogHeader (), false, false, false);

			List<int> lIdList = lCuisineIntroConfig.GetCuisineIntroDialogRecipes ();

			// Each slot is filled and shown only if the list is long enough; slots past the list
			// length are neither hidden nor cleared here. Each icon's entity type is taken from
			// its id.
			if (lIdList.Count >= 1) {
				GameObject_Ext.RemoveAllChilds(m_CuisineIntro.m_RecipeImage1);
				SCGameObjectManager.Instance.FillItemForElement(m_CuisineIntro.m_RecipeImage1.GetComponent<UI::Image>(), SCGameEntity.GetGameEntityType((uint)lIdList[0]), lIdList[0],true,null,"gen_texture/",true);
				m_CuisineIntro.m_RecipeImage1.SetActive (true);
			} 

			if (lIdList.Count >= 2) {
				GameObject_Ext.RemoveAllChilds(m_CuisineIntro.m_RecipeImage2);
				SCGameObjectManager.Instance.FillItemForElement(m_CuisineIntro.m_RecipeImage2.GetComponent<UI::Image>(), SCGameEntity.GetGameEntityType((uint)lIdList[1]), lIdList[1],true,null,"gen_texture/",true);
				m_CuisineIntro.m_RecipeImage2.SetActive (true);
			} 

			if (lIdList.Count >= 3) {
				GameObject_Ext.RemoveAllChilds(m_CuisineIntro.m_RecipeImage3);
				SCGameObjectManager.Instance.FillItemForElement(m_CuisineIntro.m_RecipeImage3.GetComponent<UI::Image>(), SCGameEntity.GetGameEntityType((uint)lIdList[2]), lIdList[2],true,null,"gen_texture/",true);
				m_CuisineIntro.m_RecipeImage3.SetActive (true);
			}
		}
	}

	//Dialog Hide Complete Callback
	public override void DialogHideComplete(CAnimation cAnimation)
	{
		// The share dialog is requested before the base hide handling runs.
		if (mShowFBLevelUpShareDialog) {
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowFBLeveUpShareDialog();
		}
		base.DialogHideComplete (cAnimation);
	}

	public override void DialogShowComplete(object inObject)
	{
		base.DialogShowComplete (inObject);
	}

	//Close dialog method override
	public override void CloseDialog ()
	{
		SCCuisineIntroConfig lCuisineIntroConfig = SCCuisineIntroConfigManager.Instance.GetCuisineIntroForRecipeId(mRecipeId);
		// Nothing is recorded and no tutorial starts when the stored recipe has no intro config.
		if (lCuisineIntroConfig != null) {
			SCUserDetailsManager.Instance.CuisineIntroDialogClosedFor((uint)lCuisineIntroConfig.GetCuisineIntroId ());
			SCTutorialManager.Instance().GetTutorialHandler().ShowChefStoreTutorial();
		}
		//Close dialog
		base.CloseDialog ();
	}
}
}
