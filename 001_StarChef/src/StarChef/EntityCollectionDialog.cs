/*
 * Shows up to three collected entities, each with an icon, a glow and a count, and plays their
 * collection animations on close. SetupScene stores the id and count pairs and maps them onto the
 * three slots, and CloseDialog reads the same list. When both the credit-on-close and limit flags
 * are set, CloseDialog first asks CanCredit, which checks storage space and may show a
 * storage-full dialog. If there is no room, the dialog stays open.
 */
using UnityEngine;
using Neuron;
using System;
using System.Collections.Generic;
using UI = UnityEngine.UI;

namespace StarChef
{
	public class EntityCollectionDialog : DialogScene
	{
		protected bool mCheckLimit;
		private CSelectorWithParam mCollectionDidFinishSel;

		/// <summary>
		/// Each pair is an entity id (Key) and a count (Value).
		/// </summary>
		private List<KeyValuePair<int, int > > mEntityInfos;
		private bool mCreditOnClose;

		public EntityCollectionTags[] m_Collection;

		//Constructor
		public EntityCollectionDialog() : base()
		{
		}

		//Override Method
		//Awake Method
		public override void Awake()
		{
			base.Awake();
			CanCloseDialogForOutsideTap = true;
			//Reference Initialization
			mCheckLimit = false;
			mCollectionDidFinishSel = null;
			// Starts true, so a close plays the collection animations unless
			// SetCreditOnClose(false) is called.
			mCreditOnClose = true;
		}

		//Methods
		public void SetCheckLimit(bool inVal)
		{
			mCheckLimit = inVal;
		}
		public bool CheckForLimit()
		{
			return mCheckLimit;
		}
		public void SetCreditOnClose(bool inVal)
		{
			mCreditOnClose = inVal;
		}
		public bool CanCreditOnClose()
		{
			return mCreditOnClose;
		}
		public void SetCollectionDidFinishSelector(CSelectorWithParam inSel)
		{ mCollectionDidFinishSel = inSel; }

		public void SetEntityInfos(List<KeyValuePair<int, int > > inInfos)
		{
			mEntityInfos = inInfos;
		}

		public void SetFontColorAtIndex(int inIndex, string inFontMaterial)
		{
			Text_Ext.SetTextMaterial(m_Collection[inIndex].m_CountText, inFontMaterial);
		}

		//Set the entity collection scene
		public void SetupScene(List<KeyValuePair<int,int>> inInfos)
		{
			mEntityInfos = inInfos;

			//Disable all the group initially, based on the reward count, the necessary groups are activated
			m_Collection[0].m_Group.SetActive(false);
			m_Collection[1].m_Group.SetActive(false);
			m_Collection[2].m_Group.SetActive(false);

			// One reward uses slot 2 alone, two fill slots 0 and 1, and three fill all slots. With
			// none or more than three, every slot stays hidden.
			if (mEntityInfos.Count == 1)
			{
				m_Collection[2].m_Group.SetActive(true);
				FillRewardInfo(2, 0);
			}
			else if (mEntityInfos.Count == 2)
			{
				m_Collection[0].m_Group.SetActive(true);
				m_Collection[1].m_Group.SetActive(true);
				FillRewardInfo(0, 0);
				FillRewardInfo(1, 1);
			}
			else if (mEntityInfos.Count == 3)
			{
				m_Collection[0].m_Group.SetActive(true);
				m_Collection[1].m_Group.SetActive(true);
				m_Collection[2].m_Group.SetActive(true);
				FillRewardInfo(0, 0);
				FillRewardInfo(1, 1);
				FillRewardInfo(2, 2);
			}
		}

		private void FillRewardInfo(int inIndex, int infoIndex)
		{
			// If the manager cannot find the entity, the slot keeps its old contents, though its
			// group is already shown.
			SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)mEntityInfos[infoIndex].Key);
			if (lGameEntity != null)
			{
				m_Collection[inIndex].m_StarGlow.GetComponent<UI::Image>().enabled = false;
				AnimationManager.Instance().LoadAnimationForElement(m_Collection[inIndex].m_StarGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1);

				GameObject_Ext.RemoveAllChilds(m_Collection[inIndex].m_GiftIcon);
				SCGameObjectManager.Instance.FillItemForElement(m_Collection[inIndex].m_GiftIcon.GetComponent<UI::Image>(),lGameEntity.GetEntityType(),(int)lGameEntity.GetEntityID(),true,null,"gen_texture/",true);

				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Collection[inIndex].m_CountText, "collected_item_count", true, false, false);
				GameObject_Ext.SetText(m_Collection[inIndex].m_CountText, string.Format("+{0:n0}", mEntityInfos[infoIndex].Value));
			}
		}

		//Override the close dialog method
		public override void CloseDialog()
		{
			// The close goes ahead when crediting is off, the limit check is off, or CanCredit
			// finds room; otherwise this call does nothing.
			if (!CanCreditOnClose() || !CheckForLimit() || CanCredit()) {

				if (CanCreditOnClose()) {
					int lEntityCount = mEntityInfos.Count;
					// Capped at 3 to match the slots; further entries get no animation.
					if (lEntityCount > 3) {
						lEntityCount = 3;
					}

					for (int lIterator = 0; lIterator < lEntityCount; ++lIterator) {
						SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)mEntityInfos [lIterator].Key);
						EntityCollectionTags lElement = m_Collection [lIterator];
						// SetupScene shows a single reward in slot 2, so its animation starts from
						// that slot's icon.
						if (lEntityCount == 1) {
							lElement = m_Collection [2];
						}
						if (GameObject_Ext.IsVisible (lElement.m_Group)) {

							//Convert the position to screen space and get a rect for it
							CRect r;
							Vector3 v = RectTransformUtility.WorldToScreenPoint (null, m_Collection [lIterator].m_GiftIcon.transform.position);
							r.origin = CGeometry.CPointMake (v.x, v.y);
							r.size = CGeometry.CSizeMake (10, 10);

							//Show the particle flow animation
							SCAnimationManager.Instance.ShowEntityCollectionAnimation (lGameEntity, mEntityInfos [lIterator].Value, lElement.m_GiftIcon);
						}
					}

					//Call the closure through a self check (it by default if not exist will be return)
					if (mCollectionDidFinishSel != null) {
						// The finish selector runs before the base close, and only on the
						// crediting path.
						mCollectionDidFinishSel (this);
					}

					//Close the dialog
					base.CloseDialog ();
				} else {
					//Close the dialog
					base.CloseDialog ();
				}
			}
		}

		public void CloseDialogAfterAnimationCompletes()
		{
			CloseDialog();
		}

		public bool CanCredit()
		{
			// The loop stops at the first entry that does not fit. With 95 farm items stored, a
			// cap of 100 and a count of 10, the total of 105 exceeds 100, so the storage-full
			// dialog is shown and false is returned. Types other than farm items and recipes, and
			// ids the manager cannot find, never set false.
			bool lReturn = true;

			//Check if the resource count is available to be added
			for (int lIterator = 0; lIterator < mEntityInfos.Count && lReturn; ++lIterator) {

				SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)mEntityInfos [lIterator].Key);
				int lCount = mEntityInfos [lIterator].Value;

				if (lGameEntity != null) {
					switch (lGameEntity.GetEntityType ()) {
					//Increment Ingredients count
					case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
						{
							if (SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount () + lCount > SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount ()) {
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog(3);
								lReturn = false;
							}
							break;
						}
					//Increment Recipe Count
					case SCGameEntityTypes.eSCGameEntityTypeRecipe:
						{
							if (SCGameStateManager.Instance.GetAvailableRecipeCount () + lCount > SCGameStateManager.Instance.GetMaxAvailableRecipeCount ()) {
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog(1);
								lReturn = false;
							}
							break;
						}
					default:
						{
							break;
						}
					}
				}
			}

			return lReturn;
		}
	}
}
