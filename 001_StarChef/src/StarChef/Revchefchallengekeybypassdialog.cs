/*
 * Shows a dialog that lets the player pay cash, or chef hats once their level allows it, to make
 * up for the chef challenge keys they have not collected. SetupScene reads the total and collected
 * key counts from the challenge managers, fills in the texts, prices the missing keys and shows
 * one of two button layouts. Start wires the buttons to the tap handlers, which read the prices
 * that SetupScene stored, so SetupScene must run before any purchase tap. A purchase that goes
 * through spends the currency, credits the missing keys to the event manager, sends a sink
 * analytics event and invokes the success selector. One the player cannot afford opens the in-app
 * store for that currency and invokes the fail selector instead.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
	public class RevChefChallengeKeyBypassDialog : DialogScene 
	{
		public const int ASSET_BUNDLE_ID = 15160;
		public Text mHeaderText;
		public Text mDesc1;
		public Text mDesc2;
		public Text mKeysCountText;
		public Text mOptionalChefHatBtnText;
		public Text mOptionalCashTxt;
		public Text mOrText;

		public Button mOptionalChefHatButton;
		public Button mOptionalCashButton;
		public Button mCloseButton;

		public GameObject mButtonsPanel;

		public Button mCashButton;
		public Text mCashButtonText;

		/// <summary>
		/// Cash price for every missing key, set in SetupScene as cash per key times (total minus
		/// collected). It stays 0 from Awake until then.
		/// </summary>
		int mRequiredCashCount;
		/// <summary>
		/// Only set when the player's level reaches the chef hats level; otherwise it keeps the 0
		/// assigned in Awake, and its button panel stays hidden.
		/// </summary>
		int mRequiredChefHatCount;

		int mTotalKeyCount;
		/// <summary>
		/// Clamped to mTotalKeyCount in SetupScene, so the missing count used for pricing and
		/// crediting is never negative.
		/// </summary>
		int mCollectedKeyCount;

		/// <summary>
		/// The success and fail selectors receive this dialog as their parameter; the close
		/// selector takes none.
		/// </summary>
		CSelectorWithParam mSuccesSelector = null;
		CSelectorWithParam mFailSelector = null;
		CSelector mCloseSelector = null;

		/// <summary>
		/// State for the double-tap confirmation in OnCashButtonTapped: true after a first tap, and
		/// reset by the second tap that buys.
		/// </summary>
		bool mHasTappedOnce = false;

		public override void Awake ()
		{
			base.Awake ();
			mRequiredCashCount = 0;
			mRequiredChefHatCount = 0;
			mSuccesSelector = null;
			mFailSelector = null;
			mCloseSelector = null;
			mHasTappedOnce = false;

			// Both layouts start hidden; SetupScene turns on exactly one of them, depending on the
			// player's level.
			mButtonsPanel.SetActive (false);
			mCashButton.gameObject.SetActive (false);
		}

		public void Start()
		{
			if (mOptionalChefHatButton != null)
			{
				// Clearing first drops any listeners already on the button, such as ones set in
				// the scene, so a tap reaches only this handler.
				mOptionalChefHatButton.onClick.RemoveAllListeners ();
				mOptionalChefHatButton.onClick.AddListener (OnChefHatButtonTapped);
			}

			if (mOptionalCashButton != null)
			{
				mOptionalCashButton.onClick.RemoveAllListeners ();
				mOptionalCashButton.onClick.AddListener (OnCashButtonTapped);
			}	

			if (mCashButton != null)
			{
				// The plain cash button and the optional cash button both route to the same
				// double-tap-aware handler.
				mCashButton.onClick.RemoveAllListeners ();
				mCashButton.onClick.AddListener (OnCashButtonTapped);
			}

			if (mCloseButton != null)
			{
				mCloseButton.onClick.RemoveAllListeners ();
				mCloseButton.onClick.AddListener (OnCloseButtonTapped);
			}
		}

		/// <summary>
		/// Stores counts and selectors; SetupScene later replaces both counts with values read from
		/// the managers, so only the selectors set here last.
		/// </summary>
		public void Intialize(int totalKeyCount, int collectedKeyCount, CSelectorWithParam succesSelector, CSelectorWithParam failSelector, CSelector closeSelector)
		{
			mTotalKeyCount = totalKeyCount;
			mCollectedKeyCount = collectedKeyCount;
			mSuccesSelector = succesSelector;
			mFailSelector = failSelector;
			mCloseSelector = closeSelector;
		}

		public override void SetupScene ()
		{
			base.SetupScene ();

			int chefChallengeEventId = SCRevChefChallengeEventManager.Instance ().GetChefChallengeEventId();
			// The total key count is the event's duration in days.
			mTotalKeyCount = SCRevChefChallengeConfigManager.Instance ().GetEventDurationInDays (chefChallengeEventId);
			mCollectedKeyCount = SCRevChefChallengeEventManager.Instance ().GetCollectedKeyCount();

			// Computed before the clamp below. For example, total 7 and collected 4 give 3, which
			// uses the plural text; 1 or less uses the singular text.
			int missingKeyCount = mTotalKeyCount - mCollectedKeyCount;
			GameObject_Ext.SetText (mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENGH_KEY", string.Empty));

			if (missingKeyCount>1) {
				GameObject_Ext.SetText(mDesc1,Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("MISD_KEYS_DES", string.Empty), missingKeyCount));
			} else {
				GameObject_Ext.SetText(mDesc1,Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("MISD_KEY_DES", string.Empty), missingKeyCount));
			}
			GameObject_Ext.SetText(mDesc2, CLocalizationManager.Instance().GetLocalizedStringForKey("KEY_BYPS_DESC", string.Empty));

			// For example, 8 collected of 7 becomes 7, shows "7/7" and prices the bypass at 0.
			if (mCollectedKeyCount > mTotalKeyCount)
			{
				mCollectedKeyCount = mTotalKeyCount;
			}

			if (mCollectedKeyCount == mTotalKeyCount)
			{
				GameObject_Ext.SetText(mKeysCountText, mCollectedKeyCount + "/" + mTotalKeyCount);
			}
			else
			{
				// Rich-text color tags mark the collected count in red while keys are still
				// missing.
				GameObject_Ext.SetText (mKeysCountText, "<color=red>" + mCollectedKeyCount + "</color>/" + mTotalKeyCount);
			}

			// For example, 50 cash per key with 7 total and 4 collected gives 50 * 3 = 150.
			mRequiredCashCount = SCRevChefChallengeConfigManager.Instance().GetCashEquivalentToKey(chefChallengeEventId) * (mTotalKeyCount - mCollectedKeyCount);

			// At or above the chef hats level, the panel offers both chef hats and cash; below it,
			// only the single cash button is shown.
			if(SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetChefHatsLevel())
			{
				mRequiredChefHatCount = SCRevChefChallengeConfigManager.Instance().GetChefHatEquivalentToKey(chefChallengeEventId) * (mTotalKeyCount - mCollectedKeyCount);

				mButtonsPanel.SetActive (true);

				GameObject_Ext.SetText (mOptionalChefHatBtnText, mRequiredChefHatCount.ToString());
				GameObject_Ext.SetText (mOptionalCashTxt, mRequiredCashCount.ToString());
				GameObject_Ext.SetText (mOrText, CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_HAT_OR_CASH", string.Empty));
			}
			else
			{
				mCashButton.gameObject.SetActive (true);
				GameObject_Ext.SetText (mCashButtonText, mRequiredCashCount.ToString());
			}
		}

		public void OnChefHatButtonTapped()
		{
			SCAudioManager.SC_PLAY_SFX ("tap");

			int availableChefHats = SCUserDetailsManager.Instance.GetChefHats (1);

			// Having exactly the required number of hats is enough to pay.
			if (availableChefHats >= mRequiredChefHatCount)
			{
				SCUserDetailsManager.Instance.SpendChefHats (1, mRequiredChefHatCount);
				// Credits the number of keys still missing, taken from the clamped collected
				// count.
				SCRevChefChallengeEventManager.Instance ().IncrementKeyCountWhenByPassed (mTotalKeyCount - mCollectedKeyCount);
				SCEventManager.Instance.SendChefHatSinksByLevelEvent ((int)SCChefhatSinksByLevel.eSCEventChefHatSinkByLevelAttributeSourceSinkChefChallengeKeyCollection, mRequiredChefHatCount);

				if (mSuccesSelector != null) {
					mSuccesSelector.Invoke (this);
				}
			}
			else
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene (SCCurrencyType.eSCCurrencyChefHats);

				if (mFailSelector != null)
				{
					mFailSelector.Invoke (this);
				}
			}
			// Runs after both branches, so the dialog closes whether the purchase succeeded or
			// sent the player to the store.
			CloseDialog ();
		}

		public void OnCashButtonTapped()
		{
            // The confirming second tap is asked for only when the player preference requires it
            // and the player can afford the price; otherwise a single tap goes straight to the
            // purchase or store path.
            if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && SCUserDetailsManager.Instance.GetCashCount() >= mRequiredCashCount)
            {
                if (mHasTappedOnce) {
                    mHasTappedOnce = false;
                    OnCashButtonTap ();
                } else {
                    mHasTappedOnce = true;
                    // The first tap shows the confirm text and a resize guide animation on
                    // mOptionalCashButton and leaves the dialog open.
                    SCUtilities.ShowFlyingTextForObject(mOptionalCashButton.gameObject, "TAP_TO_CONFIRM");
                    AnimationManager.Instance().LoadGuideAnimationForElement(mOptionalCashButton.gameObject, "guide/button_resize_anim");
                }
            } else {
                OnCashButtonTap ();
            }
		}
        
        /// <summary>
        /// Does the actual cash purchase. Cash is checked again here because this method is also
        /// reached without the affordability check above.
        /// </summary>
        public void OnCashButtonTap()
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            if (SCUserDetailsManager.Instance.GetCashCount() >= mRequiredCashCount) {
                SCUserDetailsManager.Instance.SpendCash(mRequiredCashCount);
                SCRevChefChallengeEventManager.Instance().IncrementKeyCountWhenByPassed(mTotalKeyCount - mCollectedKeyCount);
                SCEventManager.Instance.SendCashSinksByLevelEvent((int)SCEventCashSinksByLevel.eSCEventCashSinksByLevelAttributeSinkChefChallengeKeyCollection, mRequiredCashCount);

                if (mSuccesSelector != null) {
                    mSuccesSelector.Invoke(this);
                }
            } else {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);

                if (mFailSelector != null) {
                    mFailSelector.Invoke(this);
                }
            }
            CloseDialog();
        }

		public void OnCloseButtonTapped()
		{
			// Closing invokes only the close selector, never the success or fail selector, and
			// credits no keys.
			if(mCloseSelector != null)
			{
				mCloseSelector.Invoke();
			}

			SCAudioManager.SC_PLAY_SFX ("tap");

			CloseDialog ();
		}
	}
}
