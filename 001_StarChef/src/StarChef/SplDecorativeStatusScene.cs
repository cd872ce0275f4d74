/*
 * Shows a status dialog for a special decorative object that earns an item over time. SetupScene
 * stores the object id, picks the reward icon by earned-item type, and resets the progress bar and
 * counter to zero. Update then recomputes the remaining time, fill and earned count from the game
 * clock, and closes the dialog once the timer is nearly done.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class SplDecorativeStatusScene : DialogScene
	{
		/// <summary>
		/// Set by SetupScene and read by Update to find the same object each call.
		/// </summary>
		private int mSelectedObjectID;

		public SplDecorativeStatusSceneTags m_Tags;

		/// <summary>
		/// Both the constructor and Awake enable closing on an outside tap, and the background
		/// colour is a zero rectangle.
		/// </summary>
		public SplDecorativeStatusScene()
		{
			CanCloseDialogForOutsideTap = true;
			mBGColor = Neuron.CGeometry.CRectMake(0f, 0f, 0f, 0f);
		}

		public override void Awake()
		{
			base.Awake();
			CanCloseDialogForOutsideTap = true;
		}

		public void SetupScene(int inObjectID)
		{
			mBGColor = Neuron.CGeometry.CRectMake(0f, 0f, 0f, 0f);
			mSelectedObjectID = inObjectID;
			SCGameObject gameObjectFromId = SCGameObjectManager.Instance.GetGameObjectFromId((uint)inObjectID);
			SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
			string imagePath = string.Empty;
			// Types 1, 2 and 3 each read a different collectible group, and the icon path is set
			// only when that group has a first entity. Types 1 and 2 use fixed file names; type 3
			// uses the entity's own image name. Other types leave the path empty.
			switch (((SCUtilityItem)gameEntityRef).GetTypeOfItemEarned())
			{
			case 1:
			{
				System.Collections.Generic.List<SCGameEntity> xpEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 10);
				if (xpEntities.Count > 0)
				{
					SCGameEntity xpEntity = xpEntities[0];
					if (xpEntity != null)
					{
						imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeCollectible, 10);
						imagePath += "/xp_icon.png";
					}
				}
				break;
			}
			case 2:
			{
				System.Collections.Generic.List<SCGameEntity> cashEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
				if (cashEntities.Count > 0)
				{
					SCGameEntity cashEntity = cashEntities[0];
					if (cashEntity != null)
					{
						imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
						imagePath += "/cash_pack_0002.png";
					}
				}
				break;
			}
			case 3:
			{
				System.Collections.Generic.List<SCGameEntity> itemEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 11);
				if (itemEntities.Count > 0)
				{
					SCGameEntity itemEntity = itemEntities[0];
					if (itemEntity != null)
					{
						imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeCollectible, 11);
						imagePath = imagePath + "/" + itemEntity.GetImageName();
					}
				}
				break;
			}
			default:
				break;
			}
			m_Tags.m_ProgressBarFill.fillAmount = 0f;
			m_Tags.m_DecorativeNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntityRef.GetEntityName()));
			// The counter starts at zero out of the full quantity the object earns.
			m_Tags.m_CurrencyText.SetText(string.Format("0/{0}", ((SCUtilityItem)gameEntityRef).GetQtyOfItemEarned()));
			UIUtilities.FillImage(m_Tags.m_CurrencyImg.GetComponent<Image>(), imagePath);
		}

		public override void CloseDialog()
		{
			base.CloseDialog();
		}

		public void Update()
		{
			SCSpecialDecorativeObject sCSpecialDecorativeObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedObjectID) as SCSpecialDecorativeObject;
			// Returns when the id no longer maps to a special decorative object.
			if (sCSpecialDecorativeObject == null)
			{
				return;
			}
			SCUtilityItem sCUtilityItem = (SCUtilityItem)sCSpecialDecorativeObject.GetGameEntityRef();
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			string timeText = string.Empty;
			// A start time of zero means nothing is being generated, so the display is left as is.
			if (sCSpecialDecorativeObject.GetSpecialDecorativeGeneStartTime() > 0.0)
			{
				int duraToEarnItem = sCUtilityItem.GetDuraToEarnItem();
				// For example, with a duration of 600 and 150 elapsed, the remaining time is 450.
				int remainingTime = duraToEarnItem - (int)(currentTime - sCSpecialDecorativeObject.GetSpecialDecorativeGeneStartTime());
				timeText = SCUtilities.GetShortStringForTime(remainingTime);
				// The dialog closes once one unit or less remains.
				if (remainingTime <= 1)
				{
					CloseDialog();
					return;
				}
				m_Tags.m_TimeRemainingText.SetText(timeText);
				// Progress is elapsed over duration: (600−450)/600 = 0.25. The earned count
				// truncates: 0.25 × 8 gives "2/8".
				float progress = (float)(duraToEarnItem - remainingTime) / (float)duraToEarnItem;
				m_Tags.m_ProgressBarFill.fillAmount = progress;
				int qtyOfItemEarned = sCUtilityItem.GetQtyOfItemEarned();
				int earnedQty = (int)(progress * (float)qtyOfItemEarned);
				m_Tags.m_CurrencyText.SetText(earnedQty + "/" + qtyOfItemEarned);
			}
		}
	}
}
