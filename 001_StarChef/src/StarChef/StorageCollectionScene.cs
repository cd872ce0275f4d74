/*
 * Shows a storage dialog for farm items, ingredients or recipes, with the matching storage's icon,
 * a current/maximum count and a fill bar. SetupScene maps the collected entity's type to a storage
 * type (1, 2 or 3). UpdateCapacityValues and GetCurrentStorageCapacity both switch on that type,
 * so SetupScene must run first. PlayDeductionAnimation spawns a floating item that pops, drifts
 * down and fades while showing the amount set by SetDeductionCount, then refreshes the counts.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using StarChef;

namespace StarChef
{
	public class StorageCollectionScene : DialogScene
	{
		/// <summary>
		/// Instantiated once per deduction; it must carry a ConsumedAttribute component whose image
		/// and text get filled.
		/// </summary>
		public UnityEngine.GameObject m_AttributeConsumedPrefab = null;
		public UnityEngine.GameObject m_ParticleAnim = null;

		public Image m_StorageIcon = null;
		public Image m_ProgressBar = null;

		public Text m_StorageNameText = null;
		public Text m_StorageCapacityText = null;

		/// <summary>
		/// 1 for farm items, 2 for ingredients, 3 for recipes; 0 until SetupScene matches a type,
		/// and with 0 the capacity methods leave the display unchanged.
		/// </summary>
		private int mStorageType;
		private int mEntityId;
		/// <summary>
		/// Amount shown as "-N" by each later PlayDeductionAnimation.
		/// </summary>
		protected int mDeductionCount;
		/// <summary>
		/// Changed only through AddToCollectionCallCount and RemoveFormCollectionCallCount; the
		/// latter returns the value after decrementing, so 1 becomes 0.
		/// </summary>
		private int mCollectionCallCount;

		private bool mIsPopingOut;

		public override void Awake()
		{
			base.Awake();
			mStorageType = 0;
			mEntityId = 0;
			mDeductionCount = 0;
			mCollectionCallCount = 0;
		}

		public override void OnDestroy()
		{
			// Cancels tweens attached to this dialog's object, including the delayed drift started
			// in ShowDeductionAnimation, so none fires after destruction.
			LeanTween.cancel(this.gameObject);
			base.OnDestroy();
		}

		public void SetDeductionCount(int inCount)
		{
			mDeductionCount = inCount;
		}

		public void AddToCollectionCallCount()
		{
			mCollectionCallCount++;
		}

		public int RemoveFormCollectionCallCount()
		{
			mCollectionCallCount--;
			return mCollectionCallCount;
		}

		public int GetCollectionCallCount()
		{
			return mCollectionCallCount;
		}

		public bool IsPopingOut { get { return mIsPopingOut; } set { mIsPopingOut = value; } }

		public void SetupScene(SCGameEntity inEntity)
		{
			this.gameObject.SetActive(true);
			string lStorageName = string.Empty;
			SCGameEntity lGameEntity = null;
			string lImagePath = string.Empty;

			// Stored so PlayDeductionAnimation shows the same entity's image.
			mEntityId = (int)inEntity.GetEntityID();

			// Each handled type takes the first entity of a storage list (queried with 3, 2 or 1)
			// and a fixed icon. mStorageType changes only if that entity is non-null, otherwise it
			// keeps its previous value. Other entity types leave the image path empty.
			if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				var lGameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeStorage, 3);
				lGameEntity = lGameEntityList[0];

				if (lGameEntity != null)
				{
					mStorageType = 1;
					lStorageName = lGameEntity.GetEntityName();
				}
				lImagePath = "assets/images/ui_graphics/common/storage_full_vegetable_rack.png";
			}
			else if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
			{
				var lGameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeStorage, 2);
				lGameEntity = lGameEntityList[0];

				if (lGameEntity != null)
				{
					mStorageType = 2;
					lStorageName = lGameEntity.GetEntityName();
				}

				lImagePath = "assets/images/ui_graphics/common/storage_full_refrigerator.png";
			}
			else if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				var lGameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeStorage, 1);
				lGameEntity = lGameEntityList[0];

				if (lGameEntity != null)
				{
					mStorageType = 3;
					lStorageName = lGameEntity.GetEntityName();
				}
				lImagePath = "assets/images/ui_graphics/common/storage_full_steam_table.png";
			}

			m_StorageNameText.gameObject.SetActive(false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_StorageCapacityText, "storage_dialog_storage_capacity", false);

			m_ParticleAnim.SetActive(false);

			// Records each loaded texture's name once, skipping null results and names already
			// listed.
			UIUtilities.FillImage(m_StorageIcon, lImagePath, (tObj) => 
			{
				if(mLoadedTextureNames != null && tObj != null && !mLoadedTextureNames.Contains(tObj.name))
				{
					mLoadedTextureNames.Add(tObj.name);
				}
			} );

			// Fills the counts now that mStorageType is set.
			UpdateCapacityValues();
		}

		/// <summary>
		/// Current uses the sum from GetCurrentStorageCapacity. Max is the capacity of the first
		/// placed storage object of that entity. In the friend scene, max is replaced by the game
		/// state's maximum for that storage.
		/// </summary>
		public void UpdateCapacityValues()
		{
			int lCurrentStorageCapacity = 0;
			int lMaxStorageCapacity = 0;

			SCGameEntity lGameEntity = null;

			if (mStorageType == 1)
			{
				var lGameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeStorage, 3);
				lGameEntity = lGameEntityList[0];

				if (lGameEntity != null)
				{
					lCurrentStorageCapacity = (int)GetCurrentStorageCapacity();

					var lGameEntities = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(lGameEntity.GetEntityID());

					if (lGameEntities.Count > 0)
					{
						SCStorageObject lStorageObject = (SCStorageObject)lGameEntities[0];
						lMaxStorageCapacity = (int)lStorageObject.GetStorageCapacity();
					}
					if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
					{
						lMaxStorageCapacity = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
					}
				}
			}
			else if (mStorageType == 2)
			{
				var lGameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeStorage, 2);
				lGameEntity = lGameEntityList[0];

				if (lGameEntity != null)
				{
					lCurrentStorageCapacity = (int)GetCurrentStorageCapacity();

					var lGameEntities = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(lGameEntity.GetEntityID());

					if (lGameEntities.Count > 0)
					{
						SCStorageObject lStorageObject = (SCStorageObject)lGameEntities[0];
						lMaxStorageCapacity = (int)lStorageObject.GetStorageCapacity();
					}
					if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
					{
						lMaxStorageCapacity = SCGameStateManager.Instance.GetMaxRefrigeratorIngredientsCount();
					}
				}
			}
			else if (mStorageType == 3)
			{
				var lGameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeStorage, 1);
				lGameEntity = lGameEntityList[0];

				if (lGameEntity != null)
				{
					lCurrentStorageCapacity = (int)GetCurrentStorageCapacity();

					var lGameEntities = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(lGameEntity.GetEntityID());

					if (lGameEntities.Count > 0)
					{
						SCStorageObject lStorageObject = (SCStorageObject)lGameEntities[0];
						lMaxStorageCapacity = (int)lStorageObject.GetStorageCapacity();
					}
					if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
					{
						lMaxStorageCapacity = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
					}
				}
			}

			// With a max of 0 (no placed storage or no matched type) the text and bar keep their
			// old values and no division happens. Example: 30 of 50 gives "30/50" and a fill of
			// 0.6.
			if (lMaxStorageCapacity > 0)
			{
				m_StorageCapacityText.SetText(Neuron.CUtilities.CStringWithFormat("%d/%d", lCurrentStorageCapacity, lMaxStorageCapacity));
				m_ProgressBar.fillAmount = (float)lCurrentStorageCapacity / (float)lMaxStorageCapacity;
			}
		}

		public void ShowParticleBurstAnimation()
		{
			// Activates the particle object and plays the burst; ParticleBurstDidEnd destroys the
			// element when it ends.
			m_ParticleAnim.gameObject.SetActive(true);

			AnimationManager.Instance().LoadAnimationForElement(m_ParticleAnim, "ui/particle_burst_anim", null, null, false, 1, ParticleBurstDidEnd);
		}

		public void ParticleBurstDidEnd(object inObj)
		{
			// Direct cast: null reaches the check, while an object of another type throws.
			AnimationElement lAnimElement = (AnimationElement)inObj;
			if (lAnimElement != null)
			{
				Destroy(lAnimElement.gameObject);
			}
		}

		public void PlayDeductionAnimation()
		{
			// Anchor rect at the icon's local position, 50 by 40; with that height the floating
			// element starts 20 units above the icon's y.
			Neuron.CRect lStorageIconRect = Neuron.CGeometry.CRectZero;
			lStorageIconRect.origin = Neuron.CGeometry.CPointMake(m_StorageIcon.transform.localPosition.x, m_StorageIcon.transform.localPosition.y);
			lStorageIconRect.size = Neuron.CGeometry.CSizeMake(50, 40);

			ShowDeductionAnimation(mEntityId, mDeductionCount, lStorageIconRect, 5);
			UpdateCapacityValues();
		}

		public void ShowDeductionAnimation(int inRecipeId, int inRecipeCount, Neuron.CRect inRect, int inZOrder)
		{
			// A fresh copy each call, so several deductions can animate at once; each is destroyed
			// through RecipeFadeAnimationEnded.
			GameObject lAnimationElement = GameObject.Instantiate(m_AttributeConsumedPrefab) as GameObject;
			ConsumedAttribute consumedAttribute = lAnimationElement.GetComponent<ConsumedAttribute>();

			RectTransform lRect = lAnimationElement.GetComponent<RectTransform>();
			Vector3 lPosition = lRect.localPosition;

			// Every device branch sets x to the rect origin; y is the origin plus half the rect
			// height.
			if (SCUtilities.IsDeviceIPad())
			{
				lPosition.x = inRect.origin.x;
			}
			else if (SCUtilities.IsDeviceIPhone5() || SCUtilities.IsDeviceIPhone6() || SCUtilities.IsDeviceIPhone6Plus())
			{
				lPosition.x = inRect.origin.x;
			}
			else
			{
				lPosition.x = inRect.origin.x;
			}
			lPosition.y = inRect.origin.y  + inRect.size.height / 2;
			lRect.localPosition = lPosition;

			// Parenting with worldPositionStays false keeps the local position just set, now
			// relative to this dialog.
			lAnimationElement.transform.SetParent(this.transform, false);

			SCGameEntity lIngredientGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);

			// Shrinks the item image to 60% of its prefab size. The scale then pops to 1.33 over
			// 0.22 s and returns to 1 over 0.23 s, about 0.45 s in all.
			lRect = consumedAttribute.mAttributeImage.gameObject.GetComponent<RectTransform>();
			Vector3 lSize = lRect.sizeDelta;
			lSize.x = lSize.x * 0.6f;
			lSize.y = lSize.y * 0.6f;
			lRect.sizeDelta = lSize;
			FillElement(lIngredientGameEntity, consumedAttribute.mAttributeImage);

			LeanTween.scale(consumedAttribute.mAttributeImage.gameObject, new Vector3(1.33f, 1.33f, 1.0f), 0.22f).setEaseInCubic()
				.setOnComplete( () =>
					{
						LeanTween.scale(consumedAttribute.mAttributeImage.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.23f).setEaseOutQuad();
					} );

			SCTextConfigManager.Instance().ApplyTextToTextComponent(consumedAttribute.mConsumedText, "cat_evnt_deduct", false);
			consumedAttribute.mConsumedText.SetText("-" + inRecipeCount.ToString());

			// Starts the drift at 0.44 s, as the pop ends: down 120 UI-scaled units over 1.6 s. It
			// is bound to this dialog's object so OnDestroy cancels it, and the null check covers
			// the element being destroyed first.
			LeanTween.delayedCall(this.gameObject, 0.44f, () =>
				{
					if(lAnimationElement != null)
					{
						LeanTween.moveLocalY(lAnimationElement, lAnimationElement.transform.localPosition.y - SCUtilities.GetUIScaledY(120), 1.6f);
					}
				});
			// The fade's completion callback destroys the element.
			SCUtilities.Fade(lAnimationElement, 0.8f, 1.2f, 0, null, RecipeFadeAnimationEnded);
		}

		public void RecipeFadeAnimationEnded(object inEle)
		{
			// Expects the faded GameObject; an argument of another type throws on the cast.
			UnityEngine.Object.Destroy( (GameObject)inEle);
		}

		public void FillElement(SCGameEntity inEntity, Image inImage)
		{
			// Old children are cleared first so repeated fills do not stack; only recipes and farm
			// items are filled, and other types leave the image without children.
			inImage.gameObject.RemoveAllChilds();

			if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				SCGameObjectManager.Instance.FillRecipeForElement(inImage, (int)inEntity.GetEntityID(), SCCookStates.eSCCookStateComplete, true, 
					(tObj) => 
					{
					if (mLoadedTextureNames != null && tObj != null && !mLoadedTextureNames.Contains(tObj.name))
					{
						mLoadedTextureNames.Add(tObj.name);
					}
				} );
			}
			else if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				// Farm item images come from the ingredients image directory (index 0) joined with
				// the entity's ingredient image name as "<dir>/<name>".
				string lImagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
				string lPath = lImagePath + "/" + inEntity.GetIngredientImageName();
				UIUtilities.FillImage(inImage, lPath, (tObj) => 
				{
					if(mLoadedTextureNames != null && tObj != null && !mLoadedTextureNames.Contains(tObj.name))
					{
						mLoadedTextureNames.Add(tObj.name);
					}
				}, "StorageCollection/",true);
			}
		}

		/// <summary>
		/// Sums the counts in the storage's dictionary, skipping key 0: {0:5, 12:3, 14:4} gives 7.
		/// Storage type 0 sums an empty dictionary to 0.
		/// </summary>
		private uint GetCurrentStorageCapacity()
		{
			uint lCurrentCapacity = 0;
			Dictionary<uint, uint> lStorageEntitites = new Dictionary<uint, uint>();
			if (mStorageType == 1)
			{
				lStorageEntitites = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();
			}
			else if (mStorageType == 2)
			{
				lStorageEntitites = SCGameStateManager.Instance.GetAvailableRefrigeratorIngredients();
			}
			else if (mStorageType == 3)
			{
				lStorageEntitites = SCGameStateManager.Instance.GetCookedRecipes();
			}

			foreach(var entity in lStorageEntitites)
			{
				if (entity.Key != 0)
				{
					lCurrentCapacity = lCurrentCapacity + entity.Value;
				}
			}

			return lCurrentCapacity;
		}
	}
}
