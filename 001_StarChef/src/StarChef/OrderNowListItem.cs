/*
 * A list row for an order-now item. It holds an entity id and shows the entity's localized name,
 * and a tap on its background goes to OnItemTapped. Awake adds the click listener and OnDestroy
 * removes it. UpdateItem hides the row's parts when the id matches no entity.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{	
	public class OrderNowListItem : ListItem
	{
		public Image 		mItemImage;
		public Button 		mBg;
		public Text			mItemNameText;

		private int mItemId;

		/// <summary>
		/// Must be set before UpdateItem, which looks the entity up by this id.
		/// </summary>
		public int ItemId
		{
			get{ return mItemId; }
			set{ mItemId = value; }
		}

		private void Awake()
		{
			mBg.onClick.AddListener(OnItemTapped);
		}

		private void OnDestroy()
		{
			mBg.onClick.RemoveListener(OnItemTapped);
		}
		
		public void Setup(int inIndex )
		{
			mItemIndex			= inIndex;
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mItemNameText, "order_now_list_item_name");		
		}
		
		public void UpdateItem()
		{
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)mItemId);
			if ( entity != null )
			{
				mItemNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(entity.GetEntityName() ) );	
			}
			
			// With no entity, the name, the image and the button are all hidden.
			if(entity == null)
			{
				mItemNameText.gameObject.SetActive(false);
				mItemImage.gameObject.SetActive(false);
				mBg.gameObject.SetActive(false);
			}
		}
		
		public void SetButtonInteractable( bool inState )
		{
			// Writes only when the state differs.
			if(mBg.interactable != inState )
			{
				mBg.interactable = inState;	
			}
		}
	}
}
