/*
 * Loads, shows and queues dialog scenes. LoadDialogFor creates a dialog or reuses one by tag
 * without showing it. SetupAndShowDialog attaches it under the UI canvas, sets its z order, and
 * then shows it at once (priority 0) or puts it in a priority queue. Update, called each frame
 * with the elapsed time, shows the entry that Peek returns, but only when nothing is showing, no
 * normal dialog is open and the 0.8-second gap after the last close has run out.
 * StartedShowingDialog and EndedHidingDialog are scene callbacks: they promote the queued dialog
 * from "showing" to "shown", then clear both, restart the gap and drop the dialog from the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace StarChef {
    /// <summary>
    /// Holds the show parameters captured at queue time, so Update can show the dialog later
    /// exactly as SetupAndShowDialog was asked to.
    /// </summary>
    public class SCDialogShowInfo{
        public Vector2 mShowStartPoint;
        public DialogScene mDialog;
        public int mDialogZOrder;
        public int mDisplayPriority;
        public bool mShouldAniamte;
        public bool mShouldAvoidTutorial;
    }
    /// <summary>
    /// Orders priorities as plain ascending integers; which end Peek returns depends on how
    /// PriorityQueue uses this comparer.
    /// </summary>
    public class SCDialogShowInfoCompare : IComparer<int>{

        int IComparer<int>.Compare(int info1, int info2){
            
            return info1.CompareTo(info2);

        }

    }

    public class SCDialogManager{

        /// <summary>
        /// The list and queue sizes are only initial capacities.
        /// </summary>
        public SCDialogManager(){
            mCurrentShownDialog = null;
            mCurrentShowingDialog = null;
            mNextDialogDispalyDelay = 0.0f;
            mNormalDialogs = new List<DialogScene>(3);
            mDialogQueue = new PriorityQueue<int, SCDialogShowInfo>(5, new SCDialogShowInfoCompare());

        }
        
        /// <summary>
        /// Resets the show state and empties the queue entry by entry without touching the dialog
        /// objects; it also clears the static mDialogList that every instance shares.
        /// </summary>
        public void DeleteInstance(){
            
            mCurrentShownDialog = null;
            mCurrentShowingDialog = null;
            mNextDialogDispalyDelay = 0.0f;
            mNormalDialogs.Clear();

            // Each pass removes the entry Peek returned, so Count falls by one each time and the
            // loop ends when the queue is empty.
            while (mDialogQueue.Count > 0) {
                // Find next scene to delete.
                KeyValuePair<int, SCDialogShowInfo> nextInfo = mDialogQueue.Peek();
                // Delete it.
                mDialogQueue.Remove(nextInfo);
                // We don't really want to destroy them as some of them may be just saved.
            }

            mDialogList.Clear();
            
        }
        
        public static SCDialogManager Instance {
            
            get{
                
                return instance;
                
            }
            
        }

        public SCUserInterfaceScene GetUserInterfaceScene()
        {
            return SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        }

        /// <summary>
        /// Only a dialog that Update started from the queue sets this; dialogs shown directly with
        /// priority 0 never do.
        /// </summary>
        public bool IsShowingAnyDialog()
        {
            bool returnValue = false;
            if (mCurrentShowingDialog != null) {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Unlike IsShowingAnyDialog, waiting queue entries also count.
        /// </summary>
        public bool IsShowingOrQueuedAnyDialog()
        {
            bool returnValue = false;
            if (mCurrentShowingDialog != null || mDialogQueue.Count > 0) {
                returnValue = true;
            }
            return returnValue;
        }

        public bool DoesDialogExists(int inTag)
        {
            bool ret = false;
            ret = SceneHandler.Instance().DoesDialogSceneExists(inTag);
            return ret;
        }

        /// <summary>
        /// Counts only the dialogs shown directly that were not tutorial dialogs and not tag 28004,
        /// because only those enter mNormalDialogs.
        /// </summary>
        public bool IsAnyDialogShowing()
        {
            return (mNormalDialogs.Count > 0);
        }
        
        /// <summary>
        /// Returns the scene already registered under inTag if there is one; otherwise it loads the
        /// prefab named after T, instantiates it, fetches the T component by that name, ensures a
        /// DialogInfo, stores z order and tag, and registers the scene under the tag. A null
        /// instantiation returns null.
        /// </summary>
        public T LoadDialogFor<T>(int inTag, int inZOrder = -1)where T : Component {
            float inZOrderVal = inZOrder; 
            string dialogType = typeof(T).Name;
            T dialogObj = SceneHandler.Instance().GetDialogScene<T>(inTag);
            if(dialogObj == null)
            {
                GameObject dialog = SceneHandler.Instance().LoadDialogScene(dialogType);
                GameObject obj = GameObject.Instantiate(dialog) as GameObject;
                
                if(obj != null)
                {
                    // The as-cast gives null when the component found by name is not a T, so the
                    // next line depends on the prefab carrying it.
                    dialogObj = obj.gameObject.GetComponent(dialogType) as T;
                    DialogScene dialogScene = dialogObj.gameObject.GetComponent<DialogScene>();
                    DialogInfo sceneInfo = dialogScene.GetComponent<DialogInfo>();
                    if(sceneInfo == null)
                    {
                        sceneInfo = dialogScene.gameObject.AddComponent<DialogInfo>();
                    }
                    sceneInfo.SetZOrder((int)inZOrderVal);
                    sceneInfo.SetTag(inTag);
                    
                    /////NOTE SETUP SCENE MOVED TO SHOW. THIS CLASS ONLY CREATES THE SCENE.
                    SceneHandler.Instance().AddScene(inTag,dialogScene);
                }

            } // END IF

            return dialogObj;
        }

        
        /// <summary>
        /// inLoadParam - 0x0001 - will enter "Show" state. Also, it will remain in this state until said otherwise.
        /// Otherwise, it will see through (render clear).
        /// </summary>
        /// <param name="inDlgScene">In dialog scene.</param>
        /// <param name="inLoadParam">In load parameter.</param>
        /// <param name="inStartPoint">In start point.</param>
        public void SetupAndShowDialog(DialogScene inDlgScene, int inZOrder, Vector2 inStartPoint, int inLoadParam = 1, int inShowPriority = 0, bool inShouldAvoidTutorial = false)
        {
        
            // Enables global animation playback before the dialog is parented, z-ordered, set up
            // and hidden; it stays hidden until ShowSceneFromPoint runs, either now or later from
            // Update.
            Neuron.CAnimationManager.PlayAllAnims = true;
            DialogInfo dInfo = inDlgScene.gameObject.GetComponent<DialogInfo>();

        //Add this scene
          GameObject parentCanvas = SCUtilities.GetCurrentUICanvasObject();
            GameObject_Ext.AddChild(parentCanvas, inDlgScene.gameObject);
            DialogInfo sceneInfo = inDlgScene.GetComponent<DialogInfo>();
            sceneInfo.SetZOrder(inZOrder);
            sceneInfo.ApplyZOrder();
            // After this dialog's own z order is applied, all dialog scenes are re-sorted so their
            // stacking reflects the new value.
            SceneHandler.Instance().UpdateDialogSceneZOrders();

            /////NOTE SETUP SCENE MOVED TO SHOW. SO, THE SCENE LOADED FROM RESOURCE CLASS ABOVE.
            inDlgScene.SetupScene();
            GameObject_Ext.SetIsVisible(inDlgScene.gameObject, false);


            // Only bit 0 of the load parameter counts: 1 animates, while 0 and 2 (2 & 1 = 0) do
            // not, so SC_DIALOG_LEVEL_UP_HOWTO_OPAQUE shows without animation.
            bool shouldAnimate = ((inLoadParam & 1) == 1);
            

            // Show it
            if (inShowPriority > 0) {
                // Queue it up
                SCDialogShowInfo showInfo = new SCDialogShowInfo();
                showInfo.mDialog = inDlgScene;
                showInfo.mDialogZOrder = inZOrder;
                showInfo.mDisplayPriority = inShowPriority;
                showInfo.mShouldAniamte = shouldAnimate;
                showInfo.mShowStartPoint = inStartPoint;
                showInfo.mShouldAvoidTutorial = inShouldAvoidTutorial;
                // The entry is keyed by its display priority, which the queue orders with
                // SCDialogShowInfoCompare.
                mDialogQueue.Add(new KeyValuePair<int, SCDialogShowInfo>(showInfo.mDisplayPriority, showInfo));
            } else { // No priority
                // Check if we need to add this scene to normal dialog or tutorial (unmanaged) dialog list.
                // Also exclude zeitgeist popup to leave behind.
                if ((!dInfo.isTutorialDialog) &&  (sceneInfo.GetTag() != 28004) ) {
                    // Dialogs left out of mNormalDialogs do not hold back the queue in Update, and
                    // IsAnyDialogShowing ignores them.
                    mNormalDialogs.Add(inDlgScene);
                } 
                // show dialog.
                inDlgScene.ShowSceneFromPoint(shouldAnimate, inStartPoint);
            }


            // Dialogs shown at once are tracked here; queued ones are added to mDialogList only
            // when Update displays them.
            if(inShowPriority ==0)
                mDialogList.Add(inDlgScene);

        }



        /// <summary>
        /// This function expects CSceneStateMachine to call it when the scene starts to show.
        /// </summary>
        public void StartedShowingDialog(DialogScene inDialog)
        {
            // Play dialog open sound
            if (!(inDialog is IngredientsScene) &&
                !(inDialog is RecipeCookScene) &&
                !(inDialog is FoodTruckScene) &&
                !(inDialog is OrderNowScene))
            {
                // The four named scene types open without the generic open sound.
                SCAudioManager.SC_PLAY_SFX("starchef_sfx_ui_open_alt");
            }
            
            // Only the dialog that Update picked from the queue becomes the shown dialog; calls
            // for other dialogs change no state.
            if (mCurrentShowingDialog == inDialog) {
                mCurrentShownDialog = inDialog;
            }
        }

        /// <summary>
        /// This function expects CSceneStateMachine to call it when the scene finishes hiding.
        /// </summary>
        public void EndedHidingDialog(DialogScene inDialog)
        {
            // Play dialog close sound
            SCAudioManager.SC_PLAY_SFX("starchef_sfx_ui_close_alt");
            
            // A queued dialog that finishes hiding clears both current fields and leaves
            // mDialogList, while a directly shown normal dialog leaves mNormalDialogs; either way
            // the 0.8-second gap restarts before the next queued dialog.
            if (mCurrentShownDialog == inDialog && mCurrentShowingDialog == inDialog) {
                mCurrentShownDialog = null;
                mCurrentShowingDialog = null;
                mNextDialogDispalyDelay = kNextDialogDisplayInterval;
                mDialogList.Remove(inDialog);
            } else if (mNormalDialogs.Contains(inDialog)) {
                mNormalDialogs.Remove(inDialog);
                mNextDialogDispalyDelay = kNextDialogDisplayInterval;
            }


            // Also removes a dialog that was hidden while it still waited in the queue; only the
            // first matching entry is removed, and the loop stops right after the removal.
            IEnumerator<KeyValuePair<int, SCDialogShowInfo>> queueEnumerator = mDialogQueue.GetEnumerator();
            if (queueEnumerator != null) {
                while (queueEnumerator.MoveNext()) {
                    if (queueEnumerator.Current.Value.mDialog == inDialog) {
                        // Remove it from the queue directly.
                        mDialogQueue.Remove(queueEnumerator.Current);
                        break;
                    }
                }
            }

        }
        
        /// <summary>
        /// The delay counts down by the elapsed time passed in; after a close sets it to 0.8,
        /// frames of 0.016 seconds need about 50 calls before a queued dialog can appear.
        /// </summary>
        public void Update(float inVal)
        {
            mNextDialogDispalyDelay -= inVal;
            
            if (mDialogQueue.Count > 0) {
                bool dialogDispTimeOut = mNextDialogDispalyDelay <= 0.0f;
                if (dialogDispTimeOut && mCurrentShownDialog == null && mCurrentShowingDialog == null && mNormalDialogs.Count == 0) {
                    mNextDialogDispalyDelay = 0.0f; // reset the interval.
                    // Show it - get the highest priority dialog.
                    KeyValuePair<int, SCDialogShowInfo> showInfo = mDialogQueue.Peek();
                    if (showInfo.Value != null) {

                        bool display = true;
                        // An entry that must avoid tutorials stays at the front while a tutorial
                        // is active and is retried on later updates, so entries behind it wait
                        // too.
                        if (showInfo.Value.mShouldAvoidTutorial && SCTutorialManager.Instance().GetIsTutorialActive()) {
                                display = false;
                        }

                        if (display) {
                            DialogScene dialog = showInfo.Value.mDialog;
                            if (dialog != null) {
                                // This is the only place that sets the showing dialog, which is
                                // why IsShowingAnyDialog reflects queued dialogs alone.
                                mCurrentShowingDialog = showInfo.Value.mDialog;
                                dialog.ShowSceneFromPoint(showInfo.Value.mShouldAniamte, showInfo.Value.mShowStartPoint);
                            }

                            if (!mDialogList.Contains(dialog))
                            {
                                mDialogList.Add(dialog); 
                            }

                            // Remove it from the queue directly.
                            mDialogQueue.Remove(showInfo);
                        }

                    } else { // why the info is empty?
                             // Get rid of it
                        mDialogQueue.Remove(showInfo);
                    }
                }
            }
            
            // The delay is clamped at zero so it does not keep going negative while nothing is
            // closed.
            if (mNextDialogDispalyDelay < 0.0f) {
                mNextDialogDispalyDelay = 0.0f;
            }
        }
        
        /// <summary>
        /// Always instantiates a fresh copy of the prefab named after T and parents it under the
        /// current UI canvas without registering it under a tag; it returns null when the prefab or
        /// the instance is missing, and calls Setup when the object carries an AlertView.
        /// </summary>
        public T LoadAlertView<T>(int inTag) where T : Component {
            string dialogType = typeof(T).Name;
            T dialogObj = default(T);
            
            GameObject dialog = SceneHandler.Instance().LoadPrefab(dialogType);
            if(dialog != null)
            {
                GameObject obj = GameObject.Instantiate(dialog)as GameObject;
                if(obj != null)
                {
                    dialogObj = obj.gameObject.GetComponent(dialogType) as T;
                                    
                    GameObject parentCanvas = SCUtilities.GetCurrentUICanvasObject();
                    GameObject_Ext.AddChild(parentCanvas, dialogObj.gameObject);
                    
                    // Setup.
                    
                    AlertView av = dialogObj.gameObject.GetComponent<AlertView>();
                    if(av != null)
                    {
                        av.Setup();
                    }
                   
                } //END Dialog Istantiate
            }// END AlertDialog Load
            
            return dialogObj;
        }
        
        public static Dictionary<int, List<GameObject>> mLists = new Dictionary<int, List<GameObject>>(10);
        /// <summary>
        /// Static, so every instance shares one list of shown dialogs, and DeleteInstance clears
        /// it.
        /// </summary>
        public static List<DialogScene> mDialogList = new List<DialogScene>(4);

        /// <summary>
        /// Created eagerly by the static initializer; Instance returns this single object.
        /// </summary>
        private static SCDialogManager instance = new SCDialogManager();

        //Visible dialogs..
        private List<DialogScene> mNormalDialogs;

        //Dialog Queue.
        public PriorityQueue<int, SCDialogShowInfo> mDialogQueue;

        //Data.
        private DialogScene mCurrentShowingDialog;
        private DialogScene mCurrentShownDialog;
        private float mNextDialogDispalyDelay;
        /// <summary>
        /// The gap in seconds that EndedHidingDialog sets and Update waits out before it shows the
        /// next queued dialog.
        /// </summary>
        private const float kNextDialogDisplayInterval = 0.8f;

        // Z-orders of the dialogs opened from the map and the menus.
        public const int SC_DIALOG_RECIPEMENU_PRIORITY = 50, SC_DIALOG_STORAGE_PRIORITY = 50, SC_DIALOG_CHEF_CIRCLE_PRIORITY = 50;
        public const int SC_DIALOG_STORE_ITEMPICK_PRIORITY = 55, SC_DIALOG_CHANGE_FRIENDS_PRIORITY = 60, SC_DIALOG_INGREDIENTS_PRIORITY = 60;
        public const int SC_DIALOG_CONSTRUCTOR_PRIORITY = 60, SC_DIALOG_SETTINGS_PRIORITY = 75, SC_DIALOG_SERVER_CHANGE_PRIORITY = 76;
        public const int SC_DIALOG_INAPP_PRIORITY = 100, SC_DIALOG_GAMESYNC_PRIORITY = 110, SC_DIALOG_GCSYNC_ALERT_PRIORITY = 110;
        public const int SC_DIALOG_ACADEMYINTRO_PRIORITY = 80, SC_DIALOG_ACADEMY_TRAINING_UPGRAD_PROGRESS_PRIORITY = 77, SC_DIALOG_ACADEMY_TRAINING_COMPLETE_PRIORITY = 80;
        public const int SC_DIALOG_WORKSSHOP_INSTRO_PRIORITY = 80, SC_DIALOG_WORKSSHOP_UPGRADE_PROGRESS_PRIORITY = 77, SC_DIALOG_WORKSHOP_UPGRADE_COMPLETE_PRIORITY = 80;
        public const int SC_DIALOG_APPLEMUSIC_INTRO_PRIORITY = 80, SC_DIALOG_APPLEMUSIC_ACCESS_PRIORITY = 80, SC_DIALOG_APPLEMUSIC_RECOMMENDED_PRIORITY = 80;
        public const int SC_DIALOG_APPLEMUSIC_RECOMMENDED_POPUP_PRIORITY = 135, SC_DIALOG_SPECIAL_OFFER_PRIORITY = 90, SC_DIALOG_PIL_INTRO_PRIORITY = 90;
        public const int SC_DIALOG_PIL_INAPP_PRIORITY = 90, SC_DIALOG_PIL_INAPP_CONFORMATION_PRIORITY = 95, SC_DIALOG_PIL_SUCCESS_PRIORITY = 95;
        public const int SC_DIALOG_PIL_TERMS_AND_CONDITIONS_PRIORITY = 95, SC_DIALOG_PIL_ACTIVE_PRIORITY = 90, SC_DIALOG_GDPR_PRIORITY = 130;

        // Z-orders of the dialogs by their size: the small pop-ups stay above the rest.
        public const int SC_SCENE_SIZE_MEDIUM = 80, SC_SCENE_SIZE_LARGE = 90, SC_SCENE_SIZE_XLARGE = 95, SC_SCENE_SIZE_MICRO = 135;

        // Load parameters (bit 0: show animated) and show priorities (0: show at once, above 0: queue)
        // that SetupAndShowDialog takes for the dialogs of the game screen.
        public const int SC_DIALOG_GO_MENU_MODAL = 1, SC_DIALOG_ACHIVE_GC_MODAL = 1, SC_DIALOG_FEED_BACK_MODAL = 1, SC_DIALOG_LEVEL_UP_HOWTO_MODAL = 1;
        public const int SC_DIALOG_LEVEL_UP_SKILL_MODAL = 1, SC_DIALOG_MAP_CERTIFICATE_MODAL = 1, SC_DIALOG_CUISINE_STAR_BUY_MODAL = 1, SC_DIALOG_NEW_RECIPE_MODAL = 1;
        public const int SC_DIALOG_GO_MENU_OPAQUE = 0, SC_DIALOG_GO_GC_OPAQUE = 0, SC_DIALOG_MAP_CERTIFICATE_OPAQUE = 0, SC_DIALOG_NEW_RECIPE_OPAQUE = 0;
        public const int SC_DIALOG_LEVEL_UP_HOWTO_OPAQUE = 2, SC_DIALOG_STAR_UP_SKILL_OPAQUE = 2, SC_DIALOG_CUISINE_STAR_BUT_OPAQUE = 1;

        // Tags of the community event dialogs.
        public const int CommunityEventDialog = SceneHandler.SceneType.CommunityEventDialog, CommunityEventMilestoneDialog = 15109;
        public const int CommunityEventRedeemAndMilestoneDialog = 15110, CommunityEventRewardOutOfShiftDialog = 15111, CommunityEventTutorialLeftPanelDialog = 15112;



    }
}
