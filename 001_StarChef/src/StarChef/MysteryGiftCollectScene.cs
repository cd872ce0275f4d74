/*
 * A dialog that offers the player a mystery gift box or bottle found in the scene, shows its cash
 * price and, on purchase, spends the cash and plays a ribbon burst alongside a Spine unlock
 * animation. SetupInfo must run first: it stores the object id, resolves the game object, builds
 * the gift animation and picks texts by entity subtype. BuyButtonTapped either spends cash or
 * sends the player to the in-app cash screen. The ribbon's end callback and the unlock's
 * completion both call CallCloseDialog, which acts only once both are hidden, so the order they
 * finish in does not matter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class MysteryGiftCollectScene : DialogScene
	{
		//*** Public variables ***
		public Text				mHeader;
		public Text				mDescription;
		public Text				mUnlockText;
		public Text				mCashValue;
		public Button			mBuyButton;
		public Image			mCharacter;
		public Button			mCloseButton;
		public GameObject		mRibbonAnim;
		/// <summary>
		/// Found or instantiated under mMysteryGiftHolder by SetUpMysteryGiftAnimation; the idle
		/// and unlock methods do nothing while it is null.
		/// </summary>
		private GameObject		mMysteryGiftAnim;
		public GameObject		mMysteryGiftPrefab;
		public GameObject		mMysteryGiftHolder;

		//*** Private Macro variables ***
		private uint mObjectID;
		private SCGameObject mGameObject;

		/// <summary>
		/// Prices the next gift for the task: the count already selected plus one picks the box for
		/// the current scene, so with 2 opened it asks for box 3. Returns 0 when the info list is
		/// null or no box matches.
		/// </summary>
		public int GetGiftBuyAmount(SCCollectibleTasks inCollectibleTask)
		{
			int buyAmount = 0;
			int giftsOpened = 0;

			giftsOpened = SCCollectiblesConfigManager.Instance().GetMysteryGiftSelectedCount(inCollectibleTask);

			System.Collections.Generic.List<SCMysteryGiftBoxInfo> mysteryGiftBoxInfo = SCMysteryGiftBoxConfigManager.Instance.GetMysteryGiftBoxInfos();
			SCMysteryGiftBoxInfo mysteryBox = null;

			int currentScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene ();

			if(mysteryGiftBoxInfo != null)
			{
				mysteryBox = SCMysteryGiftBoxConfigManager.Instance.GetMysteryGiftBoxInfo(giftsOpened + 1, currentScene);
			}

			if(mysteryBox != null)
			{
				buyAmount = mysteryBox.GetGiftBoxBuyAmount();
			}

			return buyAmount;
		}

		public void SetupInfo(uint inObjectID)
		{
			// Lets a tap outside the dialog close it.
			CanCloseDialogForOutsideTap = true;

			string header = string.Empty;
			string description = string.Empty;
			string unlockText = string.Empty;

			//*** Setup up UI ***
			mRibbonAnim.SetActive(false);
			mCharacter.gameObject.SetActive(false);
			mBuyButton.gameObject.SetActive(true);
			mCashValue.text = string.Empty;

			//*** define member variables ***
			mObjectID = inObjectID;

			UIUtilities.FillImage(mCharacter, "assets/" + "images/ui_graphics/tutorials/gardener.png", null, "gen_texture/");

			// Clearing listeners first keeps repeated SetupInfo calls from stacking extra handlers
			// on the same buttons.
			mBuyButton.onClick.RemoveAllListeners();
			mCloseButton.onClick.RemoveAllListeners();

			mBuyButton.onClick.AddListener(() => BuyButtonTapped());
			mCloseButton.onClick.AddListener(() => CloseDialog());

			mBuyButton.interactable = true;
			mCloseButton.interactable = true;

			int giftBuyAmount = 0;
			// Must be resolved before SetUpMysteryGiftAnimation, which reads mGameObject to
			// position and scale the holder.
			mGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectID);

			// Runs before the subtype switch because the idle animation methods need
			// mMysteryGiftAnim to exist.
			SetUpMysteryGiftAnimation();

			if(mGameObject != null)
			{
				giftBuyAmount = GetGiftBuyAmount((SCCollectibleTasks)mGameObject.GetCollectibleTask());

				// A box shows the character image and a bottle hides it; any other subtype gets
				// only a header and leaves the description empty.
				switch(mGameObject.GetGameEntityRef().GetEntitySubType())
				{
				case (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox:
					header = CLocalizationManager.Instance().GetLocalizedStringForKey("MSTRY_GFT_BX");
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("MSTRY_GFT_BX_FND");
					EnableMysteryGiftBoxIdleAnimation();
					mCharacter.gameObject.SetActive(true);
					break;
				case (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle:
					header = CLocalizationManager.Instance().GetLocalizedStringForKey("MSTRY_GFT_BTTL");
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("MSTRY_GFT_BTTL_FND");
					EnableMysteryGiftBottleIdleAnimation();
					mCharacter.gameObject.SetActive(false);
					break;
				default:
					header = CLocalizationManager.Instance().GetLocalizedStringForKey("MSTRY_GFT");
					break;
				}

				//Set this gift to be skipped by default unless overridden
                SCCollectiblesConfigManager.Instance().SetLastGiftBoxSkipped((SCCollectibleTasks)mGameObject.GetCollectibleTask(), true);
			}

			unlockText = CLocalizationManager.Instance ().GetLocalizedStringForKey ("UNLCK_IT_NW");


			//*** Localize text ***
			mHeader.SetText(header);
			// An empty description or unlock text leaves whatever text the label already holds.
			if(string.IsNullOrEmpty(description) == false)
			{
				mDescription.SetText(description);
			}

			if(string.IsNullOrEmpty(unlockText) == false)
			{
				mUnlockText.SetText(unlockText);
			}
			// "{0:n0}" adds group separators and no decimals, so 1500 shows as "1,500" in an
			// English culture.
			mCashValue.SetText(string.Format("{0:n0}",giftBuyAmount));
		}

		public void BuyButtonTapped()
		{
			SCAudioManager.SC_PLAY_SFX("tap");

			// Both buttons stay disabled for the rest of the purchase so the gift cannot be bought
			// twice while the animations play; only SetupInfo enables them again.
			mBuyButton.interactable = false;
			mCloseButton.interactable = false;

			int giftBuyAmount = 0;

			if(mGameObject != null)
			{
				giftBuyAmount = GetGiftBuyAmount((SCCollectibleTasks)mGameObject.GetCollectibleTask());
				// The price is computed again rather than reused from setup, so it follows the
				// current selected count.
				if(SCUserDetailsManager.Instance.GetCashCount () >= giftBuyAmount)
				{
					SCUserDetailsManager.Instance.SpendCash(giftBuyAmount);
					//Invoke the cash spent event so mission kit tracks the amount spent
					SCEventManager.Instance.SendMysteryGiftBought_Event(giftBuyAmount);
					//Show the gift box animation
					ShowRibbonAnimation();
					switch(mGameObject.GetGameEntityRef().GetEntitySubType())
					{
					case (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox:
						EnableMysteryGiftBoxUnlockAnimation();
						break;
					case (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle:
						EnableMysteryGiftBottleUnlockAnimation();
						break;
					default:
						//Fallback. Do nothing
						break;
					}
				}
				else
				{
					// On too little cash the dialog closes straight away, so the skipped flag set
					// during setup stays in place.
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
					base.CloseDialog();
				}
			}
		}

		public void ShowRibbonAnimation()
		{
			mRibbonAnim.SetActive(true);

			// RibbonAnimationDidEnd is passed as the completion callback for the ribbon animation.
			AnimationManager.Instance().LoadAnimationForElement(mRibbonAnim, "ui/ribbon_blast_anim", string.Empty, string.Empty, false, 0, RibbonAnimationDidEnd);
		}

        public void RibbonAnimationDidEnd(System.Object inObject)
        {
            // Hiding the ribbon is one of the two conditions CallCloseDialog waits for.
            mRibbonAnim.SetActive(false);
            CallCloseDialog();
        }

		public void SetUpMysteryGiftAnimation()
		{
			// Reuses a child already named "mysteryGiftAnim", so the prefab is instantiated once
			// per holder; the name set below is what lets this lookup match on later calls.
			mMysteryGiftAnim = GameObject_Ext.ChildWithName(mMysteryGiftHolder, "mysteryGiftAnim");
			RectTransform rectTransform = mMysteryGiftHolder.GetComponent<RectTransform>();

			if(mMysteryGiftAnim == null && (mMysteryGiftPrefab != null) && (mMysteryGiftHolder != null))
			{
				if(mGameObject != null)
				{
					switch(mGameObject.GetGameEntityRef().GetEntitySubType())
					{
					case (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox:
						if(SCUtilities.IsDeviceIPad())
						{
							// iPad and other devices get different offsets and scales; an unknown
							// subtype leaves the holder's transform unchanged.
							rectTransform.anchoredPosition = new Vector2(20.0f, -118.0f);
							rectTransform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
						}
						else
						{
							rectTransform.anchoredPosition = new Vector2(0.0f, -49.0f);
							rectTransform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
						}
						break;
					case (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle:
						if(SCUtilities.IsDeviceIPad())
						{
							rectTransform.anchoredPosition = new Vector2(17.0f, -137.0f);
							rectTransform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
						}
						else
						{
							rectTransform.anchoredPosition = new Vector2(0.0f, -57.0f);
							rectTransform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
						}
						break;
					default:
						//Fallback. Do nothing
						break;
					}
				}

				mMysteryGiftAnim = GameObject.Instantiate(mMysteryGiftPrefab);

				Spine.Unity.SkeletonGraphic graphicComponent = mMysteryGiftAnim.GetComponent<Spine.Unity.SkeletonGraphic>();
				// Clearing tracks and resetting slots starts the new instance from its setup pose
				// before an idle animation is set.
				graphicComponent.AnimationState.ClearTracks();
				graphicComponent.Skeleton.SetSlotsToSetupPose();
				mMysteryGiftAnim.name = "mysteryGiftAnim";
				GameObject_Ext.AddChild(mMysteryGiftHolder, mMysteryGiftAnim);
			}
		}

		public void EnableMysteryGiftBoxIdleAnimation()
		{
			if(mMysteryGiftAnim != null)
			{
				Spine.Unity.SkeletonGraphic graphicComponent = mMysteryGiftAnim.GetComponent<Spine.Unity.SkeletonGraphic>();
				if(graphicComponent != null)
				{
					// Track 0 loops the idle; the unlock methods later replace it on the same
					// track with a non-looping animation.
					graphicComponent.AnimationState.SetAnimation(0, "mystery_box_idle", true);
				}
			}
		}

		public void EnableMysteryGiftBottleIdleAnimation()
		{
			if(mMysteryGiftAnim != null)
			{
				Spine.Unity.SkeletonGraphic graphicComponent = mMysteryGiftAnim.GetComponent<Spine.Unity.SkeletonGraphic>();
				if(graphicComponent != null)
				{
					graphicComponent.AnimationState.SetAnimation(0, "mystery_bottle_idle", true);
				}
			}
		}

		public void EnableMysteryGiftBoxUnlockAnimation()
		{
			if(mMysteryGiftAnim != null)
			{
				Spine.Unity.SkeletonGraphic graphicComponent = mMysteryGiftAnim.GetComponent<Spine.Unity.SkeletonGraphic>();
				if(graphicComponent != null)
				{
					// Not looped, so Spine raises Complete once it finishes, which drives
					// MysteryGiftUnlockAnimationCompleted.
					graphicComponent.AnimationState.SetAnimation(0, "mystery_box_unlock", false);
				}

				graphicComponent.AnimationState.Complete += new Spine.AnimationState.TrackEntryDelegate(MysteryGiftUnlockAnimationCompleted);
			}
		}

		public void EnableMysteryGiftBottleUnlockAnimation()
		{
			if(mMysteryGiftAnim != null)
			{
				Spine.Unity.SkeletonGraphic graphicComponent = mMysteryGiftAnim.GetComponent<Spine.Unity.SkeletonGraphic>();
				if(graphicComponent != null)
				{
					graphicComponent.AnimationState.SetAnimation(0, "mystery_bottle_unlock", false);
				}

				graphicComponent.AnimationState.Complete += new Spine.AnimationState.TrackEntryDelegate(MysteryGiftUnlockAnimationCompleted);
			}
		}

		public void MysteryGiftUnlockAnimationCompleted(Spine.TrackEntry inTrackEntry)
		{
			// Hiding the holder is the second condition CallCloseDialog checks.
			if(mMysteryGiftHolder != null)
				mMysteryGiftHolder.SetActive(false);

			CallCloseDialog();
		}


		//Call close dialog after checking if all the animations are completed
		public void CallCloseDialog()
		{
			// Whichever animation ends first finds the other still active and returns; the second
			// proceeds. For example, the ribbon ends, the holder is still shown and nothing
			// happens; then the unlock completes, the holder is hidden and the dialog closes.
			if(mRibbonAnim.activeInHierarchy == false && mMysteryGiftHolder.activeInHierarchy == false)
			{
				CloseDialog();

				// Counting this gift as selected makes the next GetGiftBuyAmount price the
				// following box.
				SCCollectiblesConfigManager.Instance().UpdateMysteryGiftSelectedCount((SCCollectibleTasks)mGameObject.GetCollectibleTask(), 1);

				// Clears the skipped flag set during setup, since the gift was bought.
				SCCollectiblesConfigManager.Instance().SetLastGiftBoxSkipped((SCCollectibleTasks)mGameObject.GetCollectibleTask(), false);

				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectibleCollectedDialog((uint)mGameObject.GetCollectibleId(), 0, true, false, 3);
			}
		}

		public override void CloseDialog ()
		{
			// Only forwards to the base close, with no extra steps.
			base.CloseDialog();
		}
	}
}
