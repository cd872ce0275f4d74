/*
 * A collapsible upgrade panel that shows localized collectible and capacity labels and forwards
 * upgrade taps to a selector assigned from outside. When a move button is assigned, the panel
 * stays active and slides between the local Y recorded in Setup (shown) and -75 (hidden), with the
 * arrow icon and move-button handler swapped to match. Without a move button, Show activates the
 * GameObject and Hide deactivates it. Setup must run before Show, because Show returns to the Y it
 * records; Setup ends by hiding the panel with no animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class StoreUpgradePanel : MonoBehaviour
	{
		/// <summary>
		/// The shown position, taken in Setup; it stays 0 until then, so an earlier Show would move
		/// the panel to Y 0.
		/// </summary>
		float m_InitialLocalPosY;
		/// <summary>
		/// Called with the upgrade button's GameObject on each upgrade tap; while null, the tap
		/// only plays the sound.
		/// </summary>
		Neuron.CSelectorWithParam m_OnUpgradeButtonClickSel = null;
		public Image m_ArrowIcon;
		public Image m_Collectible1;
		public Image m_Collectible2;
		public Image m_Collectible1Tick;
		public Image m_Collectible2Tick;
		public Button m_UpgradeButton;
		public Button m_MoveButton;
		public Button m_CloseButton;
		public Text m_Collectible1HaveValueText;
		public Text m_Collectible1NeedValueText;
		public Text m_Collectible2HaveValueText;
		public Text m_Collectible2NeedValueText;
		public Text m_CollectibleHeaderText;
		public Text m_UpgradeText;
		public Text m_NewCapacityCountText;
		public Text m_HeaderText;

		public void Setup()
		{
			// Captured before the Hide(false) at the end of this method moves the panel to -75, so
			// it holds the designer-placed position.
			m_InitialLocalPosY = this.gameObject.transform.localPosition.y;

			// General Ingredient Tags
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Collectible1HaveValueText, "refri_col_qty", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Collectible1NeedValueText, "refri_col_qty_need", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Collectible2HaveValueText, "refri_col_qty", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Collectible2NeedValueText, "refri_col_qty_need", true, false, false);
			if(m_CollectibleHeaderText != null) {
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectibleHeaderText, "refri_need_col", false, false, false);
			}
			if(m_NewCapacityCountText != null) {
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_NewCapacityCountText, "refri_upg_count_new", true, false, false);
			}
			if(m_UpgradeText != null) {
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_UpgradeText, "refri_upg", false, false, false);
			}

			//--- For upgrade info pop up
			if(m_HeaderText != null) {
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "str_upgrd_hdr", false, false, false);
				// This overwrites whatever text the config key applied on the line above.
				m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STR_UPGRD_HDR",""));
			}

			// Clearing first keeps a repeated Setup from stacking duplicate listeners.
			m_UpgradeButton.onClick.RemoveAllListeners();
			m_UpgradeButton.onClick.AddListener(() => OnUpgradeButtonClick(m_UpgradeButton.gameObject));

			if(m_CloseButton != null) {
				m_CloseButton.onClick.RemoveAllListeners();
				m_CloseButton.onClick.AddListener(() => OnCloseButtonClick(m_CloseButton.gameObject));
			}

			Hide(false);
		}
		public Neuron.CSelectorWithParam OnUpgradeButtonClickSel {
			get { return m_OnUpgradeButtonClickSel; }
			set { m_OnUpgradeButtonClickSel = value; }
		}

		public void Show(bool inAnimate)
		{
			if(!this.gameObject.activeSelf){
				this.gameObject.SetActive(true);
			}

			if(m_MoveButton != null) {
				m_MoveButton.interactable = false;
				// Stops a slide still running from an earlier Show or Hide, so the two tweens do
				// not fight over the position.
				LeanTween.cancel(this.gameObject);

				if(inAnimate) {
					// The move button stays disabled until the completion callback re-enables it,
					// which blocks toggling in mid-slide.
					LeanTween.moveLocalY(this.gameObject, m_InitialLocalPosY, 0.35f).setEaseInQuad().setOnComplete(()=>{ShowAnimationDidEnd(this.gameObject);});
				}else {
					Vector3 pos = this.gameObject.transform.localPosition;
					pos.y = m_InitialLocalPosY;
					this.gameObject.GetComponent<RectTransform>().localPosition = pos;
					ShowAnimationDidEnd(this.gameObject);
				}

				if(m_ArrowIcon != null) {
					// A rotation of 0 marks the shown state; Hide turns the arrow 180 degrees.
					m_ArrowIcon.gameObject.GetComponent<RectTransform>().localRotation = Quaternion.AngleAxis(0.0f, Vector3.forward);
				}

				// While shown, the move button calls the handler that hides the panel; Hide points
				// it back at the one that shows it.
				m_MoveButton.onClick.RemoveAllListeners();
				m_MoveButton.onClick.AddListener(()=>OnUpButtonClick(m_MoveButton.gameObject));
			} else {
				ShowAnimationDidEnd(this.gameObject);
			}
		}

		/// <summary>
		/// Called directly for an instant show, or from the tween callback after 0.35 s.
		/// </summary>
		public void ShowAnimationDidEnd(GameObject inObject) {
			if(m_MoveButton != null) {
				m_MoveButton.interactable = true;
			}

		}

		public void Hide(bool inAnimate)
		{
			if(m_MoveButton != null) {
				m_MoveButton.interactable = false;
				LeanTween.cancel(this.gameObject);
				if(inAnimate) {
					// -75 is the hidden local Y; the quad ease-out here mirrors the ease-in used
					// by Show.
					LeanTween.moveLocalY(this.gameObject, -75f, 0.35f).setEaseOutQuad().setOnComplete(()=>{HideAnimationDidEnd(this.gameObject);});
				}else {
					Vector3 pos = this.gameObject.transform.localPosition;
					pos.y = -75f;
					this.gameObject.GetComponent<RectTransform>().localPosition = pos;
					HideAnimationDidEnd(this.gameObject);
				}

				if(m_ArrowIcon != null) {
					m_ArrowIcon.gameObject.GetComponent<RectTransform>().localRotation = Quaternion.AngleAxis(180.0f, Vector3.forward);
				}

				m_MoveButton.onClick.RemoveAllListeners();
				m_MoveButton.onClick.AddListener(()=>OnDownButtonClick(m_MoveButton.gameObject));
			} else {
				HideAnimationDidEnd(this.gameObject);
			}
		}

		/// <summary>
		/// With a move button, the panel stays active while hidden and only the button is
		/// re-enabled; with none, hiding deactivates the GameObject.
		/// </summary>
		public void HideAnimationDidEnd(GameObject inObject) {
			if(m_MoveButton != null) {
				m_MoveButton.interactable = true;
			} else if (this.gameObject.activeSelf){
				this.gameObject.SetActive(false);
			}
		}

		void OnCloseButtonClick(GameObject inObject)
		{
			Hide(true);
		}

		/// <summary>
		/// The move button is wired to this handler only while the panel is shown, so tapping it
		/// hides the panel.
		/// </summary>
		void OnUpButtonClick(GameObject inObject)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			Hide(true);
		}

		void OnDownButtonClick(GameObject inObject)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			Show(true);
		}

		/// <summary>
		/// inObject is the upgrade button's GameObject, passed by the listener added in Setup.
		/// </summary>
		void OnUpgradeButtonClick(GameObject inObject) {
			SCAudioManager.SC_PLAY_SFX("tap");
			if(m_OnUpgradeButtonClickSel != null) {
				m_OnUpgradeButtonClickSel(inObject);
			}
		}
	}
}
