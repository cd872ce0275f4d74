/*
 * Asks the player to like the game's social page. Awake wires the two buttons, SetupScene applies
 * the texts, and each button sends an event before closing.
 */
using Neuron;
using UI=UnityEngine.UI;

namespace StarChef
{
	public  class FBLikeDialog : DialogScene
	{
		public UI::Button mLikeButton;
		public UI::Button mCloseButton;

		public UI::Text mButtonText;
		public UI::Text mDescription;
		public UI::Text mHeaderText;

		//Constructor
		public FBLikeDialog() : base()
		{
		}

		//Awake Method for Initializations
		public override void Awake()
		{
			//Call Base Instance
			base.Awake ();

			mLikeButton.onClick.AddListener (() => { OnClickLikeButton (); });
			mCloseButton.onClick.AddListener (() => { OnClickCloseButton (); });
		}


		//Setup scene for the Fb Like Dialog
		public override void SetupScene()
		{
			base.SetupScene();

			//Set the texts
			SCTextConfigManager.Instance().ApplyTextToTextComponent (mDescription, "fb_lke_desc", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent (mButtonText, "fb_lke_btn", false, false, false);

			SCTextConfigManager.Instance().ApplyTextToTextComponent (mHeaderText, "love_star_chef_hdr", false, true, false);
		}
		//On Click callback for the like us button
		public void OnClickLikeButton()
		{
			// The app page address is opened when it can be; otherwise the like address is opened
			// instead.
			if(SCUtilities.CanOpenURL(SCGameVariablesConfigManager.Instance().GetFbAppPageURL()))
			{
				SCUtilities.OpenURL(SCGameVariablesConfigManager.Instance().GetFbAppPageURL());
			}
			else
			{
				SCUtilities.OpenURL(SCGameVariablesConfigManager.Instance().GetFbLikeURL());
			}
			// A like sends both a click and an impression event, while the close button sends only
			// a cancel event.
			SCEventManager.Instance.SendLikeUsClicks(SCEventNames.SHARE_MEDIA_FACEBOOK);
			SCEventManager.Instance.SendFBLikeUsImpression(SCEventNames.FB_LIKE_LOC_DIALOG);
			CloseDialog();
		}

		public void OnClickCloseButton()
		{
			SCEventManager.Instance.SendLikeUsCancel(SCEventNames.SHARE_MEDIA_FACEBOOK);
			CloseDialog();
		}
	}
}
