/*
 * Shows the catering dialogs, closes fixed sets of dialog scenes, and plays the fly-to-top-menu
 * animations for cash, coins, XP, the VIP crown and chef hats. Each catering Show method looks up
 * an open dialog scene by id through SceneHandler. When none is open, it loads one through
 * SCDialogManager, configures it and shows it; otherwise it only makes the existing one visible.
 * Each collection flight builds a UI GameObject on the current canvas with an icon and a "+N"
 * label, stores its value in an InfoHolder, and tweens it along a bezier path to its top-menu
 * target. Its completion handler credits the value, destroys the object and then runs any caller
 * callback. The cash and XP flights set mDontHandleTouch to true, and XpMoveAnimationDidComplete
 * sets it back to false.
 */
using System;
using System.Collections.Generic;

using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public partial class UserInterfaceScene : MonoBehaviour
    {
        //CATERING PHASE II

        #region Catering Dialog Animations

        public void ShowCateringHelpAlertDialog( int inTruckId, int inRecipeId )
        {
            // A non-null result means dialog 15061 is already open, and the reuse branch below
            // keeps it as it is.
            CateringHelpAlertDialog lCateringHelpAlertDialog = (CateringHelpAlertDialog)SceneHandler.Instance().GetDialogScene(15061);

            if (lCateringHelpAlertDialog == null)
            {
                lCateringHelpAlertDialog = SCDialogManager.Instance.LoadDialogFor<CateringHelpAlertDialog>(15061, 77);
                // The truck and recipe are set before SetupAndShowDialog, so the dialog has its
                // data when it is set up and shown. This happens only on first creation; an
                // already open dialog keeps the truck and recipe it was given earlier.
                lCateringHelpAlertDialog.SetRecipeId(inTruckId, inRecipeId);

                SCDialogManager.Instance.SetupAndShowDialog(lCateringHelpAlertDialog, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            }
            else
            {
                // Reuse path: the open instance is made visible again, and nothing is reloaded or
                // reconfigured.
                lCateringHelpAlertDialog.gameObject.SetIsVisible(true);
            }
        }

        /// <summary>
        /// Follows the same lookup, load-or-reveal pattern as the help alert but takes no data, so
        /// an open instance needs no refresh.
        /// </summary>
        public void ShowCateringExtendTimeDialog()
        {
            CateringExtendTimeDialog lCateringExtendTimeDialog = (CateringExtendTimeDialog)SceneHandler.Instance().GetDialogScene(15063);

            if (lCateringExtendTimeDialog == null)
            {
                lCateringExtendTimeDialog = SCDialogManager.Instance.LoadDialogFor<CateringExtendTimeDialog>(15063, 77);

                SCDialogManager.Instance.SetupAndShowDialog(lCateringExtendTimeDialog, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            }
            else
            {
                lCateringExtendTimeDialog.gameObject.SetIsVisible(true);
            }
        }

        /// <summary>
        /// Same lookup, load-or-reveal pattern for dialog 15064, with no data to pass in.
        /// </summary>
        public void ShowCateringCancelEventDialog()
        {
            CateringCancelEventDialog lCateringCancelEventDialog = (CateringCancelEventDialog)SceneHandler.Instance().GetDialogScene(15064);

            if (lCateringCancelEventDialog == null)
            {
                lCateringCancelEventDialog = SCDialogManager.Instance.LoadDialogFor<CateringCancelEventDialog>(15064, 77);

                SCDialogManager.Instance.SetupAndShowDialog(lCateringCancelEventDialog, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            }
            else
            {
                lCateringCancelEventDialog.gameObject.SetIsVisible(true);
            }
        }

        /// <summary>
        /// Reward values are handed to the scene only when it is first created. If the scene with
        /// id 15062 is already open, the values passed in this call are ignored and the earlier
        /// ones stay on screen.
        /// </summary>
        public void ShowCateringCollectionScene(int inCoinVal, int inXpVal, int inChefHatsId, int inChefHatsVal, int inTruckId)
        {
            CateringCollectionScene lCateringCollectionScene = (CateringCollectionScene)SceneHandler.Instance().GetDialogScene(15062);

            if (lCateringCollectionScene == null)
            {
                lCateringCollectionScene = SCDialogManager.Instance.LoadDialogFor<CateringCollectionScene>(15062, 77);
                // All five values go in through one call before the scene is set up and shown.
                lCateringCollectionScene.SetCoinAndXpValue(inCoinVal, inXpVal, inChefHatsId, inChefHatsVal, inTruckId);

                SCDialogManager.Instance.SetupAndShowDialog(lCateringCollectionScene, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            }
            else
            {
                lCateringCollectionScene.gameObject.SetIsVisible(true);
            }
        }

        /// <summary>
        /// Only the truck id is passed, and only on first creation; a visible instance keeps its
        /// earlier truck.
        /// </summary>
        public void ShowCateringBonusCollectionScene(int inTruckId)
        {
            CateringBonusCollectionDialog lCateringBonusCollectionDialog = (CateringBonusCollectionDialog)SceneHandler.Instance().GetDialogScene(15161);

            if (lCateringBonusCollectionDialog == null)
            {
                lCateringBonusCollectionDialog = SCDialogManager.Instance.LoadDialogFor<CateringBonusCollectionDialog>(15161, 77);
                lCateringBonusCollectionDialog.SetTruckId(inTruckId);

                SCDialogManager.Instance.SetupAndShowDialog(lCateringBonusCollectionDialog, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            }
            else
            {
                lCateringBonusCollectionDialog.gameObject.SetIsVisible(true);
            }
        }

        /// <summary>
        /// Coin, XP, per-container coin and recipe values reach the scene only when it is newly
        /// loaded, as with the other catering dialogs.
        /// </summary>
        public void ShowCateringContainerCollectionScene(int inCoinVal, int inXpVal, int coinPerContainer, int recipeId)
        {
            CateringContainerCollectScene lCateringContainerCollectScene = (CateringContainerCollectScene)SceneHandler.Instance().GetDialogScene(15067);

            if (lCateringContainerCollectScene == null)
            {
                lCateringContainerCollectScene = SCDialogManager.Instance.LoadDialogFor<CateringContainerCollectScene>(15067, 77);
                lCateringContainerCollectScene.SetCoinAndXpValue(inCoinVal, inXpVal, coinPerContainer, recipeId);

                SCDialogManager.Instance.SetupAndShowDialog(lCateringContainerCollectScene, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            }
            else
            {
                lCateringContainerCollectScene.gameObject.SetIsVisible(true);
            }
        }

        /// <summary>
        /// Closes a fixed list of dialog scene ids one after another and then asks
        /// SCPoolPartyManager to hide its own active dialogs. Adding a dialog to this sweep means
        /// adding its id here.
        /// </summary>
        public void HideActiveUIDialogs()
        {
            SceneHandler.Instance().CloseDialogScene(15019);
            SceneHandler.Instance().CloseDialogScene(15020);
            SceneHandler.Instance().CloseDialogScene(15021);
            SceneHandler.Instance().CloseDialogScene(22001);
            SceneHandler.Instance().CloseDialogScene(22011);

            //Catering phase II
            SceneHandler.Instance().CloseDialogScene(15073);
            SceneHandler.Instance().CloseDialogScene(15044);

            SceneHandler.Instance().CloseDialogScene(15074);

            SceneHandler.Instance().CloseDialogScene(15050);  //GF profile scene.

            SceneHandler.Instance().CloseDialogScene(15059);    // Merge animation popup

            SceneHandler.Instance().CloseDialogScene(15086);    // Outfit tutorial popup

			SCPoolPartyManager.Instance.HideActiveUIDialogs();
        }

        /// <summary>
        /// Closes a second fixed list of dialog ids, including the closet dialogs. It does not call
        /// into SCPoolPartyManager.
        /// </summary>
        public void HideBigUiDialogs()
        {
            SceneHandler.Instance().CloseDialogScene(15017);
            SceneHandler.Instance().CloseDialogScene(15018);
            SceneHandler.Instance().CloseDialogScene(15012);
            SceneHandler.Instance().CloseDialogScene(15014);
            SceneHandler.Instance().CloseDialogScene(15016);

            // Catering Phase 2
            SceneHandler.Instance().CloseDialogScene(15013);
            SceneHandler.Instance().CloseDialogScene(15015);


            //Closet Dialog stuff
            SceneHandler.Instance().CloseDialogScene(17000);
            SceneHandler.Instance().CloseDialogScene(17301);
            SceneHandler.Instance().CloseDialogScene(17302);
            SceneHandler.Instance().CloseDialogScene(17303);
        }
        #endregion

        /// <summary>
        /// A null element is ignored. Otherwise the "guide/attribute_bounce" guide animation is
        /// loaded onto the element, as in the bounce after chef hats are added.
        /// </summary>
        public void ShowCollectionAnimation(GameObject inEle)
        {
            if (inEle != null)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(inEle, "guide/attribute_bounce", false, null);
            }
        }

        /// <summary>
        /// Clones mAmAttributeConsumedRightGORef under inObj, fits it to inObj's rect, writes "-"
        /// plus inText, then plays a pop, a fall and a fade. The fade's completion destroys the
        /// clone. inObj must carry a RectTransform, because its rect drives the fit.
        /// </summary>
        public void ShowDeductionAnimation(GameObject inObj, string inIconPath, string inText)
        {
            GameObject lCloneConsumedAttribute = (GameObject)UnityEngine.Object.Instantiate(mAmAttributeConsumedRightGORef);
            inObj.AddChild(lCloneConsumedAttribute);
            ConsumedAttribute lAttribObj = lCloneConsumedAttribute.GetComponent<ConsumedAttribute>();

            RectTransform lParentRect = inObj.GetComponent<RectTransform>();
            RectTransform lAttribTrans = lCloneConsumedAttribute.GetComponent<RectTransform>();

            // Set image
            UIUtilities.FillImage(lAttribObj.mAttributeImage, inIconPath);

            // Adjust the size of the textf
            Vector3 lRatio = new Vector3(lParentRect.rect.width / lAttribTrans.rect.width, lParentRect.rect.height / lAttribTrans.rect.height, 1);

            // Both axes take the smaller ratio, so the clone scales uniformly and fits inside the
            // parent. Example: a 100x50 parent over a 200x200 clone gives ratios (0.5, 0.25), and
            // both become 0.25.
            if (lRatio.x < lRatio.y)
            {
                lRatio.y = lRatio.x;
            }
            else
            {
                lRatio.x = lRatio.y;
            }
            
            // Only on iPhone X and only for the chef hats button, the fitted ratio is replaced
            // with fixed scales and the clone is shifted left. Retina gets (2, 0.5) and -120;
            // otherwise (1, 0.5) and -43.
            if (SCUtilities.IsDeviceIPhoneX() && inObj == mSCChefHatsButton.gameObject)
            {
                Vector3 lLocal = lAttribTrans.localPosition;

                if (SCDeviceManager.Instance.IsRetina())
                {
                    lRatio = new Vector3(2f, 0.5f, 1f);
                    lLocal.x -= 120;
                }
                else
                {
                    lRatio = new Vector3(1f, 0.5f, 1f);
                    lLocal.x -= 43;
                }

                lAttribTrans.localPosition = lLocal;
            }

            // lAttribObj is a component on the clone, so this scales the clone root that was just
            // fitted.
            lAttribObj.transform.localScale = lRatio;

            // Set text
            SCTextConfigManager.Instance().ApplyTextToTextComponent(lAttribObj.mConsumedText, "r_deduction_score", false, false);
            lAttribObj.mConsumedText.SetText("-" + inText);

            // The image grows to 1.33 in 0.22s and then tweens to 0.7518797 in 0.23s. Both targets
            // are absolute scales, and 0.7518797 is 1/1.33.
            LeanTween.scale(lAttribObj.mAttributeImage.gameObject, new Vector3(1.33f, 1.33f, 1f), 0.22f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
            {
                LeanTween.scale(lAttribObj.mAttributeImage.gameObject, new Vector3(0.7518797f, 0.7518797f, 1f), 0.23f).setEase(LeanTweenType.easeOutQuad);
            });

            // The clone drops by 110 scaled UI units. The drop starts at 0.44s and runs for 1.4s,
            // so it ends at 1.84s.
            LeanTween.moveLocalY(lCloneConsumedAttribute, lCloneConsumedAttribute.transform.localPosition.y - SCUtilities.GetUIScaledY(110), 1.4f).setDelay(0.44f).setEase(LeanTweenType.easeOutCubic);

            // The fade starts at 1.2s and ends at 2.0s, after the drop has finished. Its
            // completion is what destroys the clone, so nothing else needs to clean it up.
            LeanTween.alpha(lAttribTrans, 0f, 0.8f).setDelay(1.2f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
            {
                DeductionAnimationDidEnd(lAttribTrans.gameObject);
            });
        }

        /// <summary>
        /// Expects a GameObject boxed as object; the cast throws for anything else.
        /// </summary>
        public void DeductionAnimationDidEnd(System.Object inEle)
        {
            GameObject lAttribObj = (GameObject) inEle;

            // Destroy the attribute
            UnityEngine.Object.Destroy(lAttribObj);
        }

        // Cash
        public void ShowCashCollectingAnimation(CRect inCashFrame, int inCashVal)
        {
            // Converts the frame to a canvas position and starts the flight with no end callback.
            Vector3 lCash = SCUtilities.GetOnCanvasPositionForCRect(inCashFrame);

            ShowCashCollectingAnimation(lCash, inCashVal);
        }

        public void ShowCashCollectingAnimation(Vector3 inCashPosition, int inCashVal, CSelector inAnimationEndCallback = null)
        {
            // The icon is 82x82 on iPad and 42x42 on every other device. The label size and offset
            // below derive from this size.
            Vector2 newCashObjSize = new Vector2(82, 82);

            if (!SCUtilities.IsDeviceIPad())
            {
                newCashObjSize.x = 42;
                newCashObjSize.y = 42;
            }

            Vector3 tubCashPos = inCashPosition;

            GameObject newCashObj = new GameObject("cash");
            newCashObj.layer = LayerMask.NameToLayer("UI");

            Vector3 localPos = tubCashPos;

            // Setup parent
            newCashObj.transform.SetParent(SCUtilities.GetCurrentUICanvasObject().transform);

            RectTransform cashRectTransform = newCashObj.AddComponent<RectTransform>();
            // SetParent keeps the world position by default, so local position and scale are reset
            // to the canvas origin and unit scale. The anchored position is applied afterwards.
            newCashObj.transform.localPosition = Vector3.zero;
            newCashObj.transform.localScale = Vector3.one; 

            cashRectTransform.sizeDelta = newCashObjSize;
            // The icon starts at inCashPosition, taken as a position on the canvas; the tween's
            // start point is then read from the transform.
            cashRectTransform.anchoredPosition = localPos;

            // Add button graphic
            Image cashImage = newCashObj.AddComponent<Image>();
            // The cash icon fills the flying object's Image; the "+N" label is added as a child
            // below.
            UIUtilities.FillImage(cashImage, "assets/images/ui_graphics/gameplay_scene/cash_icon.png");

            GameObject xpTextObj = new GameObject("xptext");
            RectTransform xpTextRect = xpTextObj.AddComponent<RectTransform>();
            xpTextObj.transform.SetParent(newCashObj.transform);
            xpTextObj.transform.localPosition = Vector3.zero;
            xpTextObj.transform.localScale = Vector3.one;
            xpTextObj.layer = LayerMask.NameToLayer("UI");

            Text lTextTemp = xpTextObj.AddComponent<Text>();

            // The label sits right of and below the icon's centre. For 42x42 that is (21+10.5,
            // -(21+5.25)) = (31.5, -26.25); for 82x82 it is (61.5, -51.25).
            Vector2 txtPos = new Vector2(newCashObjSize.x / 2 + newCashObjSize.x / 4, -(newCashObjSize.y / 2 + newCashObjSize.y / 8));

            xpTextRect.anchoredPosition = txtPos;

            // The label box is 1.3 times the icon width and half its height: 54.6x21 for a 42
            // icon.
            Vector2 txtSize = new Vector2(newCashObjSize.x * 1.3f, newCashObjSize.y / 2);
            
            xpTextRect.sizeDelta = txtSize;
            
            // Apply "Top Menu Cash" user details text label
            SCTextConfigManager.Instance().ApplyTextToTextComponent(lTextTemp, "top_menu_cash");
            // The font size is taken from what the "top_menu_cash" config just applied, plus 2.
            SCTextConfigManager.Instance().SetFontWithSize(lTextTemp, "Helvetica-Bold", (UInt32)(lTextTemp.fontSize + 2));
            // "n0" adds group separators and no decimals in the current culture. Under an English
            // culture, 12500 becomes "+12,500".
            lTextTemp.SetText(string.Format("+{0:n0}", inCashVal));

            // The InfoHolder carries the amount to CashMoveAnimationDidComplete, which reads it
            // back after the flight.
            InfoHolder infoHolder = newCashObj.AddComponent<InfoHolder>();
            // Raised here at the start of the cash flight. In the code shown, it is set back to
            // false only by the XP flight's completion handler.
            mDontHandleTouch = true;

            infoHolder.SetInfo(inCashVal);
            
            GameObject destObj = SceneHandler.Instance().mTopMenu.mCashIconImage;

            // Flight time grows linearly with the world distance to the top-menu cash icon, so a
            // start point twice as far away takes twice as long.
            float timeToMove = Vector3.Distance(newCashObj.transform.position, destObj.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;

            // On arrival the cash is credited and the object destroyed before the caller's
            // callback runs. A callback therefore sees the updated top menu.
            UIUtilities.ShowBezierMove(newCashObj.transform, newCashObj.transform.position, destObj.transform.position, timeToMove, LeanTweenType.easeInOutCubic, () =>
            {
                CashMoveAnimationDidComplete(newCashObj);

                if (inAnimationEndCallback != null)
                {
                    inAnimationEndCallback();
                }
            }, 0.5f);
        }

        /// <summary>
        /// Reads the amount stored on the flying object. If there is no InfoHolder, the top menu is
        /// not updated, but the object is still destroyed.
        /// </summary>
        public void CashMoveAnimationDidComplete(System.Object inElement)
        {
            GameObject lCashObj = (GameObject)inElement;

            InfoHolder lObjInfoHolder = lCashObj.GetComponent<InfoHolder>();

            if (lObjInfoHolder != null)
            {
                // The unboxing cast needs the stored info to be an int, as the cash flight stores
                // it.
                int lObjCashVal = (int)lObjInfoHolder.GetInfo();

                // Update the cash value of the user
                UpdateTopMenuCash(1, lObjCashVal);
            }

            UnityEngine.Object.Destroy(lCashObj);
        }

        // Coins
        public void ShowCoinsCollectingAnimation(CRect inCoinFrame, int inCoinVal)
        {
            // Frame-based callers are treated as terrain sources, so the canvas position is
            // applied as an anchored position.
            Vector3 lCoins = SCUtilities.GetOnCanvasPositionForCRect(inCoinFrame);

            ShowCoinsCollectingAnimation(lCoins, inCoinVal, true);
        }

        /// <summary>
        /// Like the cash flight, which always takes its position on the canvas. isFromTerrain treats
        /// inCoinPosition as an anchored canvas position; otherwise it is a world position.
        /// </summary>
        public void ShowCoinsCollectingAnimation(Vector3 inCoinPosition, int inCoinVal, bool isFromTerrain = false, CSelector inAnimationEndCallback = null)
        {
            Vector2 newCoinObjSize = new Vector2(82, 82);

            if (!SCUtilities.IsDeviceIPad())
            {
                newCoinObjSize.x = 42;
                newCoinObjSize.y = 42;
            }

            GameObject newCoinObj = new GameObject("coin");
            newCoinObj.layer = LayerMask.NameToLayer("UI");

            // The z value is dropped; only x and y are used for the anchored position.
            Vector2 localPos = new Vector2(inCoinPosition.x, inCoinPosition.y);
            // Setup parent
            newCoinObj.transform.SetParent(SCUtilities.GetCurrentUICanvasObject().transform);

            RectTransform coinRectTransform = newCoinObj.AddComponent<RectTransform>();
            // The canvas origin and unit scale are reset after parenting, before the anchored or
            // world position below is applied.
            newCoinObj.transform.localPosition = Vector3.zero;
            newCoinObj.transform.localScale = Vector3.one;

            coinRectTransform.sizeDelta = newCoinObjSize;

            // For terrain sources the point is an anchored position on the canvas. Otherwise
            // inCoinPosition is written as a world position.
            if (isFromTerrain)
                coinRectTransform.anchoredPosition = localPos;
            else
                newCoinObj.transform.position = inCoinPosition;

            // Add button graphic
            Image coinImage = newCoinObj.AddComponent<Image>();
            UIUtilities.FillImage(coinImage, "assets/images/ui_graphics/gameplay_scene/coin_icon.png");

            GameObject xpTextObj = new GameObject("cointext");
            RectTransform xpTextRect = xpTextObj.AddComponent<RectTransform>();
            xpTextObj.transform.SetParent(newCoinObj.transform);
            xpTextObj.transform.localPosition = Vector3.zero;
            xpTextObj.transform.localScale = Vector3.one;
            xpTextObj.layer = LayerMask.NameToLayer("UI");

            Text lTextTemp = xpTextObj.AddComponent<Text>();

            // Same label offset as the cash flight: (31.5, -26.25) for a 42x42 icon.
            Vector2 txtPos = new Vector2(newCoinObjSize.x / 2 + newCoinObjSize.x / 4, -(newCoinObjSize.y / 2 + newCoinObjSize.y / 8));

            xpTextRect.anchoredPosition = txtPos;

            Vector2 txtSize = new Vector2(newCoinObjSize.x * 1.3f, newCoinObjSize.y / 2);

            xpTextRect.sizeDelta = txtSize;

            // Apply "Top Menu Coin" user details text label
            SCTextConfigManager.Instance().ApplyTextToTextComponent(lTextTemp, "top_menu_coin");
            // Unlike the cash and XP labels, the coin label keeps the configured font size without
            // adding 2. The coin flight also leaves mDontHandleTouch unchanged.
            SCTextConfigManager.Instance().SetFontWithSize(lTextTemp, "Helvetica-Bold", (UInt32)(lTextTemp.fontSize));
            lTextTemp.SetText(string.Format("+{0:n0}", inCoinVal));

            InfoHolder infoHolder = newCoinObj.AddComponent<InfoHolder>();

            infoHolder.SetInfo(inCoinVal);

            // The coins fly to the top-menu coin icon, so the duration below depends on how far
            // that icon is from the start.
            GameObject destObj = SceneHandler.Instance().mTopMenu.mCoinIconImage;

            float timeToMove = Vector3.Distance(newCoinObj.transform.position, destObj.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;

            // On arrival the coins are credited and the object destroyed, then the optional
            // callback runs.
            UIUtilities.ShowBezierMove(newCoinObj.transform, newCoinObj.transform.position, destObj.transform.position, timeToMove, LeanTweenType.easeInOutCubic, () =>
            {
                CoinsMoveAnimationDidComplete(newCoinObj);

                if(inAnimationEndCallback != null)
                {
                    inAnimationEndCallback();
                }
            }, 0.5f);
        }

        // VIP
        public void ShowVIPCrownBeizerAnimation( CSelector inAnimationEndCallback = null)
        {
            // The crown is kept in the mVipCrownImage field, not a local, because
            // VIPCrownMoveCompleted destroys it through that field.
            mVipCrownImage = new GameObject("vipCrownImage");
            mVipCrownImage.layer = LayerMask.NameToLayer("UI");

            mVipCrownImage.transform.SetParent(SCUtilities.GetCurrentUICanvasObject().transform);
            RectTransform vipCrownRectTransform = mVipCrownImage.AddComponent<RectTransform>();
            mVipCrownImage.transform.localPosition = Vector3.zero;
            mVipCrownImage.transform.localScale = Vector3.one;

            // The crown is 50x50 on iPad and 30x30 elsewhere.
            if (SCUtilities.IsDeviceIPad())
            {
                vipCrownRectTransform.sizeDelta = new Vector2(50, 50);
            }
            else
            {
                vipCrownRectTransform.sizeDelta = new Vector2(30, 30);
            }

            Image vipCrownImage = mVipCrownImage.AddComponent<Image>();
            vipCrownImage.SetGraphics("assets/images/ui_graphics/vip_system/vip_diamond_icon");

            // Duration and path run between the two crown holders, not from the new image's own
            // position. The image has no position until the first tween update.
            float timeToMove = Vector3.Distance(mVIPOriginalCrownHolder.transform.position, mVIPCrownHolder.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;

            
            Vector3[] bezierCurve = UIUtilities.GetBezierPath(mVIPOriginalCrownHolder.transform.position, mVIPCrownHolder.transform.position);
            LTBezierPath ltPath = new LTBezierPath(bezierCurve);
            ltPath.orientToPath2d = true;
            
            // A 0 to 1 value tween drives the flight. Each update places the crown at that
            // fraction of the bezier path, so the first update (delta 0) puts it at the path's
            // start.
            LTDescr descr = LeanTween.value(0, 1, timeToMove).setEase(LeanTweenType.easeInQuad).setOnUpdate((float delta) => {
                mVipCrownImage.transform.position = ltPath.point(delta);
            });

            // VIPCrownMoveCompleted always runs when the flight ends, followed by the passed
            // callback when one is supplied.
            descr.setOnComplete(() =>
            {
                VIPCrownMoveCompleted();

                if (inAnimationEndCallback != null)
                {
                    inAnimationEndCallback();
                }
            });
        }

        /// <summary>
        /// Coin counterpart of CashMoveAnimationDidComplete: credits the stored amount if an
        /// InfoHolder is present, then destroys the object in every case.
        /// </summary>
        public void CoinsMoveAnimationDidComplete(System.Object inElement)
        {
            GameObject lCoinsObj = (GameObject)inElement;

            InfoHolder lObjInfoHolder = lCoinsObj.GetComponent<InfoHolder>();

            if (lObjInfoHolder != null)
            {
                // The stored info must be a boxed int for this cast, as the coin flight stores it.
                int lObjCoinVal = (int)lObjInfoHolder.GetInfo();

                // Update the coin value of the user
                UpdateTopMenuCoin(1, lObjCoinVal);
            }

            UnityEngine.Object.Destroy(lCoinsObj);
        }

        /// <summary>
        /// Both crown holders are moved under mVIPStatusButton, and the flying image referenced by
        /// mVipCrownImage is destroyed.
        /// </summary>
        public void VIPCrownMoveCompleted()
        {
            mVIPCrownHolder.transform.SetParent(mVIPStatusButton.transform);
            mVIPOriginalCrownHolder.transform.SetParent(mVIPStatusButton.transform);

            UnityEngine.Object.Destroy(mVipCrownImage);
        }
        // XP
        public void ShowXpCollectingAnimation(Vector3 inXPPos, int inXpVal, bool inShouldPopup = false, float starDelay = 0, bool isFromTerrain = false, CSelector inAnimationEndSelector = null)
        {
            Vector2 newXPObjSize = new Vector2(82, 82);

            if (!SCUtilities.IsDeviceIPad())
            {
                newXPObjSize.x = 42;
                newXPObjSize.y = 42;
            }

            GameObject newXPObj = new GameObject("xp");
            newXPObj.layer = LayerMask.NameToLayer("UI");

            // The z value is dropped and set to 0 for the anchored position.
            Vector3 localPos = new Vector3(inXPPos.x, inXPPos.y);
            // Setup parent
            newXPObj.transform.SetParent(SCUtilities.GetCurrentUICanvasObject().transform);

            RectTransform buttonRectTransform = newXPObj.AddComponent<RectTransform>();
            newXPObj.transform.localPosition = Vector3.zero;
            newXPObj.transform.localScale = Vector3.one;

            buttonRectTransform.sizeDelta = newXPObjSize;

            // As in the coin flight, terrain positions are anchored canvas positions and other
            // positions are world positions.
            if (isFromTerrain)
                buttonRectTransform.anchoredPosition = localPos;
            else
                newXPObj.transform.position = inXPPos;

            // Add button graphic
            Image buttonImage = newXPObj.AddComponent<Image>();
            UIUtilities.FillImage(buttonImage, "assets/images/ui_graphics/gameplay_scene/xp_icon.png");

            GameObject xpTextObj = new GameObject("xptext");
            RectTransform xpTextRect = xpTextObj.AddComponent<RectTransform>();
            xpTextObj.transform.SetParent(newXPObj.transform);
            xpTextObj.transform.localPosition = Vector3.zero;
            xpTextObj.transform.localScale = Vector3.one;
            xpTextObj.layer = LayerMask.NameToLayer("UI");

            Text lTextTemp = xpTextObj.AddComponent<Text>();

            // The XP label sits at (half width, minus half height) from the icon centre: (21, -21)
            // for a 42x42 icon. This differs from the cash and coin offsets.
            Vector2 txtPos = new Vector2(newXPObjSize.x / 2, -(newXPObjSize.y/2));

            xpTextRect.anchoredPosition = txtPos;

            Vector2 txtSize = new Vector2(newXPObjSize.x * 1.3f, newXPObjSize.y / 2);
            
            xpTextRect.sizeDelta = txtSize;
            
            // Apply "Top Menu XP" user details text label
            SCTextConfigManager.Instance().ApplyTextToTextComponent(lTextTemp, "top_menu_xp");
            SCTextConfigManager.Instance().SetFontWithSize( lTextTemp, "Helvetica-Bold", (UInt32)(lTextTemp.fontSize + 2));
            lTextTemp.SetText(string.Format("+{0:n0}", inXpVal));

            InfoHolder infoHolder = newXPObj.AddComponent<InfoHolder>();
            // Touch handling is suppressed for the flight and restored in
            // XpMoveAnimationDidComplete.
            mDontHandleTouch = true;

            // The XP amount is stored on the object, but XpMoveAnimationDidComplete does not read
            // it.
            infoHolder.SetInfo(inXpVal);
            


            // The XP flies to the level text base in the top menu.
            GameObject destObj = SceneHandler.Instance().mTopMenu.mLevelTextBase.gameObject;

            float timeToMove = Vector3.Distance(newXPObj.transform.position, destObj.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
            
            // Terrain flights are shortened by a quarter: a 2.0s flight becomes 1.5s.
            if (isFromTerrain)
            {
                timeToMove *= .75f;
            }

            UInt32 lOldLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            // If asked to popup, popup
            if (inShouldPopup)
            {
                // In popup mode the icon starts at 0.3 scale and grows to full size over 0.2s
                // after starDelay. Only when that scale tween completes does the bezier flight
                // begin.
                newXPObj.transform.localScale = new Vector3(0.3f, 0.3f, 1);
                var descr = LeanTween.scale(newXPObj, Vector3.one, 0.2f).setDelay(starDelay).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
                {
                    UIUtilities.ShowBezierMove(newXPObj.transform, newXPObj.transform.position, destObj.transform.position, timeToMove, LeanTweenType.easeInOutCubic, () =>
                    {
                        XpMoveAnimationDidComplete(newXPObj, inAnimationEndSelector);
                    }, 0.5f);
                });
                // With a positive delay, the icon sits almost transparent (alpha 0.03) while it
                // waits. The scale tween's start handler restores full alpha. With no delay, the
                // alpha is left untouched.
                if (starDelay > 0)
                {
                    newXPObj.SetAlpha(0.03f);
                    descr.setOnStart(() =>
                    {
                        XpMoveAnimationStarted(newXPObj);
                    });
                }
            }
            else
            {
                // Without popup, the flight starts at once at full scale.
                UIUtilities.ShowBezierMove(newXPObj.transform, newXPObj.transform.position, destObj.transform.position, timeToMove, LeanTweenType.easeInOutCubic, () =>
                {
                    XpMoveAnimationDidComplete(newXPObj, inAnimationEndSelector);
                }, 0.5f);
            }
        }

        /// <summary>
        /// Frame-based XP flights are treated as terrain sources, so they get the shorter flight
        /// time, and they have no end callback.
        /// </summary>
        public void ShowXpCollectingAnimation(CRect inXpFrame, int inXpVal, bool inShouldPopup = false,  float starDelay = 0 )
        {
            Vector3 lXp = SCUtilities.GetOnCanvasPositionForCRect(inXpFrame);

            ShowXpCollectingAnimation(lXp, inXpVal, inShouldPopup, starDelay, true);
        }

        /// <summary>
        /// Called from the popup scale tween's start, so a delayed XP icon appears at full opacity
        /// when its tween begins.
        /// </summary>
        public void XpMoveAnimationStarted(System.Object inElement)
        {
            GameObject xpObj = (GameObject)inElement;
            xpObj.SetAlpha(1);
        }

        /// <summary>
        /// The caller's selector runs first. Then touch handling is re-enabled, a level-up check
        /// runs and the object is destroyed. A selector therefore runs before CheckForLevelUp.
        /// </summary>
        public void XpMoveAnimationDidComplete(System.Object inElement, CSelector inEndAnimationSelector = null)
        {
            if(inEndAnimationSelector != null)
            {
                inEndAnimationSelector();
            }

            mDontHandleTouch = false;
            GameObject lXpObj = (GameObject)inElement;
            SCUserDetailsManager.Instance.CheckForLevelUp();
            UnityEngine.Object.Destroy(lXpObj);
        }


        // Stars or Chef Hats
        public void ShowChefHatsUpdateAnimation(int inOperation, int inChefHatsId, int inVal )
        {
            // Operation 1 adds inVal to the hat count and bounces the chef hats button. Operation
            // 2 subtracts it and may show a deduction label; any other value changes nothing.
            // Example: 5 hats, operation 2, value 3 leaves 2 and shows "-3".
            ChefHatsPanel chefHatsPanel = mChefHatsPanel;

            if (chefHatsPanel != null)
            {
                if (inOperation == 1)
                {
                    chefHatsPanel.SetChefHats(inChefHatsId, chefHatsPanel.GetChefHats(inChefHatsId) + inVal );
                    ShowCollectionAnimation(mSCChefHatsButton.gameObject);
                }
                else if (inOperation == 2)
                {
                    chefHatsPanel.SetChefHats(inChefHatsId, chefHatsPanel.GetChefHats(inChefHatsId) - inVal);

                    // The deduction label needs the hat's config for its icon path. Without config
                    // info or a premium icon object, the count still drops but no label is shown.
                    SCChefHatsInfo lCascBasicInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(inChefHatsId);

                    if (lCascBasicInfo != null && chefHatsPanel != null)
                    {
                        GameObject lPremiumIconObj = chefHatsPanel.m_HatsPanel.m_PremiumIcon;

                        if (lPremiumIconObj != null)
                        {
                            ShowDeductionAnimation(mSCChefHatsButton.gameObject, lCascBasicInfo.GetIconPath(), inVal.ToString() );
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Flies a chef hat icon to the chef hats button and adds it to the panel on arrival.
		/// Nothing is created when the hat id has no config info, and the callback is then never
		/// called.
		/// </summary>
		public void ShowChefHatsCollectionAnimation(Vector3 inChefHatsPos, Vector2 inChefHatSize, int inChefHatsId, int inVal, CSelector inAnimationEndCallback = null)
		{
            SCChefHatsInfo lCascBasicInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(inChefHatsId);

			if (lCascBasicInfo != null )
            {
				GameObject newChefHatObj = new GameObject("chefhat");
                newChefHatObj.layer = LayerMask.NameToLayer("UI");

                // Setup parent
                newChefHatObj.transform.SetParent(SCUtilities.GetCurrentUICanvasObject().transform);

                RectTransform chefhatRectTransform = newChefHatObj.AddComponent<RectTransform>();
                newChefHatObj.transform.localPosition = Vector3.zero;
                newChefHatObj.transform.localScale = Vector3.one;

                chefhatRectTransform.sizeDelta = inChefHatSize;

				// Vector3.zero means "no start position": the icon is left at the canvas origin it
				// was given above.
				if (inChefHatsPos != Vector3.zero)
                    newChefHatObj.transform.position = inChefHatsPos;

                // Add button graphic
                Image buttonImage = newChefHatObj.AddComponent<Image>();

				UIUtilities.FillImage(buttonImage, lCascBasicInfo.GetIconPath());


				// The "+N" label is added only for positive values. A zero or negative value flies
				// just the icon, but its value is still stored and applied on arrival.
				if (inVal > 0)
				{
					GameObject chefhatTextObj = new GameObject("chefhat_count");
					RectTransform chefhatTextRect = chefhatTextObj.AddComponent<RectTransform>();
					chefhatTextObj.transform.SetParent(newChefHatObj.transform);
					chefhatTextObj.transform.localPosition = Vector3.zero;
					chefhatTextObj.transform.localScale = Vector3.one;

					chefhatTextObj.layer = LayerMask.NameToLayer("UI");


					Text lTextTemp = chefhatTextObj.AddComponent<Text>();

					// Offset from the caller-supplied size: a 60x60 icon puts the label at (45,
					// -30).
					Vector2 txtPos = new Vector2(inChefHatSize.x / 2 + inChefHatSize.x / 4, -(inChefHatSize.y / 2));

					chefhatTextRect.anchoredPosition = txtPos;

					Vector2 txtSize = new Vector2(inChefHatSize.x * 1.3f, inChefHatSize.y / 2);

					chefhatTextRect.sizeDelta = txtSize;

					// Apply "Top Menu Goodies" user details text label
					SCTextConfigManager.Instance().ApplyTextToTextComponent(lTextTemp, "top_menu_goodies");
					SCTextConfigManager.Instance().SetFontWithSize(lTextTemp, "Helvetica-Bold", (UInt32)(lTextTemp.fontSize));
					lTextTemp.SetText(string.Format("+{0:n0}", inVal));
				}

                InfoHolder infoHolder = newChefHatObj.AddComponent<InfoHolder>();

				// The id and value are stored together, because the arrival handler needs both to
				// update the right hat count.
				KeyValuePair<int, int> lInfo = new KeyValuePair<int, int>( inChefHatsId, inVal );

                infoHolder.SetInfo(lInfo);

				GameObject destObj = mSCChefHatsButton.gameObject;

                float timeToMove = Vector3.Distance(newChefHatObj.transform.position, destObj.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;

                // The move runs directly on LeanTween along the bezier path, with a 0.5s delay
                // before it starts.
                LeanTween.move(newChefHatObj, UIUtilities.GetBezierPath(newChefHatObj.transform.position, destObj.transform.position), timeToMove).setEase(LeanTweenType.easeInOutCubic).setDelay(0.5f).setOnComplete(() =>
                {
                    ChefHatsCollectionMoveAnimationDidEnd(newChefHatObj);

                    if (inAnimationEndCallback != null)
                    {
                        inAnimationEndCallback();
                    }
                });
            }
        }

        /// <summary>
        /// Unpacks the (hat id, value) pair stored by the chef hat flight and replays it as an add
        /// (operation 1), which updates the count and bounces the button. The object is then
        /// destroyed either way.
        /// </summary>
        public void ChefHatsCollectionMoveAnimationDidEnd(System.Object inObject)
        {
            GameObject lAttributeObj = (GameObject)inObject;

            InfoHolder lObjInfoHolder = lAttributeObj.GetComponent<InfoHolder>();

			if (lObjInfoHolder != null)
			{
				// The cast needs the stored info to be the KeyValuePair<int,int> that
				// ShowChefHatsCollectionAnimation stores.
				var lAttribInfo = (KeyValuePair<int, int>)lObjInfoHolder.GetInfo();

				ShowChefHatsUpdateAnimation(1, lAttribInfo.Key, lAttribInfo.Value);
			}
                
            UnityEngine.Object.Destroy(lAttributeObj);
        }

        // Standard and premium chef hats
        public void ShowStandardAndPremiumChefHatCollectionAnimation(int inStdCnt, int inPremCnt, int inTutorialHatCollTag)
        {
            // Both entries are always added, standard first and then premium, even when a count is
            // zero.
            List<KeyValuePair<int, int>> lStdAndPremChefHats = new List<KeyValuePair<int, int>>();
            lStdAndPremChefHats.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdChefHatsStandard, inStdCnt));
            lStdAndPremChefHats.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdChefHatsPremium, inPremCnt));

            // The tutorial tag and the default dialog z-order are passed along with the two
            // entries.
            EntityCollectionDialog lEntityCollectionDialog = SceneHandler.Instance().ShowEntityCollectionDialog(lStdAndPremChefHats, inTutorialHatCollTag, SCDefaults.SC_DIALOG_DEFAULT_ZORDER);

            if (lEntityCollectionDialog != null)
            {
                // StandardAndPremiumChefHatCollectionDidFinish is registered as the dialog's
                // finish selector. Nothing is registered when no dialog comes back.
                lEntityCollectionDialog.SetCollectionDidFinishSelector(StandardAndPremiumChefHatCollectionDidFinish);
            }
        }
    }
}
