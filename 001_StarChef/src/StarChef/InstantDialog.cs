/*
 * Runs the dialog that lets the player pay cash to finish a cook, serve, hire, upgrade or
 * counter-item action when they lack the ingredients, recipes or items for it. A caller runs
 * InitializeScene to style the labels, then ShowDialogFor or ShowNewDialogFor. Those methods store
 * the price, the instant type and the success, fail and close callbacks, set the texts and build a
 * centred row of required-item icons under a runtime holder. Tapping the instant button may need a
 * confirming second tap. InstantButtonTapped then spends the cash or opens the cash store, fires
 * the matching callback and closes the dialog, and OnDestroy removes the runtime holder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

namespace StarChef{
	public class InstantDialog : DialogScene {
		/// <summary>
		/// Parent of the runtime item-row holder built by the Show methods; it must be assigned
		/// before either method is called with a non-empty item list.
		/// </summary>
		public GameObject mBaseObject;
		public Text mHeader;
		public Text mDescription;
		/// <summary>
		/// Placeholder whose height sets each icon's size and whose local position sets where the
		/// item row goes; Awake and InitializeScene hide it, but its rect is still read for layout.
		/// </summary>
		public Image mReqItemHolder;
		public Text mReqItemCount;
		public GameObject mReqItemIcon;
		public Button mInstantButton;
		public Text mInstantText;
		public Text mSpendItemCountText;
		public Image mSpendItemIcon;
		public Button mGoodyStoreButton;
		public Text mGoodyStoreText;
		public Image mGoodyStoreIcon;
		public Button mCloseButton;

		/// <summary>
		/// Prefab for ShowNewDialogFor's row entries; it must carry an InstantDialogItem with
		/// mImage, mHaveCount and mNeedCount set, because those are used without null checks.
		/// </summary>
		public GameObject mInstantDialogItemPrefab;

		/// <summary>
		/// Row holder created by the Show methods when items are given; it stays null otherwise and
		/// is destroyed in OnDestroy.
		/// </summary>
		GameObject mItemHolder = null;

		/// <summary>
		/// Set by the Show methods and read on the instant tap: the type picks the cash-sink event,
		/// and the price is compared with the player's cash.
		/// </summary>
		SCInstantType mInstantType = SCInstantType.eSCInstantCook;	
		uint mCashRequired = 0;

		/// <summary>
		/// Success or fail runs with this dialog as its argument after a purchase attempt; close
		/// runs with no argument from the close paths but not after a purchase.
		/// </summary>
		Neuron.CSelectorWithParam mSuccesSelector = null;
		Neuron.CSelectorWithParam mFailSelector = null;
		Neuron.CSelector mCloseSelector = null;

		/// <summary>
		/// Vertical offset that OnDestroy undoes on the instant button when it is positive.
		/// </summary>
		int mButtonShift = 0;

		/// <summary>
		/// True between a first tap and its confirming tap while double-tap confirmation applies.
		/// </summary>
		bool mHasTappedOnce = false;

		/// <summary>
		/// Clears the per-show state, hides the placeholder and goody-store elements and wires the
		/// instant and close buttons; the null checks let a prefab leave any of these references
		/// unset.
		/// </summary>
		public override void Awake(){
			base.Awake();

			mInstantType = SCInstantType.eSCInstantCook;
			mCashRequired = 0;

			mItemHolder = null;

			mSuccesSelector = null;
			mFailSelector = null;
			mCloseSelector = null;

			if(mReqItemHolder != null){
				mReqItemHolder.gameObject.SetActive(false);
			}
			if(mReqItemCount != null){
				mReqItemCount.gameObject.SetActive(false);
			}
			if(mReqItemIcon != null){
				mReqItemIcon.SetActive(false);
			}

			if(mInstantButton != null){
				mInstantButton.onClick.AddListener(OnInstantButtonTapped);
			}

			if(mCloseButton != null){
				mCloseButton.onClick.AddListener(CloseButtonTapped);
			}

			if(mGoodyStoreButton != null){
				mGoodyStoreButton.gameObject.SetActive(false);
			}

			if(mGoodyStoreIcon != null){
				mGoodyStoreIcon.gameObject.SetActive(false);
			}

			if(mGoodyStoreText != null){
				mGoodyStoreText.gameObject.SetActive(false);
			}

			mHasTappedOnce = false;
		}
	
		/// <summary>
		/// Reset on each enable so an offset from an earlier activation is not undone in OnDestroy.
		/// </summary>
		void OnEnable () {
            mButtonShift = 0;
		}	
		void Start () {
		}

		public override void OnDestroy(){
			// The holder is a separate runtime object, so it is destroyed explicitly along with
			// the dialog.
			if(mItemHolder != null){
				GameObject.Destroy(mItemHolder);
				mItemHolder = null;
			}

			// Moves the instant button down by the recorded shift and keeps x; z becomes 0 because
			// the two-argument Vector3 constructor sets it.
			if(mButtonShift > 0){
				mInstantButton.transform.localPosition = new Vector3(mInstantButton.transform.localPosition.x, mInstantButton.transform.localPosition.y - mButtonShift);
				mButtonShift = 0;
			}

			base.OnDestroy ();
		}


		/// <summary>
		/// Adds a confirming second tap when the player's setting asks for it and the player can
		/// afford the price. With the setting on and enough cash, the first tap sets mHasTappedOnce
		/// and shows TAP_TO_CONFIRM text and a resize guide animation; the second tap clears the
		/// flag and buys. When the player cannot afford it, one tap goes straight to the purchase
		/// path, which takes its fail branch.
		/// </summary>
		public void OnInstantButtonTapped(){
			if((PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && SCUserDetailsManager.Instance.GetCashCount() >= mCashRequired)){
				if(mHasTappedOnce){
					mHasTappedOnce = false;
					InstantButtonTapped();
				}else{
					mHasTappedOnce = true;
					SCUtilities.ShowFlyingTextForObject(mInstantButton.gameObject, "TAP_TO_CONFIRM", false);
					AnimationManager.Instance().LoadGuideAnimationForElement(mInstantButton.gameObject, "guide/button_resize_anim");
				}
			}else{
				InstantButtonTapped();
			}
		}


		/// <summary>
		/// Performs the purchase and always closes the dialog afterwards. Closing through
		/// base.CloseDialog skips this class's override, so after a purchase attempt the close
		/// callback and the tap sound do not run. The instant sound plays on both outcomes.
		/// </summary>
		public void InstantButtonTapped(){
			SCAudioManager.SC_PLAY_SFX ("sfx_instant_complete");

			if(SCUserDetailsManager.Instance.GetCashCount() >= mCashRequired){
				// The bypass event goes out before SpendCash, and the type's cash-sink event after
				// it; only Cook, Hire and Serve send a cash-sink event, each with its own code,
				// and the other types fall to default.
				SCEventManager.Instance.SendBypassWithCashEvents((int)mCashRequired);

				SCUserDetailsManager.Instance.SpendCash((int)mCashRequired, true);
				switch (mInstantType) {
				case SCInstantType.eSCInstantCook: // Instant Cook
					SCEventManager.Instance.SendCashSinksByLevelEvent (7, (int)mCashRequired);
					break;
				case SCInstantType.eSCInstantHire: // Instant Hire
					SCEventManager.Instance.SendCashSinksByLevelEvent (8, (int)mCashRequired);
					break;
				case SCInstantType.eSCInstantServe: // Instant Serve
					SCEventManager.Instance.SendCashSinksByLevelEvent (6, (int)mCashRequired);
					break;
				default:
					break;
				}

				if(mSuccesSelector != null){
					mSuccesSelector(this);
				}
			}else{
				// The second argument is the shortfall: a price of 50 with 30 cash reports 20. The
				// fail callback runs before the cash store scene opens.
				SCEventManager.Instance.SendOutofCurrencyEvent(1, (int)mCashRequired - SCUserDetailsManager.Instance.GetCashCount());
				if(mFailSelector != null){
					mFailSelector(this);
				}

				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
			}
			base.CloseDialog();
		}


		/// <summary>
		/// Same steps as the CloseDialog override: the close callback first, then the tap sound,
		/// then the base close.
		/// </summary>
		public void CloseButtonTapped(){
			if(mCloseSelector != null){
				mCloseSelector();
			}
			SCAudioManager.SC_PLAY_SFX ("tap");

			base.CloseDialog();
		}

		/// <summary>
		/// Overridden so that closing through CloseDialog, and not only through the close button,
		/// also runs the close callback.
		/// </summary>
		public override void CloseDialog(){
			if(mCloseSelector != null){
				mCloseSelector();
			}
			SCAudioManager.SC_PLAY_SFX ("tap");
			
			base.CloseDialog();
		}


		/// <summary>
		/// Re-enables the instant button, styles the labels from text config and hides the
		/// required-item placeholder. It uses these fields without the null checks Awake has, so
		/// they must be assigned.
		/// </summary>
		public void InitializeScene(){
			mInstantButton.interactable = true;
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "out_curr_header");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "out_curr_desc");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mInstantText, "out_curr_instant");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSpendItemCountText, "out_curr_cash_req", true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mReqItemCount, "out_curr_coin_req");

			mReqItemHolder.gameObject.SetActive(false);
			mReqItemCount.gameObject.SetActive(false);
			mReqItemIcon.SetActive(false);
		}


		/// <summary>
		/// Shows the layout where inItems holds plain entity ids drawn as bare icons. Cook, Serve,
		/// CateringServe and CounterItem share one branch that picks the texts per type and formats
		/// the price with n0, so 12345 shows as 12,345 with the culture's group separator. Upgrade
		/// uses plain ToString and the same icon row, and Hire shows texts only. Any other type
		/// changes only the stored type and callbacks, so mCashRequired keeps its earlier value.
		/// Both item branches need a non-null inItems.
		/// </summary>
		public void ShowDialogFor(SCInstantType inInstantType, uint inCashCount, List<int> inItems, Neuron.CSelectorWithParam inSuccessSelector, Neuron.CSelectorWithParam inFailSelector, Neuron.CSelector inCloseSelector){
			mSuccesSelector = inSuccessSelector;
			mFailSelector = inFailSelector;

			mInstantType = inInstantType;
			mCloseSelector = inCloseSelector;

			if ((inInstantType == SCInstantType.eSCInstantCook) || (inInstantType == SCInstantType.eSCInstantServe) || (inInstantType == SCInstantType.eSCInstantCateringServe) || (inInstantType == SCInstantType.eSCInstantCounterItem)) {
				if (inInstantType == SCInstantType.eSCInstantCook) {
					mHeader.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_INGREDIENTS"));
					mDescription.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_INGREDIENTS_DESC"));
				} else if ((inInstantType == SCInstantType.eSCInstantServe) || (inInstantType == SCInstantType.eSCInstantCateringServe)) {
					mHeader.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_RECIPES"));
					mDescription.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_RECIPES_DESC"));
				} else if (inInstantType == SCInstantType.eSCInstantCounterItem) {
					mHeader.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_COUNTER_ITEMS"));
					mDescription.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_COUNTER_ITEMS_DESC"));
				}
				mSpendItemCountText.SetText(string.Format("{0:n0}", inCashCount));
				mCashRequired = inCashCount;

				// An empty list creates no holder, so mItemHolder stays as it was.
				if (inItems.Count > 0) {
					mItemHolder = new GameObject ("Holder", typeof(RectTransform), typeof(Image));
					mItemHolder.transform.SetParent(mBaseObject.gameObject.transform);
					Image img = mItemHolder.GetComponent<Image>();
					// A clear colour keeps the holder's Image invisible.
					img.color = Color.clear;

					// Padding is the UI-scaled value of 10, and each icon is a square whose side
					// is the placeholder's height.
					float padding = SCUtilities.GetUIScaledX (10);
					float xOffset = padding;

					Rect itemhHolderRect = mReqItemHolder.rectTransform.rect;
					itemhHolderRect.x = mReqItemHolder.transform.localPosition.x;
					itemhHolderRect.y = mReqItemHolder.transform.localPosition.y;

					float itemWidth = itemhHolderRect.height;
					float itemHeight = itemWidth;

					// Row width is the padding plus one icon and one padding per item. With
					// padding 10, side 80 and 2 items the width is 10 + 90 × 2 = 190, and the
					// icons sit at −95 + 40 + 10 = −45 and −95 + 40 + 100 = 45, centred on the
					// holder.
					itemhHolderRect.width = xOffset + (itemWidth + padding) * inItems.Count;

					foreach(int reqItem in inItems){
						GameObject newItem = new GameObject ("item", typeof(RectTransform), typeof(Image));
						newItem.transform.SetParent(mItemHolder.transform);
						Image reqItemImage = newItem.GetComponent<Image>();
						newItem.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight);
						// An icon's centre is its offset from the row's left edge at −width/2 plus
						// half an icon, so the row stays centred for any item count.
						newItem.transform.localPosition = new Vector3(-itemhHolderRect.width / 2.0f + itemWidth / 2.0f + xOffset, 0);

						// The callback records each loaded texture's name once in
						// mLoadedTextureNames and skips a null list or texture.
						SCGameObjectManager.Instance.FillItemForElement (reqItemImage, SCGameEntity.GetGameEntityType ((uint)reqItem), reqItem, true, (Texture2D texObj) => {
							if((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains(texObj.name)){
								mLoadedTextureNames.Add(texObj.name);
							}
						}, "InstantDialog/");
						reqItemImage.preserveAspect = true;

						xOffset += itemWidth + padding;
					}
					// After the loop xOffset equals the width computed before it, so this
					// assignment leaves the width unchanged.
					itemhHolderRect.width = xOffset;

					mItemHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(itemhHolderRect.width, itemhHolderRect.height);
					// Scale is reset to 1 because SetParent with one argument keeps the world
					// transform and can change the local scale.
					mItemHolder.transform.localPosition = new Vector3(itemhHolderRect.x, itemhHolderRect.y);
					mItemHolder.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			} else if (inInstantType == SCInstantType.eSCInstantUpgrade) {
				mHeader.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_COLLECTIBLES"));
				mDescription.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_COLLECTIBLES_DESC"));
				mSpendItemCountText.SetText (inCashCount.ToString ());
				mCashRequired = inCashCount;
				if (inItems.Count > 0) {
					mItemHolder = new GameObject ("Holder", typeof(RectTransform), typeof(Image));
					mItemHolder.transform.SetParent(mBaseObject.gameObject.transform);
					Image img = mItemHolder.GetComponent<Image>();
					img.color = Color.clear;

					float padding = SCUtilities.GetUIScaledX (10);
					float xOffset = padding;

					Rect itemhHolderRect = mReqItemHolder.rectTransform.rect;
					itemhHolderRect.x = mReqItemHolder.transform.localPosition.x;
					itemhHolderRect.y = mReqItemHolder.transform.localPosition.y;

					float itemWidth = itemhHolderRect.height;
					float itemHeight = itemWidth;

					itemhHolderRect.width = xOffset + (itemWidth + padding) * inItems.Count;

					foreach(int reqItem in inItems){
						GameObject newItem = new GameObject ("item", typeof(RectTransform), typeof(Image));
						newItem.transform.SetParent(mItemHolder.transform);
						Image reqItemImage = newItem.GetComponent<Image>();
						newItem.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight);
						newItem.transform.localPosition = new Vector3(-itemhHolderRect.width / 2.0f + itemWidth / 2.0f + xOffset, 0);

						SCGameObjectManager.Instance.FillItemForElement (reqItemImage, SCGameEntity.GetGameEntityType ((uint)reqItem), reqItem, true, (Texture2D texObj) => {
							if((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains(texObj.name)){
								mLoadedTextureNames.Add(texObj.name);
							}
						}, "InstantDialog/");
						xOffset += itemWidth + padding;
					}
					itemhHolderRect.width = xOffset;

					mItemHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(itemhHolderRect.width, itemhHolderRect.height);
					mItemHolder.transform.localPosition = new Vector3(itemhHolderRect.x, itemhHolderRect.y);
					mItemHolder.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			} else if (inInstantType == SCInstantType.eSCInstantHire) {
				mHeader.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_RECIPE_COOKED"));
				mDescription.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_RECIPE_COOKED_DESC"));
				mSpendItemCountText.SetText (inCashCount.ToString ());
				mCashRequired = inCashCount;
			}
		}

		/// <summary>
		/// Same branches as ShowDialogFor, but each entry carries an entity id with have and need
		/// counts. Each entry is drawn from mInstantDialogItemPrefab with its own count labels.
		/// </summary>
		public void ShowNewDialogFor(SCInstantType inInstantType, uint inCashCount, List<InstantPurchaseInfo> inItems, Neuron.CSelectorWithParam inSuccessSelector, Neuron.CSelectorWithParam inFailSelector, Neuron.CSelector inCloseSelector)
		{
			mSuccesSelector = inSuccessSelector;
			mFailSelector = inFailSelector;

			mInstantType = inInstantType;
			mCloseSelector = inCloseSelector;

			if ((inInstantType == SCInstantType.eSCInstantCook) || (inInstantType == SCInstantType.eSCInstantServe) || (inInstantType == SCInstantType.eSCInstantCateringServe) || (inInstantType == SCInstantType.eSCInstantCounterItem))
			{
				if (inInstantType == SCInstantType.eSCInstantCook)
				{
					mHeader.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_INGREDIENTS"));
					mDescription.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_INGREDIENTS_DESC"));
				}
				else if ((inInstantType == SCInstantType.eSCInstantServe) || (inInstantType == SCInstantType.eSCInstantCateringServe))
				{
					mHeader.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_RECIPES"));
					mDescription.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("NOT_ENOUGH_RECIPES_DESC"));
				}
                else if (inInstantType == SCInstantType.eSCInstantCounterItem)
                {
                    mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_COUNTER_ITEMS"));
                    mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_COUNTER_ITEMS_DESC"));
                }
				mSpendItemCountText.SetText(string.Format("{0:n0}", inCashCount));
				mCashRequired = inCashCount;

				if (inItems.Count > 0)
				{
					mItemHolder = new GameObject("Holder", typeof(RectTransform), typeof(Image));
					mItemHolder.transform.SetParent(mBaseObject.gameObject.transform);
					Image img = mItemHolder.GetComponent<Image>();
					img.color = Color.clear;

					float padding = SCUtilities.GetUIScaledX(10);
					float xOffset = padding;

					Rect itemhHolderRect = mReqItemHolder.rectTransform.rect;
					itemhHolderRect.x = mReqItemHolder.transform.localPosition.x;
					itemhHolderRect.y = mReqItemHolder.transform.localPosition.y;

					float itemWidth = itemhHolderRect.height;
					float itemHeight = itemWidth;

					itemhHolderRect.width = xOffset + (itemWidth + padding) * inItems.Count;

					foreach (InstantPurchaseInfo reqItem in inItems)
					{
                        GameObject instantDialogItemGameObj = GameObject.Instantiate(mInstantDialogItemPrefab);
                        InstantDialogItem newItem = instantDialogItemGameObj.GetComponent<InstantDialogItem>();
						// The count labels are styled before the entry is parented and laid out;
						// the Upgrade branch below skips this styling.
						SCTextConfigManager.Instance().ApplyTextToTextComponent(newItem.mHaveCount, "have_count", true, false, false);
						SCTextConfigManager.Instance().ApplyTextToTextComponent(newItem.mNeedCount, "need_count", true, false, false);

						instantDialogItemGameObj.transform.SetParent(mItemHolder.transform);
						instantDialogItemGameObj.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight);
						instantDialogItemGameObj.transform.localPosition = new Vector3(-itemhHolderRect.width / 2.0f + itemWidth / 2.0f + xOffset, 0);
                        Image reqItemImage = newItem.mImage;

                        SCGameObjectManager.Instance.FillItemForElement(reqItemImage, SCGameEntity.GetGameEntityType((uint)reqItem.mEntityId), reqItem.mEntityId, true, (Texture2D texObj) => {
							if ((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains(texObj.name))
							{
								mLoadedTextureNames.Add(texObj.name);
							}
						}, "InstantDialog/");
						reqItemImage.preserveAspect = true;


						// When both counts are zero the labels are blanked and the entry shows
						// only its icon; otherwise they read, for example, 3 and /5.
						if (reqItem.mHaveCount == 0 && reqItem.mNeedCount == 0) {
							newItem.mHaveCount.text = string.Empty;
							newItem.mNeedCount.text = string.Empty;
						} else {
							newItem.mHaveCount.SetText(reqItem.mHaveCount.ToString());
							newItem.mNeedCount.SetText("/" + reqItem.mNeedCount.ToString());
						}
						// A met requirement switches the have-count label's font material; this
						// also applies when both counts are zero, although the label is then
						// blank.
						if (reqItem.mHaveCount >= reqItem.mNeedCount)
							newItem.mHaveCount.SetTextMaterial("Materials/Description_01_FontMat");

						xOffset += itemWidth + padding;
					}
					itemhHolderRect.width = xOffset;

					mItemHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(itemhHolderRect.width, itemhHolderRect.height);
					mItemHolder.transform.localPosition = new Vector3(itemhHolderRect.x, itemhHolderRect.y);
					mItemHolder.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			} else if (inInstantType == SCInstantType.eSCInstantUpgrade)
			{
				mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_COLLECTIBLES"));
				mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_COLLECTIBLES_DESC"));
				mSpendItemCountText.SetText(inCashCount.ToString());
				mCashRequired = inCashCount;
				if (inItems.Count > 0)
				{
					mItemHolder = new GameObject("Holder", typeof(RectTransform), typeof(Image));
					mItemHolder.transform.SetParent(mBaseObject.gameObject.transform);
					Image img = mItemHolder.GetComponent<Image>();
					img.color = Color.clear;

					float padding = SCUtilities.GetUIScaledX(10);
					float xOffset = padding;

					Rect itemhHolderRect = mReqItemHolder.rectTransform.rect;
					itemhHolderRect.x = mReqItemHolder.transform.localPosition.x;
					itemhHolderRect.y = mReqItemHolder.transform.localPosition.y;

					float itemWidth = itemhHolderRect.height;
					float itemHeight = itemWidth;

					itemhHolderRect.width = xOffset + (itemWidth + padding) * inItems.Count;

					foreach (InstantPurchaseInfo reqItem in inItems)
					{
						GameObject instantDialogItemGameObj = GameObject.Instantiate(mInstantDialogItemPrefab);
						InstantDialogItem newItem = instantDialogItemGameObj.GetComponent<InstantDialogItem>();
						instantDialogItemGameObj.transform.SetParent(mItemHolder.transform);
						instantDialogItemGameObj.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight);
						instantDialogItemGameObj.transform.localPosition = new Vector3(-itemhHolderRect.width / 2.0f + itemWidth / 2.0f + xOffset, 0);
                        Image reqItemImage = newItem.mImage;

                        SCGameObjectManager.Instance.FillItemForElement(reqItemImage, SCGameEntity.GetGameEntityType((uint)reqItem.mEntityId), reqItem.mEntityId, true, (Texture2D texObj) => {
							if ((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains(texObj.name))
							{
								mLoadedTextureNames.Add(texObj.name);
							}
						}, "InstantDialog/");
						reqItemImage.preserveAspect = true;

						// This branch always shows the counts, so an entry with 0 of 0 reads 0 and
						// /0.
						newItem.mHaveCount.SetText(reqItem.mHaveCount.ToString());
						newItem.mNeedCount.SetText("/" + reqItem.mNeedCount.ToString());

						if (reqItem.mHaveCount >= reqItem.mNeedCount)
							newItem.mHaveCount.SetTextMaterial("Materials/Description_01_FontMat");

						xOffset += itemWidth + padding;
					}
					itemhHolderRect.width = xOffset;

					mItemHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(itemhHolderRect.width, itemhHolderRect.height);
					mItemHolder.transform.localPosition = new Vector3(itemhHolderRect.x, itemhHolderRect.y);
					mItemHolder.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			}
			else if (inInstantType == SCInstantType.eSCInstantHire)
			{
				mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_RECIPE_COOKED"));
				mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_ENOUGH_RECIPE_COOKED_DESC"));
				mSpendItemCountText.SetText(inCashCount.ToString());
				mCashRequired = inCashCount;
			}
		}

		void EmptyWalletAnimationEnded(UnityEngine.Object inOject){

		}

		void HouseflyAnimationEnded(UnityEngine.Object inObject){

		}
	}
}
