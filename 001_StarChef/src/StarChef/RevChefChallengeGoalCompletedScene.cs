/*
 * Shows the goal-completed dialog for the current challenge day, with localized text, the day
 * number and a fixed "+1" key count. Tapping collect plays a tap sound, asks the event manager to
 * check for the end of the event, and opens the reward pop-up from the key image's position.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Rev chef challenge goal completed scene.
	/// </summary>
	public class RevChefChallengeGoalCompletedScene : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15162;
		public Text mHeaderText;
		public Text mDayValue;
		public Text mCongratsText;
		public Text mKeyCount;
		public Text mCollectText;
		public Button mCollectButton;
		public GameObject mKeyImage;
		public Transform mAnimEndPoint;
		private string mKeyImagePath;

		/// <summary>
		/// Start this instance.
		/// </summary>
		public void Start()
		{
			if( mCollectButton != null )
			{
				// RemoveAllListeners clears listeners added from script, so a tap runs
				// OnCollectButtonTapped once.
				mCollectButton.onClick.RemoveAllListeners( );
				mCollectButton.onClick.AddListener( OnCollectButtonTapped );
			}
		}

		/// <summary>
		/// Setups the scene.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();

			mHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "GOAL_COMP_HDR", string.Empty ) );
			// The day number comes from the event manager; SetDayValue can replace it, but only
			// when called after SetupScene, which would otherwise overwrite it.
			mDayValue.SetText( SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber().ToString() );
			mCongratsText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CONGTS_TXT", string.Empty ) );
			mKeyCount.SetText( "+1" );
			mCollectText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "COLLECT_KEY", string.Empty ) );
			mKeyImagePath = "assets/images/ui_graphics/chef_challenge/chef_chellenge_key.png";
		}

        public void SetDayValue(int inDayValue)
        {
            mDayValue.SetText(inDayValue.ToString());
        }

		/// <summary>
		/// Raises the collect button tapped event.
		/// </summary>
		public void OnCollectButtonTapped()
		{
			SCAudioManager.SC_PLAY_SFX( "tap" );
            SCRevChefChallengeEventManager.Instance().CheckForEndOfEvent();
			// The pop-up starts from the key image's world position and uses the path stored in
			// SetupScene, so SetupScene must run first; this handler does not close the dialog
			// itself.
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeRewardPopUpScene( mKeyImage.transform.position, mKeyImagePath, false );
		}        
	}
}
