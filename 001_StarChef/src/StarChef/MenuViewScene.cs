/*
 * Builds a paged menu book from the player's cooked recipes and animates paging through it with
 * four paper holders. GeneratePages works out the first page of each of the four recipe sections,
 * instantiates one page object per page index, and fills each page through FillPage.
 * InitializeMenuScene wires the papers' flip callbacks and shows page 0. Tab taps and
 * FlipToPageIndex set a destination page, and GotoDestinationPage starts a flip. PageFlipStarted,
 * PageFlipEnded and PageRestored then move page objects between holders and update the current
 * index. The section start fields, mMenuPages and the current and destination indices are shared
 * by all of these, so InitializeMenuScene must run before any flip or tab call.
 */
using System;
using System.Runtime;
using Neuron;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{

	public class MenuViewScene : DialogScene
	{  
	
		public GameObject mFrontPage;
		/// <summary>
		/// Shown by PageRestored once the left paper rests on an index above 2. Hidden when a
		/// backward flip starts from index 3 or lower, and when the blank left page is generated.
		/// </summary>
		public GameObject mBackLeftPage;
		/// <summary>
		/// Shown when the right paper starts flipping away from page 0, and hidden again when it is
		/// restored onto page 0.
		/// </summary>
		public GameObject mBackRightPage;
		/// <summary>
		/// Tagged 2; flips backward. Holds the left page of the visible spread, and its paper index
		/// is -1 while it holds nothing.
		/// </summary>
		public PaperElement mAboveLeftPage;
		/// <summary>
		/// Tagged 0, so the flip handlers never branch on it. Holds the page revealed underneath a
		/// backward flip, and the left page left behind after a forward flip.
		/// </summary>
		public PaperElement mBelowLeftPage;
		/// <summary>
		/// Tagged 3; flips forward. Holds the right page of the visible spread and starts on page
		/// 0, the front page.
		/// </summary>
		public PaperElement mAboveRightPage;
		/// <summary>
		/// Gets no tag or callbacks here. It serves only as a holder for the page revealed beneath
		/// a forward flip, and the page left behind after a backward flip.
		/// </summary>
		public PaperElement mBelowRightPage;
		public OnOffControl mTabAppetizer;
		public OnOffControl mTabMainCourse;
		public OnOffControl mTabDessert;
		public OnOffControl mTabBeverages;
		public Text mTabAppetizerText;
		public Text mTabMainCourseText;
		public Text mTabDessertText;
		public Text mTabBeveragesText;
		public Button mCloseBtn;	
		/// <summary>
		/// Templates instantiated by GeneratePages: the front page (index 0), left recipe pages
		/// (odd indices), right recipe pages (even indices), the blank left page (index 1) and the
		/// blank right page (the last index).
		/// </summary>
		public GameObject mFrontPageObjRef;
		public GameObject mLeftPageObjRef;
		public GameObject mRightPageObjRef;
		public GameObject mBlankLeftPageObjRef;
		public GameObject mBlankRightPageObjRef;

		/// <summary>
		/// Index of the left page of the spread at rest, or 0 while the front page is shown. Only
		/// PageRestored changes it.
		/// </summary>
		private int mCurrentPageIndex;
		/// <summary>
		/// Equal to mCurrentPageIndex when no jump is pending. FlipToPageIndex sets it to a
		/// section's first (left) page plus the new-recipe offset.
		/// </summary>
		private int mDestinationPageIndex;
		/// <summary>
		/// Index 0 to 3 of the tab currently lit. It starts at 0, so the first RestorePreviousTab
		/// switches off the appetizer tab. SelectTab can store larger values, which light and
		/// unlight nothing.
		/// </summary>
		private uint mPreviousTab;
		/// <summary>
		/// 0 means no new recipe. FillPage and CheckForTutorialRecipe compare recipe IDs against
		/// this value.
		/// </summary>
		private uint mNewRecipeID;
		/// <summary>
		/// Offset from a section's first page to the left page of the spread holding the new
		/// recipe, written by FillPage. FlipToPageIndex consumes it once and then resets it to 0.
		/// </summary>
		private int mNewRecipePaperIndex;
		/// <summary>
		/// Set equal to mMenuBackPage, which is also the number of pages added to mMenuPages. The
		/// last index, max - 1, is the blank right page, and a right paper resting there is not
		/// allowed to flip.
		/// </summary>
		private int mMenuSceneMaxPages;
		/// <summary>
		/// Not const because FillPage lowers it to 4 when it fills a left page carrying a native
		/// ad. It then stays 4, so later left pages and right-page start offsets use 4 as well.
		/// GeneratePages reads it once, at its start, into lLeftPageMax.
		/// </summary>
		private int kSCMenuSceneLeftPageMaxItems = 5;
		/// <summary>
		/// Right pages always loop over five slots, with or without an ad.
		/// </summary>
		private const int kSCMenuSceneRightPageMaxItems = 5; 
		private const int kSCMenuSceneMaxPages = 18 ;
		
		/// <summary>
		/// First page index of each section. mMenuFrontPage stays 0, and the others are set in
		/// GeneratePages. A section covers the range from its start up to the next start, and
		/// beverages end at mMenuBackPage. Section starts are odd indices, so each section opens on
		/// a left page.
		/// </summary>
		private int mMenuFrontPage;
		private int mMenuAppetizerPage;
		private int mMenuMainCoursePage;
		private int mMenuDessertPage;
		private int mMenuBeveragePage;
		private int mMenuBackPage;

		/// <summary>
		/// List index equals page index: 0 is the front page, 1 the blank left page, 2 to max-2 the
		/// recipe pages (odd is left, even is right), and max-1 the blank right page. The flip
		/// handlers index it directly with offsets such as +4 and -3, so the order of Add calls in
		/// GeneratePages must hold.
		/// </summary>
		private List<MenuViewRecipeMenuPage> mMenuPages;
		/// <summary>
		/// Set by FillPage to the item showing the new recipe. PageRestored reveals and animates it
		/// once, and the two animation callbacks read it afterwards.
		/// </summary>
		private MenuViewRecipeListItem mMenuItemToHighlight;
		private bool mShouldHighlightNewRecipe;
		//This cannot be moved because while creating list of pages we are only enabling/disabling the events of pages.
		private bool mEnableTriggerEventsForPages = true;

		/// <summary>
		/// Must be called before InitializeMenuScene so that FillPage can mark the recipe and
		/// record mNewRecipePaperIndex for the next FlipToPageIndex.
		/// </summary>
		public void SetNewRecipeID( uint inRecipeID){
			mNewRecipeID = inRecipeID;
		}//SetNewRecipeID

		/// <summary>
		/// Flips without a delay.
		/// </summary>
		public void FlipToPageIndex( SCRecipeSubTypes inRecipeType ){
			FlipToPageIndex(inRecipeType, false);
		}

		/// <summary>
		/// Resets every index and flag to 0, null or false, keeping mMenuPages if it already
		/// exists, and turns off closing the dialog by tapping outside it.
		/// </summary>
		public override void Awake(){
			base.Awake();

			mCurrentPageIndex		  = 0;
			mDestinationPageIndex	  = 0;
			mPreviousTab              = 0;
			mNewRecipeID              = 0;
			mNewRecipePaperIndex      = 0;
			mMenuSceneMaxPages        = 0;
			mMenuFrontPage            = 0;
			mMenuAppetizerPage        = 0;
			mMenuMainCoursePage       = 0;
			mMenuDessertPage          = 0;
			mMenuBeveragePage         = 0;
			mMenuBackPage             = 0;
			mMenuItemToHighlight      = null;
			mShouldHighlightNewRecipe = false;
			
			if(mMenuPages == null){
				mMenuPages = new List<MenuViewRecipeMenuPage>();
			}//End if

			CanCloseDialogForOutsideTap = false;
		}//Awake

		/// <summary>
		/// Switches off the lit tab, destroys every generated page object, and empties all four
		/// paper holders before base cleanup runs.
		/// </summary>
		public override void OnDestroy(){
			RestorePreviousTab();

			if(mMenuPages != null){
				for(int i = 0; i < mMenuPages.Count; i++){
					if(mMenuPages[i] != null){
						GameObject.Destroy(mMenuPages[i].gameObject);
					}//End if
				}//End for

				mMenuPages.Clear();
				mAboveLeftPage.mPageHolder.RemoveAllChilds();
				mBelowLeftPage.mPageHolder.RemoveAllChilds();
				mAboveRightPage.mPageHolder.RemoveAllChilds();
				mBelowRightPage.mPageHolder.RemoveAllChilds();
			}//End if

			base.OnDestroy();
		}//OnDestroy

		public override void SetupScene(){
			base.SetupScene();
		}//SetupScene

		/// <summary>
		/// Prepares the four papers, the close button and the tab labels, then generates the pages
		/// and places the front page on the right paper. Both left papers start hidden with index
		/// -1, so the flip handlers ignore them until PageFlipEnded gives them a page.
		/// </summary>
		public void InitializeMenuScene(){
			//Left Top Page
			PaperElement lLeftPageTop = mAboveLeftPage;
			lLeftPageTop.Initialize();
			lLeftPageTop.SetPaperSide(EPaperSides.ePaperSideLeft);
			lLeftPageTop.gameObject.SetActive(false);
			lLeftPageTop.SetHandlerTarget(this);
			lLeftPageTop.SetPaperFlipStarted(new CSelectorWithParam(PageFlipStarted));
			lLeftPageTop.SetPaperFlipEnded(new CSelectorWithParam(PageFlipEnded));
			lLeftPageTop.SetPaperRestored(new CSelectorWithParam(PageRestored));
			lLeftPageTop.SetPaperIndex(-1);
			// Tags drive the handlers: 3 takes the forward-flip branches and 2 takes the
			// backward-flip branches. Tag 0 matches neither.
			lLeftPageTop.SetTag(2);

			//Left Bottom Page
			PaperElement lLeftPageBottom = mBelowLeftPage;
			lLeftPageBottom.Initialize();
			lLeftPageBottom.SetPaperSide(EPaperSides.ePaperSideLeft);
			lLeftPageBottom.gameObject.SetActive(false);
			lLeftPageBottom.SetHandlerTarget(this);
			lLeftPageBottom.SetPaperFlipStarted(new CSelectorWithParam(PageFlipStarted));
			lLeftPageBottom.SetPaperFlipEnded(new CSelectorWithParam(PageFlipEnded));
			lLeftPageBottom.SetPaperRestored(new CSelectorWithParam(PageRestored));
			lLeftPageBottom.SetPaperIndex(-1);
			lLeftPageBottom.SetTag(0);

			//Right Top Page
			PaperElement lRightPageTop = mAboveRightPage;
			lRightPageTop.Initialize();
			lRightPageTop.SetHandlerTarget(this);
			lRightPageTop.SetPaperFlipStarted(new CSelectorWithParam(PageFlipStarted));
			lRightPageTop.SetPaperFlipEnded(new CSelectorWithParam(PageFlipEnded));
			lRightPageTop.SetPaperRestored(new CSelectorWithParam(PageRestored));
			lRightPageTop.SetTag(3);

			mCloseBtn.interactable = true;
			// The tutorial handler decides whether the close button is shown at all.
			if(SCTutorialManager.Instance().GetTutorialHandler().MenuSceneShouldHideCloseButton()) {
				mCloseBtn.gameObject.SetActive(false);
			} else {				
				mCloseBtn.gameObject.SetActive(true);
			}//End if

			mTabAppetizer.gameObject.GetComponent<Button>().interactable = true;
			// Each tab gets the shared section style first, and then its localized label.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabAppetizerText, "menu_scene_section_name", false, false, false);
			mTabAppetizerText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("APPETIZERS", string.Empty));

			mTabMainCourse.gameObject.GetComponent<Button>().interactable = true;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabMainCourseText, "menu_scene_section_name", false, false, false);
			mTabMainCourseText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("MAIN_COURSE", string.Empty));

			mTabDessert.gameObject.GetComponent<Button>().interactable = true;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabDessertText, "menu_scene_section_name", false, false, false);
			mTabDessertText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("DESSERTS", string.Empty));

			mTabBeverages.gameObject.GetComponent<Button>().interactable = true;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabBeveragesText, "menu_scene_section_name", false, false, false);
			mTabBeveragesText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("BEVERAGES", string.Empty));

			// GeneratePages fills mMenuPages, so it must run before page 0 is attached. Page 0
			// sits on the right paper, which makes the first possible flip a forward one.
			GeneratePages();

			lRightPageTop.mPageHolder.AddChild(mMenuPages[0].gameObject);
			mMenuPages[0].gameObject.SetActive(true);
			lRightPageTop.SetPaperIndex(0);
		}//InitializeMenuScene

		/// <summary>
		/// Adds the front page and the blank left page, computes each section's start from its
		/// recipe count, creates recipe pages 2 to max-2 and fills each one, then adds the blank
		/// right page. The section starts must be computed before the loop, because FillPage reads
		/// them.
		/// </summary>
		public void GeneratePages(){

			var lAppetizerLeftPageImages = new List<string>{ "assets/images/ui_graphics/menu_card/menu_left_appetizer.png", "assets/images/ui_graphics/menu_card/menu_left_main_course.png",
				"assets/images/ui_graphics/menu_card/menu_left_desserts.png", "assets/images/ui_graphics/menu_card/menu_left_beverages.png"};

			var lAppetizerRightPageImages = new List<string>{ "assets/images/ui_graphics/menu_card/menu_right_appetizer.png", "assets/images/ui_graphics/menu_card/menu_right_main_course.png",
				"assets/images/ui_graphics/menu_card/menu_right_desserts.png", "assets/images/ui_graphics/menu_card/menu_right_beverages.png"};
			
			var lAppetizerImages = new List<string>{ "assets/images/ui_graphics/menu_card/menu_appetizer.png", "assets/images/ui_graphics/menu_card/menu_main_course.png",
				"assets/images/ui_graphics/menu_card/menu_desserts.png", "assets/images/ui_graphics/menu_card/menu_beverages.png"};
			
			var lUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();			
			var lFrontPageObj = (GameObject)GameObject.Instantiate(mFrontPageObjRef);
			var lFrontPageElement = lFrontPageObj.GetComponent<MenuViewRecipeMenuPage>();
			mMenuPages.Add(lFrontPageElement);

			Text lFrontPageText = lFrontPageElement.mMenuFrontPageText;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(lFrontPageText, "menu_scene_front_page_header", false, false, false);
			// The front page header shows the restaurant name from the user details.
			DynamicTextImage.AddDynamicTextImageToText(lFrontPageText,1,true);
			var lRestaurantName = SCUserDetailsManager.Instance.GetRestaurantName();
			lFrontPageText.SetText(lRestaurantName);
			
			Text lFrontPageMenuText =  lFrontPageElement.mMenuText;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(lFrontPageMenuText, "mnu_scne_mnu_txt", false, false, false);	
			
			// The blank left page is index 1. Together with page 2 it forms a spread that the flip
			// handlers skip when leaving the front page.
			var lBlankLeftPageObj = (GameObject)GameObject.Instantiate(mBlankLeftPageObjRef);
			var lBlankLeftPageElement = lBlankLeftPageObj.GetComponent<MenuViewRecipeMenuPage>();
			lBlankLeftPageElement.mPageType = eMenuViewPageType.eEmptyPage;
			mMenuPages.Add(lBlankLeftPageElement);
			mBackLeftPage.SetActive(false);
			
			// Each section gets ceil(count / items per page) pages, at least 2 and rounded up to
			// even. For example, with no ad, 7 appetizers give ceil(1.4) = 2 pages and 11 give
			// ceil(2.2) = 3, rounded up to 4.
			int lJumpCounter = 0;
			float lLeftPageMax = kSCMenuSceneLeftPageMaxItems;
			// With a native ad, FillPage puts 4 items on left pages and 5 on right pages, an
			// average of 4.5 per page.
			SCNativeAdInfo lMenuNativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(26);
			// Uses the same ad lookup as FillPage, so the page estimate and the actual fill agree
			// on whether an ad shares the left pages.
			if(lMenuNativeAdInfo != null && CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(lMenuNativeAdInfo.GetPlacementId()) != null){
				lLeftPageMax = 4.5f;
			}//End if
			// Appetizers start at 3 because pages 1 and 2 form the blank spread after the front
			// page.
			mMenuAppetizerPage = mMenuFrontPage + 3;
			var lItemList = SCGameStateManager.Instance.GetCookedAppetizerRecipe();
			lItemList = CheckForChristmasRecipe(lItemList);
			// Count is divided by a float, so the division is not truncated: 10 items with an ad
			// gives ceil(10 / 4.5) = ceil(2.22) = 3.
			lJumpCounter = (int)(Math.Ceiling(lItemList.Count/lLeftPageMax));
			// An empty section still occupies one spread, which shows empty-slot placeholders.
			lJumpCounter = lJumpCounter == 0 ? 2 : lJumpCounter;
			// Rounding up to an even count keeps the next section's start odd, so every section
			// begins on a left page.
			lJumpCounter = lJumpCounter % 2 != 0 ? lJumpCounter + 1 : lJumpCounter;
			mMenuMainCoursePage = mMenuAppetizerPage + lJumpCounter;
				
			lItemList = SCGameStateManager.Instance.GetCookedMainCourseRecipe();
			lItemList = CheckForChristmasRecipe(lItemList);
			lJumpCounter = (int)(Math.Ceiling(lItemList.Count/lLeftPageMax));
			lJumpCounter = lJumpCounter == 0 ? 2 : lJumpCounter;
			lJumpCounter = lJumpCounter % 2 != 0 ? lJumpCounter + 1 : lJumpCounter;
			mMenuDessertPage = mMenuMainCoursePage + lJumpCounter;

			lItemList = SCGameStateManager.Instance.GetCookedDessertsRecipe();
			lItemList = CheckForChristmasRecipe(lItemList);
			lJumpCounter = (int)(Math.Ceiling(lItemList.Count/lLeftPageMax));
			lJumpCounter = lJumpCounter == 0 ? 2 : lJumpCounter;
			lJumpCounter = lJumpCounter % 2 != 0 ? lJumpCounter + 1 : lJumpCounter;
			mMenuBeveragePage = mMenuDessertPage + lJumpCounter;
			
			lItemList = SCGameStateManager.Instance.GetCookedBeveragesRecipe();
			lItemList = CheckForChristmasRecipe(lItemList);
			// Beverages always get two extra pages and skip the zero check. For example, 0 items
			// gives 2 pages, and 3 items gives 1 + 2 = 3, rounded up to 4.
			lJumpCounter = (int)(Math.Ceiling(lItemList.Count/lLeftPageMax)) + 2;
			lJumpCounter = lJumpCounter % 2 != 0 ? lJumpCounter + 1 : lJumpCounter;
			mMenuBackPage = mMenuBeveragePage + lJumpCounter;
		
			mMenuSceneMaxPages = mMenuBackPage;
			// Creates indices 2 to max-2. Index 1 and the blank right page at max-1 are added
			// outside the loop.
			for(int i = 2; i < mMenuSceneMaxPages-1; i++){
				MenuViewRecipeMenuPage lRecipeElement = null;
				// Odd indices use the left-page template and even indices use the right-page
				// template.
				if((i+1) % 2 == 0){
					var lRecipePageObj = (GameObject)GameObject.Instantiate(mLeftPageObjRef);
					var recipePageElement = lRecipePageObj.GetComponent<MenuViewRecipeMenuPage>();
					lRecipeElement = recipePageElement;

					// Each graphics list holds four images in section order (appetizer, main
					// course, desserts, beverages). FillPage selects one with its 0 to 3 set
					// index.
					recipePageElement.mPageTopImg.gameObject.SetGraphics(lAppetizerLeftPageImages);
					SCTextConfigManager.Instance().ApplyTextToTextComponent(recipePageElement.mPageHeaderName, "menu_scene_left_page_header", false, false, false);

					// Every slot is styled and hidden here. FillPage shows the slots it uses,
					// while page 2, which lies outside every section, keeps all of its slots
					// hidden.
					for(int j = 0; j < recipePageElement.mPageRecipeItems.Length; j++){
						MenuViewRecipeListItem lRecipeListItem = recipePageElement.mPageRecipeItems[j];
						SCTextConfigManager.Instance().ApplyTextToTextComponent(lRecipeListItem.mRecipeNameText, "menu_scene_recipe_name", false, false, false);
						if(lRecipeListItem.mRecipeCostText != null ) {
							SCTextConfigManager.Instance().ApplyTextToTextComponent(lRecipeListItem.mRecipeCostText, "menu_scene_recipe_cost", false, false, false);
						}
						SCTextConfigManager.Instance().ApplyTextToTextComponent(lRecipeListItem.mRecipeIngreUsedText, "menu_scene_recipe_ingr", false, false, false);
						if( lRecipeListItem.mRecipeCoinImage != null ) {
							lRecipeListItem.mRecipeCoinImage.SetActive(false);
						}
						
						lRecipeListItem.mRecipeSpiceIconImage.gameObject.SetActive(true);
						lRecipeListItem.mRecipeChefSplImage.gameObject.SetActive(true);
						lRecipeListItem.gameObject.SetActive(false);
					}
					recipePageElement.mPageBottomImage.gameObject.SetGraphics(lAppetizerImages);
				} else {
					var lRecipePageObj = (GameObject)GameObject.Instantiate(mRightPageObjRef);
					var lRecipePageElement = lRecipePageObj.GetComponent<MenuViewRecipeMenuPage>();
					lRecipeElement = lRecipePageElement;
					
					lRecipePageElement.mPageTopImg.gameObject.SetGraphics(lAppetizerImages);
					
					for(int j = 0; j < lRecipePageElement.mPageRecipeItems.Length; j++){
						MenuViewRecipeListItem lRecipeListItem = lRecipePageElement.mPageRecipeItems[j];
						SCTextConfigManager.Instance().ApplyTextToTextComponent(lRecipeListItem.mRecipeNameText, "menu_scene_recipe_name", false, false, false);
						if(lRecipeListItem.mRecipeCostText != null ) {
							SCTextConfigManager.Instance().ApplyTextToTextComponent(lRecipeListItem.mRecipeCostText, "menu_scene_recipe_cost", false, false, false);
						}
						SCTextConfigManager.Instance().ApplyTextToTextComponent(lRecipeListItem.mRecipeIngreUsedText, "menu_scene_recipe_ingr", false, false, false);
						if( lRecipeListItem.mRecipeCoinImage != null ) {
							lRecipeListItem.mRecipeCoinImage.SetActive(false);
						}
						lRecipeListItem.mRecipeSpiceIconImage.gameObject.SetActive(true);
						lRecipeListItem.mRecipeChefSplImage.gameObject.SetActive(true);
						lRecipeListItem.gameObject.SetActive(false);
					}
					lRecipePageElement.mPageBottomImage.gameObject.SetGraphics(lAppetizerRightPageImages);
				}
				// Added before FillPage(i) because FillPage reads mMenuPages[i].
				mMenuPages.Add(lRecipeElement);
				FillPage(i);
			}//End for

			// The blank right page closes the book at index max-1 and hides the right back page.
			var lBlankRightPageObj = (GameObject)GameObject.Instantiate(mBlankRightPageObjRef);
			var lBlankRightPageElement = lBlankRightPageObj.GetComponent<MenuViewRecipeMenuPage>();
			lBlankRightPageElement.mPageType = eMenuViewPageType.eEmptyPage;
			mMenuPages.Add(lBlankRightPageElement);
			mBackRightPage.SetActive(false);
		}//GeneratePages

		/// <summary>
		/// Starts a single flip: forward on the right paper when the destination lies ahead,
		/// backward on the left paper when it lies behind, and nothing when the two are equal. The
		/// flip handlers then load the destination spread directly instead of stepping through the
		/// pages in between.
		/// </summary>
		public void GotoDestinationPage(){
			if(mDestinationPageIndex > mCurrentPageIndex){
				PaperElement lRightPageTop = mAboveRightPage;
				if(lRightPageTop != null) {
					lRightPageTop.OpenPage();
				}//End if
			} else if(mDestinationPageIndex < mCurrentPageIndex){
				PaperElement lLeftPageTop = mAboveLeftPage;
				if(lLeftPageTop != null) {
					lLeftPageTop.OpenPage();
				}//End if
			}//End if
		}//GotoDestinationPage

		/// <summary>
		/// Before a flip animates, loads the page that will be uncovered beneath the moving paper.
		/// Papers holding index -1 are ignored.
		/// </summary>
		public void PageFlipStarted(object inPage){
			PaperElement lPage = (PaperElement)inPage;
			if(lPage != null) {
				int lPageEntity = lPage.GetPaperIndex();
				if(lPageEntity < 0) {
					return;
				}//End if
			
				// Forward flip from right page p, unless p + 2 is past the last page: below-right
				// receives the destination's right page during a jump, page 4 when leaving the
				// front page, or otherwise p + 2. For example, flipping right page 4 reveals page
				// 6.
				if(lPage.GetTag() == 3 && (lPageEntity+2) < mMenuSceneMaxPages){
					PaperElement lBelowRightPage = mBelowRightPage;
					lBelowRightPage.gameObject.SetActive(true);

					if(mCurrentPageIndex < mDestinationPageIndex) {
						setupPageToVisibility(mMenuPages[mDestinationPageIndex + 1]);
						lBelowRightPage.mPageHolder.AddChild(mMenuPages[mDestinationPageIndex + 1].gameObject);
					} else if(mCurrentPageIndex == 0) {
						// From the front page (index 0), 0 + 4 = 4 skips the blank spread 1/2 and
						// shows the first appetizer right page.
						setupPageToVisibility(mMenuPages[lPageEntity + 4]);
						lBelowRightPage.mPageHolder.AddChild(mMenuPages[lPageEntity + 4].gameObject);
					} else {
						setupPageToVisibility(mMenuPages[lPageEntity + 2]);
						lBelowRightPage.mPageHolder.AddChild(mMenuPages[lPageEntity + 2].gameObject);
					}//End if				
						
					if( lPageEntity == 0 ){
						mBackRightPage.SetActive(true);
					}//End if
				} else if(lPage.GetTag() == 2 && lPageEntity > 0 ){
					if(mEnableTriggerEventsForPages) {
						mAboveLeftPage.SetupEventTriggers();
						mBelowLeftPage.SetupEventTriggers();
						mAboveRightPage.SetupEventTriggers();
						mEnableTriggerEventsForPages = false;
					}//End if
					// Flipping back from index 3 or lower returns to the front page, which has no
					// left back page or page beneath. Deeper flips reveal the destination during a
					// jump, or p - 2 otherwise.
					if(lPageEntity <= 2) {
						mBackLeftPage.SetActive(false);
					} else if(lPageEntity == 3){
						mBackLeftPage.SetActive(false);
					} else {
						PaperElement lBelowLeftPage = mBelowLeftPage;
						lBelowLeftPage.gameObject.SetActive(true);
						if(mCurrentPageIndex > mDestinationPageIndex) {
							setupPageToVisibility(mMenuPages[mDestinationPageIndex]);
							lBelowLeftPage.mPageHolder.AddChild(mMenuPages[mDestinationPageIndex].gameObject);
						} else {
							setupPageToVisibility(mMenuPages[lPageEntity - 2]);
							lBelowLeftPage.mPageHolder.AddChild(mMenuPages[lPageEntity - 2].gameObject);
						}//End if
					}//End if
				}//End if
			}//End if
		}//PageFlipStarted

		/// <summary>
		/// After the flip animation, moves page objects into the holders for the new spread and
		/// then flips the opposite paper into place. The flipped paper and the page it carried are
		/// hidden first.
		/// </summary>
		public void PageFlipEnded(object inPage){
			PaperElement lPage = (PaperElement)inPage;
			if(lPage != null) {
				lPage.gameObject.SetActive(false);

				int lPageEntity = lPage.GetPaperIndex();
				if(lPageEntity < 0) {
					return;
				}//End if
				mMenuPages[lPageEntity].gameObject.SetActive(false);
				if(lPage.GetTag() == 3 && (lPageEntity+2) < mMenuSceneMaxPages){				

					PaperElement lBelowRightPage = mBelowRightPage;
					lBelowRightPage.gameObject.SetActive(false);

					PaperElement lAboveRightPage = mAboveRightPage;
					lAboveRightPage.gameObject.SetActive(true);
					lAboveRightPage.RestorePage();

					PaperElement lAboveLeftPage		 = mAboveLeftPage;
					lAboveLeftPage.gameObject.SetActive(true);

					// Forward result: the new left page goes on above-left and the page after it
					// on above-right. That means the destination pair during a jump, pages 3 and 4
					// when leaving the front page, or p + 1 and p + 2 otherwise.
					if(mCurrentPageIndex < mDestinationPageIndex) {
						setupPageToVisibility(mMenuPages[mDestinationPageIndex + 1]);
						setupPageToVisibility(mMenuPages[mDestinationPageIndex]);
						lAboveRightPage.mPageHolder.AddChild(mMenuPages[mDestinationPageIndex + 1].gameObject);
						lAboveRightPage.SetPaperIndex(mDestinationPageIndex + 1);
						lAboveLeftPage.mPageHolder.AddChild(mMenuPages[mDestinationPageIndex].gameObject);
						lAboveLeftPage.SetPaperIndex(mDestinationPageIndex);
					} else if(mCurrentPageIndex == 0) {
						setupPageToVisibility(mMenuPages[lPageEntity + 4]);
						setupPageToVisibility(mMenuPages[lPageEntity + 3]);
						lAboveRightPage.mPageHolder.AddChild(mMenuPages[lPageEntity + 4].gameObject);
						lAboveRightPage.SetPaperIndex(lPageEntity + 4);
						lAboveLeftPage.mPageHolder.AddChild(mMenuPages[lPageEntity + 3].gameObject);
						lAboveLeftPage.SetPaperIndex(lPageEntity + 3);
					} else {
						setupPageToVisibility(mMenuPages[lPageEntity + 2]);
						setupPageToVisibility(mMenuPages[lPageEntity + 1]);
						lAboveRightPage.mPageHolder.AddChild(mMenuPages[lPageEntity + 2].gameObject);
						lAboveRightPage.SetPaperIndex(lPageEntity + 2);
						lAboveLeftPage.mPageHolder.AddChild(mMenuPages[lPageEntity + 1].gameObject);
						lAboveLeftPage.SetPaperIndex(lPageEntity + 1);
					}//End if
					// The right paper may flip again only while it is not resting on the last
					// page, max-1.
					lAboveRightPage.SetCanFlipPage(lAboveRightPage.GetPaperIndex() < (mMenuSceneMaxPages-1));
					lAboveLeftPage.FlipPage();
					
					// Below-left keeps the left page of the spread just left behind (p - 1), so it
					// is ready for a backward flip.
					if(lPageEntity > 0) {
						PaperElement lBelowLeftPage = mBelowLeftPage;
						lBelowLeftPage.gameObject.SetActive(true);
						setupPageToVisibility(mMenuPages[lPageEntity - 1]);
						lBelowLeftPage.mPageHolder.AddChild(mMenuPages[lPageEntity - 1].gameObject);
					}//End if
				} else if(lPage.GetTag() == 2 && lPageEntity > 0 ){
					PaperElement lBelowLeftPage = mBelowLeftPage;
					lBelowLeftPage.gameObject.SetActive(false);
					// Backward result: above-left gets the destination page during a jump, or p -
					// 2 otherwise. When current is 3, the book returns to the front page, so the
					// left paper is hidden.
					if(lPageEntity > 1) {
						PaperElement lAboveLeftPage = mAboveLeftPage;
						lAboveLeftPage.gameObject.SetActive(true);
						if(mCurrentPageIndex > mDestinationPageIndex) {
							setupPageToVisibility(mMenuPages[mDestinationPageIndex]);
							lAboveLeftPage.mPageHolder.AddChild(mMenuPages[mDestinationPageIndex].gameObject);
							lAboveLeftPage.SetPaperIndex(mDestinationPageIndex);
						} else if(mCurrentPageIndex == 3) {
							lAboveLeftPage.gameObject.SetActive(false);
						} else {
							setupPageToVisibility(mMenuPages[lPageEntity - 2]);
							lAboveLeftPage.mPageHolder.AddChild(mMenuPages[lPageEntity - 2].gameObject);
							lAboveLeftPage.SetPaperIndex(lPageEntity - 2);
						}//End if
						lAboveLeftPage.RestorePage();
					}//End if

					PaperElement lAboveRightPage		= mAboveRightPage;
					lAboveRightPage.gameObject.SetActive(true);
					if(mCurrentPageIndex > mDestinationPageIndex) {
						setupPageToVisibility(mMenuPages[mDestinationPageIndex + 1]);
						lAboveRightPage.mPageHolder.AddChild(mMenuPages[mDestinationPageIndex + 1].gameObject);
						lAboveRightPage.SetPaperIndex(mDestinationPageIndex + 1);
					} else if(mCurrentPageIndex == 3) {
						// From index 3, 3 - 3 = 0 puts the front page back on the right paper.
						setupPageToVisibility(mMenuPages[lPageEntity - 3]);
						lAboveRightPage.mPageHolder.AddChild(mMenuPages[lPageEntity - 3].gameObject);
						lAboveRightPage.SetPaperIndex(lPageEntity - 3);
					} else {
						setupPageToVisibility(mMenuPages[lPageEntity - 1]);
						lAboveRightPage.mPageHolder.AddChild(mMenuPages[lPageEntity - 1].gameObject);
						lAboveRightPage.SetPaperIndex(lPageEntity - 1);
					}//End if

					lAboveRightPage.FlipPage();
					lAboveRightPage.SetCanFlipPage(lAboveRightPage.GetPaperIndex() < (mMenuSceneMaxPages-1));
					PaperElement lBelowRightPage = mBelowRightPage;
					lBelowRightPage.gameObject.SetActive(true);
					// Below-right keeps the right page of the spread just left behind (p + 1).
					setupPageToVisibility(mMenuPages[lPageEntity + 1]);
					lBelowRightPage.mPageHolder.AddChild(mMenuPages[lPageEntity + 1].gameObject);
				}//End if
				// Called after the holders are reloaded, in both flip directions.
				lPage.resetScaleToChild();
			}//End if
		}//PageFlipEnded

		/// <summary>
		/// Pages moved into a holder may still carry a scale from an earlier flip, so each one is
		/// reset to unit scale and shown.
		/// </summary>
		private void setupPageToVisibility(MenuViewRecipeMenuPage inElement){
			inElement.gameObject.transform.localScale = Vector3.one;
			inElement.gameObject.SetActive(true);
		}//setupPageToVisibility

		/// <summary>
		/// Runs when a paper settles. It updates mCurrentPageIndex from that paper's index, lights
		/// the matching tab, and plays the new-recipe highlight if one is pending.
		/// </summary>
		public void PageRestored(object inPage){
			PaperElement lPage = (PaperElement)inPage;
			if(lPage != null) {
				int lPageEntity = lPage.GetPaperIndex();
				if(lPage.GetTag() == 3) {
					lPage.SetCanFlipPage(lPageEntity < (mMenuSceneMaxPages-1));
					PaperElement lBelowRightPage = mBelowRightPage;
					lBelowRightPage.gameObject.SetActive(false);
					int lLastPage = mCurrentPageIndex;
					if(lPageEntity == 0) {
						var lBackRightPage = mBackRightPage;
						lBackRightPage.SetActive(false);
						mCurrentPageIndex  = lPageEntity;
					} else {
						// A right page has an even index, so its spread's left page is index - 1.
						// For example, right page 4 gives current 3. Page 0 keeps current at 0.
						mCurrentPageIndex  = lPageEntity - 1; 
					}//End if
					// During ordinary one-spread flips, this keeps the destination in step with
					// current so that no jump looks pending. During a jump the destination differs
					// from the old current and is left unchanged.
					if(mDestinationPageIndex == lLastPage) {
						mDestinationPageIndex = mCurrentPageIndex;
					}//End if
				} else if(lPage.GetTag() == 2) {
					PaperElement lBelowLeftPage = mBelowLeftPage;
					lBelowLeftPage.gameObject.SetActive(false);
					// The left back page appears only once the left paper rests beyond the blank
					// page 2.
					if(lPageEntity  > 2 ) {						
						var lBackLeftPage = mBackLeftPage;
						lBackLeftPage.SetActive(true);
					}//End if
					int lLastPage = mCurrentPageIndex;
					mCurrentPageIndex = lPageEntity;
					if(mDestinationPageIndex == lLastPage) {
						mDestinationPageIndex = mCurrentPageIndex;
					}//End if
				}//End if
				SelectTabsForPageIndex(mCurrentPageIndex);       
				// The highlight runs once: the hidden item is shown at three times its size, then
				// tweened to unit scale over 1 with an ease-in curve, after which
				// MenuViewSceneNewRecipeAnimationEnded runs.
				if( mShouldHighlightNewRecipe == true){
					mShouldHighlightNewRecipe = false;
					if( mMenuItemToHighlight != null ){
						mMenuItemToHighlight.gameObject.SetActive(true);
						mMenuItemToHighlight.transform.localScale = new Vector3(3, 3, 3);
						LeanTween.scale(mMenuItemToHighlight.gameObject, Vector3.one, 1)
							.setEase(LeanTweenType.easeInQuad).setOnComplete(() => MenuViewSceneNewRecipeAnimationEnded(mMenuItemToHighlight.gameObject));
					}//End if
				}//End if
				lPage.resetScaleToChild();
			}//End if
		}//PageRestored

		/// <summary>
		/// Sets the destination to the first page of the section for inRecipeType, or to the front
		/// page for any other type, and then starts the flip.
		/// </summary>
		public void FlipToPageIndex(SCRecipeSubTypes inRecipeType, bool isDeleayed){
			SCRecipeSubTypes lRecipeType = inRecipeType;

			switch(lRecipeType){
			case SCRecipeSubTypes.eSCRecipeTypeAppetizer:{
					mDestinationPageIndex = mMenuAppetizerPage;
				}
				break;
			case SCRecipeSubTypes.eSCRecipeTypeMainCourse:{
					mDestinationPageIndex = mMenuMainCoursePage;
				}
				break;
			case SCRecipeSubTypes.eSCRecipeTypeBeverages:{
					mDestinationPageIndex = mMenuBeveragePage;
				}
				break;
			case SCRecipeSubTypes.eSCRecipeTypeDesserts:{
					mDestinationPageIndex = mMenuDessertPage;
				}
				break;
			default:{
					mDestinationPageIndex = mMenuFrontPage;
				}
				break;
			}//End switch

			// Adds the recorded new-recipe offset. For example, a new recipe on section page
			// offset 2 or 3 moves the destination two pages past the section start. The offset is
			// cleared afterwards, so only the first flip uses it.
			mDestinationPageIndex += mNewRecipePaperIndex;
			mNewRecipePaperIndex = 0;
			if(isDeleayed){
				// When delayed, GotoDestinationPage is scheduled on the time manager with a delay
				// of 2 instead of being called immediately.
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(GotoDestinationPage), this, 2);
			} else {
				GotoDestinationPage();
			}//End if
		}//FlipToPageIndex

		/// <summary>
		/// Fills one recipe page: finds its section and its offset within it, works out the first
		/// recipe index for the page, and shows, empties or marks each slot. Indices outside every
		/// section return without changes.
		/// </summary>
		public void FillPage(int inPageIndex){

			List<int> itemList = new List<int>(); 			
			string lTextKey = string.Empty;
			int lPageCount = 0;
			int lMenuViewPageImageSetIndex = 0;
			
			if(inPageIndex >= mMenuAppetizerPage && inPageIndex < mMenuMainCoursePage ){
				itemList       = SCGameStateManager.Instance.GetCookedAppetizerRecipe();
				lTextKey       = "APPETIZERS";
				// lPageCount is the offset from the section start. Since sections start on odd
				// indices, an even offset is a left page and an odd offset is a right page.
				lPageCount     = inPageIndex - mMenuAppetizerPage;
				lMenuViewPageImageSetIndex = 0;
			} else if(inPageIndex >= mMenuMainCoursePage && inPageIndex < mMenuDessertPage){
				itemList       = SCGameStateManager.Instance.GetCookedMainCourseRecipe();
				lTextKey       = "MAIN_COURSE";
				lPageCount     = inPageIndex - mMenuMainCoursePage;						
				lMenuViewPageImageSetIndex = 1;
			} else if(inPageIndex >= mMenuDessertPage && inPageIndex < mMenuBeveragePage){
				itemList       = SCGameStateManager.Instance.GetCookedDessertsRecipe();					
				lTextKey       = "DESSERTS";
				lPageCount     = inPageIndex - mMenuDessertPage;
				lMenuViewPageImageSetIndex = 2;
			} else if(inPageIndex >= mMenuBeveragePage && inPageIndex < mMenuBackPage){
				itemList       = SCGameStateManager.Instance.GetCookedBeveragesRecipe();
				lTextKey       = "BEVERAGES";
				lPageCount     = inPageIndex - mMenuBeveragePage;						
				lMenuViewPageImageSetIndex = 3;
			} else {
				return;
			}//End if
			

			// Applies the same seasonal filter as GeneratePages, so the fill matches the page
			// count computed there.
			itemList                    = CheckForChristmasRecipe(itemList);
			MenuViewRecipeMenuPage page = mMenuPages[inPageIndex];
			
			SCNativeAdInfo lNativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(26);
			
			int lStart; 
			CFBNativeAd lFBNativeAdInfo = null;
			if(lNativeAdInfo != null) {
				lFBNativeAdInfo = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(lNativeAdInfo.GetPlacementId());
			}//End if
			// With an ad, a left page holds four recipes plus the ad and the right page holds
			// five, nine per spread. For example, offset 2 starts at 2 * 4 + 1 = 9.
			if(lNativeAdInfo != null && lFBNativeAdInfo != null){
				if(lPageCount % 2 == 0){
					kSCMenuSceneLeftPageMaxItems = 4;
					lStart = (lPageCount * kSCMenuSceneLeftPageMaxItems) + (lPageCount/2); 
					page.mMenuViewNativeAd.SetActive(true);
					var lNativeAd = new MenuCardNativeAdItem();
					lNativeAd = page.mMenuViewNativeAd.GetComponent<MenuCardNativeAdItem>();

					if(lFBNativeAdInfo != null){							
						Texture2D lIconPic = lFBNativeAdInfo.GetIconTexture();
						if(lIconPic != null){
							Rect lSpriteRect = new Rect(0, 0, lIconPic.width, lIconPic.height);
							Sprite lSprite = Sprite.Create(lIconPic, lSpriteRect, new Vector2(0.5f, 0.5f), 100.0f, 0, SpriteMeshType.FullRect);
							lNativeAd.m_FBNativeAdIcon.GetComponent<Image>().sprite = lSprite;
							lNativeAd.m_FBNativeAdIcon.GetComponent<Image>().color = Color.white;

							lNativeAd.PlacementId = lNativeAdInfo.GetPlacementId();
							lNativeAd.NativeAdType = 1;
							// A new tap listener is added every time a left page is filled with
							// the ad. Each tap shows the ad view only when the ad manager allows
							// it.
							lNativeAd.m_FBNativeAdTapArea.GetComponent<Button>().onClick.AddListener(() => { 							
																							if (SCAdManager.Instance.CanShowNativeAd(lNativeAdInfo)) {
							                                                                     	SCAdManager.Instance.ShowNativeAdView(lNativeAdInfo);
							                                                                	}//End if
																							});
						}//End if
						DynamicTextImage.AddDynamicTextImageToText(lNativeAd.mFBNativeAdTittle, 1, true );
						DynamicTextImage.AddDynamicTextImageToText(lNativeAd.m_FBNativeAdSocialContextText, 1, true );
						lNativeAd.mFBNativeAdTittle.SetText(lFBNativeAdInfo.GetTitleText());
						var lSocialContextText = lFBNativeAdInfo.GetSocialContextText();
						lNativeAd.m_FBNativeAdSocialContextText.SetText(lSocialContextText);
						lNativeAd.mSponsoredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SPONSORED",string.Empty));
					}
				} else {
					// With an ad, right pages start at 1 * 4 + 0 = 4 for offset 1, and at 3 * 4 +
					// 1 = 13 for offset 3, following the nine-per-spread layout.
					lStart = (lPageCount * kSCMenuSceneLeftPageMaxItems) + ((lPageCount-1)/2);		
				}//End if
				
			} else {
				// Without an ad, each page starts 5 recipes after the previous one: 0, 5, 10, and
				// so on.
				lStart = lPageCount * kSCMenuSceneLeftPageMaxItems;
			}//End if
			
			// Left Page Item Filling
			if(lPageCount % 2 == 0){
				page.mPageHeaderName.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lTextKey, string.Empty));
				
				page.mPageTopImg.gameObject.SetCurrentGraphicsIndex(lMenuViewPageImageSetIndex);
				page.mPageBottomImage.gameObject.SetCurrentGraphicsIndex(lMenuViewPageImageSetIndex);
			
				for(int i = 0; i < kSCMenuSceneLeftPageMaxItems; i++){
					int  lRecipeIndex = lStart + i;
					MenuViewRecipeListItem lPageItem = page.mPageRecipeItems[i];
					// Slots past the end of the list switch to the empty placeholder instead of a
					// recipe.
					if(lRecipeIndex < itemList.Count){
						lPageItem.mFilledItem.SetActive(true);
						lPageItem.mEmptyItem.SetActive(false);
						
						uint lRecipeID = (uint)itemList[lRecipeIndex];
						// For a left page, the offset to the new recipe is the page's own offset.
						if(mNewRecipeID == lRecipeID ){
							mNewRecipePaperIndex = lPageCount;
						}
						
						SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, lRecipeID);
						lPageItem.gameObject.SetActive(true);
						
						Text lRecipeNameLabel = lPageItem.mRecipeNameText;
						// The recipe name is looked up by entity name and localized. The entity
						// for a listed recipe ID is used without a null check.
						lRecipeNameLabel.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey(lGameEntity.GetEntityName(), string.Empty) );
						lRecipeNameLabel.gameObject.SetActive(true);
						
						Text lRecipeCostLabel = lPageItem.mRecipeCostText;
						if( lRecipeCostLabel != null ) {
							// The price is written into the cost label, and the label is then
							// hidden.
							lRecipeCostLabel.SetText( CUtilities.CStringWithFormat("%d", lGameEntity.GetPriceCoins()) );
							lRecipeCostLabel.gameObject.SetActive(false);
						}//End if
						
						// Builds a line such as "( Onion, Cheese" from associated item names,
						// skipping IDs with no entity. The separator goes only between found
						// names.
						var lAssociatedIngreString = "( ";
						List<SCAssociatedItemInfo> lAssociatedItems = lGameEntity.GetAssociatedItems();
						bool lIsFirstEntry = true;
						foreach(SCAssociatedItemInfo lAssociatedItemInfo in lAssociatedItems) {
							SCGameEntity lEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lAssociatedItemInfo.mItemID);
							if(lEntity != null) {
								string lSeperator = string.Empty;
								if(lIsFirstEntry == false) {
									lSeperator = ", ";
								}//End if
								lAssociatedIngreString = lAssociatedIngreString + lSeperator + CLocalizationManager.Instance().GetLocalizedStringForKey(lEntity.GetEntityName(), string.Empty);
								lIsFirstEntry = false;
							}//End if
						}//End foreach
						
						// When the device check passes, two line breaks are added. Otherwise,
						// strings shorter than 50 characters get one line break and longer strings
						// get none. For example, "( Onion, Cheese" has 15 characters, so it
						// becomes "( Onion, Cheese )\n\r".
						if(SCUtilities.IsDeviceIPad()){
							lAssociatedIngreString += " )\n\r\n\r";
						} else {
							if(lAssociatedIngreString.Length < 50) {
								lAssociatedIngreString += " )\n\r";
							} else {
								lAssociatedIngreString += " )";
							}//End if
						}//End if
						
						Text lAssociatedItemUsedText = lPageItem.mRecipeIngreUsedText;
						lAssociatedItemUsedText.SetText( lAssociatedIngreString );
						lAssociatedItemUsedText.gameObject.SetActive(true);
						
						if(lPageItem.mRecipeCoinImage != null) {
							lPageItem.mRecipeCoinImage.SetActive(false);
						}//End if
						
						lPageItem.mRecipeSpiceIconImage.gameObject.SetActive(false);
						lPageItem.mRecipeChefSplImage.gameObject.SetActive(false);
						// Only the new recipe's label is shown. Its item is stored for the
						// highlight and hidden until PageRestored animates it in.
						lPageItem.mRecipeNewText.gameObject.SetActive(mNewRecipeID == lRecipeID);
						if(lPageItem.mRecipeNewText.gameObject.activeSelf) {
							mMenuItemToHighlight = lPageItem;
							mShouldHighlightNewRecipe = true;
							lPageItem.gameObject.SetActive(false);
						}//End if
					} else {
						lPageItem.mFilledItem.SetActive(false);
						lPageItem.mEmptyItem.SetActive(true);
						if(inPageIndex > 2) {
							lPageItem.gameObject.SetActive(true);
						} else {
							lPageItem.gameObject.SetActive(false);
						}//End if
					}//End if
				}//End for
				
			} else {
				
				page.mPageTopImg.gameObject.SetCurrentGraphicsIndex(lMenuViewPageImageSetIndex);
				page.mPageBottomImage.gameObject.SetCurrentGraphicsIndex(lMenuViewPageImageSetIndex);
				
				// The right-page loop matches the left one, apart from the header and coin image
				// handling.
				for(int i = 0; i < kSCMenuSceneRightPageMaxItems; i++){
					MenuViewRecipeListItem lPageItem = page.mPageRecipeItems[i];
					int lRecipeIndex = lStart + i;
					if(lRecipeIndex < itemList.Count){
						lPageItem.mFilledItem.SetActive(true);
						lPageItem.mEmptyItem.SetActive(false);
						
						uint lRecipeID = (uint)itemList[lRecipeIndex];
						if(mNewRecipeID == lRecipeID ){
							// On a right page, offset - 1 points to the left page of the same
							// spread, which is where FlipToPageIndex must land.
							mNewRecipePaperIndex = lPageCount-1;
						}//End if
						SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, lRecipeID);
						lPageItem.gameObject.SetActive(true);
						
						Text lRecipeNameLabel = lPageItem.mRecipeNameText;
						lRecipeNameLabel.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey(lGameEntity.GetEntityName(), string.Empty) );
						lRecipeNameLabel.gameObject.SetActive(true);
						
						Text lRecipeCostLabel = lPageItem.mRecipeCostText;
						if( lRecipeCostLabel != null ) {
							lRecipeCostLabel.SetText( CUtilities.CStringWithFormat("%d", lGameEntity.GetPriceCoins()) );
							lRecipeCostLabel.gameObject.SetActive(false);
						}//End if
						
						var lAssociatedIngreString = "( ";
						List<SCAssociatedItemInfo> lAssociatedItems = lGameEntity.GetAssociatedItems();
						bool lIsFirstEntry = true;
						foreach(SCAssociatedItemInfo lAssociatedItemInfo in lAssociatedItems) {
							SCGameEntity lEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lAssociatedItemInfo.mItemID);
							if(lEntity != null) {
								string lSeperator = string.Empty;
								if(lIsFirstEntry == false) {
									lSeperator = ", ";
								}//End if
								lAssociatedIngreString = lAssociatedIngreString + lSeperator + CLocalizationManager.Instance().GetLocalizedStringForKey(lEntity.GetEntityName(), string.Empty);
								lIsFirstEntry = false;
							}//End if
						}//End foreach
						
						if(SCUtilities.IsDeviceIPad()){
							lAssociatedIngreString += " )\n\r\n\r";
						} else {
							if(lAssociatedIngreString.Length < 50) {
								lAssociatedIngreString += " )\n\r";
							} else {
								lAssociatedIngreString += " )";
							}//End if
						}//End if
						
						Text lAssociatedItemUsedText = lPageItem.mRecipeIngreUsedText;
						lAssociatedItemUsedText.SetText( lAssociatedIngreString );
						lAssociatedItemUsedText.gameObject.SetActive(true);
						
						lPageItem.mRecipeSpiceIconImage.gameObject.SetActive(false);
						lPageItem.mRecipeChefSplImage.gameObject.SetActive(false);
						
						GameObject lRecipeNewText = lPageItem.mRecipeNewText.gameObject;
						lRecipeNewText.SetActive(lRecipeID == mNewRecipeID);
						if(lRecipeNewText.activeSelf) {
							mMenuItemToHighlight = lPageItem;
							mShouldHighlightNewRecipe = true;
							lPageItem.gameObject.SetActive(false);
						}//End if
					} else {
						lPageItem.mFilledItem.SetActive(false);
						lPageItem.mEmptyItem.SetActive(true);
						if(inPageIndex > 2) {
							lPageItem.gameObject.SetActive(true);
						} else {
							lPageItem.gameObject.SetActive(false);
						}//End if
					}//End if
				}//End for
			}//End if
		}//FillPage
		
		/// <summary>
		/// Switches off the previously lit tab and lights the tab whose section contains
		/// inPageIndex. For the front page and the blank spread no tab is lit, and mPreviousTab
		/// keeps its old value.
		/// </summary>
		public void SelectTabsForPageIndex(int inPageIndex){
			uint lNewTab = mPreviousTab;
			RestorePreviousTab();

			if(inPageIndex >= mMenuAppetizerPage && inPageIndex < mMenuMainCoursePage ){
				lNewTab = 0;
				OnOffControl lTabAppetizer = mTabAppetizer;
				lTabAppetizer.SetState(true);	
			} else if(inPageIndex >= mMenuMainCoursePage && inPageIndex < mMenuDessertPage){
				lNewTab = 1;
				OnOffControl lTabMainCourse = mTabMainCourse;
				lTabMainCourse.SetState(true);	
			} else if(inPageIndex >= mMenuDessertPage && inPageIndex < mMenuBeveragePage){
				lNewTab = 2;
				OnOffControl lTabDesserts = mTabDessert;
				lTabDesserts.SetState(true);	
			} else if(inPageIndex >= mMenuBeveragePage && inPageIndex < mMenuBackPage){
				lNewTab = 3;
				OnOffControl lTabBeverages = mTabBeverages;
				lTabBeverages.SetState(true);	
			}//End if

			mPreviousTab = lNewTab;
		}//SelectTabsForPageIndex

		public void SelectTab(int inTabTag){
			// A negative tag wraps to a large unsigned value and, like any value above 3, falls to
			// the default branch.
			uint lTab = (uint)inTabTag;
			
			SCAudioManager.SC_PLAY_SFX("tap");
			SCTutorialManager.Instance().GetTutorialHandler().HandleMenuButtonTappedCallback(0);
			RestorePreviousTab();

			// Stored before the switch, so an unknown tag is remembered even though no tab lights
			// and no flip starts.
			mPreviousTab = lTab;

			switch(lTab) {
			case 0:
				OnOffControl lTabAppetizer = mTabAppetizer;
				lTabAppetizer.SetState(true);
				FlipToPageIndex(SCRecipeSubTypes.eSCRecipeTypeAppetizer);
				break;
				
			case 1:
				OnOffControl lTabMainCourse = mTabMainCourse;
				lTabMainCourse.SetState(true);
				FlipToPageIndex(SCRecipeSubTypes.eSCRecipeTypeMainCourse);
				break;
				
			case 2:
				OnOffControl lTabDessert = mTabDessert;
				lTabDessert.SetState(true);
				FlipToPageIndex(SCRecipeSubTypes.eSCRecipeTypeDesserts);
				break;
				
			case 3:
				OnOffControl lTabBeverages = mTabBeverages;
				lTabBeverages.SetState(true);
				FlipToPageIndex(SCRecipeSubTypes.eSCRecipeTypeBeverages);
				break;
				
			default:
				break;
			}//End switch
		}//SelectTab

		/// <summary>
		/// Switches off the tab stored in mPreviousTab. Values above 3 do nothing.
		/// </summary>
		public void RestorePreviousTab(){
			switch(mPreviousTab) {
			case 0:
				OnOffControl lTabAppetizer = mTabAppetizer;
				lTabAppetizer.SetState(false);
				break;
				
			case 1:
				OnOffControl lTabMainCourse = mTabMainCourse;
				lTabMainCourse.SetState(false);
				break;
				
			case 2:
				OnOffControl lTabDessert = mTabDessert;
				lTabDessert.SetState(false);
				break;
				
			case 3:
				OnOffControl lTabBeverages = mTabBeverages;
				lTabBeverages.SetState(false);
				break;
				
			default:
				break;
			}//End switch
		}//RestorePreviousTab

		/// <summary>
		/// Reports the tap to the tutorial handler with code 2, plays the tap sound, runs the
		/// tutorial check, and closes the dialog.
		/// </summary>
		public void OnClickCloseBtn() {
			SCTutorialManager.Instance().GetTutorialHandler().HandleMenuButtonTappedCallback(2);
			SCAudioManager.SC_PLAY_SFX("tap");

			CheckForTutorialRecipe();
			CloseDialog();
		}//OnClickCloseBtn

		/// <summary>
		/// Same as the close button but without the sound or the tutorial tap callback.
		/// </summary>
		public void HandleButtonAction() {
			CheckForTutorialRecipe();
			CloseDialog();
		}//HandleButtonAction

		/// <summary>
		/// Only below level 10 and with a nonzero new recipe ID. Each of three specific recipe IDs
		/// triggers its own tutorial, and any other ID triggers none.
		/// </summary>
		public void CheckForTutorialRecipe() {
			if(SCUserDetailsManager.Instance.GetCurrentLevelNumber() < 10 && mNewRecipeID > 0) {
				if(mNewRecipeID == 7034) {
					SCTutorialManager.Instance().GetTutorialHandler().ShowFrenchOnionSoupCookedTutorial();
				} else if(mNewRecipeID == 7019) {
					SCTutorialManager.Instance().GetTutorialHandler().ShowBBQChickenCookedTutorial();
				} else if(mNewRecipeID == 7021) {
					SCTutorialManager.Instance().GetTutorialHandler().ShowSaladStationPotatoSaladCookedTutorial();
				}//End if
			}//End if
		}//CheckForTutorialRecipe

		/// <summary>
		/// Always returns a new list and leaves the input unchanged. When seasonal recipes are
		/// disabled the copy omits them, and otherwise it contains every ID in the original order.
		/// </summary>
		public List<int> CheckForChristmasRecipe(List<int> inRecipeList) {
			var lTempRecipeList = new List<int>();
			bool lIsRecipeEnabled = SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled();
			if(lIsRecipeEnabled == false ){
				foreach(int lRecipeId in inRecipeList) {
					if( SCGameStateManager.Instance.IsChristmasRecipe(lRecipeId) == false ) {
						lTempRecipeList.Add(lRecipeId);
					}//End if
				}//End foreach
			} else {
				lTempRecipeList.InsertRange(0,inRecipeList);
			}//End if
			return lTempRecipeList;
		}//CheckForChristmasRecipe

		/// <summary>
		/// Called when the scale tween ends. It plays a sound and loads a burst animation onto the
		/// item's new-recipe label, with MenuViewSceneRibbonAnimationEnded as its completion
		/// callback.
		/// </summary>
		public void MenuViewSceneNewRecipeAnimationEnded(object inObject) {
			if( mMenuItemToHighlight != null ){
				SCAudioManager.SC_PLAY_SFX("harp_flourish_01");
				var lRecipeNewText = mMenuItemToHighlight.mRecipeNewText.gameObject;
				AnimationManager.Instance().LoadAnimationForElement(lRecipeNewText, "ui/blast_anim", string.Empty, string.Empty, false, 0, MenuViewSceneRibbonAnimationEnded);
			}//End if
		}//MenuViewSceneNewRecipeAnimationEnded

		/// <summary>
		/// Removes every child from the new-recipe label, clearing what the burst animation added
		/// there.
		/// </summary>
		public void MenuViewSceneRibbonAnimationEnded(object inObject) {
			if( mMenuItemToHighlight != null ){
				mMenuItemToHighlight.mRecipeNewText.gameObject.RemoveAllChilds();
			}//End if
		}//MenuViewSceneRibbonAnimationEnded
	}//End of Class
}//End of NameSpace
