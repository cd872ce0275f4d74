/*
 * Keeps a set of TabButtons mutually exclusive. It subscribes SelectTab to each active button's
 * click event. SelectTab marks the clicked button selected and every other active button
 * unselected, then reports the clicked button's tab index through OnTabSelectedCallBack.
 * HighlightTab changes only the look and raises no callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace StarChef
{
	public class TabControl: MonoBehaviour
	{       
        public List<TabButton> mTabButtons;
        public Action<uint> OnTabSelectedCallBack;
        /// <summary>
        /// The list position of the current tab, or -1 until one is chosen. SelectTabIndex compares
        /// against it to skip reselecting the same tab.
        /// </summary>
        private int mSelectedTabIndex = -1;
        private Dictionary<uint, TabButton> mIndexMapDict;

        #region Unity_Callbacks
		private void Start()
        {
            AddButtonListeners();
        }
        
        /// <summary>
        /// Only buttons that are active when the control is destroyed get unsubscribed, matching
        /// the active check used when subscribing in Start.
        /// </summary>
        private void OnDestroy()
        {
            foreach (var btn in mTabButtons)
            {
                if (btn.gameObject.activeSelf)
                    btn.OnTabBtnClicked -= SelectTab;
            }
        }
        #endregion

        /// <summary>
        /// Every listed button needs a Button component on the same object.
        /// </summary>
        public bool interactable
        {
            set
            {
                foreach (var btn in mTabButtons)
                {
                    btn.GetComponent<Button>().interactable = value;
                }
            }
        }

        void AddButtonListeners()
        {
            foreach (var btn in mTabButtons)
            {
                if (btn.gameObject.activeSelf)
                    btn.OnTabBtnClicked += SelectTab;
            }
        }

        void SelectTab(TabButton selectedButton)
        {
            // IndexOf returns -1 if the button is not in the list.
            mSelectedTabIndex = mTabButtons.IndexOf(selectedButton);
            foreach (var btn in mTabButtons)
            {

                if (btn.gameObject.activeSelf)
                {
                    if (btn == selectedButton)
                    {
                        btn.SetTabButtonSelected(true);
                        // The callback receives the button's own mTabIndex, not its list position.
                        if (OnTabSelectedCallBack != null) OnTabSelectedCallBack(btn.mTabIndex);
                    }
                    else
                    {
                        btn.SetTabButtonSelected(false);
                    }
                    // A button whose click event has no subscribers is subscribed again here. This
                    // way, a tab that was inactive during Start joins once another tab is
                    // selected.
                    if (btn.OnTabBtnClicked == null)
                        btn.OnTabBtnClicked += SelectTab;
                }
            }
        }

        public void SelectTabIndex(int index)
        {
            // With three tabs and tab 1 current, SelectTabIndex(1) does nothing, while
            // SelectTabIndex(2) selects the third tab and fires the callback.
            if (this.mTabButtons.Count > index && mSelectedTabIndex != index)
            {
                mSelectedTabIndex = index;
                SelectTab(mTabButtons[index]);
            }
        }

        public void HighlightTab(int index)
        {
            if (this.mTabButtons.Count > index)
            {
                mSelectedTabIndex = index;
                var selectedBtn = mTabButtons[index];
                foreach (var btn in mTabButtons)
                {

                    if (btn.gameObject.activeSelf)
                    {
                        if (btn == selectedBtn)
                        {
                            btn.SetTabButtonSelected(true);
                        }
                        else
                        {
                            btn.SetTabButtonSelected(false);
                        }
                    }
                }
            }
        }

        public void AddTabButton(TabButton inButton)
        {
            this.mTabButtons.Add(inButton);
            inButton.OnTabBtnClicked += SelectTab;
        }

        public void RemoveTabButton(TabButton inButton)
        {
            inButton.OnTabBtnClicked -= SelectTab;
            this.mTabButtons.Remove(inButton);
        }
	}
}
