/*
 * Shares the game's fixed values as static members, so callers read them without an instance. Most
 * are compile-time constants or static readonly values fixed once when the type initializes.
 * SC_SERVER_URL is a property that asks GetSetting on every read, and kDefaultMusic is a plain
 * static field that can be reassigned. Many constants are not literals but casts of enum members
 * or copies of SCGameObjectManager constants, so their numbers follow those sources at compile
 * time. The nested types give pool party guest states and small enum ids that other managers pass
 * around.
 */
using System;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Fixed values shared by the game: colours, tile positions, tags, speeds, levels, paths and the
	/// server address. Colours for render elements and images use 0..1 components; font colours
	/// (the *_FONT_COLOR and *_TXT names, read through UIUtilities.ConvertToUnityFontColor) use
	/// 0..255 components.
	/// </summary>
	public class SCDefaults
	{
		// Server. The address points at the game server on this machine; the start sets
		// GAME_SERVER_URL (read each time the address is used), and requests append "?message_type=N" to it.
		public static string SC_SERVER_URL { get { return GetSetting("GAME_SERVER_URL", "http://127.0.0.1:8080/game"); } }
		/// <summary>
		/// These four are static readonly, so each copies SC_SERVER_URL once, when the type
		/// initializes, and all four start equal. Setting GAME_SERVER_URL after that changes what
		/// SC_SERVER_URL returns but not these copies.
		/// </summary>
		public static readonly string SC_DEV_SERVER_URL = SC_SERVER_URL;
		public static readonly string SC_STAGE_SERVER_URL = SC_SERVER_URL;
		public static readonly string SC_TESTING_SERVER_URL = SC_SERVER_URL;
		public static readonly string SC_LIVE_SERVER_URL = SC_SERVER_URL;

		public const string SC_ANDROID_APP_LINK = "";
		public const string SC_MORE_GAMES = "";
		public const string kSuperSonicAppKey = "";
		public const string kFBRewardedVideoAdStore = "store";

		// Paths and file names.
		public const string SC_MAP_NAME = "assets/maps/restaurant_map";
		public const string kSCImagePath = "assets/images";
		public const string kSCAnimationPath = "assets/animations";
		/// <summary>
		/// Unlike SC_MAP_NAME and the two root paths above, these relative paths have no leading
		/// assets folder.
		/// </summary>
		public const string BOUNCE_ANIMATION_PATH = "guide/attribute_bounce";
		public const string SING_COLLECTION_CALLOUT_PATH = "special_objects/sing_collection";
		public const string WINE_COLLECTION_CALLOUT_PATH = "special_objects/wine_collection";
		public const string SC_COLL_CALLOUT_KEY = "coll_callout";

		// Music. The default track falls back to the normal one when theme music is off.
		public const string kNormalMusic = "normal_music";
		/// <summary>
		/// This is a static field, neither const nor readonly, so it can be reassigned at run time,
		/// and a reader gets whatever value was last set rather than this literal.
		/// </summary>
		public static string kDefaultMusic = "theme_music";

		// Font materials.
		public const string SC_UI_BUTTON_FONT_MATERIAL = "Materials/Button_FontMat";
		/// <summary>
		/// These are relative resource paths, each under Materials/. Renaming a material asset
		/// means changing the matching string here.
		/// </summary>
		public const string SC_UI_DESC_01_FONT_MATERIAL = "Materials/Description_01_FontMat";
		public const string SC_UI_RECIPE_NAME_FONT_MATERIAL = "Materials/Recipe_name_FontMat";
		public const string SC_UI_HUD_FONT_MATERIAL = "Materials/HUD_FontMat";
		public const string SC_UI_PIL_FONT_MATERIAL = "Materials/PIL_FontMat";

		// Actor expressions.
		public const string SC_DEFAULT_EXPRESSION_KEY = "idle0";
		public const string SINGING_EXPRESSION_KEY = "singing";
		public const string SHAKING_EXPRESSION_KEY = "shaking";
		public const string TOSSING_EXPRESSION_KEY = "tossing";
		// Compared with a random value from 0 to 999.
		public const int SC_RANDOM_SHAKE_VALUE = 250;
		/// <summary>
		/// 250 and 750 split the 1000 values from 0 to 999 into runs of 250, 500 and 250 values.
		/// </summary>
		public const int SC_RANDOM_TOSS_VALUE = 750;

		// Local notification texts (localization keys).
		public const string SC_LOCALNOTI_WINE_COUNTER_READY = "LOCALNOTI_WINE_COUNTER_READY";
		/// <summary>
		/// Each value is a key into the localization table, not display text, and matches its field
		/// name without the SC_ prefix.
		/// </summary>
		public const string SC_LOCALNOTI_STAGE_READY = "LOCALNOTI_STAGE_READY";
		public const string SC_LOCALNOTI_PARKING_READY = "LOCALNOTI_PARKING_READY";

		// Element tags; the first three are SCGameObjectManager's.
		public const int SC_OBJECT_BASE_ELE_TAG = SCGameObjectManager.SC_OBJECT_BASE_ELE_TAG;
		/// <summary>
		/// Because these are const copies of SCGameObjectManager's constants, they take its values
		/// at compile time and cannot drift from them.
		/// </summary>
		public const int SC_OBJECT_ITEM_ELE_TAG = SCGameObjectManager.SC_OBJECT_ITEM_ELE_TAG;
		public const int SC_OBJECT_ITEM_SUB_TAG = SCGameObjectManager.SC_OBJECT_ITEM_SUB_TAG;
		/// <summary>
		/// Unlike the three tags above, this one is a literal of its own.
		/// </summary>
		public const int SC_CHARACTER_BUBBLE_TAG = 11205;

		// Subtypes of special objects.
		public const uint SC_UTILITY_SPECIAL_COUNTER = (uint)SCSpecialSubTypes.eSCSpecialTypeWineCounter;
		/// <summary>
		/// These are unsigned casts of SCSpecialSubTypes members, so renumbering that enum changes
		/// these values too.
		/// </summary>
		public const uint SC_UTILITY_STAGE = (uint)SCSpecialSubTypes.eSCSpecialTypeStage;
		public const uint SC_UTILITY_PARKING = (uint)SCSpecialSubTypes.eSCSpecialTypeParkingLot;

		// Entry regions of the special counter's slots.
		public const int SC_WINECTR_SLOT_REGION_FRUIT = 1;
		public const int SC_WINECTR_SLOT_REGION_RECIPE = 2;

		// The player's own scene.
		public const int sUserScene_Home = (int)SCUserSceneTag.eSCUserSceneSelf;

		// Pool party.
		public const int SC_PP_STATE_RECIPE_PICK = (int)SCPoolPartyState.eSCPoolPartyStatePickRecipe;
		/// <summary>
		/// These are cast to int from SCPoolPartyState and follow that enum's numbering.
		/// </summary>
		public const int SC_PP_STATE_RECIPE_FILL = (int)SCPoolPartyState.eSCPoolPartyStateFillRecipe;
		// Recipe subtypes of the party's courses.
		public const int SC_PP_EVENT_RECIPE_TYPE_APPETIZER = (int)SCRecipeSubTypes.eSCRecipeTypeAppetizer;
		/// <summary>
		/// Like the appetizer value, these are cast from SCRecipeSubTypes, so the four course
		/// values stay distinct only while those enum members differ.
		/// </summary>
		public const int SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE = (int)SCRecipeSubTypes.eSCRecipeTypeMainCourse;
		public const int SC_PP_EVENT_RECIPE_TYPE_DESSERT = (int)SCRecipeSubTypes.eSCRecipeTypeDesserts;
		public const int SC_PP_EVENT_RECIPE_TYPE_BEVERAGE = (int)SCRecipeSubTypes.eSCRecipeTypeBeverages;
		/// <summary>
		/// These are the element ids a tutorial step can target in the pool party recipe pick
		/// dialog: the close button, the four course tabs and the start button, each cast to uint
		/// from PoolPartyRecipePickDialogTags.
		/// </summary>
		public const uint SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_CLOSE_BUTTON = (uint)PoolPartyRecipePickDialogTags.eSCPoolPartyRecipePickCloseButton;
		public const uint SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_APPETIZER_BUTTON = (uint)PoolPartyRecipePickDialogTags.eSCPoolPartyRecipePickBottomSelectTabAppetiser;
		public const uint SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_MAIN_COURSE_BUTTON = (uint)PoolPartyRecipePickDialogTags.eSCPoolPartyRecipePickBottomSelectTabMainCourse;
		public const uint SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_DESSERT_BUTTON = (uint)PoolPartyRecipePickDialogTags.eSCPoolPartyRecipePickBottomSelectTabDessert;
		public const uint SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_BEVERAGE_BUTTON = (uint)PoolPartyRecipePickDialogTags.eSCPoolPartyRecipePickBottomSelectTabBeverage;
		public const uint SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_START_PARTY_BUTTON = (uint)PoolPartyRecipePickDialogTags.eSCPoolPartyRecipePickBottomStartButton;

		/// <summary>
		/// States of a pool party guest (SCPoolPartyGuestState.mGuestState). The pool party
		/// manager reads 5 as dancing and 7 as waiting at the happiness menu.
		/// </summary>
		public static class SC_POOL_PARTY_GUEST_STATE
		{
			/// <summary>
			/// These are plain ints rather than an enum, so they compare with an int state as
			/// numbers, and nothing limits a state to the listed values.
			/// </summary>
			public const int FREE = 0;
			public const int REACH_SHOWER_ROOM = 2;
			public const int FLOAT = 3;
			public const int SIT = 4;
			public const int DANCE = 5;
			public const int SLIDE = 6;
			public const int MENU_READY = 7;
			public const int CALM = 8;
		}

		/// <summary>
		/// Area ids of IncreasedGoodiesMaxCount: 0 the garden restaurant, 1 the catering area.
		/// </summary>
		public enum SCMaxGoodsIncreaseDialog
		{
			DialogCUH = 0,
			DialogStarAcademy = 1
		}

		/// <summary>
		/// Bypass type for SCEventManager.SetBypassGlobalVariables (4 reports a decor purchase).
		/// </summary>
		public enum SCMyPantryBypassUsage
		{
			BypassForBuyIngredients = 2,
			BypassForBuyExpensiveAmenity = 4
		}

		/// <summary>
		/// A tile group id; RestaurantTiles, with value 1, is its only member.
		/// </summary>
		public enum TerrainTileGroupID
		{
			RestaurantTiles = 1
		}

		// Levels.
		public const int SC_LEVEL_TO_UNLOCK_SOCIAL = 4;
		/// <summary>
		/// These are player levels at which features turn on. Several share a number (4 for social
		/// and bot info, 3 for remote notifications and the game center login), but each is a
		/// separate constant, so changing one leaves the others as they are.
		/// </summary>
		public const int SC_LEVEL_TO_HIDE_HELP_DIALOG = 6;
		public const int SC_LEVEL_TO_SETUP_BOT_INFO = 4;
		public const int SC_LEVEL_TO_SHOW_GIFT_DIALOG = 5;
		public const int SC_LEVEL_TO_SHOW_REFER_FRIEND_ICON = 8;
		public const int SC_LEVEL_TO_SHOW_REMOTE_NOTIF = 3;
		public const int SC_GAME_CENTER_LOGIN_LEVEL = 3;
		public const int SC_STAR_ZERO_GOAL_INTRO = 2;

		// Dialog z-orders.
		public const int SC_DIALOG_DEFAULT_ZORDER = 80;
		/// <summary>
		/// The servings update dialog uses the same 80 as the default, while the collectible
		/// collected dialog uses 90, the highest of the three.
		/// </summary>
		public const int SC_DIALOG_SERVINGS_UPDATE_ZORDER = 80;
		public const int SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER = 90;

		// Durations (seconds) and speeds (units per second).
		public const int SC_COLLECT_BONUS_AUTOHIDE_DURATION = 3;
		public const uint SC_UNITY_COLLECT_ANIMATION_DURATION_STANDARD = 1;
		/// <summary>
		/// This is a float factor, so a product with it is a float; for example, 500 × 0.002 = 1.0.
		/// </summary>
		public const float SC_COLLECT_ANIMATION_DURATION_MULTIPLIER = 0.002f;
		public const float SC_BOTTOM_PANEL_ANIM_DURATION = 0.3f;
		public const double DELAYED_BACK_SWITCH_LIMIT = 1.0;
		/// <summary>
		/// The high customer speed is twice the normal 100. The early-level speed of 150 sits
		/// between the two, and the waiter's 120 lies between 100 and 150.
		/// </summary>
		public const int SC_CUSTOMER_WALK_SPEED = 100;
		public const int SC_CUSTOMER_WALK_SPEED_HIGH = 200;
		public const int SC_WAITER_WALK_SPEED = 120;
		public const int SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4 = 150;

		// Sizes and scales.
		public const float kTileMapTileScale = 1.0f;
		/// <summary>
		/// These are static readonly rather than const because their values come from CGeometry
		/// calls, which C# does not allow in a const. Each is built once, at type initialization.
		/// </summary>
		public static readonly CPoint kTopMenuBtnPressedOffsetScale = CGeometry.CPointMake(0.05f, 0.05f);
		public static readonly CSize SC_NEW_ICON_SIZE = CGeometry.CSizeMake(40, 40);

		// Tile positions.
		public static readonly CPoint SC_CUSTOMER_SPAWN_POINT = CGeometry.CPointMake(120, 60);
		/// <summary>
		/// The tutorial spawn points (118,62), (116,64) and (110,70) all keep x + y = 180, as do
		/// the spawn point (120,60), the end point (124,56), the delivery destination (112,68) and
		/// the daily login box (114,66).
		/// </summary>
		public static readonly CPoint SC_CUSTOMER_TUT_SPAWN_POINT = CGeometry.CPointMake(118, 62);
		public static readonly CPoint SC_CUSTOMER_TUT_CLOSE_SPAWN_POINT = CGeometry.CPointMake(110, 70);
		public static readonly CPoint SC_CUSTOMER_TUT_LVL1_SPAWN_POINT = CGeometry.CPointMake(116, 64);
		public static readonly CPoint SC_CUSTOMER_END_POINT = CGeometry.CPointMake(124, 56);
		/// <summary>
		/// The garden points have their own diagonal: the spawn (84,150) and the end (80,154) both
		/// sum to 234.
		/// </summary>
		public static readonly CPoint SC_GARDEN_CUSTOMER_SPAWN_POINT = CGeometry.CPointMake(84, 150);
		public static readonly CPoint SC_GARDEN_CUSTOMER_END_POINT = CGeometry.CPointMake(80, 154);
		/// <summary>
		/// The waiter start points sit on row y = 80, two apart in x (100, 102, 104 and 106). The
		/// tutorial start (100,82) differs from the first only by 2 in y.
		/// </summary>
		public static readonly CPoint SC_WAITER_DEFAULT_POS = CGeometry.CPointMake(100, 80);
		public static readonly CPoint SC_WAITER_DEFAULT_POS1 = CGeometry.CPointMake(102, 80);
		public static readonly CPoint SC_WAITER_3_DEFAULT_POS1 = CGeometry.CPointMake(104, 80);
		public static readonly CPoint SC_WAITER_3_DEFAULT_POS2 = CGeometry.CPointMake(106, 80);
		public static readonly CPoint SC_WAITER_GR_DEFAULT_POS = CGeometry.CPointMake(90, 140);
		public static readonly CPoint SC_WAITER_DEFAULT_POS_TUT = CGeometry.CPointMake(100, 82);
		public static readonly CPoint SC_WAITER_DEFAULT_TUT_SERVE_POS = CGeometry.CPointMake(98, 86);
		public static readonly CPoint SC_WAITER_DEFAULT_TUT_TICKET_POS = CGeometry.CPointMake(96, 78);
		public static readonly CPoint SC_OR_WHEEL_POSITION = CGeometry.CPointMake(98, 76);
		public static readonly CPoint SC_DISHES_POSITION = CGeometry.CPointMake(96, 74);
		public static readonly CPoint SC_GARDEN_DISHES_POSITION = CGeometry.CPointMake(88, 136);
		public static readonly CPoint SC_GARDEN_STORAGE_POSITION = CGeometry.CPointMake(86, 132);
		/// <summary>
		/// The two gardener points share y = 168 and are 8 apart in x.
		/// </summary>
		public static readonly CPoint SC_GARDENER_DEFAULT_POS = CGeometry.CPointMake(75, 168);
		public static readonly CPoint SC_GARDENER_2_DEFAULT_POS = CGeometry.CPointMake(83, 168);
		/// <summary>
		/// The delivery source (130,58) and the temporary source (126,60) lie off the x + y = 180
		/// line that the destination (112,68) is on.
		/// </summary>
		public static readonly CPoint SC_DELIVERY_GUY_SOURCE_POSITION = CGeometry.CPointMake(130, 58);
		public static readonly CPoint SC_DELIVERY_GUY_DEST_POSITION = CGeometry.CPointMake(112, 68);
		public static readonly CPoint SC_DELIVERY_GUY_TEMP_SRC_POSITION = CGeometry.CPointMake(126, 60);
		public static readonly CPoint SC_CATERER_SOURCE_POSITION = CGeometry.CPointMake(136, 58);
		public static readonly CPoint SC_DAILY_LOGIN_BOX_POSITION = CGeometry.CPointMake(114, 66);
		/// <summary>
		/// The video ad object (118,70), the menu stand (116,72) and the delivery source (130,58)
		/// share another diagonal, x + y = 188.
		/// </summary>
		public static readonly CPoint SC_VIDEO_AD_OBJECT_POSITION = CGeometry.CPointMake(118, 70);
		/// <summary>
		/// The chopping table, the dish washer and the refrigerated storage step two tiles at a
		/// time along x + y = 182.
		/// </summary>
		public static readonly CPoint SC_CHOPING_TABLE_POS = CGeometry.CPointMake(94, 88);
		public static readonly CPoint SC_DISH_WASHER_POS = CGeometry.CPointMake(92, 90);
		/// <summary>
		/// The three storage positions share column x = 90, at y 92, 96 and 100, four apart.
		/// </summary>
		public static readonly CPoint SC_STORAGE_REFRIG_POS = CGeometry.CPointMake(90, 92);
		public static readonly CPoint SC_STORAGE_RECIPE_POS = CGeometry.CPointMake(90, 96);
		public static readonly CPoint SC_STORAGE_WODRAK_POS = CGeometry.CPointMake(90, 100);
		public static readonly CPoint SC_SINGER_STAGE_POS = CGeometry.CPointMake(106, 96);
		public static readonly CPoint SC_WINE_COUNTER_POS = CGeometry.CPointMake(104, 100);
		public static readonly CPoint SC_MENU_STAND_POS = CGeometry.CPointMake(116, 72);

		// Colours of render elements and images (0..1).
		public static readonly CRect SC_CLEAR_COLOR = CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f);
		/// <summary>
		/// The four components are in the order red, green, blue, alpha, as the named colours show:
		/// red is (1,0,0,1), clear has alpha 0, and the faded white keeps full colour at alpha 0.5.
		/// </summary>
		public static readonly CRect SC_WHITE_COLOR = CGeometry.CRectMake(1.0f, 1.0f, 1.0f, 1.0f);
		public static readonly CRect SC_RED_COLOR = CGeometry.CRectMake(1.0f, 0.0f, 0.0f, 1.0f);
		public static readonly CRect SC_RED_LT_COLOR = CGeometry.CRectMake(1.0f, 0.5f, 0.5f, 1.0f);
		public static readonly CRect SC_GREEN_LT_COLOR = CGeometry.CRectMake(0.5f, 1.0f, 0.5f, 1.0f);
		public static readonly CRect SC_YELLOW_COLOR = CGeometry.CRectMake(1.0f, 1.0f, 0.0f, 1.0f);
		public static readonly CRect SC_LIGHT_YELLOW_COLOR = CGeometry.CRectMake(1.0f, 1.0f, 0.6f, 1.0f);
		public static readonly CRect SC_LIGHT_CREAM_COLOR = CGeometry.CRectMake(1.0f, 0.98f, 0.9f, 1.0f);
		public static readonly CRect SC_LIGHT_FADED_COLOR = CGeometry.CRectMake(1.0f, 1.0f, 1.0f, 0.5f);
		/// <summary>
		/// The tile mark is a light green, and it shares alpha 0.6 with the transparent black below
		/// it.
		/// </summary>
		public static readonly CRect SC_TILE_MARK_COLOR = CGeometry.CRectMake(0.5f, 1.0f, 0.5f, 0.6f);
		public static readonly CRect SC_TRANS_BLACK_COLOR = CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.6f);
		/// <summary>
		/// The calendar states dim by grey level, with active at 1.0, disabled at 0.6 and locked at
		/// 0.45, all opaque. The outline is the only coloured one of the four.
		/// </summary>
		public static readonly CRect SC_DAILY_CALENDAR_NORMAL_ACTIVE = CGeometry.CRectMake(1.0f, 1.0f, 1.0f, 1.0f);
		public static readonly CRect SC_DAILY_CALENDAR_NORMAL_DISABLE = CGeometry.CRectMake(0.6f, 0.6f, 0.6f, 1.0f);
		public static readonly CRect SC_DAILY_CALENDAR_NORMAL_LOCKED = CGeometry.CRectMake(0.45f, 0.45f, 0.45f, 1.0f);
		public static readonly CRect SC_DAILY_CALENDAR_DATEBLOCK_OULINE = CGeometry.CRectMake(0.55f, 0.35f, 0.2f, 1.0f);

		// Night mode tints (0..1), mixed into objects by SCGameObjectManager.SwitchColor.
		public static readonly CRect SC_NIGHT_MODE_ACTOR_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.7f, 0.7f, 0.85f, 1.0f);
		/// <summary>
		/// Every tint has alpha 1 and a blue component 0.15 or 0.2 above its equal red and green.
		/// The backyard, outside, parking lot and plot construction tints are the darkest at
		/// (0.5,0.5,0.7), and the actor and delivery guy tints are the lightest at (0.7,0.7,0.85).
		/// </summary>
		public static readonly CRect SC_NIGHT_MODE_APPLIANCE_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.65f, 0.65f, 0.8f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_BACKYARD_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.5f, 0.5f, 0.7f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_CHAIR_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.65f, 0.65f, 0.8f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_DECORATIVE_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.65f, 0.65f, 0.8f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_DELIVERY_GUY_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.7f, 0.7f, 0.85f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_FLOOR_DECOR_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.6f, 0.6f, 0.75f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_FLOOR_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.6f, 0.6f, 0.75f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_FOOD_TRUCK_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.55f, 0.55f, 0.75f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_INSIDE_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.65f, 0.65f, 0.8f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_OUTSIDE_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.5f, 0.5f, 0.7f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_OUTSIDE_TRAFFIC_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.55f, 0.55f, 0.75f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_PARKING_BOOTH_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.55f, 0.55f, 0.75f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_PARKING_LOT_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.5f, 0.5f, 0.7f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_PLOT_CONSTRUCTION_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.5f, 0.5f, 0.7f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_SPECIAL_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.65f, 0.65f, 0.8f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_STORAGE_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.65f, 0.65f, 0.8f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_TABLE_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.65f, 0.65f, 0.8f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_WALL_DECOR_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.6f, 0.6f, 0.75f, 1.0f);
		public static readonly CRect SC_NIGHT_MODE_WALL_OBJECT_MIX_COLOR = CGeometry.CRectMake(0.6f, 0.6f, 0.75f, 1.0f);

		// Font colours (0..255).
		public static readonly CRect SC_UI_WHITE_TEXT_FONT_COLOR = CGeometry.CRectMake(255, 255, 255, 255);
		/// <summary>
		/// These use the same red, green, blue, alpha order on a 0..255 scale, and all are opaque
		/// at 255. Some share values: the two description colours are both (90,50,20), and the
		/// brown text equals the unlocked chef challenge text at (110,60,25).
		/// </summary>
		public static readonly CRect SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR = CGeometry.CRectMake(255, 250, 235, 255);
		public static readonly CRect SC_UI_BLACK_TEXT_FONT_COLOR = CGeometry.CRectMake(0, 0, 0, 255);
		public static readonly CRect SC_UI_RED_TEXT_FONT_COLOR = CGeometry.CRectMake(220, 30, 30, 255);
		public static readonly CRect SC_UI_GREY_TEXT_FONT_COLOR = CGeometry.CRectMake(128, 128, 128, 255);
		public static readonly CRect SC_UI_BROWN_TEXT_FONT_COLOR = CGeometry.CRectMake(110, 60, 25, 255);
		public static readonly CRect SC_UI_DESC_TEXT_FONT_COLOR = CGeometry.CRectMake(90, 50, 20, 255);
		public static readonly CRect SC_UI_DESCRIPTION_01_FONT_COLOR = CGeometry.CRectMake(90, 50, 20, 255);
		public static readonly CRect SC_UI_RECIPE_FONT_OUTLINE_COLOR = CGeometry.CRectMake(80, 40, 10, 255);
		public static readonly CRect SC_UI_COMM_DARK_BROWN_FONT_COLOR = CGeometry.CRectMake(80, 40, 15, 255);
		public static readonly CRect SC_UI_COMM_LITE_BROWN_FONT_COLOR = CGeometry.CRectMake(150, 95, 50, 255);
		/// <summary>
		/// The calendar and chef challenge texts step down in grey like the image colours: 255 when
		/// active, 200 when disabled and 160 when locked.
		/// </summary>
		public static readonly CRect SC_DAILY_CALENDAR_NORMAL_ACTIVE_TXT = CGeometry.CRectMake(255, 255, 255, 255);
		public static readonly CRect SC_DAILY_CALENDAR_NORMAL_DISABLE_TXT = CGeometry.CRectMake(200, 200, 200, 255);
		public static readonly CRect SC_DAILY_CALENDAR_NORMAL_LOCKED_TXT = CGeometry.CRectMake(160, 160, 160, 255);
		public static readonly CRect SC_CHEF_CHALLENGE_ACTIVE_TXT = CGeometry.CRectMake(255, 255, 255, 255);
		public static readonly CRect SC_CHEF_CHALLENGE_LOCKED_TXT = CGeometry.CRectMake(160, 160, 160, 255);
		public static readonly CRect SC_CHEF_CHALLENGE_UNLOCKED_TXT = CGeometry.CRectMake(110, 60, 25, 255);

		/// <summary>
		/// Reads a setting from the process environment. An unset variable and one set to an empty
		/// string both give inDefault, so no value of the variable can make the server address
		/// empty.
		/// </summary>
		private static string GetSetting(string inName, string inDefault)
		{
			// The variable is read on every call with no caching, so a change to the process
			// environment shows on the next read of SC_SERVER_URL.
			string value = Environment.GetEnvironmentVariable(inName);
			// For example, GAME_SERVER_URL unset or set to "" gives inDefault, while any other
			// text, even spaces, is returned unchanged.
			return string.IsNullOrEmpty(value) ? inDefault : value;
		}
	}
}
