/*
 * Drives short-lived UI flows on the game scene: opening object-specific dialogs and panning the
 * map to the object, creating table orders, choosing between a cuisine intro and the store
 * tutorial, and tweened fly-to animations that carry item images toward the store button, the
 * goodies icon or a storage panel. The storage panel is one StorageCollectionScene looked up
 * through SceneHandler; each collection call raises a call counter on it, and each finished item
 * animation lowers that counter, so the panel slides out only after the last pending item lands.
 * Temporary animation GameObjects are parented to the current UI canvas, carry an InfoHolder when
 * their completion handler needs data, and are destroyed in that handler. Most fly durations scale
 * with travel distance through SC_COLLECT_ANIMATION_DURATION_MULTIPLIER.
 */
#pragma warning disable 1692, 1591
using Facebook.Unity;
using Neuron;
using SegTar;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace StarChef
{
    public partial class UserInterfaceScene : MonoBehaviour
    {
        /// <summary>
        /// Opens the renew dialog for a placed object only when none is open, then pans the map
        /// toward the object; if the dialog already exists, nothing happens. The pan target is the
        /// object's tile, converted to a pixel point, shifted by its render frame height, converted
        /// back to a tile and then offset by the entity footprint.
        /// </summary>
        public void ShowSpecialDecorativeRenewDialog(uint inObjectID)
        {
            var mSplDecorativeRenewDialog = (SplDecorativeRenewDialog)SceneHandler.Instance().GetDialogScene(15074);
            if (mSplDecorativeRenewDialog == null)
            {
                mSplDecorativeRenewDialog = SCDialogManager.Instance.LoadDialogFor<SplDecorativeRenewDialog>(15074, 45);
                SCDialogManager.Instance.SetupAndShowDialog(mSplDecorativeRenewDialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
                mSplDecorativeRenewDialog.SetupScene((int)inObjectID);
                // The entity is cast to SCTiledGameEntity further down, so this path works only
                // for tiled entities; any other entity type throws InvalidCastException.
                SCGameObject inGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
                SCGameEntity gameEntity = inGameObject.GetGameEntityRef();
                // Two scene references are used: the one from the UI manager receives MoveToPoint,
                // and the one from the object manager supplies the tile map info for the
                // coordinate conversions.
                var tileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                Neuron.CPoint spawnPosition = inGameObject.GetTilePosition();
                var tilemapscene = SCGameObjectManager.Instance.GetTileMapScene();
                Neuron.CPoint spawnPositionPoint = tilemapscene.GetTileMapInfo().PositionForTileCoord(spawnPosition);
                CRenderElement renderElementRef = inGameObject.GetRenderElementRef();
                float spawnPositionY = spawnPositionPoint.y;
                CRect renderElementFrame = renderElementRef.GetFrame();
                // Subtracting the rendered frame height in pixel space moves the point by the
                // sprite's height before it is turned back into a tile coordinate.
                spawnPositionPoint.y = spawnPositionY - renderElementFrame.size.height;
                spawnPosition = tilemapscene.GetTileMapInfo().TileCoordForPosition(spawnPositionPoint);
                var gameEntityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
                // A flipped object swaps its footprint axes. For a footprint of width 2 and height
                // 3, an unflipped object subtracts 2 from x and 3 from y, while a flipped one
                // subtracts 3 from x and 2 from y.
                if (inGameObject.GetIsObjectFlipped())
                {
                    spawnPosition.x -= gameEntityDimension.height;
                    spawnPosition.y -= gameEntityDimension.width;
                }
                else
                {
                    spawnPosition.x -= gameEntityDimension.width;
                    spawnPosition.y -= gameEntityDimension.height;
                }
                tileMapScene.MoveToPoint(spawnPosition, null);
            }
        }

        /// <summary>
        /// Generates an order for the table and queues it as pending, then refreshes both order
        /// views: the order dialog only when it exists and is active, and the terrain order wheel
        /// on every call.
        /// </summary>
        public void CreateOrderForTable(uint inTableObjectID)
        {
            var generatedOrderInfo = SCOrderManager.Instance.GenerateOrderForTable(inTableObjectID);
            SCOrderManager.Instance.AddOrderToPendingList(generatedOrderInfo);
            // Update order(if exists)
            OrderViewScene orderDialog = SceneHandler.Instance().GetDialogScene<OrderViewScene>((ushort)SceneHandler.SceneType.OrderViewScene);
            if (orderDialog != null && orderDialog.gameObject.activeSelf)
            {
                orderDialog.UpdateOrders();
            }
            SCTileMapScene tileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
            tileMapScene.UpdateOrderWheelOnTerrain();
        }

        /// <summary>
        /// Opens the order dialog only when it already exists and is hidden. If it is missing or
        /// already visible, the call does nothing, so the tutorial callback and core-loop tracking
        /// fire once per opening. The wheel type is set before the view is shown and its orders are
        /// refreshed.
        /// </summary>
        public void ShowOrderView(SCApplianceSubTypes inOrderWheelType)
        {
            OrderViewScene pDialog = SceneHandler.Instance().GetDialogScene<OrderViewScene>((ushort)SceneHandler.SceneType.OrderViewScene);
            if (pDialog != null && pDialog.gameObject.activeSelf == false)
            {
                SCTutorialManager.Instance().GetTutorialHandler().OrderWheelTappedCallback();
                pDialog.SetOrderWheelType(inOrderWheelType);
                pDialog.ShowOrderView();
                pDialog.UpdateOrders();
                GameLearningDataManager.Instance.TrackGameActivity(eGameActivityType.eCoreLoop);
            }
        }
        /// <summary>
        /// Level-up entry point whose argument is ignored. When a cuisine intro opens, the intro
        /// dialog is flagged to also show the level-up share dialog. When no intro opens, the store
        /// tutorial runs instead and no flag is set.
        /// </summary>
        public void CheckAnyCuisineIntroForNewLevel(object inObj)
        {
            CuisineIntroDialog cuisineIntroDialog=   CheckAnyCuisineIntroForOrders();
            if(cuisineIntroDialog!=null)
            {
                cuisineIntroDialog.SetShowFBLevelUpShareDialog(true);
            }

        }
        /// <summary>
        /// Callback-shaped wrapper that ignores its argument and discards the returned dialog.
        /// </summary>
        public void CheckAnyCuisineIntroForOrdersDel(object inObj)
        {
            CheckAnyCuisineIntroForOrders();
        }

        /// <summary>
        /// Walks the new recipe IDs in order and opens the intro for the first recipe that has a
        /// cuisine intro config not yet marked as shown, then stops, so at most one intro opens per
        /// call. The store tutorial runs only when no intro opened, which includes an empty list.
        /// Example: for recipes [5, 8, 12], where 5 has no config, 8's intro was shown and 12's was
        /// not, the intro for 12 opens and the tutorial is skipped. Returns the opened dialog, or
        /// null.
        /// </summary>
        public CuisineIntroDialog CheckAnyCuisineIntroForOrders()
        {
            CuisineIntroDialog dlg = null;
            List<int> recipeids = SCGameStateManager.Instance.GetNewRecipes();
            bool shownStoreTutorial = false;
            for (int i = 0; i < recipeids.Count; ++i)
            {
                int recipeId = recipeids[i];
                SCCuisineIntroConfig config = SCCuisineIntroConfigManager.Instance.GetCuisineIntroForRecipeId((uint)recipeId);

                // A recipe without a config keeps this false, but the check below also requires a
                // non-null config, so such recipes are skipped.
                bool cuisineIntroShown = false;
                if (config != null)
                    cuisineIntroShown = SCUserDetailsManager.Instance.IsCuisinIntroShownForId(config.GetCuisineIntroId());


                if (config != null && cuisineIntroShown == false)  // CUISINE INTRO PRIORITY OVER STORE TUTORIAL
                {
                    dlg= ShowCuisineIntroDialogUI((uint)recipeId);
                    // Set whenever an intro opens; it suppresses the store tutorial after the
                    // loop.
                    shownStoreTutorial = true;
                    break;
                }

            }

             if(shownStoreTutorial==false)
              ShowChefStoreTutorial();
           
            
            return dlg;
        }

        /// <summary>
        /// Same load-if-missing pattern as the renew dialog. The pan target here is just the tile
        /// position offset by the footprint, with no height shift and no flip handling, and
        /// MoveToPoint is called with false as its third argument. The object lookup runs before
        /// the dialog check, so it happens even when the dialog is already open.
        /// </summary>
        public void ShowTerrainUnderConstructionDialog(uint inObjectID)
        {
            SCGameObject inGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
            SCGameEntity gameEntity = inGameObject.GetGameEntityRef();
            TerrainConstructingScene dialog = (TerrainConstructingScene)SceneHandler.Instance().GetDialogScene((ushort)SceneHandler.SceneType.TerrainConstructingScene);
            if (dialog == null)
            {
                dialog = SCDialogManager.Instance.LoadDialogFor<TerrainConstructingScene>((ushort)SceneHandler.SceneType.TerrainConstructingScene, 45);
                SCDialogManager.Instance.SetupAndShowDialog(dialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
                dialog.SetupScene((int)inObjectID);
                Neuron.CPoint spawnPosition = inGameObject.GetTilePosition();
                var gameEntityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
                spawnPosition.x -= gameEntityDimension.width;
                spawnPosition.y -= gameEntityDimension.height;
                var tileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                tileMapScene.MoveToPoint(spawnPosition, null, false);
            }
        }

        #region collection animation
        /// <summary>
        /// Flies a copy of the object's image from its on-screen frame to the bottom-menu store
        /// button, then has AddingToStoreAnimationDidComplete remove the stored object. The sprite
        /// is a new canvas child sized to the frame, filled from the "UI/" folder, with bitmap art
        /// forced on non-iPad devices. The source object travels with the sprite in an InfoHolder
        /// so the completion handler can find it.
        /// </summary>
        public void ShowAddingToStoreAnimation(CRect inElementFrame, SCGameObject inGameObject)
        {
            ShowStoreElement();
            bool isForceBMP = !SCUtilities.IsDeviceIPad();
            float spriteOffsetpositionY = SCUtilities.IsDeviceIPad() ? 30 : 0;
            SCGameEntity inGameEntity = inGameObject.GetGameEntityRef();
            Vector3 elementPosition = SCUtilities.GetOnCanvasPositionForCRect(inElementFrame);
            GameObject element = new GameObject("AddingToStore");
            GameObject canvasRect = SCUtilities.GetCurrentUICanvasObject();
            // The sprite is parented to the canvas first, so the local position, scale and
            // anchored position set below are measured in canvas space.
            element.transform.SetParent(canvasRect.transform);
            RectTransform elementRectTransform = element.AddComponent<RectTransform>();
            elementRectTransform.sizeDelta = new Vector2(inElementFrame.size.width, inElementFrame.size.height);
            element.transform.localPosition = Vector3.zero;
            element.transform.localScale = Vector3.one;
            element.layer = LayerMask.NameToLayer("UI");
            elementRectTransform.anchoredPosition = elementPosition;
            Image toSpawnImage = element.AddComponent<Image>();
            toSpawnImage.color = Color.clear;
            SCGameObjectManager.Instance.FillItemForElement(toSpawnImage, inGameEntity.GetEntityType(), (int)inGameEntity.GetEntityID(), isForceBMP, null, "UI/", false);

            InfoHolder objectInfo = element.AddComponent<InfoHolder>();
            objectInfo.SetInfo(inGameObject);
            GameObject toMoveToObj = mBottomMenuStoreElement;
            // Duration grows linearly with distance, so a sprite twice as far from the store
            // button takes twice as long and moves at roughly constant speed.
            float duration = Vector3.Distance(toMoveToObj.transform.position, element.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
            UIUtilities.ShowBezierMove(element.transform, element.transform.position, toMoveToObj.transform.position, duration, LeanTweenType.easeInQuad, () => AddingToStoreAnimationDidComplete(element));
        }

        /// <summary>
        /// Completion handler for the store fly animations. If the sprite carries an InfoHolder,
        /// its info is cast to SCGameObject and removed from the stored objects; the sprite is
        /// destroyed in every case. The argument must be a GameObject or the cast throws. The
        /// replaceable-object animation adds no InfoHolder, so for that animation this only
        /// destroys the sprite.
        /// </summary>
        public void AddingToStoreAnimationDidComplete(object inElement)
        {
            GameObject element = (GameObject)inElement;
            InfoHolder objInfo = element.GetComponent<InfoHolder>();
            if (objInfo != null)
            {
                SCGameObject inGameObject = (SCGameObject)objInfo.GetInfo();
                SCGameObjectManager.Instance.RemoveStoredGameObject(inGameObject);
            }
            Destroy(element);
        }



        /// <summary>
        /// Shows the adding to store animation rect replaceable object.
        /// </summary>
        /// <param name="inElementFrame">In element frame.</param>
        /// <param name="inGameEntity">In game entity.</param>
        /// <param name="inElement">In element.</param>
        public void ShowAddingToStoreAnimationForReplaceableGameObject(CRect inElementFrame, SCGameEntity inGameEntity, GameObject inElement = null)
        {
            ShowStoreElement();
            bool isForceBMP = !SCUtilities.IsDeviceIPad();
            float spriteOffsetpositionY = SCUtilities.IsDeviceIPad() ? 30 : 0;
            // The start point comes from inElement's world position converted to canvas space, so
            // a non-null inElement must be passed; inElementFrame supplies only the sprite's size.
            Vector3 elementPosition = UIUtilities.GetWorldToCanvasSpacePoint(inElement.transform.position);
            GameObject element = new GameObject();
            RectTransform elementRectTransform = element.AddComponent<RectTransform>();
            elementRectTransform.sizeDelta = new Vector2(inElementFrame.size.width, inElementFrame.size.height);
            GameObject canvasRect = SCUtilities.GetCurrentUICanvasObject();
            // Parenting to the canvas before the local position and scale are set keeps those
            // values relative to the canvas.
            canvasRect.AddChild(element);
            element.transform.localPosition = Vector3.zero;
            element.transform.localScale = Vector3.one;
            elementRectTransform.anchoredPosition = elementPosition;
            Image toSpawnImage = element.AddComponent<Image>();
            SCGameObjectManager.Instance.FillItemForElement(toSpawnImage, inGameEntity.GetEntityType(), (int)inGameEntity.GetEntityID(), isForceBMP, null, "gen_texture/",true);
            GameObject toMoveToObj = mBottomMenuStoreElement;
            float duration = Vector3.Distance(toMoveToObj.transform.position, element.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
            // Completes through AddingToStoreAnimationDidComplete. With no InfoHolder on this
            // sprite, the handler only destroys it.
            UIUtilities.ShowBezierMove(element.transform, element.transform.position, toMoveToObj.transform.position, duration, LeanTweenType.easeInQuad, () => AddingToStoreAnimationDidComplete(element));
        }

        /// <summary>
        /// Destroys the given sprite; the object parameter fits the callback signature used
        /// elsewhere.
        /// </summary>
        public void AddingToStoreAnimationForReplaceableGameObjectDidComplete(object inElement)
        {
            GameObject element = (GameObject)inElement;
            Destroy(element);
        }
        #endregion

        /// <summary>
        /// Completion handler for the crop animation: slides the storage counter back off screen,
        /// then detaches the render element that the CAnimation drove. The argument must be a
        /// CAnimation.
        /// </summary>
        public void CropAddingToStoreAnimationDidComplete(object inElement)
        {
            HideCropStorageElement();
            CRenderElement renderElement = ((CAnimation)inElement).GetAnimationReceiver();
            renderElement.RemoveFromParent();
        }

        /// <summary>
        /// Refreshes the "available/capacity" label, for example "42/100", and slides the storage
        /// panel over 0.5 s to a local y equal to the canvas height minus the panel height. With a
        /// 768-high canvas and a 100-high panel, the target y is 668.
        /// </summary>
        public void ShowCropStorageElement()
        {
            GameObject storageElement = mStorageDisplayElement;
            Text storageText = mStorageDisplayText;
            int availableFarmItems = GetAvailableFarmItemCount();
            int farmStorageCapacity = GetFarmItemStorageCapacity();
            storageText.SetText(availableFarmItems.ToString() + "/" + farmStorageCapacity.ToString());
            Vector3 storageElementPosition = storageElement.transform.localPosition;
            storageElementPosition.y = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>().rect.height - storageElement.transform.GetComponent<RectTransform>().rect.height;
            LeanTween.moveLocalY(storageElement, storageElementPosition.y, 0.5f);
        }

        /// <summary>
        /// Mirror of ShowCropStorageElement: it refreshes the same label but targets a local y of
        /// the full canvas height, for example 768, which sits one panel height above the shown
        /// position.
        /// </summary>
        public void HideCropStorageElement()
        {
            GameObject storageElement = mStorageDisplayElement;
            Text storageText = mStorageDisplayText;
            int availableFarmItems = GetAvailableFarmItemCount();
            int farmStorageCapacity = GetFarmItemStorageCapacity();
            storageText.SetText(availableFarmItems.ToString() + "/" + farmStorageCapacity.ToString());
            Vector3 storageElementPosition = storageElement.transform.localPosition;
            storageElementPosition.y = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>().rect.height;
            LeanTween.moveLocalY(storageElement, storageElementPosition.y, 0.5f);
        }

        /// <summary>
        /// Sums the quantities of every available ingredient, casting each value to int; an empty
        /// collection gives 0.
        /// </summary>
        public int GetAvailableFarmItemCount()
        {
            int count = 0;
            var availableIngredents = SCGameStateManager.Instance.GetAvailableIngredients();
            foreach (var item in availableIngredents)
            {
                count += (int)item.Value;
            }
            return count;
        }

        /// <summary>
        /// Capacity is fixed at 100 and does not depend on game state.
        /// </summary>
        public int GetFarmItemStorageCapacity()
        {
            int capacity = 100;      
            return capacity;
        }

        /// <summary>
        /// Flies a goodies icon, labelled "+N" when the count is positive, to the top-menu goodies
        /// icon over a fixed 1.5 s. On arrival the amount is credited to the top menu and then the
        /// caller's callback runs. The sprite takes the size of the top-menu icon and loads the
        /// goodies icon image through SetGraphics.
        /// </summary>
        public void ShowGoodiesCollectionAnimation(int inGoodiesCount, CSelector inAnimationEndCallback = null)
        {
            GameObject goodiesObj = SceneHandler.Instance().mTopMenu.mGoodiesIconImage.gameObject;
            RectTransform topMenuGoodiesTransform = goodiesObj.GetComponent<RectTransform>();

            GameObject animEle = new GameObject("goodiesObj");
            RectTransform animEleTransform = animEle.AddComponent<RectTransform>();
            animEleTransform.sizeDelta = new Vector2(topMenuGoodiesTransform.rect.width , topMenuGoodiesTransform.rect.height );
            GameObject canvasRect = SCUtilities.GetCurrentUICanvasObject();
            canvasRect.AddChild(animEle);
            animEle.AddComponent<Image>();
			string path = "assets/images/ui_graphics/gameplay_scene/goodies_icon.png";
			List<string> paths = new List<string>();
			paths.Add(path);         
			animEle.SetGraphics(paths) ;

            // Zero or negative counts get no label, but the count is still stored below and
            // credited on completion.
            if (inGoodiesCount > 0)
            {
                GameObject goodiesCountTextObj = new GameObject("goodies_count");
                RectTransform goodiesCountRectTransform = goodiesCountTextObj.AddComponent<RectTransform>();
                goodiesCountTextObj.transform.SetParent(animEle.transform);
                goodiesCountTextObj.transform.localPosition = Vector3.zero;
                goodiesCountTextObj.transform.localScale = Vector3.one;
                goodiesCountTextObj.layer = LayerMask.NameToLayer("UI");

                Text goodiesCountTextElement = goodiesCountTextObj.AddComponent<Text>();
                // The label is anchored right of and below the icon's centre. For an 80x80 icon: x
                // = 40 + 20 = 60, y = -(40 + 10) = -50, and the label size is 80x40.
                Vector2 anchorPos = new Vector2(animEleTransform.sizeDelta.x / 2 + animEleTransform.sizeDelta.x / 4,-(animEleTransform.sizeDelta.y / 2 + animEleTransform.sizeDelta.y / 8));
                Vector2 sizeDelta = new Vector2(animEleTransform.sizeDelta.x , animEleTransform.sizeDelta.y/2 );
                goodiesCountRectTransform.anchoredPosition = anchorPos;
                goodiesCountRectTransform.sizeDelta = sizeDelta;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(goodiesCountTextElement, "top_menu_goodies", true);
                SCTextConfigManager.Instance().SetFontWithSize(goodiesCountTextElement, "Helvetica-Bold", (uint)goodiesCountTextElement.fontSize );
                // The "n0" format adds group separators with no decimals, so 1500 becomes "+1,500"
                // under an English culture; the separator follows the current culture.
                goodiesCountTextElement.SetText(string.Format("+{0:n0}", inGoodiesCount));
            }
            InfoHolder objectInfo = animEle.AddComponent<InfoHolder>();
            int actualGoodies = 0;          
            actualGoodies = (int)inGoodiesCount;
            // The count is stored boxed in the InfoHolder; GoodiesCollectionAnimationDidComplete
            // unboxes it as an int, so it must stay an int.
            objectInfo.SetInfo(actualGoodies);
            // On arrival the top menu is credited and the sprite destroyed before the caller's
            // callback runs.
            UIUtilities.ShowBezierMove(animEle.transform, animEle.transform.position, goodiesObj.transform.position, 1.5f, LeanTweenType.easeInQuad, () => { GoodiesCollectionAnimationDidComplete(animEle); if( inAnimationEndCallback != null) inAnimationEndCallback();});
        }

        /// <summary>
        /// Reads the stored count back, updates the top-menu goodies display with the
        /// acquire-goodies construction code, and destroys the sprite. This relies on the
        /// InfoHolder that ShowGoodiesCollectionAnimation always adds.
        /// </summary>
        public void GoodiesCollectionAnimationDidComplete(object inElement)
        {
            GameObject element = (GameObject)inElement;
            InfoHolder objectInfo = element.GetComponent<InfoHolder>();
            int actualGoodies = (int)objectInfo.GetInfo();
            UpdateTopMenuGoodiesUI((int)SCUserInterfaceScene.eSCConstruction.eSC_ACQUIRE_GOODIES,  actualGoodies, true);
            Destroy(element);
        }

        /// <summary>
        /// CPoint overload: converts the point to a canvas position and passes isLocalPosition as
        /// true, so MoveItemToStorageAnimation applies it as an anchored position.
        /// </summary>
        public void ShowStorageCollectionUI(SCGameEntity inGameEntity, CPoint inInitialPosition, int inCollectedCount = 0, CSelector inAnimationEndCallback = null)
        {
            Vector3 origPosition = SCUtilities.GetOnCanvasPositionForCPoint(inInitialPosition);
            ShowStorageCollectionUI(inGameEntity, origPosition, inCollectedCount, true, inAnimationEndCallback);
        }
        /// <summary>
        /// Makes sure the storage panel is on screen, then flies the item toward mStorageMoveToObj.
        /// Every call raises the panel's collection call count, and StorageMoveAnimationDidComplete
        /// lowers it again, so overlapping collections share one panel.
        /// </summary>
        public void ShowStorageCollectionUI(SCGameEntity inGameEntity, Vector3 inInitialPosition, int inCollectedCount = 0, bool isLocalPosition = false, CSelector inAnimationEndCallback = null)
        {
            RectTransform canvasRectTransform = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();
            StorageCollectionScene pDialog = (StorageCollectionScene)SceneHandler.Instance().GetDialogScene((ushort)SceneHandler.SceneType.StorageCollectionScene);
            if (pDialog == null)
            {
                // First call: loads the panel at z-order 120, snaps it to mStorageFromToObj and
                // slides it to mStorageMoveToObj over 0.5 s after a 0.5 s delay.
                pDialog = SCDialogManager.Instance.LoadDialogFor<StorageCollectionScene>((ushort)SceneHandler.SceneType.StorageCollectionScene, 60);
                pDialog.GetComponent<DialogInfo>().SetZOrder(120);
                SCDialogManager.Instance.SetupAndShowDialog(pDialog, 60, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
                Vector3 dialogPosition = Vector3.zero;
                dialogPosition.y = canvasRectTransform.rect.height / 2 + pDialog.gameObject.GetComponent<RectTransform>().rect.height;
                pDialog.gameObject.transform.localPosition = dialogPosition;
                pDialog.SetupScene(inGameEntity);
                pDialog.AddToCollectionCallCount();
                pDialog.gameObject.transform.position = mStorageFromToObj.transform.position;
                LeanTween.move(pDialog.gameObject, mStorageMoveToObj.transform.position, 0.5f).setDelay(0.5f);
            }
            else
            {
                pDialog.SetupScene(inGameEntity);
                pDialog.AddToCollectionCallCount();
                // Cancelling tweens on the panel stops a slide-out that is in progress, so the
                // panel heads back to its shown spot while the new item is still flying.
                LeanTween.cancel(pDialog.gameObject);
                float distance = Vector3.Distance(pDialog.gameObject.transform.position, mStorageMoveToObj.transform.position);
                // Duration is proportional to the remaining distance, so a panel that is already
                // in place barely moves.
                float duration = distance * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
                LeanTween.move(pDialog.gameObject, mStorageMoveToObj.transform.position, duration);
            }
            MoveItemToStorageAnimation(inGameEntity, mStorageMoveToObj.transform.position, inInitialPosition, inCollectedCount, isLocalPosition, inAnimationEndCallback);
        }

        /// <summary>
        /// Builds a temporary image for the entity on the canvas and flies it to a point beside the
        /// storage panel, showing a "+N" label when the count is positive. Its size and image
        /// source depend on the entity type. Farm items use a pop-in, fly, shrink sequence; all
        /// other types use a single distance-timed fly. The storage panel must already exist,
        /// because its storage icon sets the target, and ShowStorageCollectionUI creates the panel
        /// before calling this method.
        /// </summary>
        public void MoveItemToStorageAnimation(SCGameEntity inEntity, Vector3 inMoveToPosition, Vector3 inInitialPosition, int inCollectedCount, bool isLocalPosition = false, CSelector inAnimationEndCallback = null)
        {
            StorageCollectionScene pDialog = (StorageCollectionScene)SceneHandler.Instance().GetDialogScene((ushort)SceneHandler.SceneType.StorageCollectionScene);
            GameObject canvasObj = SCUtilities.GetCurrentUICanvasObject();
            GameObject animationElement = new GameObject("StorageAnimation");
            RectTransform animationElementTransform = animationElement.AddComponent<RectTransform>();
            canvasObj.AddChild(animationElement);
            Image animationImage = animationElement.AddComponent<Image>();
            // A zero start vector means no start position is set. Otherwise it is applied as an
            // anchored position or as a world position, depending on isLocalPosition.
            if (inInitialPosition != Vector3.zero)
            {
                if (isLocalPosition)
                {
                    animationElementTransform.anchoredPosition = inInitialPosition;
                }
                else
                {
                    animationElement.transform.position = inInitialPosition;
                }
            }
            // The default size is one third of the entity's first image size. For a 300x240 image
            // this gives 100x80; on non-iPad devices ingredients use a quarter (75x60) and recipes
            // a fifth (60x48).
            Vector2 animEleSize = new Vector2(inEntity.GetImageSize(0).width / 3, inEntity.GetImageSize(0).height / 3);
            bool isOrderWheelAnimation = false;

            if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
            {
                if (!SCUtilities.IsDeviceIPad())
                {
                    animEleSize.x = inEntity.GetImageSize(0).width / 4;
                    animEleSize.y = inEntity.GetImageSize(0).height / 4;
                }
                animationElementTransform.sizeDelta = animEleSize;
                string resourceRootFolderPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients,0);
                string relPath = resourceRootFolderPath + "/" + inEntity.GetIngredientImageName();
                UIUtilities.FillImage(animationImage, relPath, null, "gen_texture/", true);
            }
            else if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                if (!SCUtilities.IsDeviceIPad())
                {
                    animEleSize.x = inEntity.GetImageSize(0).width / 5;
                    animEleSize.y = inEntity.GetImageSize(0).height / 5;
                }
                animationElementTransform.sizeDelta = animEleSize;
                SCGameObjectManager.Instance.FillItemForElement(animationImage, SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)inEntity.GetEntityID(), true, null, "gen_texture/", true);
                animationImage.raycastTarget = false;
            }
            else if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
            {
                // Farm items are sized from the ingredient image: 0.35 of it on iPad and 0.2
                // elsewhere, so a 200x200 image becomes 70x70 or 40x40. An entity type matching
                // none of these branches keeps the default element size and gets no image.
                CSize ingredientSize = inEntity.GetIngredientImageSize();
                animEleSize.x = ingredientSize.width * 0.35f;
                animEleSize.y = ingredientSize.height * 0.35f;
                if (!SCUtilities.IsDeviceIPad())
                {
                    animEleSize.x = ingredientSize.width * 0.2f;
                    animEleSize.y = ingredientSize.height * 0.2f;
                }
                animationElementTransform.sizeDelta = animEleSize;
                string resourceRootFolderPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients,0);
                string relPath = resourceRootFolderPath + "/" + inEntity.GetIngredientImageName();
                UIUtilities.FillImage(animationImage, relPath, null, "gen_texture/", true);
                // Farm items take the pop-in and shrink sequence below instead of the single fly.
                isOrderWheelAnimation = true;
            }

            Text storageCountText = null;
            RectTransform countTextObjRectTrans = null;
            if (inCollectedCount > 0)
            {
                GameObject countTextObj = new GameObject("countTextObj");
                countTextObjRectTrans = countTextObj.AddComponent<RectTransform>();
                animationElement.AddChild(countTextObj);
                storageCountText = countTextObj.AddComponent<Text>();
                // The count label sits right of centre and a third of the height down. For a 60x48
                // element it is anchored at (30, -16) and sized 30x24.
                Vector2 anchorPos = new Vector2(animEleSize.x / 2,-(animEleSize.y / 3));
                countTextObjRectTrans.anchoredPosition = anchorPos;
                countTextObjRectTrans.sizeDelta = new Vector2( animEleSize.x / 2 , animEleSize.y / 2);
                SCTextConfigManager.Instance().ApplyTextToTextComponent(storageCountText, "storage_dialog_storage_capacity", true);
                SCTextConfigManager.Instance().SetFontWithSize(storageCountText, "Helvetica-Bold", (uint)(storageCountText.fontSize + 2));
                storageCountText.SetText(string.Format("+{0:n0}", inCollectedCount));
            }

            // The target x is moved left by the horizontal gap between the panel's storage icon
            // and the target. For an icon at x 500 and a target at x 420, the gap is 80 and the
            // target becomes x 340.
            float xDistance = Mathf.Abs(pDialog.m_StorageIcon.transform.position.x - inMoveToPosition.x);
            inMoveToPosition.x -= xDistance;
            float distance = Vector3.Distance(animationElement.transform.position, inMoveToPosition);
            float duration = distance * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
            // Sequence: set the scale to 0.3 and grow it to full over 0.2 s, fly along a bezier
            // curve with duration 1, shrink back to 0.3 over 0.2 s, then run the completion
            // handler. The distance-based duration is not used here, and the caller's
            // inAnimationEndCallback is not invoked on this path.
            if (isOrderWheelAnimation)
            {
                LeanTween.scale(animationElement, Vector3.one, 0.2f).setOnStart(delegate ()
                {
                    animationElement.transform.localScale = new Vector3(0.3f, 0.3f, 1.0f);
                }).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate ()
                    {
                        UIUtilities.ShowBezierMove(animationElement.transform, animationElement.transform.position, inMoveToPosition, 1, LeanTweenType.easeInQuad,
                            delegate () {
                                LeanTween.scale(animationElement, new Vector3(0.3f, 0.3f, 1.0f), 0.2f).setOnStart(delegate ()
                                {
                                    animationElement.transform.localScale = Vector3.one;
                                }).setEase(LeanTweenType.easeOutCubic).setOnComplete(delegate ()
                                {
                                    StorageMoveAnimationDidComplete(animationElement);
                                });
                            }, 1.1f);
                    });
                // The label dims to alpha 0.2 after 0.4 s, then returns to full alpha after a
                // further 1 s delay.
                if (storageCountText != null)
                    {
                        LeanTween.alpha(countTextObjRectTrans, 0.2f, 0.2f).setEase(LeanTweenType.easeOutCubic).setDelay(0.4f).setOnComplete(delegate ()
                        {
                            LeanTween.alpha(countTextObjRectTrans, 1f, 0.2f).setEase(LeanTweenType.easeOutCubic).setDelay(1f);
                        });
                    }
            }
            else
            {
                // The caller's callback runs first, then the completion handler destroys the
                // element.
                UIUtilities.ShowBezierMove(animationElement.transform, animationElement.transform.position, inMoveToPosition, duration, LeanTweenType.easeInQuad, delegate () {
                    if (inAnimationEndCallback != null) inAnimationEndCallback();
                    StorageMoveAnimationDidComplete(animationElement); }, 0.5f);
            }
        }

        /// <summary>
        /// Destroys the finished item sprite. If the panel still exists, it plays a burst,
        /// refreshes its capacity figures and lowers the collection call count. The panel slides
        /// out only once that count reaches zero or less; three quick collections raise the count
        /// to 3, and the panel leaves after the third item lands.
        /// </summary>
        public void StorageMoveAnimationDidComplete(object inElement)
        {
            GameObject element = (GameObject)inElement;
            Destroy(element);
            StorageCollectionScene pDialog = SceneHandler.Instance().GetDialogScene<StorageCollectionScene>((ushort)SceneHandler.SceneType.StorageCollectionScene);
            if (pDialog != null)
            {
                pDialog.ShowParticleBurstAnimation();
                pDialog.UpdateCapacityValues();
                int count = pDialog.RemoveFormCollectionCallCount();
                if (count <= 0)
                    PopOutStorageCollectionUI(pDialog.gameObject, false);
            }
        }

        /// <summary>
        /// Slides the panel back to mStorageFromToObj over 0.5 s and closes it on arrival. Nothing
        /// happens when the object or mStorageFromToObj is null. The argument must be a GameObject.
        /// </summary>
        public void PopOutStorageCollectionUI(object inObject, bool isDeductionDialog)
        {
            if (inObject != null && mStorageFromToObj != null)
            {
                GameObject sceneObj = (GameObject)inObject;
                if (sceneObj != null)
                {
                    LeanTween.move(sceneObj, mStorageFromToObj.transform.position, 0.5f).setOnComplete(delegate () { StorageCollectionUIPopedOut(sceneObj); });
                }
            }
        }

        /// <summary>
        /// Runs when the panel has slid in. Both branches schedule a slide-out 2 s later on a
        /// delayed call tied to the panel's GameObject. Deduction plays the deduction animation;
        /// any other case plays the particle burst.
        /// </summary>
        public void StorageCollectionUIPopedIn(object inElement, bool isDeductionDialog = false)
        {
            GameObject scene = (GameObject)inElement;
            StorageCollectionScene pDialog = scene.gameObject.GetComponent<StorageCollectionScene>();
            if (isDeductionDialog)
            {
                LeanTween.delayedCall(scene.gameObject, 2, delegate () { PopOutStorageCollectionUI(scene.gameObject, true); });
                pDialog.PlayDeductionAnimation();
            }
            else
            {
                LeanTween.delayedCall(scene.gameObject, 2, delegate () { PopOutStorageCollectionUI(scene.gameObject, isDeductionDialog); });
                pDialog.ShowParticleBurstAnimation();
            }
        }

        /// <summary>
        /// Closes the StorageCollectionScene on the given GameObject; the object must carry that
        /// component.
        /// </summary>
        public void StorageCollectionUIPopedOut(object inElement)
        {
            GameObject sceneObj = (GameObject)inElement;
            StorageCollectionScene pDialog = sceneObj.gameObject.GetComponent<StorageCollectionScene>();
            pDialog.CloseDialog();
        }

        /// <summary>
        /// Convenience overload that passes showAtTop as false.
        /// </summary>
        public void ShowStorageDeductionUI(SCGameEntity inGameEntity, int inDeductionCount)
        {
            ShowStorageDeductionUI(inGameEntity, inDeductionCount, false);
        }

        /// <summary>
        /// Shows the storage panel with a deduction amount. A missing panel is loaded at z-order
        /// 120 and placed above the canvas; an existing panel is set up again with the new entity
        /// and deduction count. In both cases the panel slides to mStorageMoveToObj over 0.5 s,
        /// then StorageCollectionUIPopedIn plays the deduction animation and slides the panel out 2
        /// s later. This path neither changes the collection call count nor cancels running tweens.
        /// </summary>
        public void ShowStorageDeductionUI(SCGameEntity inGameEntity, int inDeductionCount, bool showAtTop)
        {
            RectTransform canvasRectTransform = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();
            CSize screenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
            StorageCollectionScene pDialog = SceneHandler.Instance().GetDialogScene<StorageCollectionScene>((ushort)SceneHandler.SceneType.StorageCollectionScene);
            if (pDialog == null)
            {
                pDialog = SCDialogManager.Instance.LoadDialogFor<StorageCollectionScene>((ushort)SceneHandler.SceneType.StorageCollectionScene, 45);
                pDialog.GetComponent<DialogInfo>().SetZOrder(120);
                SCDialogManager.Instance.SetupAndShowDialog(pDialog, 120, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
                Vector3 dialogPosition = Vector3.zero;
                dialogPosition.y = canvasRectTransform.rect.height / 2 + pDialog.gameObject.GetComponent<RectTransform>().rect.height;
                pDialog.gameObject.transform.localPosition = dialogPosition;
                pDialog.SetupScene(inGameEntity);
                pDialog.SetDeductionCount(inDeductionCount);
            }
            else
            {
                pDialog.SetupScene(inGameEntity);
                pDialog.SetDeductionCount(inDeductionCount);
                
            }
            LeanTween.move(pDialog.gameObject, mStorageMoveToObj.transform.position, 0.5f).setOnComplete(delegate () { StorageCollectionUIPopedIn(pDialog.gameObject, true); });
        }

        /// <summary>
        /// Drops a notification banner in from above the canvas, holds it, then lifts it back and
        /// closes it; while a banner is already open, a new text is dropped. The start y is half
        /// the canvas height plus half the banner height, and the banner drops by twice its height.
        /// For a 768-high canvas and a 100-high banner, it starts at 434, drops to 234 over 0.4 s,
        /// waits 0.6 s, returns to 434 over 0.4 s, then closes.
        /// </summary>
        public void ShowNotificationPopupUI(string inDesc, uint inPosition = 0, float inDelay = 0)
        {
            NotificationDropDownScene notificationScene = (NotificationDropDownScene)SceneHandler.Instance().GetDialogScene((ushort)SceneHandler.SceneType.NotificationDropDownScene);
            if (notificationScene == null)
            {
                notificationScene = SCDialogManager.Instance.LoadDialogFor<NotificationDropDownScene>((ushort)SceneHandler.SceneType.NotificationDropDownScene, 135);
                SCDialogManager.Instance.SetupAndShowDialog(notificationScene, 135, DialogScene.SC_DIALOG_DEFAULT_PT);
                notificationScene.SetupScene(inDesc);

                GameObject notificationDropDownGO = notificationScene.gameObject;
                Vector3 uiPos = notificationDropDownGO.transform.localPosition;
                RectTransform canvasRectTransform = null;
                canvasRectTransform = SCStarChefDelegate.Instance().LoadedCanvas.GetComponent<RectTransform>();
                uiPos.y = canvasRectTransform.rect.height / 2 + (notificationDropDownGO.GetComponent<RectTransform>().rect.height / 2);
                float newUIPosY = uiPos.y - notificationDropDownGO.GetComponent<RectTransform>().rect.height * 2;
                notificationDropDownGO.transform.localPosition = uiPos;
                LeanTween.moveLocalY(notificationDropDownGO, newUIPosY, 0.4f).setOnComplete(delegate ()
                {
                    LeanTween.delayedCall(0.6f, delegate ()
                    {
                        // Unity's overloaded null check makes destroyed objects compare as null,
                        // so the return slide and close are skipped if the banner was closed
                        // early.
                        if (notificationScene != null && notificationDropDownGO != null)
                        {
                            LeanTween.moveLocalY(notificationDropDownGO, uiPos.y, 0.4f).setOnComplete(delegate ()
                            {
                                if (notificationScene != null)
                                    notificationScene.CloseDialog();
                            });
                        }
                    });
                });
            }
        }

        #region SOCIAL MEDIA

        public void ShowFBLoginErrorDialog(object inObject)
        {
        }

        /// <summary>
        /// Opens the like dialog only when none is open. Each time it opens, it sends a like-us
        /// impression event and raises the stored show count by one, for example from 2 to 3.
        /// </summary>
        public void ShowFBLikeDialog()
        {            
            FBLikeDialog likePopup = (FBLikeDialog)SceneHandler.Instance().GetDialogScene((ushort)SceneHandler.SceneType.FBLikeDialog);
            if (likePopup == null)
            {
                likePopup = SCDialogManager.Instance.LoadDialogFor<FBLikeDialog>((ushort)SceneHandler.SceneType.FBLikeDialog, 45);
                SCDialogManager.Instance.SetupAndShowDialog(likePopup, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
                
                SCEventManager.Instance.SendLikeUsImpressions(SCEventNames.SHARE_MEDIA_FACEBOOK);
                int currentCount = SCUserDetailsManager.Instance.GetFBLikeDialogShowCount();
                currentCount++;
                SCUserDetailsManager.Instance.SetFBLikeDialogShowCount(currentCount);
            }
        }

        #endregion
    }
}
