/*
 * Dialog that renews a special decorative object for coins. SetupScene stores the object id and
 * shows the localized texts and the renewal cost taken from the object's entity. The instant
 * button calls RenewDecorative, which reads the cost again. With enough coins, it spends them,
 * resets the object's currency state and closes. Otherwise it opens the out-of-coins dialog,
 * handing it RenewDecorative as the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class SplDecorativeRenewDialog : DialogScene
    {
        public Text mHeaderText,
                    mDescriptionText,
                    mRenewValueText;
        public Button mInstantButton;

        /// <summary>
        /// Set by SetupScene and reset to 0 in Awake; every method here resolves the object from
        /// this id.
        /// </summary>
        private int mObjectId;

        public SplDecorativeRenewDialog()
        {
            CanCloseDialogForOutsideTap = true;
            mBGColor = CGeometry.CRectMake(0, 0, 0, 0);
        }

        void Start()
        {
            mInstantButton.onClick.AddListener(OnInstantButtonTapped);
        }

        public override void Awake()
        {
            base.Awake();
            mObjectId = 0;
        }

        public void SetupScene(int inObjectId)
        {
            CanCloseDialogForOutsideTap = true;
            mObjectId = inObjectId;
            // Requires an id that resolves to an object whose entity is an SCUtilityItem; the cast
            // below throws for any other entity type.
            SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mObjectId);
            SCGameEntity gameEntity = gameObject.GetGameEntityRef();
            mHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("DECOR_MAINT_HD", string.Empty) );
            mDescriptionText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("DECOR_MAINT_DESC", string.Empty) );

            int cost = ((SCUtilityItem)gameEntity).GetSplDecoRenewCost();
            // "{0:n0}" adds group separators and drops decimals, e.g. 12500 shows as "12,500" in a
            // culture that uses commas.
            mRenewValueText.SetText(string.Format("{0:n0}", cost));
        }

        public void OnInstantButtonTapped()
        {
			RenewDecorative (null);
        }

		/// <summary>
		/// The object parameter matches the CSelectorWithParam signature, so the out-of-currency
		/// dialog can call this method back.
		/// </summary>
		public void RenewDecorative( object inObj)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mObjectId);
			SCGameEntity gameEntity = gameObject.GetGameEntityRef();
			// The cost is read again rather than kept from SetupScene, so the check uses the
			// entity's current value.
			int cost = ((SCUtilityItem)gameEntity).GetSplDecoRenewCost();
			uint userCoinCount = (uint)SCUserDetailsManager.Instance.GetCoinsCount();
			// Example: with 500 coins and a cost of 600, the out-of-coins branch runs and no coins
			// are spent.
			if (userCoinCount >= cost)
			{
				SCUserDetailsManager.Instance.SpendCoins(cost);
				UpdateSplDecorativeState();
				CloseDialog();
			}
			else
			{
				// out of coins
				SCAudioManager.SC_PLAY_SFX("tap");
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)cost,
					new Neuron.CSelectorWithParam(RenewDecorative), null);
			}
		}

        private void UpdateSplDecorativeState()
        {
            // The as-cast yields null for objects that aren't special decoratives, in which case
            // the state reset is skipped.
            SCSpecialDecorativeObject splDecoObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mObjectId) as SCSpecialDecorativeObject;
            // reset time-curreny state
            if (splDecoObject != null)
                splDecoObject.SetCurrencyStateToGenerate();
        }
    }
}
