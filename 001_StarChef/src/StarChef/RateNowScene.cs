/*
 * Shows a rate-the-game prompt with three choices and a rotating sparkle effect. Awake binds the
 * rate, never-ask and remind-later buttons to HandleButtonAction with tags 0, 1 and 2. That method
 * plays a tap sound and dispatches to RateNow, NeverAsk or RemindLater. Only RateNow grants
 * goodies and opens the store link. RateNow and NeverAsk both clear the can-rate flag, while
 * RemindLater leaves it unchanged. Each path closes the dialog and then sends a rate-now event
 * with its own code.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;
namespace StarChef
{
	/// <summary>
	/// Rate now scene.
	/// </summary>
	public class RateNowScene : DialogScene
	{

		/// <summary>
		/// The sparkle index.
		/// </summary>
		int mSparkleIndex = 0;

		/// <summary>
		/// The rate.
		/// </summary>
        public RateNowSceneTags m_RateNow;

        public override void Awake()
        {
            base.Awake();
            // UpdateSparkleAnimation advances the index before showing a sparkle. Starting from 0
            // with three sparkles, the first call hides index 0 and shows index 1.
            mSparkleIndex = 0;

            // Buttons are bound once, in Awake, rather than on every SetupScene. A missing object
            // or Button simply leaves that choice unbound.
            if (m_RateNow.m_RateControl != null && m_RateNow.m_RateControl.GetComponent<Button>() != null)
            {
                Button button = m_RateNow.m_RateControl.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => { HandleButtonAction(0); });
            }

            if (m_RateNow.m_NeverAskControl != null && m_RateNow.m_NeverAskControl.GetComponent<Button>() != null)
            {
                Button button = m_RateNow.m_NeverAskControl.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => { HandleButtonAction(1); });
            }

            if (m_RateNow.m_RemindLaterControl != null && m_RateNow.m_RemindLaterControl.GetComponent<Button>() != null)
            {
                Button button = m_RateNow.m_RemindLaterControl.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => { HandleButtonAction(2); });
            }
        }
        /// <summary>
        /// Setups the scene.
        /// </summary>
        public override void SetupScene()
		{
			base.SetupScene();
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RateNow.m_RateUsDesc, "rate_now_desc");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RateNow.m_ThankyouText, "rate_now_thank");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RateNow.m_GiftCountText, "rate_now_gift", true);

            // The same config value is read again in RateNow, so the displayed and granted goodies
            // agree unless the config changes in between.
            uint goodiesCount = (uint)SCGameVariablesConfigManager.Instance().GetRateNowGoodiesCount();
            // The "n0" format adds group separators and drops decimals for the current culture.
            // For example, 1500 shows as "+1,500" under an English culture.
            m_RateNow.m_GiftCountText.SetText(string.Format("+{0:n0}", goodiesCount));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RateNow.m_RateText, "rate_now_rate");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RateNow.m_NeverAskText, "rate_now_never_ask");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RateNow.m_RemindLaterText, "rate_now_remind_later");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RateNow.m_HeaderText, "rate_star_chef_hdr");

            // Every sparkle starts hidden, and UpdateSparkleAnimation turns them on one at a time.
            for (uint i = 0; i < m_RateNow.m_SparkleAnims.Length; ++i)
            {
                m_RateNow.m_SparkleAnims[i].SetActive(false);
            }
        }

		/// <summary>
		/// Handles the button action.
		/// </summary>
		/// <param name="inButtonTag">In button tag.</param>
		public void HandleButtonAction( int inButtonTag )
		{
			// Tags other than 0, 1 and 2 fall to the default case and do nothing, not even the tap
			// sound.
			switch (inButtonTag) 
			{
				// Rate this Game (Action)
				case 0:
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					RateNow( );
					break;	
				}
				
				// Never Ask
				case 1:
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					NeverAsk( );
					break;					
				}
				
				// Remind Later
				case 2:
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					RemindLater( );
					break;					
				}
				
				
				default:
				{
					break;	
				}
			}
		}

		/// <summary>
		/// Rates the now.
		/// </summary>
		public void RateNow()
		{
			// open the app link in the web page/app store
            uint goodiesCount = (uint)SCGameVariablesConfigManager.Instance().GetRateNowGoodiesCount();
            // Goodies are credited before the store link opens, so the reward does not depend on
            // the player actually rating.
            SCUserDetailsManager.Instance.AddToPurchasedGoodies((int)goodiesCount, true);			
			Application.OpenURL( SCDefaults.SC_ANDROID_APP_LINK );
			// Clearing the flag here means this prompt is treated like never-ask after a rating.
			SCUserDetailsManager.Instance.SetCanRateThisApp(false);

            // The dialog closes before the analytics event is sent. Event codes are 1 for rate, 3
            // for never-ask and 2 for remind-later.
            CloseDialog();
            SCEventManager.Instance.SendRateNowDialogEvents(1);
        }

		/// <summary>
		/// Nevers the ask.
		/// don't ask again - sets CanRateThisApp to false.
		/// </summary>
		public void NeverAsk()
		{
			SCUserDetailsManager.Instance.SetCanRateThisApp(false );
			CloseDialog();
            SCEventManager.Instance.SendRateNowDialogEvents(3);
        }

		/// <summary>
		/// Remind later.
		/// remind later. Do not set CanRateThisApp as false.
		/// </summary>
		public void RemindLater()
		{
			CloseDialog();
            SCEventManager.Instance.SendRateNowDialogEvents(2);
        }

		/// <summary>
		/// Updates the sparkle animation that is selected.
		/// </summary>
		public void UpdateSparkleAnimation (object inObject)
		{
			// The sparkle array needs at least one element: the index and the modulo below both
			// use its length.
			m_RateNow.m_SparkleAnims[mSparkleIndex].SetActive(false);

			// The index wraps around. With three sparkles it cycles 0, 1, 2, 0, and so on.
			mSparkleIndex = (mSparkleIndex+1) % m_RateNow.m_SparkleAnims.Length;

			m_RateNow.m_SparkleAnims[mSparkleIndex].SetActive(true);

			// This method is passed as the animation's callback, so each time the manager invokes
			// it the next sparkle in turn is shown.
			AnimationManager.Instance().LoadAnimationForElement(m_RateNow.m_SparkleAnims[mSparkleIndex], "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, UpdateSparkleAnimation );
		}
	}
}
