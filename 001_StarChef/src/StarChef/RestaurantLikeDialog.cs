/*
 * Shows the player's restaurant likes in a dialog with two tabs: a scrolling list of players who
 * liked the restaurant, and a three-row table of visitor counts. SetupScene reads the likers and
 * the previously seen liker IDs, decides whether the admirer list may be shown, fills both lists
 * through the ListDelegate callbacks, and opens the admirer tab. DialogShowComplete then saves the
 * current liker IDs as seen and may hide the trophy in the world. Other code can set a flag so
 * that Update re-renders the visible rows once. Tapping a liker row visits that player's
 * restaurant and closes the dialog.
 */
using System;
using System.Collections.Generic;
using StarChef;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class RestaurantLikeDialog : DialogScene, ListDelegate, SelectableViewDelegate
    {
        //models
        List<SCPlayerInfo> mLikedPlayerInfos;
        /// <summary>
        /// Refresh request that Update consumes, so that several requests before the next frame
        /// produce only one UpdateList pass.
        /// </summary>
        bool mNeedsToUpdateList;
        /// <summary>
        /// False when SetupScene blocks the admirer list. UpdateAdmirersInfo then shows the alert
        /// text instead of the list.
        /// </summary>
        bool mCanShowAdmirerList;
        /// <summary>
        /// Localization key for the alert shown in place of the admirer list. It stays empty while
        /// the list may be shown.
        /// </summary>
        string mRecentAdmirerErrStr;
        /// <summary>
        /// Index of the active tab: 0 is admirers and 1 is stats. RestorePreviousTab reads it to
        /// turn the old tab off before SelectTab changes it.
        /// </summary>
        int mCurrTab;
        /// <summary>
        /// Game IDs the player had already seen as likers. Rows whose ID is missing from this list
        /// get the new icon.
        /// </summary>
        List<string> mPreviouslyLikedPlayerGameIDs;

        public RestaurantLikeDialogTags m_LikeDialog;
        public GameObject m_StatsItemPrefab;
        public GameObject m_LikersItemPrefab;

        /// <summary>
        /// Only raises or clears the flag. The actual refresh is done later by Update.
        /// </summary>
        public void SetNeedsToUpdateList(bool inVal)
        {
            mNeedsToUpdateList = inVal;
        }

        /// <summary>
        /// Decides whether a liker row shows the new icon. The list starts empty in Awake, so every
        /// liker counts as new until SetupScene loads the saved IDs.
        /// </summary>
        public bool HasPlayerLikedPreviously(string inGameID)
        {
            bool hasLikedPreviously = mPreviouslyLikedPlayerGameIDs.Contains(inGameID);
            return hasLikedPreviously;
        }

        public override void Awake()
        {
            base.Awake();

            mNeedsToUpdateList = false;
            CanCloseDialogForOutsideTap = true;
            mCurrTab = 0;
            mCanShowAdmirerList = true;
            mRecentAdmirerErrStr = string.Empty;
            mPreviouslyLikedPlayerGameIDs = new List<string>();

            // Each button's existing listeners are cleared before adding one, so a tap runs only
            // the handler added here. Tab buttons map to SelectTab with the fixed indices 0 and 1.
            if (m_LikeDialog.m_AdmirerTab != null && m_LikeDialog.m_AdmirerTab.GetComponent<Button>() != null)
            {
                Button btn = m_LikeDialog.m_AdmirerTab.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => SelectTab(0));
            }

            if (m_LikeDialog.m_StatsTab != null && m_LikeDialog.m_StatsTab.GetComponent<Button>() != null)
            {
                Button btn = m_LikeDialog.m_StatsTab.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => SelectTab(1));
            }

            if (m_LikeDialog.m_CloseButton != null && m_LikeDialog.m_CloseButton.GetComponent<Button>() != null)
            {
                Button btn = m_LikeDialog.m_CloseButton.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => CloseDialog());
            }
        }

        public void Update()
        {
            // Refreshes at most once per frame. The flag is cleared after UpdateList, so a request
            // made during the refresh is dropped.
            if (mNeedsToUpdateList)
            {
                UpdateList();
                mNeedsToUpdateList = false;
            }
        }

        public override void SetupScene()
        {
            base.SetupScene();
            mLikedPlayerInfos = SCRestaurantLikeManager.Instance.GetLikersInfos();

            // A local save with no server connection blocks the admirer list first. Otherwise the
            // list is blocked when at most one liker is loaded while the like count has reached
            // the configured maximum list size.
            if (SCGameTimeManager.Instance().IsInLocalSave() && !SCNetworkInterface.Instance().IsServerReachable())
            {
                mCanShowAdmirerList = false;
                mRecentAdmirerErrStr = "RES_LKE_LCL_SVE_ALRT";
            }
            else if (mLikedPlayerInfos.Count <= 1 && SCUserDetailsManager.Instance.GetRestaurantLikes() >= SCGameVariablesConfigManager.Instance().GetRestaurantLikeMaximumListSize())
            {
                mCanShowAdmirerList = false;
                mRecentAdmirerErrStr = "RES_LKE_EMPTY";
            }

            
            // Read before DialogShowComplete stores the current likers, so new icons are judged
            // against what was saved on an earlier showing.
            mPreviouslyLikedPlayerGameIDs = SCUserDetailsManager.Instance.GetPreviouslyLikedPlayerGameIDs();

            SCRestaurantLikeManager.Instance.FetchPlayerExtraInfos();

            
            //////////////////
            //Init Trophies
            //////////////////
            int trohpyInd = 0;
            trohpyInd = SCUserDetailsManager.Instance.GetRestaurantLikeLevel();
            // The like level is used as the trophy frame only when it is in range. For example,
            // level 5 with four frames leaves the trophy frame unchanged.
            if (0 <= trohpyInd && trohpyInd < m_LikeDialog.m_Trophy.GetGraphics().Count)
            {
                m_LikeDialog.m_Trophy.SetCurrentGraphicsIndex(trohpyInd); 
            }

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_LikeDialog.m_HeaderText ,"res_lke_dlg_hd", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_LikeDialog.m_SubHeaderText, "res_lke_dlg_s_hd", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_LikeDialog.m_AlertText, "res_lke_dlg_alt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_LikeDialog.m_CountText, "res_lke_dlg_cnt", true, false, false);
            
            // Shows the total like count as a plain integer, independent of how many likers were
            // loaded.
            m_LikeDialog.m_CountText.SetText(Neuron.CUtilities.CStringWithFormat("%d", SCUserDetailsManager.Instance.GetRestaurantLikes()));

            //////////////////////////////
            // Setup the list for likers
            //////////////////////////////
            m_LikeDialog.m_AdmirersList.GetComponent<Image>().color = Color.clear;
            m_LikeDialog.m_AdmirersList.GetComponent<ListHandler>().ListDelegate = this;
            // With autoload off, the list builds rows only on an explicit Reload, which is skipped
            // when the admirer list is blocked.
            m_LikeDialog.m_AdmirersList.GetComponent<ListHandler>().autoload = false;
            m_LikeDialog.m_AdmirersList.SetActive(false);

            if (mCanShowAdmirerList)
            {
                m_LikeDialog.m_AdmirersList.GetComponent<ListHandler>().Reload();
            }
            

            ////////////////////////////////
            // Setup the list for stats
            ////////////////////////////////
            m_LikeDialog.m_StatsList.GetComponent<Image>().color = Color.clear;
            m_LikeDialog.m_StatsList.GetComponent<ListHandler>().ListDelegate = this;
            m_LikeDialog.m_StatsList.GetComponent<ListHandler>().autoload = false;
            m_LikeDialog.m_StatsList.SetActive(false);

            int totalVisitCount = 0;
            totalVisitCount = SCUserDetailsManager.Instance.GetVisitorCountOverAll();
            // The stats list is activated and reloaded only when there has been at least one
            // visit. SelectTab(0) below hides it again until the stats tab is chosen.
            if (totalVisitCount > 0)
            {
                m_LikeDialog.m_StatsList.SetActive(true);
                m_LikeDialog.m_StatsList.GetComponent<ListHandler>().Reload();
            }

            // Always opens on the admirer tab, which hides both lists and then reveals the admirer
            // list only if no alert key is set.
            SelectTab(0);
        }
        /// <summary>
        /// Clears the trophy marker in the world on the first showing of this dialog or when there
        /// are recent likers. In the recent-liker case it first saves the current liker IDs as
        /// already seen.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            bool hideTrophyFlag = false;
            if (!SCUserDetailsManager.Instance.HasShownRestaurantLikeDialog())
            {
                SCUserDetailsManager.Instance.SetHasShownRestaurantLikeDialog(true);
                hideTrophyFlag = true;
            }

            if (SCRestaurantLikeManager.Instance.HasAnyPlayerLikedRecently())
            {
                SCUserDetailsManager.Instance.SetPreviouslyLikedPlayerGameIDs(SCRestaurantLikeManager.Instance.GetLikersGameIDs());
                hideTrophyFlag = true;
            }

            if (hideTrophyFlag)
            {
                SCGameObjectManager.Instance.ShowRestaurantLikeTrophy(false);
            }

            base.DialogShowComplete(inObject);
        }

        /// <summary>
        /// Only taps coming from a liker row act. The selected object is the row's itemData, which
        /// GetAdmirerElementAtIndex sets to the liker index. Taps on stats rows only play the
        /// sound.
        /// </summary>
        public void SelectedObject(System.Object sendingObj, System.Object selectedObj)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
           
            int itemInex = Convert.ToInt32(selectedObj);
            if (sendingObj is LikersListItem)
            {
                VisitRestaurant(itemInex);
                // Closes the dialog after VisitRestaurant has started the scene change, whether or
                // not a visit actually began.
                CloseDialog();
            }
        }

        public void Notify(System.Object sendingObj, System.Object obj)
        {
        }

        /// <summary>
        /// Builds one admirer row for liker inX and returns null when inX is past the end of the
        /// list. inY is not used because the list has a single column. The placeholder texts are
        /// cleared so that UpdateListItem fills every field from the player info.
        /// </summary>
        private GameObject GetAdmirerElementAtIndex(int inX, int inY)
        {
            GameObject elem = null;
            int listCount = mLikedPlayerInfos.Count;

            if (inX < listCount)
            {
                elem = (GameObject)GameObject.Instantiate(m_LikersItemPrefab);

                LikersListItem likersListItem = elem.GetComponent<LikersListItem>();
                likersListItem.SetDelegate(this);
                likersListItem.itemData = inX;

                SCTextConfigManager.Instance().ApplyTextToTextComponent(likersListItem.m_NameText, "res_lke_itm_nm", false, false, false);
                likersListItem.m_NameText.SetText(string.Empty);

                SCTextConfigManager.Instance().ApplyTextToTextComponent(likersListItem.m_VistText, "res_lke_itm_vt", false, false, false);
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(likersListItem.m_DesignationText, "res_lke_dsgn", false, false, false);
                likersListItem.m_DesignationText.SetText(string.Empty);

                SCTextConfigManager.Instance().ApplyTextToTextComponent(likersListItem.m_StarValueText, "res_lke_str_val", false, false, false);
                likersListItem.m_StarValueText.SetText(string.Empty);

                SCTextConfigManager.Instance().ApplyTextToTextComponent(likersListItem.m_LevelText, "res_lke_lvl", false, false, false);
                SCTextConfigManager.Instance().ApplyTextToTextComponent(likersListItem.m_LevelValueText, "res_lke_lvl_val", true, false, false);
                likersListItem.m_LevelValueText.SetText(string.Empty);

                UpdateListItem(elem, mLikedPlayerInfos[inX]);
            }

            return elem;
        }

        /// <summary>
        /// Builds one of three fixed stats rows: 0 is today's visitors, 1 is this week's and 2 is
        /// the overall total. Any inX of 3 or more yields null.
        /// </summary>
        private GameObject GetStatsElementAtIndex(int inX, int inY)
        {
            GameObject elem = null;
            if (inX < 3)
            {
                elem = (GameObject)GameObject.Instantiate(m_StatsItemPrefab);
                LikeStatsItem likeStatsItem = elem.GetComponent<LikeStatsItem>();
                likeStatsItem.SetDelegate(this);
                likeStatsItem.itemData = inX;

                SCTextConfigManager.Instance().ApplyTextToTextComponent(likeStatsItem.m_Key, "prof_vsit_key", false, false, false);
                SCTextConfigManager.Instance().ApplyTextToTextComponent(likeStatsItem.m_Value, "prof_vsit_val", false, false, false);

                switch (inX)
                {
                    case 0:
                        {
                            //Today
                            likeStatsItem.m_Key.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PRO_VSIT_DIG_DAY", string.Empty));
                            likeStatsItem.m_Value.SetText(SCUserDetailsManager.Instance.GetVisitorCountForToday().ToString());
                    }
                        break;
                    case 1:
                        {
                            //This Week
                            likeStatsItem.m_Key.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PRO_VSIT_DIG_WEK", string.Empty));
                            likeStatsItem.m_Value.SetText(SCUserDetailsManager.Instance.GetVisitorCountForWeek().ToString());
                    }
                        break;
                    case 2:
                        {
                            //Total
                            likeStatsItem.m_Key.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PRO_VSIT_DIG_TOT", string.Empty));
                            likeStatsItem.m_Value.SetText(SCUserDetailsManager.Instance.GetVisitorCountOverAll().ToString());
                    }
                        break;
                    default:
                        break;
                }
            }

            return elem;
        }

        /// <summary>
        /// Reports the list size as (rows, columns). For example, five likers give (5, 1), the
        /// stats list is always (3, 1), and an unrecognised list gets (0, 0).
        /// </summary>
        public Vector2 ListItemOrder(GameObject list)
        {
            Vector2 itemsOrder = Vector2.zero;

            if (list == m_LikeDialog.m_AdmirersList)
            {
                itemsOrder = new Vector2((float)mLikedPlayerInfos.Count, 1.0f);
            }

            else if (list == m_LikeDialog.m_StatsList)
            {
                itemsOrder = new Vector2(3.0f, 1.0f);
            }

            return itemsOrder;
        }

        /// <summary>
        /// Sends the row request to the builder for whichever list is asking. An unrecognised list
        /// gets null.
        /// </summary>
        public GameObject ListItemAtIndex(GameObject list, int x, int y)
        {
            GameObject elem = null;
            if (list == m_LikeDialog.m_AdmirersList)
            {
                elem = GetAdmirerElementAtIndex(x,y);
            }
            if (list == m_LikeDialog.m_StatsList)
            {
                elem = GetStatsElementAtIndex(x,y);
            }
            
            return elem;
        }

        /// <summary>
        /// Fills a liker row from player info, or hides the row when the info is null. The name,
        /// designation and level are written only when they differ from the displayed text, so
        /// repeated refreshes from UpdateList leave unchanged fields alone.
        /// </summary>
        public void UpdateListItem(GameObject inListItem, SCPlayerInfo inPlayerInfo)
        {
            if (inListItem != null)
            {
                if (inPlayerInfo != null)
                {
                    inListItem.SetActive(true);

                    LikersListItem likersListItem = inListItem.GetComponent<LikersListItem>();

                    //Fill Photo
                    PlayerInfoLoader.LoadPlayerInfo(likersListItem.m_Photo.GetComponent<Image>(), likersListItem.m_NameText, inPlayerInfo.GetGameID(), inPlayerInfo.GetFBID(),
                                               inPlayerInfo.GetGCID(), inPlayerInfo.GetRestaurantName());

                    string defaultAvatar = string.Empty;
                    // One particular restaurant name gets its own default avatar image; every
                    // other name gets the generic photo.
                    if (inPlayerInfo.GetRestaurantName() == "Matt")
                    {
                        defaultAvatar = "assets/images/ui_graphics/social_scene/gusteau.png";
                    }
                    else
                    {
                        defaultAvatar = "assets/images/ui_graphics/social_scene/default_photo.png";
                    }
                    UIUtilities.FillImage(likersListItem.m_Photo.GetComponent<Image>(), defaultAvatar, null, "gen_texture/", true);

                    //Set Name
                    if (inPlayerInfo.GetRestaurantName() != likersListItem.m_NameText.text)
                    {
                        likersListItem.m_NameText.SetText(inPlayerInfo.GetRestaurantName());
                    }                   

                    //Set Designation
                    string designation = SCStarRatingConfigManager.Instance().GetChefDesignationName(inPlayerInfo.GetStar());
                    if (likersListItem.m_DesignationText.text != designation)
                    {
                        likersListItem.m_DesignationText.SetText(designation);
                    }

                    //Star Count
                    if (inPlayerInfo.GetStar() > 0)
                    {
                        likersListItem.m_StarValueText.gameObject.SetActive(true);
                        likersListItem.m_StarIcon.SetActive(true);
                        string starCount = inPlayerInfo.GetStar().ToString();
                        likersListItem.m_StarValueText.SetText(starCount);
                    }
                    else
                    {
                        likersListItem.m_StarValueText.gameObject.SetActive(false);
                        likersListItem.m_StarIcon.SetActive(false);
                    }
                    
                    //Level
                    string levelString = inPlayerInfo.GetLevel().ToString();
                    if (likersListItem.m_LevelValueText.text != levelString)
                    {
                        likersListItem.m_LevelValueText.SetText(levelString);
                    }

                    //SetNewIcon
                    likersListItem.m_NewIcon.SetActive(HasPlayerLikedPreviously(inPlayerInfo.GetGameID()) ? false : true);
                }
                else
                {
                    inListItem.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Pairs each child of the scroll content with the liker at the same index. This requires
        /// the rows to exist in liker order and there to be at least as many likers as rows.
        /// </summary>
        public void UpdateList()
        {
            ScrollRect scrollView = m_LikeDialog.m_AdmirersList.GetComponent<ScrollRect>();
            for (int i = 0; i < scrollView.content.childCount; ++i)
            {
                UpdateListItem(scrollView.content.GetChild(i).gameObject, mLikedPlayerInfos[i]);
            }
        }
        /// <summary>
        /// Looks up the row and the liker for the index. The name shown on the row is preferred,
        /// with the restaurant name as a fallback. A visit starts only when the player has a
        /// non-empty game ID.
        /// </summary>
        public void VisitRestaurant(int inIndex)
        {
            if (inIndex >= 0 && inIndex < mLikedPlayerInfos.Count)
            {
                ScrollRect scrollView = m_LikeDialog.m_AdmirersList.GetComponent<ScrollRect>();
                LikersListItem likersListItem = scrollView.content.GetChild(inIndex).gameObject.GetComponent<LikersListItem>();
                if (likersListItem != null)
                {
                    SCPlayerInfo playerInfo = mLikedPlayerInfos[inIndex];

                    //Name
                    string playerName = string.Empty;
                    if (likersListItem.m_NameText != null)
                    {
                        playerName = likersListItem.m_NameText.text;
                    }
                    
                    if(playerName.Length == 0)
                    {
                        playerName = playerInfo.GetRestaurantName();
                    }
                    if (playerInfo.GetGameID().Length > 0)
                    {
                        SCUserStateManager.Instance.SetFriendName(playerName);
                        
                        SCMainScene mainScene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                        mainScene.LoadTempIntroScene();
                        // The friend's restaurant is shown 0.1 seconds after the temporary intro
                        // scene starts loading. The closure captures this liker's info, so the
                        // later call does not depend on the list.
                        LeanTween.delayedCall(0.1f, delegate ()
                        {
                            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                            userInterfaceScene.ShowFriendRestaurantWithID(playerInfo.GetGameID());
                        }
                        );  
                    }
                }
            }            
        }

        /// <summary>
        /// Turns the previous tab off, then turns the chosen tab on, hides both lists and lets the
        /// tab's update method reveal its own content. Any value other than 0 or 1 only turns the
        /// old tab off.
        /// </summary>
        public void SelectTab(int inTab)
        {
            RestorePreviousTab();
            mCurrTab = inTab;            

            switch (mCurrTab)
            {
                case 0:
                {
                    //Admirer
                    m_LikeDialog.m_AdmirerTab.GetComponent<TabOnOffControl>().SetState(true);
                    HideAllList();
                    UpdateAdmirersInfo();
                }
                    break;
                case 1:
                {
                    //Stats
                    m_LikeDialog.m_StatsTab.GetComponent<TabOnOffControl>().SetState(true);
                    HideAllList();
                    UpdateStatsInfo();                    
                }
                    break;
                default:
                    break;
            }
        }

        public void RestorePreviousTab()
        {
            switch (mCurrTab)
            {
                case 0:
                    //Admirer
                    {
                        m_LikeDialog.m_AdmirerTab.GetComponent<TabOnOffControl>().SetState(false);
                    }
                    break;
                case 1:
                    //Stats
                    {
                        m_LikeDialog.m_StatsTab.GetComponent<TabOnOffControl>().SetState(false);
                    }
                    break;
                default:
                    break;
            }
        }

        public void UpdateAdmirersInfo()
        {
            m_LikeDialog.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RES_LKE_H", string.Empty));
            m_LikeDialog.m_SubHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RES_LKE_SH", string.Empty));

            // The alert is shown exactly when the list is blocked, and the list is revealed only
            // when no alert key is set. SetupScene sets both values together, so the two stay
            // consistent.
            m_LikeDialog.m_AlertText.gameObject.SetActive(!mCanShowAdmirerList);
            m_LikeDialog.m_AlertText.SetText(string.Empty);
            if (mRecentAdmirerErrStr.Length > 0)
            {
                m_LikeDialog.m_AlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mRecentAdmirerErrStr, string.Empty));
            }
            else
            {
                m_LikeDialog.m_AdmirersList.SetActive(true);
            }
        }

        /// <summary>
        /// When the overall visitor count is zero, the stats tab shows the no-visits alert instead
        /// of the list. Otherwise it reveals the list that SetupScene reloaded.
        /// </summary>
        public void UpdateStatsInfo()
        {
            m_LikeDialog.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STATS_H", string.Empty));
            m_LikeDialog.m_SubHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STATS_SH", string.Empty));

            m_LikeDialog.m_AlertText.gameObject.SetActive(false);
            m_LikeDialog.m_AlertText.SetText(string.Empty);
            int total = 0;
            total = SCUserDetailsManager.Instance.GetVisitorCountOverAll();            
            if (total == 0)
            {
                m_LikeDialog.m_AlertText.gameObject.SetActive(true);
                m_LikeDialog.m_AlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PRO_VSIT_DIG_ERR", string.Empty));
            }
            else
            {
                m_LikeDialog.m_StatsList.SetActive(true);
            }
        }

        /// <summary>
        /// Hides both lists before a tab reveals only its own content.
        /// </summary>
        public void HideAllList()
        {
            m_LikeDialog.m_AdmirersList.SetActive(false);
            m_LikeDialog.m_StatsList.SetActive(false);
        }
    }
}
