/*
 * Shows the pool party result and its rewards, then lets the player collect them. SetupScene asks
 * SCPoolPartyManager to calculate rewards, reads the user's pool party state and the configured
 * rating, fills icons, texts and amounts, and hides the animated parts. Once the dialog has
 * finished appearing, the rating icons pop in; the other reveal steps are chained through
 * completion callbacks, each starting the next. Collecting hands chef hats and XP to the entity
 * collection dialog, with the waiter upgrade bonus computed the same way as on screen, and that
 * dialog's finish callback reports back to SCPoolPartyManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class PoolPartyRewardDialog : DialogScene
	{
		/// <summary>
		/// Ribbon burst object, kept inactive from setup until ShowRibbonAnimation and hidden again
		/// when its animation ends.
		/// </summary>
		public GameObject   m_RibbonAnim				= null;
		public GameObject					m_ParticleAnim		= null;
		/// <summary>
		/// Balloon objects hidden in SetupScene; ShowBalloonAnimation moves the first two
		/// differently from the rest.
		/// </summary>
		public GameObject[] m_BalloonAnims				= null;
		public GameObject 					m_StarGlowAnim1		= null;
		public GameObject 					m_StarGlowAnim2		= null;
		/// <summary>
		/// Background and fill of the happiness bar, which the two happiness bar animations widen
		/// in two halves.
		/// </summary>
		public Image						m_HappinessBarBG	= null;
		public Image						m_HappinessBarFill	= null;
		public Image 						m_ServeIcon			= null;
		public Image 						m_ChefHatsIcon		= null;
		public Image 						m_EarlyBirdBonusIcon= null;
		public Image 						m_XPIcon			= null;
		public Image 						m_OpenBox			= null;
		public Button 						m_CollectButton		= null;
		public Button[] 					m_HappinessIcons	= null;
		public Button[] 					m_RatingIcons		= null;
		public Text							m_ChefHatsAmountText= null;
		public Text							m_XPAmountText		= null;
		public Text 						m_HeaderText		= null;
		public Text							m_SubHeader1Text	= null;
		public Text 						m_SubHeader2Text	= null;
		public Text 						m_ServeCountText	= null;
		public Text 						m_CollectText		= null;

		// Use this for initialization
		void Start () 
		{
		
		}
		
		public override void SetupScene()
		{
			base.SetupScene();

			// Must run before the reward getters below are read, since their amounts are what this
			// dialog displays.
			SCPoolPartyManager.Instance.CalculateRewards();
			
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			int 				happinessLevel = poolPartyInfo.GetGuestHappinessLevel();
			
			// The rating comes from the party config found by the user's party id; if the party or
			// rating is not found, ratingInfo stays null, every rating icon becomes
			// non-interactable and the first sub header keeps its configured text.
			SCPoolPartyInfo partyInfo = SCPoolPartyConfigManager.Instance.GetPoolPartyInfoWithId(poolPartyInfo.GetId());
			SCPoolPartyRatingInfo ratingInfo = null;
			if(partyInfo != null)
			{
				ratingInfo = partyInfo.GetRatingInfoWithId(poolPartyInfo.GetRatingId());
			}
			
			if(ratingInfo != null && poolPartyInfo != null)
			{
				SCEventManager.Instance.SendPoolPartyStausEvent(happinessLevel, ratingInfo.GetRating(), poolPartyInfo.GetServedSpecialRecipesCount());
			}
			
			// Icons below the happiness level become interactable, as earned stars do for the rating.
			for ( int i=0; i<m_HappinessIcons.Length; i++ )
			{
				if ( i < happinessLevel )
				{
					m_HappinessIcons[i].interactable = true;
				}
				else
				{
					m_HappinessIcons[i].interactable = false;
				}
			}
			
			// Same rule for stars: with a rating of 2, icons 0 and 1 are interactable and the rest
			// are not.
			for ( int i=0; i<m_RatingIcons.Length; i++ )
			{
				if ( (ratingInfo!=null) && (i < ratingInfo.GetRating()) )
				{
					m_RatingIcons[i].interactable = true;
				}
				else
				{
					m_RatingIcons[i].interactable = false;
				}
			}
			
			for ( int i=0; i<m_BalloonAnims.Length; i++ )
			{
				m_BalloonAnims[i].SetActive(false);
			}

			SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(poolPartyInfo.GetRewardChefHatsId());
			if(chefHatsInfo != null) UIUtilities.FillImage( m_ChefHatsIcon, chefHatsInfo.GetIconPath(), null, "gen_texture/", true);

			AnimationManager.Instance().LoadAnimationForElement( m_StarGlowAnim1, "ui/star_glow_anim", null, null, true );
			AnimationManager.Instance().LoadAnimationForElement( m_StarGlowAnim2, "ui/star_glow_anim", null, null, true );
			
			// The early bird icon is made visible through alpha only when bonus XP was awarded;
			// with zero bonus it stays transparent but keeps its place in the layout.
			m_EarlyBirdBonusIcon.gameObject.SetAlpha( poolPartyInfo.GetRewardBonusXP() > 0 ? 1 : 0 );
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ChefHatsAmountText, "pp_rwd_ch", true);
			// The n0 format adds group separators and no decimals, so 1500 chef hats shows as
			// "+1,500" in an English culture.
			m_ChefHatsAmountText.SetText(string.Format("+{0:n0}", poolPartyInfo.GetRewardChefHatsAmount()));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_XPAmountText, "pp_rwd_xp", true);
			// Base XP plus bonus XP; the waiter bonus is a percentage of this sum, not of base XP
			// alone.
			int xp = poolPartyInfo.GetRewardXP() + poolPartyInfo.GetRewardBonusXP();
			
			//Check for waiter banked xp bonus 
			int bonusXp = CalculateBonusXpFormWaiterUpgrade(xp);
			
			// The green font material marks the XP amount as boosted only when a waiter bonus
			// applies.
			if(bonusXp > 0) 
			{
				m_XPAmountText.SetTextMaterial("Materials/UI_Green_FontMat");
			}
			
			m_XPAmountText.SetText(string.Format("+{0:n0}", xp + bonusXp));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "pp_rwd_hd");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SubHeader1Text, "pp_rwd_shd1");
			// Ratings 1, 2 and 3 each pick their own localized sub header; any other value keeps
			// the text applied just above.
			if ( ratingInfo != null )
			{
				if ( ratingInfo.GetRating() == 1 )
				{
					m_SubHeader1Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PP_SUB_HEAD_1"));
				}
				else if ( ratingInfo.GetRating() == 2 )
				{
					m_SubHeader1Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PP_SUB_HEAD_2"));
				}
				else if ( ratingInfo.GetRating() == 3 )
				{
					m_SubHeader1Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PP_SUB_HEAD"));
				}
			}
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SubHeader2Text, "pp_rwd_shd2");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ServeCountText, "pp_rwd_sc", true);
			m_ServeCountText.SetText(string.Format("x{0:n0}", poolPartyInfo.GetSpecialRecipesServeCount()));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectText, "pp_rwd_clct");
			
			// Opacity is reset to full at once before the box is hidden, so no earlier fade
			// carries over.
			m_OpenBox.CrossFadeAlpha(1, 0, true);
			m_OpenBox.gameObject.SetActive(false);
			m_ParticleAnim.gameObject.SetActive(false);
			m_RibbonAnim.SetActive(false);

		}
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			// The reveal starts only after the dialog has finished appearing, beginning with the
			// rating icons.
			ShowRatingIconsAnimation();
		}


		/// <summary>
		/// Totals are recomputed with the same formula as SetupScene so the collected XP matches
		/// what was shown. When the chef hats config is missing nothing is collected, yet the
		/// dialog still closes.
		/// </summary>
		public void OnCollectButtonClick( GameObject inButton )
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(poolPartyInfo.GetRewardChefHatsId());
			if(chefHatsInfo != null)
			{
				List<KeyValuePair<int, int>> collectItemsList = new  List<KeyValuePair<int, int>>();
				collectItemsList.Add(new KeyValuePair<int, int>(chefHatsInfo.GetCollectibleEntityId(), poolPartyInfo.GetRewardChefHatsAmount()));
				
				int xpAmount = poolPartyInfo.GetRewardXP() + poolPartyInfo.GetRewardBonusXP();
				int bonusXP = CalculateBonusXpFormWaiterUpgrade(xpAmount);
				// Uses the same waiter bonus as the display; 150 XP with a 10 percent bonus
				// collects 165.
				collectItemsList.Add(new KeyValuePair<int, int>(12010, xpAmount + bonusXP));
				
				SceneHandler.Instance().ShowEntityCollectionDialog( collectItemsList, 30008, 90 );
				EntityCollectionDialog collectionScene =  SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
				// The callback tells SCPoolPartyManager when the player has finished collecting;
				// it is registered only when the collection dialog is found.
				if(collectionScene != null) collectionScene.SetCollectionDidFinishSelector(RewardCollectionDidEndCallBack);
				
				SCEventManager.Instance.SendChefHatSourcesByLevelEvent(6, poolPartyInfo.GetRewardChefHatsAmount());
				
			}
			
			// Closes whether or not the rewards were handed over.
			CloseDialog();
		}

		public void RewardCollectionDidEndCallBack(object inObject)
		{
			SCPoolPartyManager.Instance.RewardCollectionDidEnd(null);
		}
		
		
		#region Animations
		
		public void ShowRibbonAnimation()
		{
			m_RibbonAnim.SetActive(true);
			AnimationManager.Instance().LoadAnimationForElement( m_RibbonAnim, "ui/ribbon_blast_anim", string.Empty, string.Empty, false, 1, RibbonAnimationDidEnd );
			// Scaled up eight times in x and y after loading; z stays 1.
			m_RibbonAnim.GetComponent<RectTransform>().localScale = new Vector3(8, 8, 1);
		}
		
		public void RibbonAnimationDidEnd(object inObject)
		{
			m_RibbonAnim.SetActive(false);
		}

		public void ShowHeaderAnimation()
		{
			m_HeaderText.gameObject.SetAlpha(0);
			SCUtilities.Fade( m_HeaderText.gameObject, 0.3f, 0, 1, AnimationWillStart );
		}

		public void ShowRatingIconsAnimation()
		{
			// Every rating icon pops and is activated; only the second one, index 1, reports
			// completion, to RatingIcon2AnimationDidEnd.
			for ( int i=0; i<m_RatingIcons.Length; i++ )
			{
				if ( i == 1 )
				{
					AnimationManager.Instance().LoadGuideAnimationForElement( m_RatingIcons[i].gameObject, "guide/attribute_pop", false, RatingIcon2AnimationDidEnd );
				}
				else
				{
					AnimationManager.Instance().LoadGuideAnimationForElement( m_RatingIcons[i].gameObject, "guide/attribute_pop", false );
				}
				m_RatingIcons[i].gameObject.SetActive(true);
			}
		}

		public void RatingIcon2AnimationDidEnd(object inObject)
		{
		}

		public void ShowSubHeader1Animation()
		{
		}
		
		/// <summary>
		/// Start of the happiness chain: icon 1, bar to half, icon 2, bar to full, then icon 3
		/// together with the recipe panel.
		/// </summary>
		public void ShowHappinessIcon1Animation()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement( m_HappinessIcons[0].gameObject, "guide/attribute_pop", false );
			m_HappinessIcons[0].gameObject.SetActive(true);
			ShowHappinessBar1Animation();
		}
		
		public void ShowHappinessIcon2Animation()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement( m_HappinessIcons[1].gameObject, "guide/attribute_pop", false );
			m_HappinessIcons[1].gameObject.SetActive(true);
			ShowHappinessBar2Animation();
		}
		
		public void ShowHappinessIcon3Animation()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement( m_HappinessIcons[2].gameObject, "guide/attribute_pop", false );
			m_HappinessIcons[2].gameObject.SetActive(true);
		}

		public void ShowHappinessBar1Animation()
		{
			// The background is collapsed to zero width first, so the tween below grows it from
			// its pivot.
			RectTransform	rect = m_HappinessBarBG.gameObject.GetComponent<RectTransform>();
			Vector3			scale = rect.localScale;
			scale.x = 0;
			rect.localScale = scale;
			
			m_HappinessBarBG.gameObject.SetActive(true);
			// After a 0.1 s delay the bar grows to half width over 0.2 s; its completion continues
			// with the second happiness icon.
			LeanTween.scaleX( m_HappinessBarBG.gameObject, 0.5f, 0.2f ).setDelay(0.1f).setOnStart(() => { m_HappinessBarBG.gameObject.SetActive(true); }).setOnComplete(() => { ShowHappinessIcon2Animation(); });
			
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			// The fill is collapsed and grown to half only for a happiness level above 1; at level
			// 1 it keeps its existing scale.
			if ( poolPartyInfo.GetGuestHappinessLevel() > 1 )
			{
				rect = m_HappinessBarFill.gameObject.GetComponent<RectTransform>();
				scale = rect.localScale;
				scale.x = 0;
				rect.localScale = scale;
				LeanTween.scaleX( m_HappinessBarFill.gameObject, 0.5f, 0.2f ).setDelay(0.1f).setOnStart(() => { m_HappinessBarFill.gameObject.SetActive(true); });
			}
		}

		public void ShowHappinessBar2Animation()
		{
			// Grows the background from half to full width; completion reveals the third icon and
			// the recipe panel at once.
			LeanTween.scaleX( m_HappinessBarBG.gameObject, 1, 0.2f ).setDelay(0.1f).setOnStart(() => { m_HappinessBarBG.gameObject.SetActive(true); }).setOnComplete(() => { ShowHappinessIcon3Animation(); ShowRecipePanelAnimation(); });
			
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			// The fill goes to full only at level 3 or above; at level 2 it stays at the half
			// reached in the first step.
			if ( poolPartyInfo.GetGuestHappinessLevel() > 2 )
			{
				LeanTween.scaleX( m_HappinessBarFill.gameObject, 1, 0.2f ).setDelay(0.1f).setOnStart(() => { m_HappinessBarFill.gameObject.SetActive(true); });
			}
		}
		
		public void ShowSubHeader2Animation()
		{
		}
		
		public void ShowRecipePanelAnimation()
		{
			m_ServeIcon.gameObject.SetAlpha(0);
			// The serve icon's fade end calls ServeIconAnimationDidEnd, which continues the chain.
			SCUtilities.Fade( m_ServeIcon.gameObject, 0.2f, 0, 1, AnimationWillStart, ServeIconAnimationDidEnd);
			
			m_ServeCountText.gameObject.SetAlpha(0);
			SCUtilities.Fade( m_ServeCountText.gameObject, 0.2f, 0, 1, AnimationWillStart );
		}

		public void ServeIconAnimationDidEnd(object inObject)
		{
			ShowSubHeader2Animation();
		}

		/// <summary>
		/// Each glow and amount starts transparent and fades in over 0.2 s; the XP amount's fade
		/// end leads to the collect button and then to the particles.
		/// </summary>
		public void ShowRewardPanelAnimation()
		{
			m_StarGlowAnim1.SetAlpha(0);
			SCUtilities.Fade( m_StarGlowAnim1, 0.2f, 0, 1, AnimationWillStart );
			
			m_StarGlowAnim2.SetAlpha(0);
			SCUtilities.Fade( m_StarGlowAnim2, 0.2f, 0, 1, AnimationWillStart );
			
			m_XPIcon.gameObject.SetActive(true);
			AnimationManager.Instance().LoadGuideAnimationForElement( m_XPIcon.gameObject, "guide/attribute_pop", false );
			
			m_ChefHatsIcon.gameObject.SetActive(true);
			AnimationManager.Instance().LoadGuideAnimationForElement( m_ChefHatsIcon.gameObject, "guide/attribute_pop", false );
			
			m_EarlyBirdBonusIcon.gameObject.SetActive(true);
			AnimationManager.Instance().LoadGuideAnimationForElement( m_EarlyBirdBonusIcon.gameObject, "guide/attribute_pop", false );
			
			m_ChefHatsAmountText.gameObject.SetAlpha(0);
			SCUtilities.Fade( m_ChefHatsAmountText.gameObject, 0.2f, 0, 1, AnimationWillStart );
			
			m_XPAmountText.gameObject.SetAlpha(0);
			SCUtilities.Fade( m_XPAmountText.gameObject, 0.2f, 0, 1, AnimationWillStart, XPAmountTextAnimationDidEnd );
		}

		public void XPAmountTextAnimationDidEnd(object inObject)
		{
			ShowCollectButtonAnimation();
		}
		
		public void ShowCollectButtonAnimation()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement( m_CollectButton.gameObject, "guide/attribute_pop", false, CollectButtonAnimationDidEnd );
			m_CollectButton.gameObject.SetActive(true);
			
			m_CollectText.gameObject.SetAlpha(0);
			SCUtilities.Fade( m_CollectText.gameObject, 0.2f, 0, 1 );
			m_CollectText.gameObject.SetActive(true);
		}

		public void CollectButtonAnimationDidEnd(object inObject)
		{
			ShowParticleAnimation();
		}
		
		public void ShowParticleAnimation()
		{
			m_ParticleAnim.gameObject.SetActive(true);
			AnimationManager.Instance().LoadAnimationForElement( m_ParticleAnim, "ui/party_reward_particals", null, null, true );
			// The particles fade only up to half opacity, over 1.4 s.
			m_ParticleAnim.gameObject.SetAlpha(0);
			SCUtilities.Fade( m_ParticleAnim, 1.4f, 0, 0.5f );
		}

		public void ShowBalloonAnimation()
		{
			for ( int i=0; i<m_BalloonAnims.Length; i++ )
			{
				m_BalloonAnims[i].SetActive(true);
				AnimationManager.Instance().LoadAnimationForElement( m_BalloonAnims[i], "ui/ballon_fly_anim", null, null, true );
				// The first two balloons jump to half their own height and fly back to their
				// layout position; the others fly down to their negative height minus 10, so a 200
				// high balloon ends at -210. Each flight takes 3 s on iPad and 2 s elsewhere.
				if ( (i == 0) || (i == 1) )
				{
					RectTransform rect = m_BalloonAnims[i].GetComponent<RectTransform>();
					Vector3 position = rect.localPosition;
					float yInitial = position.y;
					position.y = rect.sizeDelta.y / 2.0f;
					rect.localPosition = position;
					LeanTween.moveLocalY( m_BalloonAnims[i], yInitial, (SCUtilities.IsDeviceIPad() ? 3.0f : 2.0f) ).setOnComplete(()=>{ });
				}
				else
				{
					RectTransform rect = m_BalloonAnims[i].GetComponent<RectTransform>();
					LeanTween.moveLocalY( m_BalloonAnims[i], (-rect.sizeDelta.y-10), (SCUtilities.IsDeviceIPad() ? 3.0f : 2.0f) ).setOnComplete(()=>{ });
				}
				
				m_BalloonAnims[i].gameObject.SetAlpha(0);
				SCUtilities.Fade( m_BalloonAnims[i], 0.5f, 0, 1 );
			}
		}

		/// <summary>
		/// Passed as the start callback of the fades, so an object it receives that was inactive is
		/// switched on as its fade begins; a null argument is ignored.
		/// </summary>
		public void AnimationWillStart(object inObject)
		{
			if(inObject != null) ((GameObject)inObject).SetActive(true);
		}

		#endregion

		/// <summary>
		/// Returns the waiter upgrade's percentage of xp, rounded to the nearest int: 150 XP at 10
		/// percent gives 15. Any positive percentage yields at least 1, so 4 XP at 10 percent (0.4,
		/// rounding to 0) still gives 1. A zero or negative percentage gives 0.
		/// </summary>
		public int CalculateBonusXpFormWaiterUpgrade(int xp)
		{
			int bonusXp = 0;
			int waiterBonusPer = SCAcademyManager.Instance().GetBonusPerForEntityWithId(6026);//Id for waiter upgrade
			if(waiterBonusPer > 0)
			{
				bonusXp = Mathf.RoundToInt((float)xp * ((float)waiterBonusPer/100f));
				bonusXp = ((waiterBonusPer > 0) && (bonusXp == 0)) ? 1 : bonusXp;
			}
			
			return bonusXp;
		}
	}
}
