/*
 * A Unity UI tooltip panel that shows an item's localized name, where it comes from and how long
 * it takes to make, and that positions and shows or hides itself. Callers show it through one of
 * the two ShowItemPanel overloads and fill it with SetupItemInfoDetail. That method first resets
 * the time text's best-fit sizing and clears the source image, then looks the entity up by id. The
 * source image is chosen by entity type: recipes use their appliance's image, while farm items and
 * some ingredient subtypes load fixed icon paths. The name of each loaded icon texture is passed
 * to mDelegate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class StorageItemInfoPanel: MonoBehaviour
	{
		/// <summary>
		/// The height of this object's RectTransform sets the vertical offset in the world-position
		/// ShowItemPanel.
		/// </summary>
		public GameObject mBg;
		/// <summary>
		/// Shown and hidden together with mItemTime, depending on whether the entity has a build
		/// time.
		/// </summary>
		public GameObject mClockIcon;

		public Text mItemName;
		public Text mItemSourceName;
		public Text mItemTime;
		public Image mItemSourceImage;
		/// <summary>
		/// Optional; when null, the names of loaded icon textures are not reported.
		/// </summary>
		public ItemInfoToolTipDelegate mDelegate;

		/// <summary>
		/// Places the panel at a world position, then raises it in local space by a quarter of the
		/// background height plus inDisp. For example, a background height of 200 and inDisp of 10
		/// lift it by 60.
		/// </summary>
		public void ShowItemPanel(Vector3 inPosition, float inDisp)
		{
			this.gameObject.SetActive (true);
			this.gameObject.transform.position = inPosition;
			var localPos = this.gameObject.transform.localPosition;
			var rectTransform = mBg.GetComponent<RectTransform>();
			localPos.y = localPos.y + rectTransform.rect.height/4 + inDisp;
			this.gameObject.transform.localPosition = localPos;
		}

		/// <summary>
		/// Uses the given local position as is, with no offset from the background.
		/// </summary>
		public void ShowItemPanel(Vector3 inLocalPosition)
		{
			this.gameObject.SetActive (true);
			this.gameObject.GetComponent<RectTransform>().localPosition = inLocalPosition;
		}

		public void HideItemPanel()
		{
			this.gameObject.SetActive (false);
		}

		/// <summary>
		/// Runs ApplyPrefabChanges first, so an unknown id leaves the image empty but the texts
		/// unchanged. Each widget that is not assigned is skipped. inPrefixName is only passed on
		/// to FillImage.
		/// </summary>
		public void SetupItemInfoDetail(int inEntityId, string inPrefixName)
		{
			ApplyPrefabChanges ();
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
			if (gameEntity != null)
			{        
				// An empty string is the fallback when the localization key has no entry.
				string locationString = SCGameEntityManager.Instance.GetIngredientGenerationPlaceForEntity(gameEntity);
				if (mItemSourceName != null)
				{
					mItemSourceName.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(locationString, string.Empty));
				}

				if(mItemName != null)
				{
					mItemName.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty));
				}

				if (mItemTime != null)
				{
					CalculateAndShowItemBuildTime (gameEntity);
				}

				if (mItemSourceImage != null)
				{
					SCGameEntityTypes entityType = gameEntity.GetEntityType ();
					uint entitySubType = gameEntity.GetEntitySubType ();
					switch (entityType) {
					case SCGameEntityTypes.eSCGameEntityTypeRecipe:
						{
							// The recipe's first listed station wins; the manager lookup is used
							// only when the recipe lists none. A null appliance leaves the image
							// cleared.
							SCGameEntity applianceEntity = null;
							if (gameEntity.GetStations().Count > 0)
							{
								applianceEntity = SCGameEntityManager.Instance.GetGameEntity((uint)gameEntity.GetStations()[0]);
							}
							else
							{
								applianceEntity = SCGameEntityManager.Instance.GetRecipeAssociatedApplianceEntity(gameEntity);
							}
							if(applianceEntity != null)
							{
								UIUtilities.FillApplianceImage(mItemSourceImage.GetComponent<Image>(), applianceEntity);
							}
						}
						break;
					case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
						{
							string farmItemPath = "assets/images/ui_graphics/common/backyard_icon.png";
							UIUtilities.FillImage(mItemSourceImage.GetComponent<Image>(), farmItemPath, delegate(Texture2D texObj) {
								if(texObj != null && mDelegate != null)
								{
									mDelegate.AddToLoadedTextureName(texObj.name);
								}
                            }, inPrefixName, true);
						}
						break;
					case SCGameEntityTypes.eSCGameEntityTypeIngredients:
						{
							// The subtype is read as an ingredient subtype. Spices and grocery
							// share the supermarket icon, and any other subtype leaves the image
							// cleared.
							switch((SCIngredientSubTypes)entitySubType)
							{
							case SCIngredientSubTypes.eSCIngredientTypeMilkProducts:
							{
									string farmItemPath = "assets/images/ui_graphics/common/dairy_store_icon.png";
									UIUtilities.FillImage(mItemSourceImage.GetComponent<Image>(), farmItemPath, delegate(Texture2D texObj) {
										if(texObj != null && mDelegate != null)
										{
											mDelegate.AddToLoadedTextureName(texObj.name);
										}
	                               	 }, inPrefixName, true);
								}
								break;
							case SCIngredientSubTypes.eSCIngredientTypeMeats:
								{
										string farmItemPath = "assets/images/ui_graphics/common/meat_store_icon.png";
										UIUtilities.FillImage(mItemSourceImage.GetComponent<Image>(), farmItemPath, delegate(Texture2D texObj) {
											if(texObj != null && mDelegate != null)
											{
												mDelegate.AddToLoadedTextureName(texObj.name);
											}
		                               	 }, inPrefixName, true);
									}
									break;
							case SCIngredientSubTypes.eSCIngredientTypeSpices:
							case SCIngredientSubTypes.eSCIngredientTypeGrocery:
									{
										string farmItemPath = "assets/images/ui_graphics/common/super_market_icon.png";
										UIUtilities.FillImage(mItemSourceImage.GetComponent<Image>(), farmItemPath, delegate(Texture2D texObj) {
											if(texObj != null && mDelegate != null)
											{
												mDelegate.AddToLoadedTextureName(texObj.name);
											}
		                               	 }, inPrefixName, true);
									}
									break;
							default:
								break;
							}
						}
						break;
					default:
						break;
					}
				}
			}
		}

		/// <summary>
		/// Expects mItemTime to be non-null, which the caller checks. A build time of zero or less
		/// hides both the time and the clock. Recipes show the resultant cook time, farm items show
		/// the resultant grow time, and other types show the raw build time.
		/// </summary>
		private void CalculateAndShowItemBuildTime(SCGameEntity inEntity)
		{
			mItemTime.gameObject.SetActive (true);
			mClockIcon.SetActive (true);
			if(inEntity.GetBuildTime() > 0)
			{
				SCGameEntityTypes gameEntityType = inEntity.GetEntityType();
				int bonus = 0;
				if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					int cookTime = SCGameUtilities.GetResultantCookTimeForRecipe(inEntity);
					mItemTime.SetText(SCUtilities.GetShortStringForTime(cookTime, false));
					SCGameEntity appliance = null;
					if(inEntity.GetStations().Count > 0)
					{
						appliance = SCGameEntityManager.Instance.GetGameEntity((uint)inEntity.GetStations()[0]);
					}
					else
					{
						appliance = SCGameEntityManager.Instance.GetRecipeAssociatedApplianceEntity(inEntity);
					}
					if(appliance != null)
					{
						bonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)appliance.GetEntityID());
					}
				}
				else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					int growTime = SCGameUtilities.GetResultantGrowTime(inEntity);
					mItemTime.SetText(SCUtilities.GetShortStringForTime(growTime, false));
					// Subtypes 4 and 5 replace this bonus lookup with the one for 4014.
					bonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(4001);
					if(inEntity.GetEntitySubType() == 4 || inEntity.GetEntitySubType() == 5)
					{
						bonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(4014);
					}
				}
				else
				{
					mItemTime.SetText(SCUtilities.GetShortStringForTime(inEntity.GetBuildTime(), false));
				}

				// Only recipes and farm items can set a bonus, so other types always get the
				// default material.
				if(bonus > 0)
				{
					mItemTime.SetTextMaterial("Materials/UI_Green_FontMat");
				}
				else
				{
					mItemTime.SetTextMaterial("Materials/Description_01_FontMat");
				}
			}
			else
			{
				mItemTime.gameObject.SetActive (false);
				mClockIcon.SetActive (false);
			}
		}

        /// <summary>
        /// Turns on best fit between the current font size and half of it, using integer division;
        /// for example, size 25 gives a range of 12 to 25. It also clears the sprite and the retina
        /// image path, so an earlier icon does not stay when no case fills a new one.
        /// </summary>
        public void ApplyPrefabChanges ()
        {
            if (mItemTime != null)
            {
                int fontSize = mItemTime.fontSize;
                mItemTime.resizeTextForBestFit = true;
                mItemTime.resizeTextMaxSize = fontSize;
                mItemTime.resizeTextMinSize = (fontSize/2);
            }
            if (mItemSourceImage != null)
            {
                var imageToClear = mItemSourceImage;
                imageToClear.sprite = null;
                var component = imageToClear.gameObject.GetComponent<SelectRetinaImage>();
                if(component != null)
                {
                    component.m_ImagePath = null;
                }
            }
        }
	}
}
