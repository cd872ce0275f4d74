/*
 * Loads entity artwork into Unity UI Images and into Neuron render elements, and tracks which game
 * object is selected and whether the manager is in rearrange mode. Each FillItemForElement
 * overload sorts an entity into one of three paths: recipes go to FillRecipeForElement,
 * detail-schema types load a generated texture, and all other types draw a plain image file. A
 * texture that is already cached is used at once; otherwise GetTextureForGameObject runs as a
 * coroutine and its callback applies the texture later. Some decorative subtypes also get a tilted
 * floor image as a child. Selection, rearrange mode and upgrade preparation all run through
 * mGameObjectManagerState and the retained mCurrentObject.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Draws a recipe into inObjImage. If the recipe has a state image (index 1, or index 2
        /// while cooking), that image fills inObjImage and image 0 goes onto a child Image on top
        /// of it. Otherwise image 0 fills inObjImage directly.
        /// </summary>
        public void FillRecipeForElement(UnityEngine.UI.Image inObjImage, int inRecipeID, SCCookStates inCookState, bool needsScale, Action<UnityEngine.Texture2D> callBk = null)
        {
            bool addedStateImage = false;
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)inRecipeID);
            // Every recipe image path is built on this one folder, looked up with the recipe type
            // and subtype 0.
            string imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeRecipe, 0);
            UnityEngine.RectTransform objImageRectTransform = inObjImage.gameObject.GetComponent<UnityEngine.RectTransform>();
            Neuron.CSize parentSize = Neuron.CGeometry.CSizeMake(objImageRectTransform.rect.width, objImageRectTransform.rect.height);
            Neuron.CSize childSize = gameEntity.GetImageSize(0);
            // The ratio of the target rect to the recipe image size decides whether the reduced
            // "_m" artwork is used. Example: a 100x100 rect and a 400x400 image give a scale of
            // 0.25.
            Neuron.CPoint recipeImgScale = new Neuron.CPoint(parentSize.width / childSize.width, parentSize.height / childSize.height);
            Neuron.CPoint anchorPoint = new Neuron.CPoint(childSize.width / 2f, childSize.height + parentSize.height * 0.05f);
            // Only the x ratio is tested. On retina the cutoff drops from 0.3 to 0.28, so a scale
            // of 0.29 uses full artwork on retina but "_m" artwork elsewhere.
            bool displayMobile = recipeImgScale.x < 0.3f;
            if (SCUtilities.IsRetina())
            {
                displayMobile = recipeImgScale.x < 0.28f;
            }
            // The size is cut to 0.375 of the original so the ratios match the reduced artwork. In
            // the 400x400 example the size becomes 150x150 and the scale becomes about 0.667.
            if (displayMobile)
            {
                childSize.width *= 0.375f;
                childSize.height *= 0.375f;
                recipeImgScale = new Neuron.CPoint(parentSize.width / childSize.width, parentSize.height / childSize.height);
                anchorPoint = new Neuron.CPoint(childSize.width / 2f, childSize.height + parentSize.height * 0.05f);
            }
            // Choosing the state image. With more than one image, the default is image 1. A
            // Started or HalfDone state switches to image 2 if it exists. If it does not exist, no
            // state image is drawn. Example: three images and Started gives image 2 under image 0.
            // Two images and HalfDone gives image 0 alone on inObjImage.
            if (gameEntity.GetImageInfos().Count > 1)
            {
                int imgIndex = 1;
                bool addPlateImage = false;
                if (inCookState == SCCookStates.eSCCookStateStarted || inCookState == SCCookStates.eSCCookStateHalfDone)
                {
                    addPlateImage = true;
                    if (gameEntity.GetImageInfos().Count > 2)
                    {
                        imgIndex = 2;
                    }
                }
                // addedStateImage is set only when a state image went onto inObjImage. Image 0 then goes onto
                // a child Image so it is layered over the state image instead of replacing it.
                if (!addPlateImage || (addPlateImage && imgIndex == 2))
                {
                    string imageName = gameEntity.GetImageName(imgIndex);
                    if (displayMobile)
                    {
                        // The "_m" suffix goes in front of the last dot, so "dish.png" becomes
                        // "dish_m.png" and "a.b.png" becomes "a.b_m.png". A name with no dot is
                        // left unchanged.
                        int index = imageName.LastIndexOf(".");
                        if (index != -1)
                        {
                            string replaceName = imageName.Substring(0, index);
                            string extentionStr = imageName.Substring(index, imageName.Length - index);
                            imageName = replaceName + "_m" + extentionStr;
                        }
                    }
                    string plateImgPath = imagePath + "/" + imageName;
                    if (null != inObjImage)
                    {
                        inObjImage.gameObject.SetActive(true);
                        // Loading uses the "gen_texture/" prefix. callBk is passed here and again
                        // to the top-image fill below.
                        UIUtilities.FillImage(inObjImage, plateImgPath, callBk, "gen_texture/");
                        inObjImage.color = UnityEngine.Color.white;
                        UnityEngine.Color color = inObjImage.color;
                        inObjImage.color = color;
                        inObjImage.preserveAspect = true;
                        addedStateImage = true;
                    }
                }
            }
            // Image 0 is always drawn last as the top layer, with the same "_m" renaming when the
            // reduced artwork is chosen.
            string topImageName = gameEntity.GetImageName(0);
            if (displayMobile)
            {
                int index = topImageName.LastIndexOf(".");
                if (index != -1)
                {
                    string replaceName = topImageName.Substring(0, index);
                    string extentionStr = topImageName.Substring(index, topImageName.Length - index);
                    topImageName = replaceName + "_m" + extentionStr;
                }
            }
            string topRecipeImgPath = imagePath + "/" + topImageName;
            if (addedStateImage && null != inObjImage)
            {
                UnityEngine.UI.Image img = null;
                // An existing first child is reused, so repeated calls on the same Image do not
                // pile up child objects. Only its preserveAspect flag is set here.
                if (inObjImage.transform.childCount > 0)
                {
                    img = inObjImage.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
                    if (!img.preserveAspect)
                    {
                        img.preserveAspect = true;
                    }
                }
                else
                {
                    // The first call creates the child, names it after the top image and sizes it
                    // to the parent's current rect at local origin with unit scale, so both layers
                    // line up.
                    UnityEngine.GameObject childObject = new UnityEngine.GameObject(topImageName);
                    childObject.transform.SetParent(inObjImage.transform);
                    UnityEngine.RectTransform parentRectTransform = inObjImage.GetComponent<UnityEngine.RectTransform>();
                    UnityEngine.RectTransform rectTransform = childObject.AddComponent<UnityEngine.RectTransform>();
                    childObject.transform.localPosition = new UnityEngine.Vector3(0f, 0f);
                    childObject.transform.localScale = UnityEngine.Vector3.one;
                    rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, parentRectTransform.rect.width);
                    rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, parentRectTransform.rect.height);
                    img = childObject.AddComponent<UnityEngine.UI.Image>();
                    img.preserveAspect = true;
                }
                UIUtilities.FillImage(img, topRecipeImgPath, callBk, "gen_texture/");
                // The overlay does not take raycasts, so clicks pass through to inObjImage
                // underneath.
                img.raycastTarget = false;
                inObjImage.color = UnityEngine.Color.white;
                UnityEngine.Color color2 = inObjImage.color;
                img.color = color2;
                // Returning here keeps the fallback below from overwriting the state image on
                // inObjImage with image 0.
                return;
            }
            // There is no state image, so image 0 goes straight onto inObjImage and the Image is
            // set to skip raycasts and keep its aspect.
            UIUtilities.FillImage(inObjImage, topRecipeImgPath, callBk, "gen_texture/");
            inObjImage.raycastTarget = false;
            inObjImage.color = UnityEngine.Color.white;
            UnityEngine.Color color3 = inObjImage.color;
            inObjImage.color = color3;
            if (!inObjImage.preserveAspect)
            {
                inObjImage.preserveAspect = true;
            }
        }

        /// <summary>
        /// Fills a UI Image for any entity type. Recipes are handed to FillRecipeForElement.
        /// Detail-schema types get a generated texture. Everything else loads a file into objImage
        /// at its native entity size, then restores the caller's sizeDelta.
        /// </summary>
        public void FillItemForElement(
            UnityEngine.UI.Image objImage,
            SCGameEntityTypes inEntityType,
            int inEntityId,
            bool needsScale = false,
            Action<UnityEngine.Texture2D> callBk = null,
            string prefixName = "gen_texture/",
            bool inShouldUseDetailedSchema = true
        )
        {
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityType, (uint)inEntityId);
            // The image folder depends on both the entity type and its subtype. The farm-item path
            // below swaps it for the ingredients folder.
            string imagePath = SCGameEntityManager.Instance.GetImagePath(inEntityType, (int)gameEntity.GetEntitySubType());
            uint entitySubType = gameEntity.GetEntitySubType();
            if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                // Recipes are always drawn in the Complete state. With more than one image that
                // uses image 1 as the state layer, and needsScale is passed as true.
                FillRecipeForElement(objImage, inEntityId,
                    SCCookStates.eSCCookStateComplete, true, callBk);
            }
            else if (((inEntityType != SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                       inEntityType != SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                       inEntityType != SCGameEntityTypes.eSCGameEntityTypeFarmItems) ||
                      (inEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                       gameEntity.UsesDetailSchema())) &&
                     inEntityType != SCGameEntityTypes.eSCGameEntityTypeSpecial &&
                     inEntityType != SCGameEntityTypes.eSCGameEntityTypeCollectible &&
                     inEntityType != SCGameEntityTypes.eSCGameEntityTypeCurrency)
            {
                // Reached by types other than Decorative, Ingredients, FarmItems, Special,
                // Collectible and Currency, and by Decorative entities that use the detail schema.
                // The cloned render element is sized to objImage and given to the texture
                // coroutine.
                Neuron.CRenderElement inCloningSourceElement = Neuron.SCUnityAnimationController.Instance()
                    .GetClonedRenderElement(false);
                UnityEngine.RectTransform objImageRectTransform = objImage.gameObject.GetComponent<UnityEngine.RectTransform>();
                inCloningSourceElement.SetFrame(
                    Neuron.CGeometry.CRectMake(0f, 0f, objImageRectTransform.rect.width, objImageRectTransform.rect.height), false);
                // The cache key combines entity type, id and the name of image 0, so each entity
                // has one generated texture under the "a_" prefix.
                string textureName = string.Format(
                    "a_{0}_{1}_{2}.texture",
                    gameEntity.GetEntityType(),
                    gameEntity.GetEntityID(),
                    gameEntity.GetImageName(0)
                );
                UnityEngine.Texture2D texture2D =
                    Neuron.CTextureManager.Instance().LoadTextureWithFile(textureName, Neuron.TextureAlpha.TextureAlphaHigh);
                // On a cache miss the texture is built asynchronously, and objImage keeps whatever
                // sprite it had until the callback runs.
                if (texture2D == null)
                {
                    // useExtensionNames records whether this call turned on extension-name textures, so that it
                    // can be turned off again right after the coroutine starts. When the setting
                    // was already on, the "_100" suffixed name is requested and the setting is
                    // left as it is.
                    bool useExtensionNames = false;
                    if (Neuron.CGameManagerWrapper.IsExtensionNameTexturesSet())
                    {
                        // The name is rebuilt as its stem plus "_100." plus its extension, as
                        // split by the two Neuron helpers.
                        textureName = string.Concat(
                            Neuron.CUtilities.StringByDeletingPathExtenstion(textureName),
                            "_100.",
                            Neuron.CUtilities.PathExtension(textureName)
                        );
                    }
                    else
                    {
                        useExtensionNames = SCUtilities.IsRetina() || SCUtilities.IsDeviceIPad();
                        Neuron.CGameManagerWrapper.SetUseExtensionNameTextures(useExtensionNames);
                    }
                    // The callback clears the clone's children and animations in every case. A
                    // null texture only releases the clone and returns, so callBk is not called on
                    // failure.
                    Neuron.CCoroutineCreator.Instance().StartCoroutine(GetTextureForGameObject(delegate(UnityEngine.Texture2D outTexObj)
                    {
                        texture2D = outTexObj;
                        inCloningSourceElement.RemoveAllChilds(false);
                        inCloningSourceElement.RemoveAllAnimations();
                        if (texture2D == null)
                        {
                            inCloningSourceElement.Release();
                            return;
                        }
                        UnityEngine.Rect rect = new UnityEngine.Rect(0f, 0f,
                            (float)texture2D.width, (float)texture2D.height);
                        // Sprites from the coroutine use 100 pixels per unit and a centered pivot,
                        // while cached textures below use 70.
                        objImage.sprite = UnityEngine.Sprite.Create(
                            texture2D, rect, new UnityEngine.Vector2(0.5f, 0.5f), 100f);
                        objImage.color = UnityEngine.Color.white;
                        inCloningSourceElement.Release();
                        if (texture2D != null && callBk != null)
                        {
                            callBk(texture2D);
                        }
                    }, inCloningSourceElement, gameEntity, textureName, true, inShouldUseDetailedSchema));
                    if (useExtensionNames)
                    {
                        Neuron.CGameManagerWrapper.SetUseExtensionNameTextures(false);
                    }
                }
                else
                {
                    // On a cache hit the sprite is set synchronously, the clone is released at
                    // once and callBk receives the cached texture.
                    UnityEngine.Rect rect = new UnityEngine.Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height);
                    objImage.sprite = UnityEngine.Sprite.Create(
                        texture2D, rect, new UnityEngine.Vector2(0.5f, 0.5f), 70f);
                    objImage.color = UnityEngine.Color.white;
                    inCloningSourceElement.Release();
                    if (callBk != null)
                    {
                        callBk(texture2D);
                    }
                }
            }
            else
            {
                // The caller's sizeDelta is saved here and put back at the end. In between, the
                // rect temporarily takes the entity's image size, so the floor clone below starts
                // from that size.
                UnityEngine.Vector2 objSize = objImage.rectTransform.sizeDelta;
                Neuron.CSize imageSize = gameEntity.GetImageSize(0);
                // A farm item whose subtype is not 1 and that has more than one image is sized by
                // its ingredient image instead of image 0.
                if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType != 1 &&
                    gameEntity.GetImageInfos().Count > 1)
                {
                    imageSize = gameEntity.GetIngredientImageSize();
                }

                objImage.rectTransform.sizeDelta = new UnityEngine.Vector2(imageSize.width, imageSize.height);
                // needsScale only turns on preserveAspect here. No scale is calculated on this
                // path.
                if (needsScale)
                {
                    objImage.preserveAspect = true;
                }

                string imageName;
                // Special entities with a second image show image 1. Farm items show their
                // ingredient image from the ingredients folder (subtype 0). All others show image
                // 0.
                if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeSpecial && gameEntity.GetImageInfos().Count > 1)
                {
                    imageName = gameEntity.GetImageName(1);
                }
                else if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                {
                    imageName = gameEntity.GetIngredientImageName();
                    imagePath =
                        SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
                }
                else
                {
                    imageName = gameEntity.GetImageName(0);
                }

                string imageFilePath = imagePath + "/" + imageName;
                // Both branches fill the same way. Only non-ingredient images then have their
                // color forced to white.
                if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeIngredients)
                {
                    UIUtilities.FillImage(objImage, imageFilePath, callBk, prefixName);
                }
                else
                {
                    UIUtilities.FillImage(objImage, imageFilePath, callBk, prefixName);
                    objImage.color = UnityEngine.Color.white; // do set after filling
                }

                // These six decorative subtypes get a floor image added as a child. The list
                // matches the one in the render-element overload.
                if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                    (entitySubType == 3 || entitySubType == 14 || entitySubType == 25 || entitySubType == 5 ||
                     entitySubType == 15 || entitySubType == 26))
                {
                    UnityEngine.RectTransform rectTransform = objImage.GetComponent<UnityEngine.RectTransform>();
                    // The clone copies objImage's GameObject, including its Image component and
                    // its current children. It is then made a child of objImage and refilled with
                    // the floor image.
                    UnityEngine.GameObject dummyFloorObj =
                        UnityEngine.Object
                            .Instantiate<UnityEngine.GameObject>(objImage.gameObject.gameObject); // Make a cloned of it;
                    GameObject_Ext.AddChild(objImage.gameObject, dummyFloorObj);
                    UnityEngine.UI.Image dummyFloorImage = dummyFloorObj.GetComponent<UnityEngine.UI.Image>();
                    dummyFloorImage.color = UnityEngine.Color.white; // do set after filling
                    UIUtilities.FillImage(dummyFloorImage, "assets/images/decorative/floor/dummy_floor.png", callBk,
                        prefixName);
                    dummyFloorImage.SetNativeSize();
                    rectTransform = dummyFloorObj.GetComponent<UnityEngine.RectTransform>();
                    // Scales the floor so its width matches the saved original width. Example: a
                    // native floor 200 wide and objSize.x of 100 give tScale 0.5, so both sides of
                    // the sizeDelta are halved.
                    float tScale = objSize.x / rectTransform.rect.width;
                    rectTransform.sizeDelta =
                        new UnityEngine.Vector2(rectTransform.sizeDelta.x * tScale, rectTransform.sizeDelta.y * tScale);
                    // Tilts the floor 40 degrees about the x axis. It is then moved down by the
                    // floored product of its scaled height, a fixed cosine factor and 10.
                    rectTransform.rotation = UnityEngine.Quaternion.AngleAxis(40, UnityEngine.Vector3.right);
                    rectTransform.localPosition = new UnityEngine.Vector3(0f,
                        -UnityEngine.Mathf.Floor(rectTransform.sizeDelta.y * UnityEngine.Mathf.Cos(2291.831f) * 10),
                        0f);
                }

                // Restoring the saved size means the caller's layout does not change, even though
                // the fill ran at the entity's image size.
                objImage.rectTransform.sizeDelta = objSize;
            }
        }
        
        /// <summary>
        /// Same three-way split as the Image overload, but it builds a Neuron child element inside
        /// inElement. On this path needsScale really computes a uniform scale.
        /// </summary>
        public void FillItemForElement(
          Neuron.CRenderElement inElement,
          SCGameEntityTypes inEntityType,
          int inEntityId,
          bool needsScale = false,
          bool inShouldUseDetailedSchema = true
        )
        {
            // inElement is refreshed first so that GetFrame below reads its current size. Every
            // child frame and scale is based on that size.
            Neuron.CRenderElement.UpdateElement(inElement);
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityType, (uint)inEntityId);
            string strPath = SCGameEntityManager.Instance.GetImagePath(inEntityType, (int)gameEntity.GetEntitySubType());
            uint entitySubType = gameEntity.GetEntitySubType();
            Neuron.CSize size = inElement.GetFrame().size;
            if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                // Recipes go to the render-element overload of FillRecipeForElement in the
                // Complete state, with needsScale true.
                this.FillRecipeForElement(inElement, inEntityId,
                    SCCookStates.eSCCookStateComplete, true);
            }
            else if (((inEntityType != SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                inEntityType != SCGameEntityTypes.eSCGameEntityTypeIngredients &&
                inEntityType != SCGameEntityTypes.eSCGameEntityTypeFarmItems) ||
                (inEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                gameEntity.UsesDetailSchema())) &&
                inEntityType != SCGameEntityTypes.eSCGameEntityTypeSpecial &&
                inEntityType != SCGameEntityTypes.eSCGameEntityTypeCollectible &&
                inEntityType != SCGameEntityTypes.eSCGameEntityTypeCurrency)
            {
                // Same type test as the Image overload. The clone fills inElement's whole frame
                // and becomes its child once a texture is available.
                Neuron.CRenderElement childElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                childElement.SetFrame(Neuron.CGeometry.CRectMake(0f, 0f, size.width, size.height), false);
                // Uses the "g_" prefix instead of "a_", so these cached textures are keyed apart
                // from the UI ones. This path only adds "_100" when the extension-name setting is
                // already on and never changes that setting.
                string textureName = Neuron.CUtilities.CStringWithFormat("g_%d_%d_%s.texture", new object[] {
          gameEntity.GetEntityType(),
          gameEntity.GetEntityID(),
          gameEntity.GetImageName(0)
        });
                UnityEngine.Texture2D texture = Neuron.CTextureManager.Instance().LoadTextureWithFile(textureName, Neuron.TextureAlpha.TextureAlphaHigh);
                if (texture == null)
                {
                    if (Neuron.CGameManagerWrapper.IsExtensionNameTexturesSet())
                    {
                        textureName = Neuron.CUtilities.StringByDeletingPathExtenstion(textureName) + "_100." + Neuron.CUtilities.PathExtension(textureName);
                    }
                    // Unlike the UI path, this callback does not stop on a null texture. It still
                    // calls UseTexture with outTexObj and attaches the child.
                    Neuron.CCoroutineCreator.Instance().StartCoroutine(this.GetTextureForGameObject((UnityEngine.Texture2D outTexObj) =>
                    {
                        childElement.RemoveAllChilds(false);
                        childElement.RemoveAllAnimations();
                        // Any sprite already used as the clone's first graphic is unloaded by name
                        // before the new texture replaces it.
                        if (childElement.Graphics.Count > 0)
                        {
                            Neuron.CTextureManager.Instance().UnloadSpriteByName(childElement.Graphics[0]);
                        }
                        childElement.UseTexture(outTexObj);
                        // inElement's own graphics are cleared and its color set to
                        // SC_CLEAR_COLOR, so only the child's texture shows.
                        if (inElement != null)
                        {
                            inElement.ClearGraphics();
                            inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                            inElement.AddChild(childElement, false);
                        }
                        childElement.SetScaleValue(Neuron.CGeometry.CPointMake(1.01f, 1.01f));
                        childElement.SetScaleValue(Neuron.CGeometry.CPointMake(1f, 1f));
                        Neuron.CRenderElement.UpdateElement(childElement);
                        // The local reference to the clone is released after it has been attached
                        // and updated. The synchronous branch below does the same.
                        childElement.Release();
                    }, childElement, gameEntity, textureName, true, inShouldUseDetailedSchema));
                }
                else
                {
                    if (childElement.Graphics.Count > 0)
                    {
                        Neuron.CTextureManager.Instance().UnloadSpriteByName(childElement.Graphics[0]);
                    }
                    childElement.UseTexture(texture);
                    inElement.ClearGraphics();
                    inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    childElement.SetScaleValue(Neuron.CGeometry.CPointMake(1f, 1f));
                    inElement.AddChild(childElement, false);
                    childElement.Release();
                }
            }
            else
            {
                // Plain-image path. A child element is framed at the entity's image size and
                // positioned inside inElement.
                Neuron.CRenderElement childElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                Neuron.CSize imageSize = gameEntity.GetImageSize(0);
                if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType != 1 && gameEntity.GetImageInfos().Count > 1)
                {
                    imageSize = gameEntity.GetIngredientImageSize();
                }
                // The child is centered horizontally and aligned to the bottom edge. Example: a
                // 100x100 element and a 60x80 image give the frame (20, 20, 60, 80).
                childElement.SetFrame(Neuron.CGeometry.CRectMake((size.width-imageSize.width) / 2f, size.height - imageSize.height, imageSize.width, imageSize.height), false);
                string imageName;
                if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeSpecial && gameEntity.GetImageInfos().Count > 1)
                {
                    imageName = gameEntity.GetImageName(1);
                }
                else if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                {
                    imageName = gameEntity.GetIngredientImageName();
                    strPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
                }
                else
                {
                    imageName = gameEntity.GetImageName(0);
                }
                string imageFilePath = strPath + "/" + imageName;
                childElement.SetGraphics(SCUtilities.GetStringArray(imageFilePath));
                if (needsScale)
                {
                    // Picks one uniform scale that only ever shrinks. Example: a 100x100 element
                    // and a 200x150 image give (0.5, 0.667), which becomes 0.5 on both axes. A
                    // 50x50 image gives (2, 2), which falls to the else branch and stays at 1.
                    Neuron.CPoint scaleValue = new Neuron.CPoint(size.width / imageSize.width, size.height / imageSize.height);
                    if (scaleValue.x < 1f && scaleValue.x <= scaleValue.y)
                    {
                        scaleValue.y = scaleValue.x;
                    }
                    else if (scaleValue.y < 1f && scaleValue.y <= scaleValue.x)
                    {
                        scaleValue.x = scaleValue.y;
                    }
                    else
                    {
                        // Its needed to maintain aspect ratio
                        scaleValue.x = scaleValue.y = 1f;
                    }
                    childElement.SetScaleValue(scaleValue);
                    // The anchor sits at the image's horizontal middle, 5% of the element's height
                    // below the image's bottom edge.
                    childElement.SetAnchorPoint(new Neuron.CPoint(imageSize.width / 2f, imageSize.height + size.height * 0.05f));
                }
                inElement.AddChild(childElement, false);
                // Floor for the same six decorative subtypes. The frame and anchor adjusted below
                // are the child's, and the floor is nested under the child, not under inElement.
                if (inEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 3 || entitySubType == 14 || entitySubType == 25 || entitySubType == 5 || entitySubType == 15 || entitySubType == 26))
                {
                    Neuron.CRenderElement floorElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                    Neuron.CRect childFrame = childElement.GetFrame();
                    // The frame origin is shifted by half the image size. The anchor is then
                    // pulled back by half the frame size, so the child's anchor is recalculated
                    // around its center.
                    childFrame.origin.x -= imageSize.width * 0.5f;
                    childFrame.origin.y -= imageSize.height * 0.5f;
                    childElement.SetAnchorPoint(new Neuron.CPoint(imageSize.width / 2f - childFrame.size.width * 0.5f, imageSize.height + size.height * 0.05f - childFrame.size.height * 0.5f));
                    // The floor frame reuses the child frame's width with a fixed height of 48 and
                    // is centered on x = 0 at the top.
                    childFrame = Neuron.CGeometry.CRectMake(-childFrame.size.width / 2, 0, childFrame.size.width, 48);
                    floorElement.SetFrame(childFrame, false);
                    floorElement.SetGraphics(SCUtilities.GetStringArray("assets/images/decorative/floor/dummy_floor.png", null));
                    childElement.AddChild(floorElement, false);
                    // The local reference to the floor is released once it is a child of
                    // childElement.
                    floorElement.Release();
                }
                childElement.Release();
            }
        }

        /// <summary>
        /// The previous selection is reset before the new one is stored. The new object is retained
        /// while it is selected, and passing null leaves nothing selected.
        /// </summary>
        public void SetCurrentSelectedGameObject(SCGameObject inObject)
        {
            this.ResetCurrentObject();
            this.mCurrentObject = inObject;
            if (this.mCurrentObject != null)
            {
                this.mCurrentObject.Retain();
            }
        }

        /// <summary>
        /// Acts only from Idle and does nothing in any other state. It switches to ReArrange,
        /// clears the selection and disables objects that cannot be rearranged.
        /// </summary>
        public void EnterRedesignMode()
        {
            if (this.mGameObjectManagerState != SCGameObjectManagerStates.ReArrange && this.mGameObjectManagerState == SCGameObjectManagerStates.Idle)
            {
                this.SetCurrentGameState(SCGameObjectManagerStates.ReArrange, SCGameObjectManagerNewObjectType.Rearrange);
                this.ResetCurrentObject();
                this.EnableAllNonRearrangableObjects(false);
            }
        }

        /// <summary>
        /// Acts only from ReArrange. It returns to Idle, clears the selection and re-enables the
        /// objects disabled on entry.
        /// </summary>
        public void ExitRedesignMode()
        {
            if (this.mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && this.mGameObjectManagerState != SCGameObjectManagerStates.NewObject)
            {
                this.SetCurrentGameState(SCGameObjectManagerStates.Idle, SCGameObjectManagerNewObjectType.Rearrange);
                this.ResetCurrentObject();
                this.EnableAllNonRearrangableObjects(true);
            }
        }

        public bool IsIdleState()
        {
            return this.mGameObjectManagerState == SCGameObjectManagerStates.Idle;
        }

        /// <summary>
        /// Upgrading replaces the object with a new tiled object of the upgrade entity at the same
        /// tile. Afterwards every object of the same type and subtype has its upgrade control
        /// hidden and any pending upgrade mark cleared.
        /// </summary>
        public void PrepareForUpgradeGameObject(SCGameObject inGameObject)
        {
            if (inGameObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade)
            {
                uint upgradeEntityID = inGameObject.GetUpgradeEntityID();
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(upgradeEntityID);
                // The replacement flow runs only when the upgrade target is a Decorative entity of
                // subtype 1 or 34. For other upgrades, only the reset loop below runs.
                if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (gameEntity.GetEntitySubType() == 1 || gameEntity.GetEntitySubType() == 34))
                {
                    this.HideGameObject(inGameObject);
                    // The old object is hidden, kept in mUpgradingObject, has its seated customers
                    // hidden and is unregistered as a table before the UI and tilemap switch to
                    // add-new mode for the upgrade entity.
                    this.mUpgradingObject = inGameObject;
                    inGameObject.HideCustomersOnTable();
                    SCRestaurentManager.Instance.UnregisterTable(inGameObject.GetObjectID());
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ChangeUIModeForAddNew(gameEntity.GetEntityType(), upgradeEntityID, true);
                    this.mTilemapScene.ChangeTMModeForAddNew(gameEntity.GetEntityType(), upgradeEntityID);
                    Neuron.CPoint tilePosition = inGameObject.GetTilePosition();
                    // The new object starts at the old tile position in state Zero. If creation
                    // returns null, the UI and tilemap stay in add-new mode with nothing selected.
                    SCGameObject newTiledGameObject = SCGameObjectManager.Instance.GetNewTiledGameObject(tilePosition, gameEntity.GetEntityType(), upgradeEntityID, 0u, SCGameObjectStates.eSCGameObjectStateZero, false);
                    if (newTiledGameObject != null)
                    {
                        // The new object is put in redesign state and selected, which retains it,
                        // and the manager moves to NewObject. The local reference is released at
                        // the end of the block.
                        SCGameObjectManager.Instance.SetRedesignStateForObject(newTiledGameObject);
                        SCGameObjectManager.Instance.SetCurrentSelectedGameObject(newTiledGameObject);
                        SCGameObjectManager.Instance.SetCurrentGameState(SCGameObjectManagerStates.NewObject, SCGameObjectManagerNewObjectType.Rearrange);
                        SCUserInterfaceManager.Instance().SetRedesignControlPosition(Neuron.CGeometry.CPointMake(512f, 384f), SCRedesignControlPosition.eRedesignControlPositionDown);
                        newTiledGameObject.UpdateToCurrentState();
                        newTiledGameObject.Release();
                    }
                }
            }
            if (inGameObject != null)
            {
                SCGameEntity gameEntityRef = inGameObject.GetGameEntityRef();
                System.Collections.Generic.List<SCGameObject> gameObjectsOfEntitySubType = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(gameEntityRef.GetEntityType(), gameEntityRef.GetEntitySubType(), false);
                // Each matching object whose entity reference is not null has its upgrade control
                // hidden. Only objects still marked SelectedForUpgrade are reset to Idle.
                for (int i = 0; i < gameObjectsOfEntitySubType.Count; i++)
                {
                    SCGameObject scgameObject = gameObjectsOfEntitySubType[i];
                    SCUtilityItem scutilityItem = (SCUtilityItem)scgameObject.GetGameEntityRef();
                    if (scutilityItem != null)
                    {
                        SCUserInterfaceManager.Instance().HideUpgradeControlUIOfGameObjectId(scgameObject.GetObjectID());
                        if (scgameObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade)
                        {
                            scgameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
                        }
                    }
                }
            }
        }
    }
}
