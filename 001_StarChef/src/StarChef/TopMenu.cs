/*
 * Runs the top HUD bar, showing the player's level with an XP progress bar, the chef designation,
 * the star rating or star-up goal progress, coin, cash and goodies totals and the goodies refill
 * timer, with the values read from SCUserDetailsManager. InitializeTopMenu first runs the one-time
 * Init, which sets the device-specific layout, saves the original positions, groups related
 * elements under each push button and adds the click listeners, and then hides the animation
 * holders. UpdateWithValues then writes every current value into the texts. The collection, pack,
 * bounce and deduction animation methods are started from outside and return AnimationElement
 * handles where a caller needs one. Button clicks pass through tutorial-handler checks before
 * opening the in-app, star-up-goal or next-level scenes.
 */
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TopMenu : MonoBehaviour
	{
		/// <summary>
		/// Progress bar for the level's XP, fed as a percentage of the level's goal XP by
		/// SetXPValue.
		/// </summary>
		public ProgressElement mXPIndicator;
		public GameObject  mStarIndicator;
	
		public GameObject mCoinIconImage;
		public GameObject mCashIconImage;
		public GameObject mGoodiesIconImage;
		
		public GameObject mGoodiesTimePanel;
		/// <summary>
		/// Shown in place of mStarIndicator when the star rating is 0 and the zero-star goal has
		/// been introduced. Its Button component gets a click listener in AddButtonActionListners.
		/// </summary>
		public GameObject mInitialStarIndi;

		public PushButton mLevelTextBase;		// Not name properly
		public PushButton mXPIndicatorBtn;		// Not name properly
		public PushButton mCoinsBtn;
		public PushButton mCashBtn;
		public PushButton mGoodiesBtn;
		/// <summary>
		/// Hidden at a five-star rating by SetTotalDecorPoints; its x position is also used by
		/// SetGameStar to place the star at five stars.
		/// </summary>
		public PushButton mStarUpGoalBtn;
		public PushButton mNextLevel;

		public Text mLevelText;
		public Text mStarText;
		public Text mCoinText;
		public Text mCashText;
		public Text mGoodiesText;
		public Text mXPText;

		/// <summary>
		/// Which timer text gets written depends on purchased goodies: with any purchased,
		/// SetGoodiesRefillTime writes this one, otherwise mPurchasedGoodiesTimeText;
		/// UpdateGoodiesUI makes the matching one visible.
		/// </summary>
		public Text mGoodiesFillTimeText;
		public Text mDecorPointsText;

		public GameObject   mCoinsCollectionAnim;
		public GameObject   mCashCollectionAnim;
	    public GameObject   mGoodiesCollectionAnim;
		/// <summary>
		/// Visible only while the purchased goodies count is above 0, as set by UpdateGoodiesUI.
		/// </summary>
		public GameObject   mPurchasedGoodiesBg;
		public Text         mPurchasedGoodiesText;
		public Text         mPurchasedGoodiesTimeText;

		public PushButton   mChefDesigBg;
		public GameObject   mChefDesigNameImage;
		public GameObject mCoinsPackAnim;
		public GameObject mCashPackAnim;
		public GameObject mGoodiesPackAnim;

		/// <summary>
		/// Prefab cloned once per deduction animation; it must carry ConsumedAttribute and
		/// RectTransform components, which ShowDeductionAnimation reads without null checks.
		/// </summary>
		public GameObject	mAttributeConsumedGORef;

		/// <summary>
		/// On devices other than iPad, Init centres the star and cash holders between their
		/// neighbouring holders.
		/// </summary>
		public GameObject mXPHolder;
		public GameObject mStarHolder;
		public GameObject mCoinHolder;
		public GameObject mCashHolder;
		public GameObject mGoodiesHolder;

		/// <summary>
		/// Null until Init runs, so SetAllowTouch must not be called before InitializeTopMenu.
		/// </summary>
		CanvasGroup mCanvasGroup = null;
		/// <summary>
		/// The only value CanHandleTouchesBegan reports; it is changed through SetAllowTouch.
		/// </summary>
		bool		mAllowTouch	= true;
		/// <summary>
		/// Last XP written by SetXPValue, updated only when the level details were found; Init
		/// resets it to 0.
		/// </summary>
		int			mLastSetXPVal = 0;
		int			mLastCoinVal = 0;

		/// <summary>
		/// Guards Init so that the layout shifts, related-element groups and listeners are applied
		/// only once.
		/// </summary>
		bool mIsInitailized = false;

		/// <summary>
		/// Captured in Init after the layout shifts, so these include them; SetGameStar restores
		/// the star positions from the two star fields on every call.
		/// </summary>
		Vector3 mTopMenuOriginalPos;
		Vector3 mStarIndiOriginalPos;
		Vector3 mStarTextOriginalPos;

		// Use this for initialization
		void Start () 
		{

			// A DialogInfo is added when missing, so the z-order calls below always have a
			// component to act on.
			DialogInfo dialogInfo  = gameObject.GetComponent<DialogInfo>();

			if (dialogInfo == null)
			{
				dialogInfo = gameObject.AddComponent<DialogInfo>();
			}


			// On devices other than iPad the menu gets a fixed z-order, and SceneHandler is then
			// asked to update the dialog scene z-orders.
			if(!SCUtilities.IsDeviceIPad ())
			{
				int zOrder = 40;
				dialogInfo.SetZOrder (zOrder);
				dialogInfo.ApplyZOrder ();
				SceneHandler.Instance ().UpdateDialogSceneZOrders ();
			}
		}

		/// <summary>
		/// Called from InitializeTopMenu; later calls do nothing because of mIsInitailized, which
		/// keeps the holders from being shifted again and the listeners from being added twice.
		/// </summary>
		void Init()
		{
			if(!mIsInitailized)
			{
				// On iPhone X the XP holder moves 8 units right and the goodies holder 8 units
				// left, which pulls both outer groups inward.
				if(SCUtilities.IsDeviceIPhoneX ())
				{
					RectTransform xpHolderRect = mXPHolder.GetComponent<RectTransform> ();
					Vector3 xpFinalPos = xpHolderRect.localPosition;
					xpFinalPos.x += 8;
					xpHolderRect.localPosition = xpFinalPos;

					RectTransform goodiesHolderRect = mGoodiesHolder.GetComponent<RectTransform> ();
					xpFinalPos = goodiesHolderRect.localPosition;
					xpFinalPos.x -= 8;
					goodiesHolderRect.localPosition = xpFinalPos;
				}

				if(!SCUtilities.IsDeviceIPad ())
				{
					if (mXPHolder != null)
					{
						RectTransform xpHolderRect = mXPHolder.GetComponent<RectTransform> ();
						RectTransform starHolderRect = mStarHolder.GetComponent<RectTransform> ();
						RectTransform coinHolderRect = mCoinHolder.GetComponent<RectTransform> ();
						RectTransform cashHolderRect = mCashHolder.GetComponent<RectTransform> ();
						RectTransform goodiesHolderRect = mGoodiesHolder.GetComponent<RectTransform> ();

						Vector3 finalPosition = starHolderRect.localPosition;

						// The star holder's x becomes the midpoint between the XP holder's right
						// edge and the coin holder's left edge, treating localPosition as each
						// holder's centre. Example: XP at x -300 with width 200 has its right edge
						// at -200, and coin at x 100 with width 160 has its left edge at 20, so
						// the star goes to (-200 + 20) / 2 = -90.
						finalPosition.x = (xpHolderRect.localPosition.x+xpHolderRect.rect.width/2+(coinHolderRect.localPosition.x-coinHolderRect.rect.width/2))/2;
						starHolderRect.localPosition = finalPosition;

						// Starts from the cash holder's current position so that y and z are kept;
						// the x is then the midpoint between the coin holder's right edge and the
						// goodies holder's left edge.
						Vector3 cashFinalPos = mCashHolder.transform.localPosition;
						cashFinalPos.x = (coinHolderRect.localPosition.x+coinHolderRect.rect.width/2+(goodiesHolderRect.localPosition.x-goodiesHolderRect.rect.width/2))/2;
						cashHolderRect.localPosition = cashFinalPos;
					}
				}




				mCanvasGroup = gameObject.GetComponent<CanvasGroup>();

				// Read after the shifts above, so GetOriginalPosition and the star position resets
				// in SetGameStar include the device layout.
				mTopMenuOriginalPos = transform.localPosition;
				mStarIndiOriginalPos = mStarIndicator.transform.localPosition;
				mStarTextOriginalPos = mStarText.transform.localPosition;

				mAllowTouch = true;

				mLastSetXPVal = 0;
				mLastCoinVal = 0;

				// Each push button is given the objects that belong with it: its own object, its
				// text and its icon, plus the decor text for the star-up button.
				PushButton refButton =  mStarUpGoalBtn;
				refButton.AddRelatedElement (mStarUpGoalBtn.gameObject);
				refButton.AddRelatedElement(mStarIndicator);
				refButton.AddRelatedElement (mStarText.gameObject);
				refButton.AddRelatedElement (mDecorPointsText.gameObject);

				refButton =  mCoinsBtn;
				refButton.AddRelatedElement (mCoinsBtn.gameObject);
				refButton.AddRelatedElement (mCoinText.gameObject);

				//add coins image 
				refButton.AddRelatedElement (mCoinIconImage);

				refButton =  mCashBtn;
				refButton.AddRelatedElement (mCashBtn.gameObject);
				refButton.AddRelatedElement (mCashText.gameObject);

				//add cash image 
				refButton.AddRelatedElement (mCashIconImage);

				refButton =  mGoodiesBtn;
				refButton.AddRelatedElement (mGoodiesBtn.gameObject);
				refButton.AddRelatedElement (mGoodiesText.gameObject);

				//add goodies image 
				refButton.AddRelatedElement (mGoodiesIconImage);

				// The three level/XP buttons each get the same seven-object group, so tapping any
				// of them involves the whole level area.
				refButton =  mLevelTextBase;
				refButton.AddRelatedElement (mXPIndicator.gameObject);
				refButton.AddRelatedElement (mChefDesigBg.gameObject);
				refButton.AddRelatedElement (mLevelTextBase.gameObject);
				refButton.AddRelatedElement (mXPText.gameObject);
				refButton.AddRelatedElement (mChefDesigNameImage.gameObject);
				refButton.AddRelatedElement (mLevelText.gameObject);
				refButton.AddRelatedElement (mXPIndicatorBtn.gameObject);

				refButton =  mChefDesigBg;
				refButton.AddRelatedElement (mLevelTextBase.gameObject);
				refButton.AddRelatedElement (mXPIndicator.gameObject);
				refButton.AddRelatedElement (mChefDesigBg.gameObject);
				refButton.AddRelatedElement (mXPText.gameObject);
				refButton.AddRelatedElement (mChefDesigNameImage.gameObject);
				refButton.AddRelatedElement (mLevelText.gameObject);
				refButton.AddRelatedElement (mXPIndicatorBtn.gameObject);

				refButton =  mXPIndicatorBtn;
				refButton.AddRelatedElement (mLevelTextBase.gameObject);
				refButton.AddRelatedElement (mXPIndicator.gameObject);
				refButton.AddRelatedElement (mChefDesigBg.gameObject);
				refButton.AddRelatedElement (mXPText.gameObject);
				refButton.AddRelatedElement (mChefDesigNameImage.gameObject);
				refButton.AddRelatedElement (mLevelText.gameObject);
				refButton.AddRelatedElement (mXPIndicatorBtn.gameObject);

				// Listeners are added here inside the guard; Unity's onClick.AddListener keeps
				// duplicates, so a second run would make each handler fire twice.
				AddButtonActionListners ();

				mIsInitailized = true;
			}
		}

		/// <summary>
		/// Returns 0 until SetXPValue has found level details at least once since Init.
		/// </summary>
		public int GetLastSetXPVal()
		{
			return mLastSetXPVal;
		}
		
		public int GetLastCoinVal()
		{
			return mLastCoinVal;
		}	

		public Vector3 GetOriginalPosition()
		{
			return mTopMenuOriginalPos;
		}
		
		/// <summary>
		/// Ignores its touches and event arguments and reports only the flag set through
		/// SetAllowTouch.
		/// </summary>
		public bool CanHandleTouchesBegan(List <CTouch> inTouches, CEvent inEvent)
	    {
			bool	theReturnVal = mAllowTouch;
			return theReturnVal;
	    }	

		/// <summary>
		/// Must run before the other methods that depend on Init, such as SetAllowTouch and
		/// SetGameStar, which use the positions and CanvasGroup captured there.
		/// </summary>
		public void InitializeTopMenu()
		{
			Init();
			// The animated fill is set by setting the max value for the progress
			// bar. Doing this means that the bar will be filled from the current
			// value to the requested value (over a second period)
			mXPIndicator.SetAnimatedFill(true);
			mXPIndicator.SetAnimatedFillRate(0.05f);

			// All collection and pack animation holders start hidden; the Show and Start animation
			// methods switch them on again.
			mCoinsCollectionAnim.SetActive(false);
			mCashCollectionAnim.SetActive(false);
			mGoodiesCollectionAnim.SetActive(false);

			mCoinsPackAnim.SetActive(false);
			mCashPackAnim.SetActive(false);
			mGoodiesPackAnim.SetActive(false);

			// The designation stays hidden until UpdateChefDesignation decides from the star
			// rating.
			mChefDesigBg.gameObject.SetActive(false);
			mChefDesigNameImage.SetActive(false);

			mNextLevel.gameObject.SetActive(false);
		}

		/// <summary>
		/// Each text gets its style from a text-config key; both goodies timer texts share one key,
		/// so they look the same whichever is visible.
		/// </summary>
		public void UpdateFonts()
		{
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mLevelText,     	"top_menu_level", 			true,	false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mStarText,     		"top_menu_star", 			true,	false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mCoinText,     	"top_menu_coin", 			true,	false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mCashText,     	"top_menu_cash", 			true,	false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mGoodiesText,     	"top_menu_goodies", 		true,	false, false);

			SCTextConfigManager.Instance().ApplyTextToTextComponent( mDecorPointsText,     	"top_menu_decor", 		true,	false, false);

			SCTextConfigManager.Instance().ApplyTextToTextComponent( mXPText,     	"top_menu_xp", 			true,	false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mGoodiesFillTimeText,   "top_menu_goodies_time", 		true,	false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mPurchasedGoodiesTimeText,   "top_menu_goodies_time", 		true,	false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mPurchasedGoodiesText,   "top_menu_purchased_goodies", 		true,	false, false);

		}
		
		/// <summary>
		/// The call order matters for the goodies texts. With purchased goodies,
		/// SetTotalCollectedGoodies writes the generated count into mPurchasedGoodiesText and
		/// SetTotalPurchasedGoodies then writes the purchased count into mGoodiesText. With none,
		/// only mGoodiesText is written. SetGameStar is called with false, so the five-star
		/// repositioning is not applied here.
		/// </summary>
		public void UpdateWithValues()
		{
			SetXPValue( SCUserDetailsManager.Instance.GetXpCount());
			SetStarIndicatorProgressPercent(1);
			SetGameLevel( (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
			SetGameStar((int)SCUserDetailsManager.Instance.GetStarRating(), false);
			SetTotalCollectedCoins( SCUserDetailsManager.Instance.GetCoinsCount());
			SetTotalCollectedCash( SCUserDetailsManager.Instance.GetCashCount());
			SetTotalCollectedGoodies(SCUserDetailsManager.Instance.GetGeneratedGoodiesCount ());
			SetTotalPurchasedGoodies (SCUserDetailsManager.Instance.GetPurchasedGoodiesCount ());
			SetTotalDecorPoints (SCUserDetailsManager.Instance.GetDecorPointsCount ());
			SetGoodiesRefillTime();	
			UpdateChefDesignation();
		}
		
		/// <summary>
		/// Only the designation image is refreshed; the number texts are not rewritten.
		/// </summary>
		public void UpdateForLanguageChange()
		{
			UpdateChefDesignation();
		}

		public CSize GetCashIconSize()
		{
			return (mCashIconImage.GetFrameSize());
		}

		public CSize GetCoinsIconSize()
		{
			return (mCoinIconImage.GetFrameSize());
		}

		public CSize GetXPIconSize()
		{
			return (mCoinIconImage.GetFrameSize());
		}
		
		public CSize GetGoodiesIconSize()
		{
			return (mGoodiesIconImage.GetFrameSize());
		}

		/// <summary>
		/// Takes the percentage computed in SetXPValue, for example 75 for 450 of 600 XP, not a 0
		/// to 1 fraction.
		/// </summary>
		public void SetXPIndicatorProgressPercent(float inPercent)
		{
			mXPIndicator.SetValue(inPercent);
		}	
		
		public void SetStarIndicatorProgressPercent(int inPercent)
		{
		}

		/// <summary>
		/// The five image paths map ratings 1 to 5 to index rating - 1. For example, rating 3
		/// selects index 2, the head chef image. A positive rating shows the designation and hides
		/// the XP indicator button, and rating 0 does the reverse.
		/// </summary>
		public void UpdateChefDesignation()
		{
			int starRating = (int)SCUserDetailsManager.Instance.GetStarRating ();
			GameObject refObj = mChefDesigNameImage;

			GameObject bg = mChefDesigBg.gameObject;
			GameObject xpIndi = mXPIndicatorBtn.gameObject;

			List<string> stepImages = new List<string>();
			stepImages.Add ("assets/images/ui_graphics/dialogs/station_chef_text.png");
			stepImages.Add ("assets/images/ui_graphics/dialogs/sous_chef_text.png");
			stepImages.Add ("assets/images/ui_graphics/dialogs/head_chef_text.png");
			stepImages.Add ("assets/images/ui_graphics/dialogs/executive_chef_text.png");
			stepImages.Add ("assets/images/ui_graphics/dialogs/star_chef_text.png");

			if(starRating > 0)
			{
				bg.SetActive (true);
				refObj.SetActive (true);
				refObj.SetGraphics (stepImages);
				refObj.SetCurrentGraphicsIndex (starRating-1);
				refObj.SetLocalizedImagePath (stepImages[starRating-1]);
				// preserveAspect is set after the path is applied, so images of differing sizes
				// keep their proportions.
				refObj.GetComponent<Image> ().preserveAspect =true;
				xpIndi.SetActive (false);
			}
			else
			{
				bg.SetActive (false);
				refObj.SetActive (false);
				xpIndi.SetActive (true);
			}
		}

		public void SetGameLevel(int inLevel)
		{
			mLevelText.SetText( inLevel.ToString());
		}

		
		public void SetGameStar(int inStar)
		{
			SetGameStar (inStar, false);
		}


		/// <summary>
		/// Both star positions are reset to the values saved in Init first, so a five-star shift
		/// from an earlier call does not carry over to a lower rating or a false flag.
		/// </summary>
		public void SetGameStar(int inStar, bool inShouldUpdateStarPos)
		{
			Text refObj = mStarText;
			GameObject starObj = mStarIndicator;
			GameObject initialObj = mInitialStarIndi;

			starObj.transform.localPosition = mStarIndiOriginalPos;
			refObj.gameObject.transform.localPosition = mStarTextOriginalPos;

			if(inStar > 0)
			{
				refObj.gameObject.SetActive (true);
				starObj.SetActive (true);
				initialObj.SetActive (false);
				refObj.SetText (inStar.ToString());

				// At exactly five stars, and only when asked, the star icon and its text move to
				// the x of mStarUpGoalBtn, which SetTotalDecorPoints hides at five stars; y and z
				// stay at their saved values.
				if (inStar == 5 && inShouldUpdateStarPos)
				{
					
					Vector3 pos = mStarIndiOriginalPos;
					pos.x = mStarUpGoalBtn.transform.localPosition.x;
					starObj.transform.localPosition = pos;

					
					Vector3 updatedTextPos = mStarTextOriginalPos;
					updatedTextPos.x = mStarUpGoalBtn.transform.localPosition.x;
					refObj.gameObject.transform.localPosition = updatedTextPos;
				}
			}
			else
			{
				uint levelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();

				// At rating 0 the initial star indicator appears only when the current level is
				// strictly above SC_STAR_ZERO_GOAL_INTRO or the zero-star goal is already marked
				// introduced. This is the same test SetTotalDecorPoints uses for the goal button.
				if (levelNo > SCDefaults.SC_STAR_ZERO_GOAL_INTRO || SCUserDetailsManager.Instance.GetIsStarZeroGoalIntroduced ())
				{
					initialObj.SetActive (true);
				}
				else
				{
					initialObj.SetActive (false);
				}

				starObj.SetActive (false);
				refObj.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// "{0:n0}" adds digit grouping for the current culture, for example 12345 becomes "12,345"
		/// under en-US. The value is also kept for GetLastCoinVal.
		/// </summary>
		public void SetTotalCollectedCoins(int inTotalCoins)
		{
			mCoinText.SetText (string.Format ("{0:n0}",inTotalCoins));
			mLastCoinVal = inTotalCoins;
		}
		public void SetTotalCollectedCash(int inTotalCash)
		{
				mCashText.SetText (string.Format ("{0:n0}",inTotalCash));
		}			

		/// <summary>
		/// UpdateGoodiesUI runs first so that the text about to be written is the visible one.
		/// Purchased goodies above 0 send the count to mPurchasedGoodiesText with the recipe-name
		/// material; otherwise it goes to mGoodiesText with the HUD material.
		/// </summary>
		public void SetTotalCollectedGoodies(int inGoodies)
		{
			UpdateGoodiesUI ();

			Text goodyText = null;
			string fontMaterial ;

			int purchasedGoodScount =SCUserDetailsManager.Instance.GetPurchasedGoodiesCount ();

			if(purchasedGoodScount>0)
			{
				goodyText = mPurchasedGoodiesText;
				fontMaterial = SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL;
			}
			else
			{
				goodyText = mGoodiesText;
				fontMaterial = SCDefaults.SC_UI_HUD_FONT_MATERIAL;
			}

			int maxLimit = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);
			// Up to the limit the count shows as "count/limit", for example 7 with a limit of 10
			// gives "7/10"; above it only the grouped count is shown, for example 1500 gives
			// "1,500".
			if (inGoodies <= maxLimit)
	        {
				goodyText.SetText( string.Format("{0}/{1}", inGoodies, maxLimit));
	        }
			else
			{
				goodyText.SetText (string.Format ("{0:n0}",inGoodies));
			}

			// The chosen default material is passed with the increased-goodie-limit benefit type,
			// so the text material is settled after the count is written.
			SCTelraRaManager.Instance ().ApplyPILBenefitTextMaterialTo (goodyText, TelraRaBenifitType.eIncreasedMaxGoodieLimit, fontMaterial, false);
		}

		/// <summary>
		/// With 0 purchased goodies only the visibility is updated, and mGoodiesText keeps whatever
		/// SetTotalCollectedGoodies wrote.
		/// </summary>
		public void SetTotalPurchasedGoodies(int inGoodies)
        {
			UpdateGoodiesUI ();
			if (inGoodies > 0 )
			{
				mGoodiesText.SetText (string.Format ("{0:n0}",inGoodies));
				mGoodiesText.SetTextMaterial (SCDefaults.SC_UI_HUD_FONT_MATERIAL);
			}
        }

		/// <summary>
		/// Switches between two layouts. With purchased goodies, the purchased background and text
		/// and mGoodiesFillTimeText are shown. Otherwise the timer panel and
		/// mPurchasedGoodiesTimeText are shown.
		/// </summary>
		public void UpdateGoodiesUI()
		{
			int totalGoodies = SCUserDetailsManager.Instance.GetPurchasedGoodiesCount();
			if (totalGoodies > 0)
			{
				
				mPurchasedGoodiesBg.SetActive (true);
				mPurchasedGoodiesText.gameObject.SetActive (true);
				mPurchasedGoodiesTimeText.gameObject.SetActive (false);
				mGoodiesTimePanel.SetActive (false);
				mGoodiesFillTimeText.gameObject.SetActive (true);
			}
			else
			{
				mGoodiesTimePanel.SetActive (true);
				mGoodiesFillTimeText.gameObject.SetActive (false);

				mPurchasedGoodiesBg.SetActive (false);
				mPurchasedGoodiesText.gameObject.SetActive (false);
				mPurchasedGoodiesTimeText.gameObject.SetActive (true);
			}
		}

		/// <summary>
		/// The holder is activated before loading so the animation has a live object;
		/// StopCoinsPackAnimation is its counterpart, clearing the holder with RemoveAllChilds and
		/// hiding it.
		/// </summary>
		public AnimationElement StartCoinsPackAnimation()
		{
			AnimationElement theReturnElement = null;

			mCoinsPackAnim.SetActive(true);
			theReturnElement = AnimationManager.Instance().LoadAnimationForElement(mCoinsPackAnim,
																				  "ui/attribute_pack_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
			return theReturnElement;
		}

		public void StopCoinsPackAnimation()
		{
			mCoinsPackAnim.RemoveAllChilds();
			mCoinsPackAnim.SetActive(false);
		}

		public void ShowCoinsIconBounceAnim()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement(mCoinIconImage, "guide/attribute_pack_bounce");

		}
		
		/// <summary>
		/// Without a callback, AttributeAnimDidEnd is used to hide the animation element when it
		/// finishes. A caller-supplied callback replaces it, so AttributeAnimDidEnd then does not
		/// run. The coin icon also bounces while the collection plays.
		/// </summary>
		public AnimationElement ShowCoinsCollectionAnimation(AnimationDidEndSelector inDidEndSel = null)
		{
			mCoinsCollectionAnim.SetActive(true);

			if (inDidEndSel == null)
			{
				inDidEndSel = AttributeAnimDidEnd;
			}
			AnimationElement theReturnElement = AnimationManager.Instance().LoadAnimationForElement(mCoinsCollectionAnim, "ui/attribute_collection_anim", "assets/images/ui_graphics/gameplay_scene/coin_icon.png", "assets/images/ui_graphics/gameplay_scene", false, 1, inDidEndSel);
			
			AnimationManager.Instance().LoadGuideAnimationForElement(mCoinIconImage, "guide/attribute_bounce");
			
			return(theReturnElement);
		}

		public void ShowCoinsDeductionAnimation(int inVal)
		{
			// Coins and goodies deductions use grouped digits, while cash uses plain ToString; for
			// 1500 the coins label reads "-1,500" and the cash label "-1500".
			ShowDeductionAnimation("assets/images/ui_graphics/gameplay_scene/coin_icon.png", string.Format("{0:n0}",inVal), mCoinIconImage);
		}

		public AnimationElement StartCashPackAnimation()
		{
			AnimationElement theReturnElement = null;

			mCashPackAnim.SetActive(true);
			theReturnElement = AnimationManager.Instance().LoadAnimationForElement(mCashPackAnim,
																				  "ui/attribute_pack_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
			return theReturnElement;
		}
		
		public void StopCashPackAnimation()
		{
			mCashPackAnim.RemoveAllChilds();
			mCashPackAnim.SetActive(false);
		}
		
		public void ShowCashIconBounceAnim()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement(mCashIconImage, "guide/attribute_pack_bounce");
			
		}
		
		public AnimationElement ShowCashCollectionAnimation(AnimationDidEndSelector inDidEndSel = null)
		{
			mCashCollectionAnim.SetActive(true);

			if (inDidEndSel == null)
			{
				inDidEndSel = AttributeAnimDidEnd;
			}
			AnimationElement theReturnElement = AnimationManager.Instance().LoadAnimationForElement(mCashCollectionAnim, "ui/attribute_collection_anim", "assets/images/ui_graphics/gameplay_scene/cash_icon.png", "assets/images/ui_graphics/gameplay_scene", false, 1, inDidEndSel);
			
			AnimationManager.Instance().LoadGuideAnimationForElement(mCashIconImage, "guide/attribute_bounce");
			
			return(theReturnElement);
		}	
		
		public void ShowCashDeductionAnimation(int inVal)
		{
			ShowDeductionAnimation("assets/images/ui_graphics/gameplay_scene/cash_icon.png", inVal.ToString(), mCashIconImage);
		}	
		
		public AnimationElement StartGoodiesPackAnimation()
		{
			AnimationElement theReturnElement = null;

			mGoodiesPackAnim.SetActive(true);
			theReturnElement = AnimationManager.Instance().LoadAnimationForElement(mGoodiesPackAnim,
																				  "ui/attribute_pack_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
			return theReturnElement;
		}
		
		public void StopGoodiesPackAnimation()
		{
			mGoodiesPackAnim.RemoveAllChilds();
			mGoodiesPackAnim.SetActive(false);
		}
		
		public void ShowGoodiesIconBounceAnim()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement(mGoodiesIconImage, "guide/attribute_pack_bounce");
			
		}
		
		public AnimationElement ShowGoodiesCollectionAnimation(AnimationDidEndSelector inDidEndSel = null)
		{
			mGoodiesCollectionAnim.SetActive(true);

			if (inDidEndSel == null)
			{
				inDidEndSel = AttributeAnimDidEnd;
			}
			AnimationElement theReturnElement = AnimationManager.Instance().LoadAnimationForElement(mGoodiesCollectionAnim, "ui/attribute_collection_anim", "assets/images/ui_graphics/gameplay_scene/goodies_icon.png", "assets/images/ui_graphics/gameplay_scene", false, 1, inDidEndSel);
			
			AnimationManager.Instance().LoadGuideAnimationForElement(mGoodiesIconImage, "guide/attribute_bounce");
			
			return(theReturnElement);
		}	
		
		public void ShowGoodiesDeductionAnimation(int inVal)
		{
			ShowDeductionAnimation("assets/images/ui_graphics/gameplay_scene/goodies_icon.png", string.Format("{0:n0}",inVal), mGoodiesIconImage);
		}	

		public void ShowStarBounceAnimation()
		{
			GameObject star = mStarIndicator;
			GameObject starGO = mStarText.gameObject;
			AnimationManager.Instance().LoadGuideAnimationForElement(star, "guide/attribute_bounce");
			AnimationManager.Instance().LoadGuideAnimationForElement(starGO, "guide/attribute_bounce");
		}

		public void ShowInitialStarBounceAnimation()
		{
			GameObject star = mInitialStarIndi;
			GameObject starGO = mStarUpGoalBtn.gameObject;
			GameObject decorText = mDecorPointsText.gameObject;
			AnimationManager.Instance().LoadGuideAnimationForElement(star, "guide/attribute_bounce");
			AnimationManager.Instance().LoadGuideAnimationForElement(starGO, "guide/attribute_bounce");
			AnimationManager.Instance().LoadGuideAnimationForElement(decorText, "guide/attribute_bounce");
		}

	
	
		/// <summary>
		/// Clones the consumed-attribute prefab under the given icon, fits it to the icon, writes
		/// "-" plus the text, then runs timed tweens. When its fade completes the clone is
		/// destroyed, so each call leaves nothing behind after about two seconds.
		/// </summary>
		public void ShowDeductionAnimation(string inIconPath, string inText, GameObject inObj)
		{
			GameObject baseElement = Instantiate(mAttributeConsumedGORef) as GameObject;
			inObj.AddChild (baseElement);

			ConsumedAttribute attributeObj = baseElement.GetComponent<ConsumedAttribute> ();
			RectTransform objTransform = inObj.GetComponent<RectTransform> ();
			RectTransform consumedTransform = baseElement.GetComponent<RectTransform> ();
			UIUtilities.FillImage(attributeObj.mAttributeImage, inIconPath, null, "gen_texture/", true);

			// On devices other than iPad the consumed text is moved along x by its own width,
			// keeping its y and z.
			if(!SCUtilities.IsDeviceIPad ())
			{
				attributeObj.mConsumedText.transform.localPosition = new Vector3 (attributeObj.mConsumedText.GetComponent<RectTransform> ().sizeDelta.x, attributeObj.mConsumedText.transform.localPosition.y, attributeObj.mConsumedText.transform.localPosition.z);
			}

			// The scale is uniform, taking the smaller of the two ratios so the clone fits inside
			// the icon. Example: an icon of 60x40 and a prefab of 120x120 give ratios 0.5 and
			// 0.333, so both axes use 0.333.
			Vector3 desiredScale = new Vector3 (objTransform.rect.width / consumedTransform.rect.width, objTransform.rect.height / consumedTransform.rect.height, 1f);

			if (desiredScale.x < desiredScale.y)
			{
				desiredScale.y = desiredScale.x;
			}
			else
			{
				desiredScale.x = desiredScale.y;
			}

			baseElement.transform.localScale = desiredScale;
			SCTextConfigManager.Instance().ApplyTextToTextComponent (attributeObj.mConsumedText, "top_menu_deduction_score", false, false, false);
			// The font size is tripled after the text config is applied, and the best-fit maximum
			// is raised to match so the larger size is not capped.
			attributeObj.mConsumedText.fontSize = attributeObj.mConsumedText.fontSize * 3;
			attributeObj.mConsumedText.resizeTextMaxSize = attributeObj.mConsumedText.fontSize;
			attributeObj.mConsumedText.SetText ("-" + inText);


			// The icon image grows over 0.22 s and, when that completes, shrinks over 0.23 s,
			// which finishes at about 0.45 s.
			LeanTween.scale (attributeObj.mAttributeImage.gameObject, new Vector3 (1.33f, 1.33f, 1f), 0.22f).setEase (LeanTweenType.easeInCubic).setOnComplete(()=>
				{							
					LeanTween.scale(attributeObj.mAttributeImage.gameObject, new Vector3(0.7518797f, 0.7518797f, 1f), 0.23f).setEase
						(LeanTweenType.easeOutQuad);
				});

			// From 0.44 s the clone is lowered by the UI-scaled 120 units over 1.6 s. From 1.2 s
			// it fades over 0.8 s, and when the fade completes FadeAnimationEnded destroys it.
			LeanTween.moveLocalY (baseElement, baseElement.transform.localPosition.y-SCUtilities.GetUIScaledY(120), 1.6f).setDelay (0.44f).setEase (LeanTweenType.easeOutCubic);
			LeanTween.alpha (consumedTransform, 0, 0.8f).setDelay (1.2f).setEase (LeanTweenType.easeInCubic).setOnComplete (()=> {FadeAnimationEnded(baseElement);});
		}	

		/// <summary>
		/// The argument must be a GameObject; any other type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public void FadeAnimationEnded(object inEle)
		{
			GameObject obj = (GameObject)inEle;
			Destroy (obj);
		}	

		/// <summary>
		/// Three cases by star rating. At 5, the goal button and text are hidden. At 1 to 4, both
		/// are shown with "completed/total", for example 2 of 5 goals gives "2/5", or the decor
		/// points when there are no goals. At 0, they are shown only under the level/intro test,
		/// and with no goals the text keeps its old value.
		/// </summary>
		public void SetTotalDecorPoints(int inTotalDecorPoints)
		{
			int starIndex = (int)SCUserDetailsManager.Instance.GetStarRating ();


			if(starIndex == 5)
			{
				mStarUpGoalBtn.gameObject.SetActive (false);
				mDecorPointsText.gameObject.SetActive (false);
				return;
			}
			else if(starIndex != 0)
			{
				mStarUpGoalBtn.gameObject.SetActive (true);
				mDecorPointsText.gameObject.SetActive (true);
				Text refObj = mDecorPointsText;
				int totalTask = SCUserDetailsManager.Instance.GetStarUpGoalCount ();
				int activetedGoalCount = SCUserDetailsManager.Instance.GetStarUpCompletedGoalCount ();

				if(totalTask != 0)
				{
					refObj.SetText (string.Format ("{0}/{1}",activetedGoalCount, totalTask));
				}
				else
				{
					refObj.SetText (inTotalDecorPoints.ToString());
				}
			}
			else
			{
				uint levelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();

				if (levelNo > SCDefaults.SC_STAR_ZERO_GOAL_INTRO || SCUserDetailsManager.Instance.GetIsStarZeroGoalIntroduced ())
				{
					mStarUpGoalBtn.gameObject.SetActive (true);
					mDecorPointsText.gameObject.SetActive (true);
					Text refObj = mDecorPointsText;
					int totalTask = SCUserDetailsManager.Instance.GetStarUpGoalCount ();
					int activetedGoalCount = SCUserDetailsManager.Instance.GetStarUpCompletedGoalCount ();

					if(totalTask != 0)
					{
						refObj.SetText (string.Format ("{0}/{1}",activetedGoalCount, totalTask));
					}
				}
				else
				{
					mStarUpGoalBtn.gameObject.SetActive (false);
					mDecorPointsText.gameObject.SetActive (false);
				}
			}
		}

		public void SetXPValue(int inXP)
		{
			Text refObj = mXPText;
			// If no level details are found, nothing changes, not even mLastSetXPVal.
			SCGameLevel levelObj = SCGameLevelConfigManager.Instance().GetDetailsOfLevel(SCUserDetailsManager.Instance.GetCurrentLevelNumber());
			if (levelObj != null)
			{
				uint goalXp = levelObj.GetGoalXP();
	            // N0 groups both numbers, for example 1250 of 2000 gives "1,250/2,000".
	            refObj.SetText( string.Format("{0:N0}/{1:N0}", inXP, goalXp));
				mLastSetXPVal = inXP;
				// Percent of the goal, for example 450 of 600 gives 75. XP above the goal gives
				// more than 100. A goal of 0 gives infinity, or NaN for 0 XP, and this goes
				// straight to the progress bar.
				float progress = (inXP*100f)/(float)(goalXp*1.0);
				SetXPIndicatorProgressPercent(progress);
				// The level base bounces on every successful call, including calls from
				// UpdateWithValues.
				AnimationManager.Instance().LoadGuideAnimationForElement(mLevelTextBase.gameObject, "guide/attribute_pack_bounce");
			}

		}

		/// <summary>
		/// Remaining time is the refill duration for the current generated count minus the time
		/// elapsed since the refill started. A start time of 0 or less leaves it at 0.
		/// </summary>
		public void SetGoodiesRefillTime()
		{
            double remainingTime = 0;
            double goodiesStartTime = SCUserDetailsManager.Instance.GetGoodiesRefillStartTime();
            if (goodiesStartTime > 0)
            {
                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				int goodiesRefillTime = (int)SCGameVariablesConfigManager.Instance ().GetGoodiesRefillTime ((uint)SCUserDetailsManager.Instance.GetGeneratedGoodiesCount ());
				double differenceFromStart = currentTime - goodiesStartTime;
                remainingTime = goodiesRefillTime - differenceFromStart;
            }

            // The text is written only when the fractional part is below 0.1, so with repeated
            // calls it changes only near whole seconds. Example: 42.05 gives a fraction of 0.05
            // and updates, while 42.5 is skipped. For a negative -0.3 the floor is -1, so the
            // fraction is 0.7.
            double fraction = (remainingTime - System.Math.Floor(remainingTime));
			if (fraction < 0.1f)
            {
				int generatedGoodies = SCUserDetailsManager.Instance.GetGeneratedGoodiesCount();
				int maxLimitOfGoodies = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);
				Text refObj = null;

				int totalPurchasedGoods = SCUserDetailsManager.Instance.GetPurchasedGoodiesCount ();

				// Writes the timer text that UpdateGoodiesUI makes visible for the same purchased
				// count.
				if(totalPurchasedGoods>0)
				{
					refObj=mGoodiesFillTimeText;

				}
				else
				{
					refObj=mPurchasedGoodiesTimeText;

				}

                    // Below the limit the remaining time is shown in short form; at or above it
                    // the localized "FULL" string is shown.
                    if (generatedGoodies < maxLimitOfGoodies)
					{
						refObj.SetText(SCUtilities.GetShortStringForTime(remainingTime, false));
					}
					else
					{
						refObj.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey("FULL", string.Empty));
					}

            }
		}

		/// <summary>
		/// Touch handling and the CanvasGroup's interactable flag are kept in step; needs Init to
		/// have set mCanvasGroup.
		/// </summary>
		public void SetAllowTouch(bool inVal)
		{
			mAllowTouch = inVal;
			mCanvasGroup.interactable = inVal;
		}

		/// <summary>
		/// The argument must be an AnimationElement or null; the element's own object is hidden,
		/// not the holder.
		/// </summary>
		public void AttributeAnimDidEnd(object inElement)
		{
			AnimationElement animElement = (AnimationElement)inElement;
			if (animElement != null)
			{
				animElement.gameObject.SetActive (false);
			}
		}
		

		/// <summary>
		/// Toggles only the currency, goodies timer and star-goal parts; the level and XP parts are
		/// left alone. Turning them back on does not reapply the purchased-goodies or star-rating
		/// rules, so parts that UpdateGoodiesUI or SetTotalDecorPoints would hide stay visible
		/// until those run again.
		/// </summary>
		public void ShowOrHideRequiredUIInFriendScene(bool inState)
		{
			mCoinIconImage.SetActive (inState);
			mCashIconImage.SetActive (inState);
			mGoodiesIconImage.SetActive (inState);
			mGoodiesTimePanel.SetActive (inState);

			mStarUpGoalBtn.gameObject.SetActive (inState);
			mCoinsBtn.gameObject.SetActive (inState);
			mCashBtn.gameObject.SetActive (inState);
			mGoodiesBtn.gameObject.SetActive (inState);

			mCoinText.gameObject.SetActive (inState);
			mCashText.gameObject.SetActive (inState);
			mGoodiesText.gameObject.SetActive (inState);

			mPurchasedGoodiesTimeText.gameObject.SetActive (inState);

			mDecorPointsText.gameObject.SetActive (inState);
		}

		/// <summary>
		/// Schedules a local notification for when goodies reach the limit. The time is the
		/// remaining time for the next goody plus the refill duration of every later goody below
		/// the limit.
		/// </summary>
		public void AddGoodiesGeneratedNotification()
		{
			double remainingTime = 0;
			double goodiesStartTime = SCUserDetailsManager.Instance.GetGoodiesRefillStartTime();
			int goodiesRefillTime = (int)SCGameVariablesConfigManager.Instance ().GetGoodiesRefillTime ((uint)SCUserDetailsManager.Instance.GetGeneratedGoodiesCount ());

			if (goodiesStartTime > 0)
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				double differenceFromStart = currentTime - goodiesStartTime;
				remainingTime = goodiesRefillTime - differenceFromStart;

			}

			int generatedGoodies = SCUserDetailsManager.Instance.GetGeneratedGoodiesCount();
			int maxLimitOfGoodies = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);

			if (generatedGoodies < maxLimitOfGoodies)
			{
				// Example with 7 generated and a limit of 10: i = 1 adds the duration for count 8,
				// i = 2 adds the one for count 9, and i = 3 stops because 10 - 10 is 0. So three
				// refills are counted in total, including the current one.
				for (int i = 1 ; (maxLimitOfGoodies - (generatedGoodies + i)) > 0 ; i++)
				{
					goodiesRefillTime = (int)SCGameVariablesConfigManager.Instance ().GetGoodiesRefillTime ((uint)(generatedGoodies + i));
					remainingTime += goodiesRefillTime;
				}

				string tempString  = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_GOT_GOODY", string.Empty);
				// The localized string equals its key when no translation exists, and then no
				// notification is scheduled.
				if(tempString != "LOC_NOTI_GOT_GOODY"	)
				{
					SCLocalNotificationManager.Instance.GenerateLocalNotification (tempString, remainingTime, 0);
				}
			}
		}


		/// <summary>
		/// Only when the tutorial allows the in-app UI, the active dialogs are closed and the cash
		/// in-app scene opens. If that scene exists and a combo offer pack is available, it
		/// switches to the combo tab. The coins and goodies handlers follow the same steps for
		/// their currencies.
		/// </summary>
		public void OnClickCashBtn()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            if (SCTutorialManager.Instance().GetTutorialHandler().CanShowInAppUI())
            {
                userInterfaceScene.HideActiveUIDialogs();
                userInterfaceScene.ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
				//Combo offer pack`s dialog initialization
				InAppPurchaseScene comboOfferPackScene = (InAppPurchaseScene)SceneHandler.Instance ().GetDialogScene (SceneHandler.SceneType.InAppPurchaseScene);
				if(comboOfferPackScene!=null && SCOfferManager.Instance.IsComboOfferPackAvailable())
				{
					comboOfferPackScene.SelectTab (SCInAppTabNames.eSCInAppTabComboOfferPack, true);
				}
            }
		}

		public void OnClickCoinsBtn()
		{

			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			if (SCTutorialManager.Instance().GetTutorialHandler().CanShowInAppUI())
			{
				userInterfaceScene.HideActiveUIDialogs();
				userInterfaceScene.ShowInAppScene(SCCurrencyType.eSCCurrencyCoins);
				//Combo offer pack`s dialog initialization
				InAppPurchaseScene comboOfferPackScene = (InAppPurchaseScene)SceneHandler.Instance ().GetDialogScene (SceneHandler.SceneType.InAppPurchaseScene);
				if(comboOfferPackScene!=null && SCOfferManager.Instance.IsComboOfferPackAvailable())
				{
					comboOfferPackScene.SelectTab (SCInAppTabNames.eSCInAppTabComboOfferPack, true);
				}
            }
		}

		public void OnClickGoodiesBtn()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

            if (SCTutorialManager.Instance().GetTutorialHandler().CanShowInAppUI())
            {
                userInterfaceScene.HideActiveUIDialogs();
                userInterfaceScene.ShowInAppScene(SCCurrencyType.eSCCurrencyGoodies);

				//Combo offer pack`s dialog initialization
				InAppPurchaseScene comboOfferPackScene = (InAppPurchaseScene)SceneHandler.Instance ().GetDialogScene (SceneHandler.SceneType.InAppPurchaseScene);
				if(comboOfferPackScene!=null && SCOfferManager.Instance.IsComboOfferPackAvailable())
				{
					comboOfferPackScene.SelectTab (SCInAppTabNames.eSCInAppTabComboOfferPack, true);
				}
            }
		}

		public void OnClickStarUpGoalBtn()
		{
			// The star UI opens only when the tutorial callback returns false for this button tag.
			bool shouldExecute = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(5582);
			
			// If allowed, go wild.
			if(shouldExecute == false)
			{
				ShowStarUI ();

			}
		}

		public void OnClickStarIndicator()
		{
			bool shouldExecute = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(5582);

			// If allowed, go wild.
			if(shouldExecute == false)
			{
				ShowStarUI ();

			}
		}

		public void OnClickXpBtn()
		{
			SCUserInterfaceScene	userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			userInterfaceScene.ShowNextLevelScene();
		}

		/// <summary>
		/// Calls ShowStarUI directly, without the tutorial callback check that OnClickStarUpGoalBtn
		/// makes.
		/// </summary>
		public void OnClickInitialStarIndi()
		{
			ShowStarUI ();
		}

		/// <summary>
		/// Needs the tutorial to allow the in-app UI. Rating 0, or a non-zero rating with goals,
		/// opens the star-up goal dialog. Rating 5 with no goals opens the five-star status dialog.
		/// Ratings 1 to 4 with no goals open nothing.
		/// </summary>
		void ShowStarUI()
		{
			SCUserInterfaceScene	userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			if (SCTutorialManager.Instance().GetTutorialHandler().CanShowInAppUI())
			{
				if(SCUserDetailsManager.Instance.GetStarRating() != 0 && SCUserDetailsManager.Instance.GetStarUpGoalCount() > 0)
				{
					userInterfaceScene.ShowStarUpGoalDialogUI(false);
				}
				else if(SCUserDetailsManager.Instance.GetStarRating() == 0)
				{
					userInterfaceScene.ShowStarUpGoalDialogUI(false);
				}
				else if(SCUserDetailsManager.Instance.GetStarRating() == 5)
				{
					userInterfaceScene.ShowStarFiveStatusDialog();
				}
			}
		}


		/// <summary>
		/// Public, so calling it outside Init adds a second set of listeners and each handler runs
		/// twice per tap.
		/// </summary>
		public void AddButtonActionListners()
		{
			mCoinsBtn.onClick.AddListener (() => 
				{	
					OnClickCoinsBtn();
				});
				
			mCashBtn.onClick.AddListener (() => 
				{	
					OnClickCashBtn();
				});
			
			mGoodiesBtn.onClick.AddListener (() => 
				{	
					OnClickGoodiesBtn();
				});

			mStarUpGoalBtn.onClick.AddListener (() => 
				{	
					OnClickStarUpGoalBtn();
				});

			// The three level/XP buttons open the next-level scene only after the level-1 tutorial
			// step is complete; before that a tap does nothing.
			mLevelTextBase.onClick.AddListener (() => 
				{	
					if(SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutStepLevel1))
					{
						OnClickXpBtn();
					}
				});
			
			mChefDesigBg.onClick.AddListener (() => 
				{	
					if(SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutStepLevel1))
					{
						OnClickXpBtn();
					}
				});
			
			mXPIndicatorBtn.onClick.AddListener (() => 
				{	
					if(SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutStepLevel1))
					{
						OnClickXpBtn();
					}
				});

			// Both star indicators need a Button component and go through OnClickStarUpGoalBtn, so
			// taps on them are subject to the tutorial callback check.
			mInitialStarIndi.GetComponent<Button> ().onClick.AddListener (() =>
				{	
					OnClickStarUpGoalBtn();
				});

			mStarIndicator.GetComponent<Button> ().onClick.AddListener (() =>
				{	
					OnClickStarUpGoalBtn();
				});
		}

	}
}
