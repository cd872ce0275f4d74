/*
 * Plays the failure dialog for a chef challenge. Awake hides the header, the description block and
 * the OK button, then parks the header one screen width to the left and the description one screen
 * height below their layout positions. Once the dialog has finished showing, StartSceneAnimation
 * slides both back, sets the reward skin and then pops in the OK button. Tapping OK reports the
 * failure to the event manager and closes the dialog, and OnDestroy cancels any tweens still
 * running.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;

namespace StarChef
{
	/// <summary>
	/// Rev chef challenge failure scene.
	/// </summary>
	public class RevChefChallengeFailureScene : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15165;
		public Text mHeaderText;
		public Text mDesc1Text;
		public Text mDesc2Text;
		public GameObject mRewardItem;
		public Text OKButtonText;
		public GameObject mDescHolder;
		public Button mOkButton;
		private Vector3 mHeaderOrgPos;
		private Vector3 mDescOrgPos;
		private Vector3 mOkButtonOrgPos;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		public override void Awake()
		{
			base.Awake( ); 
			if( mOkButton != null )
			{
				// RemoveAllListeners clears listeners added from script, so a tap runs
				// OnOkButtonTapped once.
				mOkButton.onClick.RemoveAllListeners( );
				mOkButton.onClick.AddListener( OnOkButtonTapped );
			}

			mHeaderText.gameObject.SetActive( false );
			mDescHolder.SetActive( false );
			mOkButton.gameObject.SetActive( false );

			// The layout positions are saved before the offsets below, so StartSceneAnimation has
			// targets to tween back to; for example, a header at x 0 on a screen 1136 wide starts
			// at x -1136.
			mHeaderOrgPos = mHeaderText.transform.localPosition;
			mDescOrgPos = mDescHolder.transform.localPosition;
			mOkButtonOrgPos = mOkButton.transform.localPosition;

			Neuron.CSize mScreenSize = SCUserInterfaceManager.Instance().GetUIScreenSize( );
			Vector3 mNewHeaderPos = mHeaderOrgPos;
			mNewHeaderPos.x -= mScreenSize.width; 
			mHeaderText.transform.localPosition = mNewHeaderPos;

			Vector3 mNewDescHolderPos = mDescOrgPos;
			mNewDescHolderPos.y -= mScreenSize.height;
			mDescHolder.transform.localPosition = mNewDescHolderPos;
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy( );

			// This cancels tweens on all three animated objects, so none keeps running or fires
			// its callbacks after the scene is destroyed.
			LeanTween.cancel( mHeaderText.gameObject );
			LeanTween.cancel( mDescHolder );
			LeanTween.cancel( mOkButton.gameObject );
		}
		/// <summary>
		/// Setups the scene.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();
			mHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_FAIL_HDR", string.Empty ) );
			mDesc1Text.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_FAIL_PR_DESC", string.Empty ) );
			mDesc2Text.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_FAIL_SR_DESC", string.Empty ) );
			OKButtonText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "OK", string.Empty ) );
		}

		/// <summary>
		/// Dialog the show complete.
		/// </summary>
		/// <param name="inObject">In object.</param>
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete( inObject );
			// The slide-in animation waits until the base dialog show has completed.
			StartSceneAnimation( );
		}

		/// <summary>
		/// Starts the scene animation.
		/// </summary>
		public void StartSceneAnimation()
		{
			// Despite its name, this is the duration in seconds of both slides, not a delay; the
			// description also waits 0.1 s, so it lands about 0.85 s after the start.
			float mDelayTime = 0.75f;

			mHeaderText.gameObject.SetActive( true );
			LeanTween.moveLocalX( mHeaderText.gameObject, mHeaderOrgPos.x, mDelayTime ).setEase( LeanTweenType.easeOutCubic );

			mDescHolder.SetActive( true );
			LeanTween.moveLocalY( mDescHolder, mDescOrgPos.y, mDelayTime ).setDelay( 0.1f ).setEase( LeanTweenType.easeOutCubic ).
				setOnStart
				( 
					( ) =>
					{
						// The skin is set when the description starts moving, so the reward box
						// shows the current reward; the "info" animation loops on track 0.
						SkeletonGraphic mSpineObj = mRewardItem.GetComponent<SkeletonGraphic>( );	
						if( mSpineObj != null )
						{
							mSpineObj.Skeleton.SetSkin( SCRevChefChallengeEventManager.Instance().GetRewardSkinName() );
							mSpineObj.AnimationState.SetAnimation( 0, "info", true );
						}
					} 
				).
				setOnComplete
				( 
					( ) =>
					{
						// The OK button appears only after the description has landed. It starts
						// at half scale and grows to full size over 0.5 s with easeOutBack, which
						// overshoots slightly before settling, and it is activated when that tween
						// begins.
						RectTransform rectTran = mOkButton.gameObject.GetComponent<RectTransform>( );
						float mScaleValue = 0.5f;
						rectTran.localScale = new Vector3( mScaleValue, mScaleValue, mScaleValue );

						LeanTween.scale( mOkButton.gameObject, new Vector3( 1f, 1f, 1f ), 0.5f ).
							setEase( LeanTweenType.easeOutBack ).
							setOnStart
						( 
							( ) => 
							{
								mOkButton.gameObject.SetActive( true );
							}
						);
					}
				);
		}

		/// <summary>
		/// Raises the ok button tapped event.
		/// </summary>
		public void OnOkButtonTapped()
		{
			// The failure is reported to the event manager before the dialog closes.
			SCRevChefChallengeEventManager.Instance().ChefChallengeEventFailed();
			CloseDialog();
		}
	}
}
