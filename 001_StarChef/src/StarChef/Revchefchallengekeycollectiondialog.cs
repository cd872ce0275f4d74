/*
 * Shows a key earned in the chef challenge. SetupScene hides the star glow's image and loads a
 * star glow animation onto it. A tap on the tap area flies the key image along a bezier curve to
 * mAnimEndPosition and then closes the dialog.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
	public class RevChefChallengeKeyCollectionDialog : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15166;
		public GameObject mStarGlow;
		public GameObject mKeyImage;
		public Button mTapArea;

		public Transform mAnimEndPosition;

		public override void Awake ()
		{
			base.Awake ();


			if(mTapArea != null)
			{
				// Added in Awake, so the handler is in place before any tap.
				mTapArea.onClick.AddListener (ShowKeyCreditAnimation);
			}
		}

		public override void SetupScene ()
		{
			base.SetupScene ();

			mStarGlow.GetComponent<Image> ().enabled = false;

			AnimationManager.Instance().LoadAnimationForElement (mStarGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");
		}

		public void ShowKeyCreditAnimation()
		{
			// Disabling the tap area stops further taps from starting a second tween on the same
			// key.
			mTapArea.interactable = false;

			// Waits 0.5 s, then moves for 1 s with cubic easing. At the start it hides the glow
			// and halves the key's scale, and at the end it closes the dialog.
			LeanTween.move (mKeyImage.gameObject, UIUtilities.GetBezierPath(mKeyImage.transform.position, mAnimEndPosition.position), 1.0f).setDelay(0.5f).setEase(LeanTweenType.easeInOutCubic).setOnStart(() => 
				{ 
					mStarGlow.SetActive(false);
					RectTransform mItemRT = mKeyImage.GetComponent<RectTransform>();
					mItemRT.localScale = new Vector3(0.5f,0.5f,0.5f);
				}).setOnComplete (() => 
					{
						CloseDialog();
					});
		}
			
	}
}
