/*
 * Draws one recipe row in a catering truck's order list: the recipe image, how many of its 3
 * containers are filled, a tick when all are filled, and a help icon when help for it is still
 * pending. The row has two copies of its widgets, normal and pressed, and mIsSelectedIndex picks
 * which copy is shown and updated. Setup or UpdateItemWithSelection store the state, then
 * UpdateItem reads the order and help-request managers to redraw the row.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Neuron;

namespace StarChef
{
    public class CateringOrderListItem : ListItem 
    {
        public Button               mOrderPanel = null;
        public GameObject           mHelpIcon = null;
        public Text                 mFillCount = null;
        public Image                mRecipeImage = null;
        public GameObject           mTick = null; 
        
        public Button               mOrderPanelPress = null;
        public GameObject           mHelpIconPress = null;
        public Text                 mFillCountPress = null;
        public Image                mRecipeImagePress = null;
        public GameObject           mTickPress = null; 

        /// <summary>
        /// Exposed through ItemId. The row's position in the list is kept in the inherited
        /// mItemIndex.
        /// </summary>
        private int                mItemId;
        private int                     mTruckId;
        /// <summary>
        /// True while the row is selected, which shows the pressed copy of the widgets.
        /// </summary>
        private bool                mIsSelectedIndex;

        public int ItemId
        {
            set { mItemId = value;  }
            get { return mItemId;   }
        }

        /// <summary>
        /// The listener is added on enable and removed on disable, so a row that is disabled and
        /// enabled again still has exactly one handler.
        /// </summary>
        void OnEnable()
        {
            mOrderPanel.onClick.AddListener(OnItemTapped);
        }

        void OnDisable()
        {
            mOrderPanel.onClick.RemoveListener(OnItemTapped);
        }

        /// <summary>
        /// Stores the row index, truck and selection, styles both fill-count labels, and redraws
        /// the row.
        /// </summary>
        public void Setup(int inIndex, int inTruckId, bool inIsSelectedIndex)
        {
            mItemIndex = inIndex;
            mTruckId = inTruckId;
            mIsSelectedIndex = inIsSelectedIndex;

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mFillCount, "cat_fill_cnt", true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mFillCountPress, "cat_fill_cnt", true);
			
            UpdateItem();
        }
        
        public void UpdateItem()
        {
            GameObject currGO = null;
            
            // Only one panel is active at a time: the other one is hidden first, and the chosen
            // one is activated just after.
            if (mIsSelectedIndex)
            {
                mOrderPanel.gameObject.SetActive(false);
                currGO = mOrderPanelPress.gameObject;
            }
            else
            {
                mOrderPanelPress.gameObject.SetActive(false);
                currGO = mOrderPanel.gameObject;
            }
            
            currGO.SetActive(true);
            
            Image currImg = null;
            Text currText = null;
            GameObject currTick = null;
            GameObject currHelpIcon = null;
            
            if (mIsSelectedIndex)
            {
                currImg = mRecipeImagePress;
                currText = mFillCountPress;
                currTick = mTickPress;
                currHelpIcon = mHelpIconPress;
            }
            else
            {
                currImg = mRecipeImage;
                currText = mFillCount;
                currTick = mTick;
                currHelpIcon = mHelpIcon;
            }
            
            // The help icon starts hidden and is only turned on by the check below.
            currHelpIcon.SetActive(false);
            
            // The recipe for this row comes from its index in the truck's order.
            int recipeId = SCCateringOrderManager.Instance.GetRecipeIdAtIndexForTruck(mTruckId, mItemIndex);
            
            int currUserScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
            
            // Help icons are only worked out when the player is in their own scene.
            if (currUserScene == (int)SCUserSceneTag.eSCUserSceneSelf)
            {
                List<int> fillList = SCCateringOrderManager.Instance.GetFilledContainerIndexListForTruckIdAndRecipeId(mTruckId, recipeId);
                // Checks container slots 0 to 2. The icon shows if any slot has a help request
                // that is neither served nor received and is not yet filled, and the first such
                // slot is enough.
                for (int i = 0; i < 3; i++)
                {
                    SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mTruckId, i, recipeId);
                    
                    if (helpRequest != null)
                    {
                        if (helpRequest.mRequestState != SCHelpRequestState.eSCHelpRequestStateServed &&
                            helpRequest.mRequestState != SCHelpRequestState.eSCHelpRequestStateReceived &&
                            !fillList.Contains(i))
                        {
                            currHelpIcon.SetActive(true);
                            break;
                        }
                    }
                }
            }
            
            int containerFilled = SCCateringOrderManager.Instance.GetFilledContainerCountForTruckIdAndRecipeId(mTruckId, recipeId);
            
            // The label reads filled/3, for example "2/3".
            currText.SetText(string.Format("{0}/{1}", containerFilled, 3));
            
            // When the player is not in their own scene, the fill label is hidden.
            if ((int)SCUserSceneManager.Instance().GetCurrentUserScene() != (int)SCUserSceneTag.eSCUserSceneSelf)
            {
                currText.gameObject.SetActive(false);
            }
            
            // The tick is shown only when all 3 containers are filled, for example not at "2/3".
            currTick.SetActive(true);
            
            if (containerFilled != 3)
            {
                currTick.SetActive(false);
            }
        }
        
        /// <summary>
        /// Changes the selection and redraws, which swaps between the normal and pressed widgets.
        /// </summary>
        public void UpdateItemWithSelection(bool inIsSeleted)
        {
            mIsSelectedIndex = inIsSeleted;
            UpdateItem();
        }
    };
};
