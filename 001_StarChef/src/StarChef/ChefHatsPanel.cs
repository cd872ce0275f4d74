/*
 * Drives the chef hat counter panel. Load resets the panel and applies a one-time iPhone X layout.
 * SetDefaultChefHats and SetChefHats fill in the standard and premium counts. Show uses LeanTween
 * to scale the panel button vertically, between the height of the scene's own chef hats button and
 * full size. Show's tween callbacks, or direct calls when not animating, go through the Will/Did
 * methods. Those methods toggle the panel object, pop in the elements through ShowElements, and
 * report to SceneHandler's user interface scene.
 */
using System.Collections.Generic;
using UnityEngine;


namespace StarChef
{
    public class ChefHatsPanel : MonoBehaviour
    {
        /// <summary>
        /// Set by Init and by every Show call, so it reflects the requested state at once, before
        /// any tween finishes.
        /// </summary>
        protected bool mVisibilityState = false;
        /// <summary>
        /// Hat count per hat id. It stays null until SetDefaultChefHats creates it, so SetChefHats
        /// and GetChefHats need that call first.
        /// </summary>
        protected Dictionary<int, int> mChefHats;

        /// <summary>
        /// Guards InitializeForIPhoneX so its relative position offsets are applied only once,
        /// however many times Load runs.
        /// </summary>
        private bool mIsInitalized = false;

        public const float SC_CH_PANEL_SHOW_DURATION = 0.4f;

        public ChefHatsPanelTags m_HatsPanel;
        public bool GetVisibilityState()
        {
            return mVisibilityState;
        }

        private void Init()
        {
            mVisibilityState = true;
        }

        /// <summary>
        /// Narrows the button with sizeDelta width 172 and x scale 0.5. The icons and texts get x
        /// scale 2, so their on-screen width is unchanged (0.5 × 2 = 1). Then the button shifts
        /// right by 22 and the icons and texts left by fixed amounts. The shifts are added to the
        /// current positions, so a second call would move everything again.
        /// </summary>
        private void InitializeForIPhoneX()
        {
            Vector3 tmpVec = m_HatsPanel.m_Button.GetComponent<RectTransform>().sizeDelta;
            tmpVec.x = 172;
            m_HatsPanel.m_Button.GetComponent<RectTransform>().sizeDelta = tmpVec;
            m_HatsPanel.m_Button.transform.localScale = new Vector3(0.5f, 1f, 1f);
            m_HatsPanel.m_PremiumIcon.transform.localScale = new Vector3(2f, 1f, 1f);
            m_HatsPanel.m_StandardIcon.transform.localScale = new Vector3(2f, 1f, 1f);
            m_HatsPanel.m_PremiumText.transform.localScale = new Vector3(2f, 1f, 1f);
            m_HatsPanel.m_StandardText.transform.localScale = new Vector3(2f, 1f, 1f);

            tmpVec = m_HatsPanel.m_Button.transform.localPosition;
            tmpVec.x += 22f;
            m_HatsPanel.m_Button.transform.localPosition = tmpVec;

            tmpVec = m_HatsPanel.m_PremiumIcon.transform.localPosition;
            tmpVec.x -= 50f;
            tmpVec.y += 2;
            m_HatsPanel.m_PremiumIcon.transform.localPosition = tmpVec;

            tmpVec = m_HatsPanel.m_StandardIcon.transform.localPosition;
            tmpVec.x -= 50f;
            m_HatsPanel.m_StandardIcon.transform.localPosition = tmpVec;

            tmpVec = m_HatsPanel.m_PremiumText.transform.localPosition;
            tmpVec.x -= 38f;
            tmpVec.y += 8f;
            m_HatsPanel.m_PremiumText.transform.localPosition = tmpVec;

            tmpVec = m_HatsPanel.m_StandardText.transform.localPosition;
            tmpVec.x -= 38f;
            m_HatsPanel.m_StandardText.transform.localPosition = tmpVec;
        }

        public void Load()
        {
            Init();

            if (!mIsInitalized && SCUtilities.IsDeviceIPhoneX())
            {
                InitializeForIPhoneX();
                mIsInitalized = true;
            }

            // Counts stay blank until SetChefHats or SetDefaultChefHats writes them.
            m_HatsPanel.m_StandardText.text = string.Empty;
            m_HatsPanel.m_PremiumText.text = string.Empty;
        }

        public void ApplyTextConfig()
        {
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HatsPanel.m_StandardText, "chf_hat_std", true, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HatsPanel.m_PremiumText, "chf_hat_prm", true, false, false);
        }

        public void Show(bool inState, bool canAnimate)
        {
            mVisibilityState = inState;

            // Collapsed y scale: the start of the show tween and the end of the hide tween. It is
            // the scene button height over the panel button height, so 40 / 200 = 0.2, and the
            // collapsed button matches the scene's chef hats button. The value 0.2 is kept when
            // either button is missing.
            float tFinalYScale = 0.2f;
            GameObject panelBtn = m_HatsPanel.m_Button;
            GameObject tOriginalButton = SceneHandler.Instance().mUserInterfaceScene.mSCChefHatsButton.gameObject;
            if(tOriginalButton != null && panelBtn != null)
            {
                float tSceneUIButtonHeight = panelBtn.GetComponent<RectTransform>().rect.height;
                float tOriginalButtonSceneHeight = tOriginalButton.GetComponent<RectTransform>().rect.height;
                tFinalYScale = tOriginalButtonSceneHeight/tSceneUIButtonHeight;
            }

            // Stops a running show or hide tween, so two tweens never drive the button's scale at
            // once.
            if (LeanTween.isTweening(panelBtn))
            {
                LeanTween.cancel(panelBtn);
            }
            // If show
            if (inState)
            {
                if(canAnimate)
                {
                    // The x scale 0.5 repeats the narrowing from InitializeForIPhoneX; only the y
                    // axis is tweened.
                    if (SCUtilities.IsDeviceIPhoneX())
                    {
                        panelBtn.transform.localScale = new Vector3(0.5f, tFinalYScale, 1);
                    }
                    else
                    {
                        panelBtn.transform.localScale = new Vector3(1f, tFinalYScale, 1);
                    }
                    // The panel is activated and its elements animated when the tween starts, not
                    // when Show is called.
                    LeanTween.scaleY(panelBtn, 1, SC_CH_PANEL_SHOW_DURATION).setEase(LeanTweenType.easeOutExpo).setOnStart(() =>
                    {
                        ShowAnimationWillStart(panelBtn);

                    }).setOnComplete(() =>
                    {
                        ShowAnimationDidEnd(panelBtn);

                    });
                }
                else
                {
                    if (SCUtilities.IsDeviceIPhoneX())
                    {
                        panelBtn.transform.localScale = new Vector3(0.5f, 1f, 1);
                    }
                    else
                    {
                        panelBtn.transform.localScale = Vector3.one;
                    }
                    // Without animation both callbacks run at once with null, so the panel appears
                    // and is announced in the same call.
                    ShowAnimationWillStart(null);
                    ShowAnimationDidEnd(null);
                }
            }
            else
            {
                // If hide
                if (canAnimate)
                {
                    if (SCUtilities.IsDeviceIPhoneX())
                    {
                        panelBtn.transform.localScale = new Vector3(0.5f, 1f, 1);
                    }
                    else
                    {
                        panelBtn.transform.localScale = Vector3.one;
                    }
                    // Shrinks over 0.38 seconds. Elements hide at the start; the panel is
                    // deactivated and reported hidden only on completion.
                    LeanTween.scaleY(panelBtn, tFinalYScale, 0.38f).setEase(LeanTweenType.easeInExpo).setOnStart(() =>
                    {
                        HideAnimationWillStart(panelBtn);

                    }).setOnComplete(() =>
                    {
                        HideAnimationDidEnd(panelBtn);

                    });
                }
                else
                {
                    panelBtn.transform.localScale = new Vector3(1f, tFinalYScale, 1);
                    HideAnimationWillStart(null);
                    HideAnimationDidEnd(null);
                }
            }
        }

        /// <summary>
        /// Rebuilds mChefHats from scratch. For each configured hat type, it reads the user's count
        /// and passes it through SetChefHats, which both stores and displays it.
        /// </summary>
        public void SetDefaultChefHats()
        {
            List<SCChefHatsInfo> tChefHatInfos = SCChefHatsConfigManager.Instance.GetChefHatsInfos();
            mChefHats = new Dictionary<int, int>();
            foreach (SCChefHatsInfo ChefHatInfo in tChefHatInfos)
            {
                SetChefHats(ChefHatInfo.GetId(), SCUserDetailsManager.Instance.GetChefHats(ChefHatInfo.GetId()));
            }
        }

        /// <summary>
        /// Id 1 goes to the standard text and id 2 to the premium text, formatted with group
        /// separators: 1234567 shows as 1,234,567 under an English culture. Any other id is stored
        /// but not shown. The indexer adds or replaces, so a repeated id keeps its last count.
        /// </summary>
        public void SetChefHats(int inId, int inCount)
        {
            switch (inId)
            {
                case 1: GameObject_Ext.SetText(m_HatsPanel.m_StandardText, string.Format("{0:n0}", inCount)); break;
                case 2: GameObject_Ext.SetText(m_HatsPanel.m_PremiumText, string.Format("{0:n0}", inCount)); break;
                default: break;
            }

            mChefHats[inId] = inCount;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id that was never set.
        /// </summary>
        public int GetChefHats(int inId)
        {
            return mChefHats[inId];
        }

        public void ShowAnimationWillStart(object inObject)
        {
            gameObject.SetActive(true);

            ShowElements(true);

            SceneHandler.Instance().mUserInterfaceScene.ChefHatsPanelWillShow(inObject);
        }

        public void ShowAnimationDidEnd(object inObject)
        {

        }

        public void HideAnimationWillStart(object inObject)
        {
            ShowElements(false);
        }

        public void HideAnimationDidEnd(object inObject)
        {
            gameObject.SetActive(false);

            SceneHandler.Instance().mUserInterfaceScene.ChefHatsPanelDidHide(inObject);
        }

        /// <summary>
        /// Runs at each element tween's start and activates the element as it begins to grow,
        /// because a hide left it inactive. A null argument is ignored.
        /// </summary>
        public void ElementShowAnimationWillStart(object inObject)
        {
            if (inObject != null)
            {
                GameObject InElement = (GameObject)inObject;

                InElement.SetActive(true);
            }
        }

        /// <summary>
        /// Handles only the standard text, premium text and standard icon. Showing pops each from
        /// scale 0.1 to the final scale in 0.25 seconds, after a 0.18 second delay. Hiding
        /// deactivates them at once.
        /// </summary>
        public void ShowElements(bool inState)
        {
            GameObject stdText = m_HatsPanel.m_StandardText.gameObject;
            GameObject premText = m_HatsPanel.m_PremiumText.gameObject;
            GameObject stdIcon = m_HatsPanel.m_StandardIcon;
            Vector3 tFinalTransformScale;
            // The x scale of 2 offsets the button's 0.5 x scale on iPhone X.
            if (SCUtilities.IsDeviceIPhoneX())
            {
                tFinalTransformScale = new Vector3(2f, 1, 1);
            }
            else
            {
                tFinalTransformScale = Vector3.one;
            }

            if (inState)
            {
                // With this delay the elements start growing 0.18 seconds into the button's 0.4
                // second show tween.
                float tDelay = 0.18f;
                stdText.transform.localScale = new Vector3(0.1f, 0.1f, 1);
                LeanTween.scale(stdText, tFinalTransformScale , 0.25f).setEase(LeanTweenType.easeOutCubic).setDelay(tDelay).setOnStart(() =>
                {
                    ElementShowAnimationWillStart(stdText);

                });

                premText.transform.localScale = new Vector3(0.1f, 0.1f, 1);
                LeanTween.scale(premText, tFinalTransformScale, 0.25f).setEase(LeanTweenType.easeOutCubic).setDelay(tDelay).setOnStart(() =>
                {
                    ElementShowAnimationWillStart(premText);

                });

                stdIcon.transform.localScale = new Vector3(0.1f, 0.1f, 1);
                LeanTween.scale(stdIcon, tFinalTransformScale, 0.25f).setEase(LeanTweenType.easeOutCubic).setDelay(tDelay).setOnStart(() =>
                {
                    ElementShowAnimationWillStart(stdIcon);

                });
            }
            else
            {
                stdText.SetActive(inState);
                premText.SetActive(inState);
                stdIcon.SetActive(inState);
            }

        }
    }
}
