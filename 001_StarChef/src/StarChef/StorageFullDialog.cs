/*
 * Shows a dialog saying that one kind of storage is full, and offers the actions that fit the
 * case: open that storage to upgrade it, go to the chef store, or just close.
 * SetupStorageFullDialog must be called before the dialog is used. It calls Initialize to wire the
 * buttons, then stores the storage subtype and the upgrade flag in fields that the OK handler
 * reads later through OpenStorage. The texts, which buttons are visible and the storage picture
 * all follow from the subtype, the upgrade check and whether the player is in their own scene.
 */
using UnityEngine.UI;

namespace StarChef
{
	public class StorageFullDialog : DialogScene
	{
		/// <summary>
		/// SetupStorageFullDialog sets this from the upgrade check for the chosen subtype, and
		/// OpenStorage reads it again, so it must describe the same storage the dialog is showing.
		/// </summary>
		private bool mCanUpgradeStorage;
		/// <summary>
		/// Holds the SCStorageSubTypes value as an int; OpenStorage switches on it to find which
		/// storage object to open.
		/// </summary>
		private int mStorageSubType;


		public StorageFullDialogTags m_Tags;

		public StorageFullDialog ()
		{
		}

		/// <summary>
		/// Hooks up the close, OK and store buttons. Each button is found through its Button
		/// component and is skipped when the control or the component is absent. RemoveAllListeners
		/// runs first so that repeated setups do not stack handlers and a tap runs each action
		/// once.
		/// </summary>
		private void Initialize()
		{
			mStorageSubType = 0;

			if(m_Tags.m_CloseControl!=null && m_Tags.m_CloseControl.GetComponent<Button>()!=null)
			{
				Button closeButton = m_Tags.m_CloseControl.GetComponent<Button>();
				closeButton.onClick.RemoveAllListeners();
				closeButton.onClick.AddListener(delegate() {
					base.CloseDialog();
				});
			}
			if(m_Tags.m_OkControl!=null && m_Tags.m_OkControl.GetComponent<Button>()!=null)
			{
				Button okButton = m_Tags.m_OkControl.GetComponent<Button>();
				okButton.onClick.RemoveAllListeners();
				okButton.onClick.AddListener(delegate() {
					// OpenStorage runs before the dialog closes, so it still reads this dialog's
					// subtype and upgrade flag.
					OpenStorage();
					base.CloseDialog();
				});
			}
			if(m_Tags.m_StoreControl!=null && m_Tags.m_StoreControl.GetComponent<Button>()!=null)
			{
				Button storeButton = m_Tags.m_StoreControl.GetComponent<Button>();
				storeButton.onClick.RemoveAllListeners();
				storeButton.onClick.AddListener(delegate() {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefStoreScene(Neuron.CGeometry.CPointMake(0, 0));
					base.CloseDialog();
				});
			}
		}

		/// <summary>
		/// Fills the dialog for one storage subtype. Any value other than the three handled
		/// subtypes falls to the default case, which leaves the description and the picture path
		/// empty.
		/// </summary>
		public void SetupStorageFullDialog(int inStorageSubType)
		{
			Initialize();

			bool showChefStore = false;
			bool isStorageEmpty = false;
			string header = string.Empty;
			SCGameEntity giftEntity = null;
			string description = string.Empty;
			string storageFullDescription = string.Empty;
			System.Collections.Generic.List<SCGameEntity> giftObjList = new System.Collections.Generic.List<SCGameEntity>();

			// Stored before the switch so that OpenStorage, triggered later by OK, sees the same
			// subtype.
			mStorageSubType = inStorageSubType;

			// The chef store button is offered only in the player's own scene from level 9 up,
			// when the store is enabled or a tutorial is running, and when the game is not in
			// local save or the server is reachable. For example, a level 8 player never gets it,
			// while a level 12 player in local save gets it only if IsServerReachable returns
			// true.
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf
				&& SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= 9)
			{
				if(SCGameVariablesConfigManager.Instance().IsChefStoreDisabled() == false 
					|| SCTutorialManager.Instance().GetIsTutorialActive() == true)
				{
					//check server connectivity
					if(SCGameTimeManager.Instance().IsInLocalSave()==false 
						|| SCNetworkInterface.Instance().IsServerReachable()==true)
					{
						showChefStore = true;
					}
				}
			}

			switch(mStorageSubType)
			{
			// The refrigerator case forces showChefStore to false, so the store button never shows
			// for it; the text offers only the upgrade or the empty variant.
			case (int)SCStorageSubTypes.eSCStorageTypeRefrigerator:
				header = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_DIALOG_HEADER_REFRIG");

				System.Collections.Generic.Dictionary<uint, SCGameEntity> refrigeratorList = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeStorage, (int)SCStorageSubTypes.eSCStorageTypeRefrigerator);
				foreach(SCGameEntity refrigerator in refrigeratorList.Values)
				{
					giftObjList.Add(refrigerator);
				}
				if(refrigeratorList.Count > 0)
				{
					giftEntity = giftObjList[0];
				}
				storageFullDescription = "assets/images/ui_graphics/common/storage_full_refrigerator.png";

				mCanUpgradeStorage = SCGameObjectManager.Instance.CanUpgradeStorageCapacity(SCStorageSubTypes.eSCStorageTypeRefrigerator);
				showChefStore = false;
				// Because this is the inverse of the upgrade flag, exactly one of the two
				// following descriptions is picked, so the refrigerator description is never left
				// empty.
				isStorageEmpty = !mCanUpgradeStorage;

				if(mCanUpgradeStorage == true)
				{
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_REFRIG_DESC_UPGD");
				}
				else if(isStorageEmpty == true)
				{
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_REFRIG_DESC_EMP");
				}

				break;

			// For the wooden cabinet and the pantry, the description depends on whether the store
			// is offered. Upgrade plus store gives the UPGD text, the store alone gives the plain
			// text, and without the store the description stays empty. isStorageEmpty stays false
			// in these cases.
			case (int)SCStorageSubTypes.eSCStorageTypeWoodenCabinet:
				header = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_DIALOG_HEADER_WOODEN");
				System.Collections.Generic.Dictionary<uint, SCGameEntity> woodenFridgeList = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeStorage, (int)SCStorageSubTypes.eSCStorageTypeWoodenCabinet);
				foreach(SCGameEntity woodenFridge in woodenFridgeList.Values)
				{
					giftObjList.Add(woodenFridge);
				}
				if(woodenFridgeList.Count > 0)
				{
					giftEntity = giftObjList[0];
				}
				storageFullDescription = "assets/images/ui_graphics/common/storage_full_vegetable_rack.png";

				mCanUpgradeStorage = SCGameObjectManager.Instance.CanUpgradeStorageCapacity(SCStorageSubTypes.eSCStorageTypeWoodenCabinet);

				if(mCanUpgradeStorage == true && showChefStore == true)
				{
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_WOODEN_DESC_STR_UPGD");
				}
				else if(showChefStore == true)
				{
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_WOODEN_DESC_STR");
				}
				break;

			case (int)SCStorageSubTypes.eSCStorageTypePantry:
				header = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_DIALOG_HEADER_RECIPE");
				System.Collections.Generic.Dictionary<uint, SCGameEntity> pantryList = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeStorage, (int)SCStorageSubTypes.eSCStorageTypePantry);
				foreach(SCGameEntity pantry in pantryList.Values)
				{
					giftObjList.Add(pantry);
				}
				if(pantryList.Count > 0)
				{
					giftEntity = giftObjList[0];
				}
				storageFullDescription = "assets/images/ui_graphics/common/storage_full_steam_table.png";
				mCanUpgradeStorage = SCGameObjectManager.Instance.CanUpgradeStorageCapacity(SCStorageSubTypes.eSCStorageTypePantry);

					
				if(mCanUpgradeStorage == true && showChefStore == true)
				{
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_RECIPE_DESC_STR_UPGD");
				}
				else if(showChefStore == true)
				{
					description = CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_RECIPE_DESC_STR");
				}
				break;

			// Neither Initialize nor this method clears mCanUpgradeStorage, so an unknown subtype
			// keeps the value from any earlier call.
			default:
				break;
			}

			// OK starts hidden. It is shown again further down only in the player's own scene, and
			// only when an upgrade or the empty variant applies.
			m_Tags.m_OkControl.SetActive(false);					
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Tags.m_OkText, "storage_full_dialog_ok");
			
			// Upgrade takes priority over empty. When neither holds, the label keeps the text
			// applied from the text config.
			if(mCanUpgradeStorage == true)
			{
				m_Tags.m_OkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("UPGRADE"));
			}
			else if(isStorageEmpty == true)
			{
				m_Tags.m_OkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CS_EMPTY"));
			}

			// The same description goes into mDescriptionText and, when it is present, into
			// m_Description2.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Tags.mDescriptionText, "storage_full_dialog_header");
			m_Tags.mDescriptionText.SetText(description);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Tags.m_Header, "storage_full_dialog_desc");
			m_Tags.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_FULL_DIALOG_DESC"));

			if(m_Tags.m_Description2 != null)
			{
				m_Tags.m_Description2.SetText(description);
			}
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Tags.m_DescFriend, "storage_full_dialog_desc_frnd");
			// The friend note starts hidden and is turned on only when the current scene is not
			// the player's own.
			m_Tags.m_DescFriend.gameObject.SetActive(false);
			
			m_Tags.m_StoreControl.SetActive(showChefStore);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Tags.m_StoreText, "storage_full_dialog_chef_store");

			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				if(mCanUpgradeStorage == true || isStorageEmpty == true)
				{
					m_Tags.m_OkControl.SetActive(true);
				}
			}
			else
			{
				m_Tags.m_DescFriend.gameObject.SetActive(true);
			}

			m_Tags.m_StorageImage.SetActive(true);
			// The texture-load callback records each loaded texture name once in the inherited
			// mLoadedTextureNames list. It ignores null textures and names already present.
			UIUtilities.FillImage(m_Tags.m_StorageImage.GetComponent<Image>(), storageFullDescription, delegate(UnityEngine.Texture2D texObj){
				if(mLoadedTextureNames != null && texObj != null && mLoadedTextureNames.Contains(texObj.name) == false)
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			} );
		}

		/// <summary>
		/// Opens the storage UI for the first game object of the stored subtype. A storageId of 0
		/// means no object was found or the subtype is unknown, and then nothing opens. The upgrade
		/// flag passed along is the one computed by the last SetupStorageFullDialog call.
		/// </summary>
		public void OpenStorage()
		{
			uint storageId = 0;

			switch(mStorageSubType)
			{
			case (int)SCStorageSubTypes.eSCStorageTypeRefrigerator:
				System.Collections.Generic.List<SCGameObject> refrigeratorList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (int)SCStorageSubTypes.eSCStorageTypeRefrigerator);
				if(refrigeratorList.Count > 0)
				{
					SCGameObject refrigerator = refrigeratorList[0];
					storageId = refrigerator.GetObjectID();
				}
				break;

			case (int)SCStorageSubTypes.eSCStorageTypeWoodenCabinet:
				System.Collections.Generic.List<SCGameObject> woodenFridgeList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (int)SCStorageSubTypes.eSCStorageTypeWoodenCabinet);
				if(woodenFridgeList.Count > 0)
				{
					SCGameObject woodenFridge = woodenFridgeList[0];
					storageId = woodenFridge.GetObjectID();
				}
				break;

			case (int)SCStorageSubTypes.eSCStorageTypePantry:
				System.Collections.Generic.List<SCGameObject> pantryList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeStorage, (int)SCStorageSubTypes.eSCStorageTypePantry);
				if(pantryList.Count > 0)
				{
					SCGameObject pantry = pantryList[0];
					storageId = pantry.GetObjectID();
				}
			
				break;

			default:
				break;
			}

			if(storageId > 0)
			{
				SCUserInterfaceManager.Instance().ShowStorageUIWithID( storageId, mCanUpgradeStorage);
			}
		}
	}
}
