/*
 * Sets up the community event top panel. It activates the parents of the personal, global and
 * locked global panels and calls Setup on each. It also switches the main background between its
 * original size and a height that matches the top board. The original position and size are
 * captured by Intialize the first time any public method runs, and are used later to restore the
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class CommunityEventTopPanel : MonoBehaviour
    {
        public GameObject m_TopBoard;
        public Image m_MainBg;

        public Button m_PersonalTabBG;
        public Button m_GlobalTabBG;
        public Button m_PersonalTabIcon;
        public Button m_GlobalTabIcon;

        public CommunityEventPersonalPanel m_PersonalPanel;
        public CommunityEventGlobalPanel m_GlobalPanel;
        public CommunityEventLockedGlobalPanel m_LockedGlobalPanel;

        public Button m_PersonalTab;
        public Button m_GlobalTab;

        /// <summary>
        /// Original localPosition and sizeDelta of the main background. A zero size means they have
        /// not been captured yet.
        /// </summary>
        private Vector3 m_MainBgPosition;
        private Vector2 m_MainBgSize;

        private void Intialize()
        {
            // Captures only once. While the stored size is (0,0), every call reads the values
            // again.
            if (m_MainBgSize.x == 0 && m_MainBgSize.y == 0)
            {
                RectTransform mainBgRectTransform = m_MainBg.GetComponent<RectTransform>();
                m_MainBgPosition = mainBgRectTransform.localPosition;
                m_MainBgSize = mainBgRectTransform.sizeDelta;
            }
        }

        public void Setup()
        {
            Intialize();

            // Each panel's parent is activated before that panel's Setup runs.
            m_PersonalPanel.gameObject.transform.parent.gameObject.SetActive(true);
            m_PersonalPanel.Setup();

            m_GlobalPanel.gameObject.transform.parent.gameObject.SetActive(true);
            m_GlobalPanel.Setup();

            m_LockedGlobalPanel.gameObject.transform.parent.gameObject.SetActive(true);
            m_LockedGlobalPanel.Setup();
        }

        public void MinimizeMainBgSize()
        {
            Intialize();

            // Skipped until a positive original size has been captured.
            if (m_MainBgSize.x > 0 && m_MainBgSize.y > 0)
            {
                RectTransform topBoardRectTransform = m_TopBoard.GetComponent<RectTransform>();
                RectTransform mainBgRectTransform = m_MainBg.GetComponent<RectTransform>();

                Vector3 position = mainBgRectTransform.localPosition;
                // Moves up by half the height difference, so with a centered pivot the top edge
                // stays in place. For example, a 600 background and a 200 board give y + 200 and a
                // height of 200. A second call adds 0.
                position.y += (mainBgRectTransform.sizeDelta.y - topBoardRectTransform.sizeDelta.y) / 2;

                mainBgRectTransform.localPosition = position;

                Vector2 sizeDelta = mainBgRectTransform.sizeDelta;
                sizeDelta.y = topBoardRectTransform.sizeDelta.y;

                mainBgRectTransform.sizeDelta = sizeDelta;
            }
        }

        public void MaximizeMainBgSize()
        {
            Intialize();

            if (m_MainBgSize.x > 0 && m_MainBgSize.y > 0)
            {
                RectTransform mainBgRectTransform = m_MainBg.GetComponent<RectTransform>();

                // Restores the cached original values and undoes MinimizeMainBgSize however many
                // times it was called.
                mainBgRectTransform.localPosition = m_MainBgPosition;
                mainBgRectTransform.sizeDelta = m_MainBgSize;
            }
        }
    }
}
