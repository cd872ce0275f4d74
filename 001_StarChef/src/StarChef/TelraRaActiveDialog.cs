/*
 * Dialog listing the active TelraRa benefits, opened with a slide-in animation. SetupScene saves
 * the home positions of the matt and the contents. It moves the matt left by its own width and the
 * contents down 760 units, then reloads the benefit list with this dialog as its delegate.
 * StartMattMoveAnimation slides the matt back. When that tween starts, it starts the contents
 * slide, and when the contents slide ends, the close button scales in. Closing cancels these
 * tweens first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TelraRaActiveDialog :	DialogScene , ListDelegate
	{
		public Text mHeader;
		public Button mCloseButton;
		public GameObject mBenefitListPrefab;
		public GameObject mBenefitScrollView;
		public GameObject mMattImage;
		public GameObject mContents;
		
		private Vector3 originalMattPosition;
		private Vector3 mMattAnimStartPosition;
		private Vector3 originalContentsPosition;
		private Vector3 mContentsAnimStartPosition;
		
		public static readonly float mMoveDuration = 0.75f;
		
		public Text mBenefitDesc;
		
		public override void Awake()
		{
			base.Awake();
			mCloseButton.onClick.AddListener(() => {
				OnCloseButtonTapped();
			});
		}
		
		public override void SetupScene()
		{
			base.SetupScene();
			// The home positions are saved before the offsets, because the tweens move the objects
			// back to exactly these values.
			originalMattPosition = mMattImage.GetComponent<RectTransform>().localPosition;
			mMattImage.GetComponent<RectTransform>().localPosition = new Vector3(originalMattPosition.x - mMattImage.GetComponent<RectTransform>().sizeDelta.x, originalMattPosition.y, originalMattPosition.z);
			
			originalContentsPosition = mContents.GetComponent<RectTransform>().localPosition;
			mContents.GetComponent<RectTransform>().localPosition = new Vector3(originalContentsPosition.x, originalContentsPosition.y - 760, originalContentsPosition.z);
			
			GameObject_Ext.SetText(mHeader, CLocalizationManager.Instance().GetLocalizedStringForKey("TELRARA", string.Empty));
			GameObject_Ext.SetText(mBenefitDesc, CLocalizationManager.Instance().GetLocalizedStringForKey("PIL_CURR_BNFT_DESC", string.Empty));
			
			ListHandler listHandler = mBenefitScrollView.GetComponent<ListHandler>();
			listHandler.ListDelegate = this;
			listHandler.Reload();
			StartMattMoveAnimation();
		}
		
		#region ListDelegate
		
		/// <summary>
		/// The index is x + y and is cast to a benefit type, so every position in the list has to
		/// map to a value of TelraRaBenifitType.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject list, int x, int y)
		{
			int index = x+y;
			
			GameObject itemObj = (GameObject)GameObject.Instantiate(mBenefitListPrefab);
			itemObj.SetActive(true);
			TelraRaBenefitsListItem actual = itemObj.GetComponent<TelraRaBenefitsListItem>();
			FillLuxuryBenefitsListItem(actual, index);
			return itemObj;
		}
		
		private void FillLuxuryBenefitsListItem(TelraRaBenefitsListItem inListItem, int inIndex)
		{
			TelraRaBenifitType inThemeType = (TelraRaBenifitType)inIndex;
			string path = SCTelraRaManager.Instance().GetImagePathForBenifitType(inThemeType);
			string benefitDesc = SCTelraRaManager.Instance().GetDescForBenifitType(inThemeType);
			
			GameObject_Ext.SetText(inListItem.mBenefitDesc, benefitDesc);
			inListItem.mBenefitIcon.preserveAspect = true;
			UIUtilities.FillImage(inListItem.mBenefitIcon, path, null, "gen_texture/");
		}
		
		public Vector2 ListItemOrder(GameObject list)
		{	
			// A fixed 13 by 1 layout, so the benefit count is set here and not taken from the
			// manager.
			Vector2 items = new Vector2(13, 1);
			return items;
		}
		
		#endregion
		
		public void OnCloseButtonTapped()
		{
			// Stops the running tweens so that no start or complete callback changes the dialog
			// after it closes.
			LeanTween.cancel(mMattImage);
			LeanTween.cancel(mContents);
			LeanTween.cancel(mCloseButton.gameObject);
			base.CloseDialog();
		}
		
		public void StartMattMoveAnimation()
		{
			// The tween waits 0.2 seconds and then runs for 0.75 seconds. The matt is activated,
			// and the contents slide starts, only when the tween begins.
			LeanTween.moveLocalX(mMattImage, originalMattPosition.x, TelraRaActiveDialog.mMoveDuration).setEase(LeanTweenType.easeOutCubic).setDelay(0.2f).setOnStart(() => {
				mMattImage.SetActive(true);
				PlayContentMoveAnim();
			});
		}
		
		public void PlayContentMoveAnim()
		{
			// The contents slide has its own 0.2 second delay, counted from the start of the matt
			// tween. When it ends, the close button grows from half scale to full over 0.5
			// seconds.
			LeanTween.moveLocalY(mContents, originalContentsPosition.y, TelraRaActiveDialog.mMoveDuration).setEase(LeanTweenType.easeOutCubic).setDelay(0.2f).setOnStart(() => {
				mContents.SetActive(true);
			}).setOnComplete(() => {
				RectTransform rectTransform = mCloseButton.gameObject.GetComponent<RectTransform>();
				rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				LeanTween.scale(mCloseButton.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(() => {
					mCloseButton.gameObject.SetActive(true);
				});
			});
		}
	}
}
