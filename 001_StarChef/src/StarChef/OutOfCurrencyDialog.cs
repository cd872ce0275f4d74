/*
 * Tells the player they lack a currency and offers to pay the shortfall in cash instead.
 * SetupScene works out the shortfall for coins and goodies and passes the count straight on for
 * cash and chef hats. ShowDialogFor stores the type, the amount and the callbacks, and prices a
 * coin or goodies shortfall in cash. The instant button goes through OnInstantButtonTapped, which
 * may ask for a second tap, and then InstantButtonTapped. That either spends the cash, adds the
 * missing currency and invokes mSelector, or sends the player toward buying cash, and closes
 * either way.
 */
using UnityEngine;
using StarChef;
using Neuron;
using UnityEngine.UI;
namespace StarChef
{
	public class OutOfCurrencyDialog : DialogScene
	{
		public Text mHeader;
		public Text mDescription;
		public Image mReqItemHolder;
		public Text mReqItemCount;
		public Button mInstantButton;
		public Text mInstantText;
		public Text mSpendItemCountText;
		public Image mSpendItemIcon;
		public Button mGoodyStoreButton;
		public Text mGoodyStoreText;
		public Image mGoodyStoreIcon;
		public Button mCloseButton;

		private SCCurrencyType	mCurrencyToShow;
		private uint			mCashRequired;
		private uint			mCoinsRequired;
		private CSelectorWithParam mSelector;
		private CSelector mCloseSelector;
		private bool mHasTappedOnce = false;//used when player preference of double tap is enabled

		public override void Awake()
		{
			base.Awake ();
			mCurrencyToShow = SCCurrencyType.eSCCurrencyCash;
			mCashRequired 	= 0;
			mCoinsRequired  = 0;
			mHasTappedOnce = false;
			mSelector 		= null;
			mCloseSelector 	= null;

			// Listeners are added only once here in Awake, so calling SetupScene again does not
			// double the handlers.
			if(mInstantButton != null)
			{
				mInstantButton.onClick.AddListener(OnInstantButtonTapped);
			}
			if(mCloseButton != null)
			{
				mCloseButton.onClick.AddListener(CloseDialog);
			}
			if(mGoodyStoreButton != null)
			{
				mGoodyStoreButton.onClick.AddListener (GoodyStoreButtonTapped);
			}

			//disable goodystore controls by default
			if(mGoodyStoreButton != null)
				mGoodyStoreButton.gameObject.SetActive (false);
			if(mGoodyStoreIcon != null)
				mGoodyStoreIcon.gameObject.SetActive (false);
			if(mGoodyStoreText != null)
				mGoodyStoreText.gameObject.SetActive (false);
		}

		public void OnInstantButtonTapped()
		{
			// A second, confirming tap is asked for only when that preference is on and the player
			// can afford the price; otherwise a single tap buys at once.
			if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer () && SCUserDetailsManager.Instance.GetCashCount () >= mCashRequired)
			{
				if (mHasTappedOnce)
				{
					mHasTappedOnce = false;
					InstantButtonTapped ();
				} else
				{
					// The first tap only sets the flag and shows a prompt, and the next tap clears
					// the flag and buys.
					mHasTappedOnce = true;
					SCUtilities.ShowFlyingTextForObject (mInstantButton.gameObject, "TAP_TO_CONFIRM", false);
					//animation for double tap button
					AnimationManager.Instance ().LoadGuideAnimationForElement (mInstantButton.gameObject, "guide/button_resize_anim"); 
				}

			} else
			{
				InstantButtonTapped ();
			}
		}

		public void InstantButtonTapped()
		{
			// While the dialog is already closing the purchase is skipped, but CloseDialog below
			// still runs.
			if(mIsDialogClosing == false)
			{
				if(SCUserDetailsManager.Instance.GetCashCount() >= mCashRequired )
				{
					SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");
					SCEventManager.Instance.SendBypassWithCashEvents((int)mCashRequired);
					// Cash is charged and then the shortfall is credited, so 350 missing coins
					// priced at 7 cash spends 7 cash and adds 350 coins.
					SCUserDetailsManager.Instance.SpendCash((int)mCashRequired);
					// Goodies go to the goodies count, and every other type goes to the coins
					// count.
					if(mCurrencyToShow == SCCurrencyType.eSCCurrencyGoodies)
					{
						SCUserDetailsManager.Instance.SaveGoodiesCountForAnimation();
						SCUserDetailsManager.Instance.AddToGoodiesCount((int)mCoinsRequired);
					} else
					{
						SCUserDetailsManager.Instance.SaveCoinsCountForAnimation();
						SCUserDetailsManager.Instance.AddToCoinsCount((int)mCoinsRequired);
					}
					if(mSelector != null)
					{
						// The caller's callback receives this dialog after the purchase succeeds.
						mSelector.Invoke(this);
					}
				} else
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					SCEventManager.Instance.SetBypassGlobalVariables("",0);
					//any scene would have been visible and we can direct user to InApp scene from there
					SpecialObjectUIScene showingScene = SceneHandler.Instance().GetDialogScene<SpecialObjectUIScene>((int)SceneHandler.SceneType.SpecialObjectUIScene);
					if(showingScene != null)
					{
						mCloseSelector = null;
						// An open special-object scene is closed before the player is sent to buy
						// cash or shown an alert.
						showingScene.CloseDialog();
					}

					// The in-app cash scene opens only on the player's own scene, with the
					// shortfall reported; on any other scene an alert is shown instead.
					if((int)SCUserSceneManager.Instance().GetCurrentUserScene() == (int)SCUserSceneTag.eSCUserSceneSelf)
					{
						// The reported shortfall is the price minus the cash held, so 30 needed
						// with 12 held reports 18.
						SCEventManager.Instance.SendOutofCurrencyEvent(1,(int)mCashRequired - SCUserDetailsManager.Instance.GetCashCount());
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
					} else
					{
						SCUtilities.ShowAlertDialogForKey("SC_FRIEND_OUTOF_CASH_HDR","SC_FRIEND_OUTOF_CASH_DESC");
					}
				}
			}
			CloseDialog();
		}

		public void GoodyStoreButtonTapped()
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyGoodies);
			CloseDialog();
		}

		public void SetupScene(SCCurrencyType inCurrencyType , uint inCount, CSelectorWithParam inSelector, CSelector inCloseSelector)
		{
			switch(inCurrencyType)
			{
				case SCCurrencyType.eSCCurrencyCash:
				{
					InitializeOutOfCurrencyScene();
					ShowDialogFor(SCCurrencyType.eSCCurrencyCash, inCount, inSelector, inCloseSelector);
					SCEventManager.Instance.SendOutofCurrencyEvent(1,(int)inCount - SCUserDetailsManager.Instance.GetCashCount());
					break;
				}
				case SCCurrencyType.eSCCurrencyCoins:
				{
					InitializeOutOfCurrencyScene();
					int coinDiff = 0;
					coinDiff = SCUserDetailsManager.Instance.GetCoinsCount();
					// Only the shortfall is shown and priced, so 1,000 coins needed with 650 held
					// gives 350.
					ShowDialogFor(SCCurrencyType.eSCCurrencyCoins, (uint)(inCount - coinDiff), inSelector, inCloseSelector);
					SCEventManager.Instance.SendOutofCurrencyEvent(2,(int)inCount - coinDiff);
					break;
				}
				case SCCurrencyType.eSCCurrencyChefHats:
				{
					InitializeOutOfCurrencyScene();
					ShowDialogFor(SCCurrencyType.eSCCurrencyChefHats, inCount, inSelector, inCloseSelector);
					break;
				}
				case SCCurrencyType.eSCCurrencyGoodies:
				{
					InitializeOutOfGoodiesScene();
					int coinDiff = 0;
					coinDiff = SCUserDetailsManager.Instance.GetGoodiesCount();
					// Goodies are handled like coins, as the count needed minus the count held,
					// but with the goodies store controls turned on.
					ShowDialogFor(SCCurrencyType.eSCCurrencyGoodies, (uint)(inCount - coinDiff), inSelector, inCloseSelector);
					SCEventManager.Instance.SendOutofCurrencyEvent(3,(int)inCount - coinDiff);
					break;
				}
				default:
				{
					break;
				}
			}
		}

		public SCCurrencyType GetCurrencyTypeNeeded()
		{
			return mCurrencyToShow;
		}

		public uint GetCoinsRequired()
		{
			return mCoinsRequired;
		}

		public uint GetCashRequired()
		{
			return mCashRequired;
		}

		public void InitializeOutOfCurrencyScene()
		{
			mInstantButton.interactable = true;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader,"out_curr_header");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription,"out_curr_desc");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mInstantText,"out_curr_instant");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSpendItemCountText,"out_curr_cash_req",true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mReqItemCount,"out_curr_coin_req",true);
		}

		public void InitializeOutOfGoodiesScene()
		{
			InitializeOutOfCurrencyScene();
			//enabled goodystore controls
			if(mGoodyStoreButton != null)
				mGoodyStoreButton.gameObject.SetActive (true);
			if(mGoodyStoreIcon != null)
				mGoodyStoreIcon.gameObject.SetActive (false);
			if(mGoodyStoreText != null)
			{
				mGoodyStoreText.gameObject.SetActive (true);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoodyStoreText,"out_curr_ask_friend");
				mGoodyStoreText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey("GOODIES_STORE"));
			}
		}

		public void ShowDialogFor(SCCurrencyType inCurrencyType, uint inCount, CSelectorWithParam inSelector = null, CSelector inCloseSelector = null)
		{
			mCurrencyToShow = inCurrencyType;
			mCoinsRequired	= inCount;
			mSelector 		= inSelector;
			mCloseSelector = inCloseSelector;

			// For cash and chef hats, mCashRequired is not set here, so the instant button is
			// turned off for them.
			if(mCurrencyToShow == SCCurrencyType.eSCCurrencyCoins)
			{
				mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_COINS"));
				mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("USE_CASH_INSTEAD_COINS"));
				mReqItemCount.SetText(string.Format("{0:n0}",inCount));
				// This cash price is what InstantButtonTapped checks against the player's cash and
				// then spends.
				mCashRequired = SCGameVariablesConfigManager.Instance().GetEquivalentCashForCoins(inCount);
				mSpendItemCountText.SetText(string.Format("{0:n0}",mCashRequired));
			} else if(mCurrencyToShow == SCCurrencyType.eSCCurrencyGoodies)
			{
				mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_GOODIES"));
				mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("USE_CASH_INSTEAD_GOODIES"));
				mReqItemCount.SetText(string.Format("{0:n0}",inCount));
				mCashRequired = SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies(inCount);
				mSpendItemCountText.SetText(string.Format("{0:n0}",mCashRequired));
			} else
			{
				// For any other type the instant button stays visible but cannot be tapped.
				mInstantButton.interactable = false;
			}
		}

		public void EmptyWalletAnimationEnded(Object inObject)
		{
        }

		public void HouseflyAnimationEnded(Object inObject)
		{
        }
	}
}
