/*
 * Reminder popup that prompts the player to add tables, soil plots or terrain plots. SetupScene
 * first calls LoadObjectDetailsFor, which chooses the header and description keys, an icon and a
 * sample entity image by reminder type, then styles the labels. Closing, whether by OK or any
 * CloseDialog call, tells SCGameReminderManager the reminder is done before the base close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// GameRemainderDialog
/// </summary>
namespace StarChef
{
	public class GameRemainderDialog : DialogScene
	{
		#region Variables

		public Text mHeaderText;
		public Text mDescriptionText;
		public Text mLeftMoreText;
		public Text mRightMoreText;
		public Text mEqualText;
		public Text mOkText;

		public Image mAttributeImage;
		public Image mXpImage;
		public Button mOkButton;

		#endregion

		#region Unity Functions

		void Start()
		{
			// The OK listener is added in Start rather than Awake.
			mOkButton.onClick.AddListener(OnCloseButtonTapped);
		}
		public override void Awake()
		{
			base.Awake();
		}

		#endregion

		#region Class Functions
		public void SetupScene(SCGameReminderTypes inReminderType)
		{
			// LoadObjectDetailsFor writes the header and description, and the styling calls below
			// do not set their text again.
			LoadObjectDetailsFor(inReminderType);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "reminder_ui_header_txt");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "reminder_ui_desc1_txt");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mLeftMoreText, "reminder_ui_more_txt");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mRightMoreText, "reminder_ui_more_txt");
			// The left and right labels get the same localized text.
			mLeftMoreText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NS_BTN_GO", string.Empty));
			mRightMoreText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NS_BTN_GO", string.Empty));
			mOkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK", string.Empty));
		}

		public void UpdateSparkleAnimation(object inObject)
		{
			
		}

		public void LoadObjectDetailsFor(SCGameReminderTypes inReminderType)
		{
			SCGameEntity lGameEntityObject = null;
			// The player's level is the upper bound when looking up unlocked entities below.
			int lCurrentUserLevel = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string lHeader = string.Empty;
			string lDesc = string.Empty;
			string lDecorativePlotImagePath = string.Empty;
			string lXPIcon = string.Empty;

			switch (inReminderType)
			{
				case SCGameReminderTypes.eSCGameReminderInstallMoreTables:
				case SCGameReminderTypes.eSCGameReminderUpgradeTables:
					lHeader = "REM_HEAD_INSTALL_MORE_TABLES";
					lDesc = "REM_DESC1_INSTALL_MORE_TABLES";

					// Fetches decorative entities, passing 1 and the player's level as the unlock
					// range.
					List<SCGameEntity> lDecorativeList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1,
					                                                                                  lCurrentUserLevel);
					// Random.Range with integers excludes the maximum, so a 5-item list gives an
					// index from 0 to 4. The list needs at least one item, or indexing with
					// Range(0,0) throws.
					lGameEntityObject = lDecorativeList[Random.Range(0, lDecorativeList.Count)];
					lXPIcon = "assets/images/ui_graphics/common/order_icon.png";

					break;
					
				// Same pattern as the table case, but with farm items and the grow icon.
				case SCGameReminderTypes.eSCGameReminderInstallMoreSoilPlots:
					lHeader = "REM_HEAD_INSTALL_MORE_SOILS";
					lDesc = "REM_DESC1_INSTALL_MORE_SOILS";

					List<SCGameEntity> lFarmObjList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1,
																													lCurrentUserLevel);
					lGameEntityObject = lFarmObjList[Random.Range(0, lFarmObjList.Count)];
					lXPIcon = "assets/images/ui_graphics/common/grow_icon.png";
					break;

				// Plot reminders set no entity and no XP icon, only a plot image path, so they
				// take the else branch below.
				case SCGameReminderTypes.eSCGameReminderContructTerrainPlots:
				case SCGameReminderTypes.eSCGameReminderForceContructTerrainPlots:
				case SCGameReminderTypes.eSCGameReminderSpeedupConstructingTerrainPlots:
					lHeader = "REM_HEAD_INSTALL_MORE_PLOTS";
					lDesc = "REM_DESC1_INSTALL_MORE_PLOTS";
					lDecorativePlotImagePath = "assets/images/ui_graphics/gameplay_scene/plot_n.png";
					break;
						
				default:
					break;
			}
			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lHeader, string.Empty));
			mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lDesc, string.Empty));

			// Load XP Icon 
			if (lXPIcon.Length > 0)
			{
				UIUtilities.FillImage(mXpImage, lXPIcon, delegate (Texture2D texObj)
				{
					// Records each loaded texture name in the inherited list once, skipping null
					// textures and duplicates.
					if (mLoadedTextureNames != null && texObj != null && mLoadedTextureNames.Contains(texObj.name) == false)
					{
						mLoadedTextureNames.Add(texObj.name);
					}
				},
				"gen_texture/");

				// The XP image is only switched on here; this code never hides it.
				mXpImage.gameObject.SetActive(true);
			}

			if (lGameEntityObject != null)
			{
				// Clears the image colour before the entity image loads into it.
				mAttributeImage.gameObject.SetColor(SCDefaults.SC_CLEAR_COLOR);
				LoadEntityImageToElement(lGameEntityObject, mAttributeImage, false);
				mAttributeImage.gameObject.SetActive(true);
			}
			else
			{
				// Strips the file extension from the plot path before loading it into the
				// attribute image.
				lDecorativePlotImagePath = UIUtilities.GetPathWithoutExtention(lDecorativePlotImagePath);
				UIUtilities.FillImage(mAttributeImage, lDecorativePlotImagePath, null, "gen_texture/");
				mAttributeImage.gameObject.SetActive(true);
			}
		}

		// public
		public override void CloseDialog()
		{
			// Reports the reminder as done before the base close runs.
			SCGameReminderManager.Instance.ReminderShowComplete();
			base.CloseDialog();
		}

		public void OnCloseButtonTapped()
		{
			CloseDialog();
		}
		#endregion
	};
}
