/*
 * Pairs a button enum numbered 0 to 2 with a serializable struct of references for the new recipe
 * screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public enum NewRecipeButtonTags
	{
		ShareButton = 0,
		OKButton,
		CloseButton
	}
	
	[Serializable]
	public struct NewRecipeCookedSceneTags
	{
		public Text     m_CongratsText;
		public Text     m_AwsomeText;
		public Text     m_NewText;
		public GameObject m_RecipeHolder;
		public GameObject m_ShareButton;
		public Text     m_ShareText;
		public Text     m_RecipeNameText;
		public GameObject m_FBIcon;
		public GameObject m_GoodiesIcon;
		public GameObject m_RayGlow;
		/// <summary>
		/// Each value of NewRecipeButtonTags has a matching GameObject field in this struct: share,
		/// close and OK.
		/// </summary>
		public GameObject m_CloseButton;
		public GameObject m_OKButton;
		public Text     m_OKText;
		public Text     m_RewardAmountText;
	}
}
