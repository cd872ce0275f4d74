/*
 * Holds the fixed event-name strings, name templates and key-value payload templates that other
 * code reads as SCEventNames fields. Every member is a public static readonly string, so the class
 * shares no mutable state and needs no call order: a caller reads a field and, for a template,
 * puts its own values where %s, %d or %f sits. Event names are dotted paths whose first segment
 * gives the category (a tutorial number, a store, Social, Coreloop and so on). Many tutorial,
 * store, social, settings and core-loop events appear twice, once as a long dotted name and once
 * under an _APSALAR or _APSALR suffix as a shorter string. The payload templates sit between those
 * two groups.
 */
namespace StarChef
{
    /// <summary>
    /// A non-static class with no instance members, so an instance would carry nothing and every
    /// value is reached as SCEventNames.FieldName. Because the fields are static readonly rather
    /// than const, each reader gets the value from this class at run time instead of a copy baked
    /// in at compile time. The same choice means none of them can be a switch case label or an
    /// attribute argument, both of which need compile-time constants. Editing a value changes the
    /// text that every reader of that field sees.
    /// </summary>
    public class SCEventNames 
    {
        /// <summary>
        /// Tutorial names follow the pattern TutorialN.&lt;screen or
        /// object&gt;.&lt;element&gt;.&lt;action&gt;, with ok_pressed for a confirmed dialog and
        /// user_tapped for a tap. This one splits on dots into four segments: Tutorial1, cutscene,
        /// journey_dialog, ok_pressed. Anything that groups events by segment gets tutorial number
        /// first and action last.
        /// </summary>
        public static readonly string T1_CUTSCENE_JOURNEY_OK_PRESSED = "Tutorial1.cutscene.journey_dialog.ok_pressed";
        public static readonly string T1_CUTSCENE_GETTINGSTARTED_OK_PRESSED = "Tutorial1.cutscene.gettingstarted_dialog.ok_pressed";
        public static readonly string T1_CUTSCENE_RESTAURENT_NAME_ENTERED = "Tutorial1.cutscene.restaurent_name.entered";
        /// <summary>
        /// The order of fields in this class is only the order of declaration. Static initializers
        /// run top to bottom, but no value here depends on another, so the order says nothing about
        /// when each event is used.
        /// </summary>
        public static readonly string T1_TUTORIAL_STARTED = "Tutorial1.started";
        public static readonly string T1_WELCOME_DIALOG_OK_PRESSED = "Tutorial1.welcome_dialog.ok_pressed";

        ////Events - new context

        public static readonly string T1_ORDERWHEEL_TUTORIAL_STARTED = "Tutorial1.orderwheel_tutorial.started";
        /// <summary>
        /// The order-wheel steps all begin with "Tutorial1.orderwheel_tutorial." A prefix match on
        /// that text picks up seven fields, from the started field above through
        /// T1_COMPLETES_ORDER_WHEEL_TUTORIAL. A match on
        /// "Tutorial1.orderwheel_tutorial.orderwheel." narrows this to the four fields from
        /// T1_WAITER_REACHED_ORDER_WHEEL through T1_ORDER_SERVE_BUTTON_TAPPED.
        /// </summary>
        public static readonly string T1_WAITING_ORDER_DIALOG_OK_PRESSED = "Tutorial1.orderwheel_tutorial.waiting_order_dialog.ok_pressed";
        public static readonly string T1_WAITER_REACHED_ORDER_WHEEL = "Tutorial1.orderwheel_tutorial.orderwheel.waiter_reached";
        public static readonly string T1_TAPS_ORDER_WHEEL = "Tutorial1.orderwheel_tutorial.orderwheel.user_tapped";
        /// <summary>
        /// The glow field ends in orderpaper_glow_shown rather than user_tapped or ok_pressed, so
        /// it names something displayed, not a user action.
        /// </summary>
        public static readonly string T1_ORDER_PAPER_GLOW_SHOWN = "Tutorial1.orderwheel_tutorial.orderwheel.orderpaper_glow_shown";
        public static readonly string T1_ORDER_SERVE_BUTTON_TAPPED = "Tutorial1.orderwheel_tutorial.orderwheel.serve_button.user_tapped";
        public static readonly string T1_COMPLETES_ORDER_WHEEL_TUTORIAL = "Tutorial1.orderwheel_tutorial.completed";

        /// <summary>
        /// These three fields drop the orderwheel_tutorial level and sit directly under Tutorial1:
        /// customer.finishes_meal has three segments, and the coin-collection fields have three or
        /// four.
        /// </summary>
        public static readonly string T1_CUSTOMER_FINISHES_MEAL = "Tutorial1.customer.finishes_meal";
        public static readonly string T1_TAP_TO_COLLECT_COINS_DIALOG_OK_PRESSED = "Tutorial1.tap_to_collect_coins_dialog.ok_pressed";
        public static readonly string T1_TAPPED_ON_TABLE_TO_COLLECT_COINS = "Tutorial1.table_with_coins.user_tapped";


        /// <summary>
        /// Tutorials 1 through 6 each have a plain "TutorialN.started" and "TutorialN.completed"
        /// pair, for example "Tutorial1.started" and "Tutorial1.completed" here. Tutorial 7 has its
        /// pair only under "Tutorial7.redisign_tutorial", so a lookup that builds
        /// "Tutorial7.completed" from the number finds no field.
        /// </summary>
        public static readonly string T1_FIRST_LEVEL_TUTORIAL_COMPLETED = "Tutorial1.completed";

        /////////////////////////////////////////////////////////////////////////////////////////////////


        /////////////////////////////// Tutorial end 2 //////////////////////////////////// 

        public static readonly string T2_TUTORIAL_STARTED = "Tutorial2.started";

        //U2 EXP
        public static readonly string T2_PLACED_NEW_ORDERS_ON_ORDERWHEEL = "Tutorial2.orderwheel.waiter_palced_neworder";
        /// <summary>
        /// The order-wheel tap for tutorial 2 uses "Tutorial2.orderwheel.user_tapped". It differs
        /// from the tutorial 1 tap only in the first segment and the missing orderwheel_tutorial
        /// level, so the two never compare equal.
        /// </summary>
        public static readonly string T2_TAPPED_ON_ORDER_WHEEL = "Tutorial2.orderwheel.user_tapped";
        public static readonly string T2_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN = "Tutorial2.orderscene.close_button.user_tapped";
        public static readonly string T2_INTRODUCED_TO_LINECOOK = "Tutorial2.introduced_to_linecook_dialog.ok_pressed";
        public static readonly string T2_NOTIFIED_TO_TAP_SOUP_STATION = "Tutorial2.soup_station_tap_notification_dialog.ok_pressed";
        /// <summary>
        /// "Tutorial2.soup_station." is the prefix of this field and of the two soup-station fields
        /// further down, one with to_cook and one with to_collect_recipe. A prefix match on it
        /// returns all three, and the middle segment tells them apart.
        /// </summary>
        public static readonly string T2_TAPPED_ON_SOUP_STATION = "Tutorial2.soup_station.user_tapped";

        //U4 EXP
        public static readonly string T2_STARTED_APPLIANCE_INGREDIENT_TUTORIAL = "Tutorial2.appliance_ingrediant_tutorial.started";
        /// <summary>
        /// This appliance-ingredient block nests its steps under the cream cart, recipe screen,
        /// goodie dialog and cream store. Four of the cream-store strings join the last two words
        /// with an underscore, for example "Tutorial2.cream_store.buy_button_pressed". Splitting
        /// them on dots therefore gives three segments rather than four.
        /// </summary>
        public static readonly string T2_TAPPED_ON_CREAM_CART_BUTTON = "Tutorial2.cream_cart_button.user_tapped";
        public static readonly string T2_TAPPED_ON_CLOSE_BUTTON_RECIPE_SCREEN = "Tutorial2.recipe_screen.close_button.user_tapped";
        public static readonly string T2_TAPPED_ON_COLLECT_BUTTON_GOODIE_DIALOG = "Tutorial2.goodie_dialog.collect_button.user_tapped";
        public static readonly string T2_TAPPED_ON_CREAM_STORE_BUILDING = "Tutorial2.cream_store_building.user_tapped";
        public static readonly string T2_CREAM_STORE_WELCOME_DIALOG_OK_PRESSED = "Tutorial2.cream_store.welcome_dialog_ok_pressed";
        public static readonly string T2_CREAM_STORE_CART_TUTORIAL_DIALOG_OK_PRESSED = "Tutorial2.cream_store.cart_tutorial_dialog.ok_pressed";
        public static readonly string T2_GOODIE_INTRODUCTION_OK_PRESSED = "Tutorial2.cream_store.goodie_intro_dialog_ok_pressed";
        public static readonly string T2_CREAM_STORE_BUY_BUTTON_PRESSED = "Tutorial2.cream_store.buy_button_pressed";
        public static readonly string T2_CREAM_STORE_CLOSE_BUTTON_PRESSED = "Tutorial2.cream_store.close_button_pressed";
        /// <summary>
        /// The block opens with "Tutorial2.appliance_ingrediant_tutorial.started" and closes with
        /// this ".completed" field. The pair is nested inside tutorial 2, so Tutorial2 has both
        /// this inner pair and its own outer "Tutorial2.started"/"Tutorial2.completed" pair.
        /// </summary>
        public static readonly string T2_COMPLETED_APPLIANCE_INGREDIENT_TUTORIAL = "Tutorial2.appliance_ingrediant_tutorial.completed";


        public static readonly string T2_SOUP_STATION_TAPPED_TO_COOK = "Tutorial2.soup_station.to_cook.user_tapped";
        /// <summary>
        /// The cook and instant buttons both live under "Tutorial2.recipe_scene." and differ only
        /// in the third segment, cook_button versus instant_button.
        /// </summary>
        public static readonly string T2_COOK_BUTTON_PRESSED_IN_RECIPE_SCENE = "Tutorial2.recipe_scene.cook_button.user_tapped";
        public static readonly string T2_INSTANT_BUTTON_PRESSED_IN_RECIPE_SCENE = "Tutorial2.recipe_scene.instant_button.user_tapped";
        public static readonly string T2_SOUP_STATION_TAPPED_TO_COLLECT_RECIPE = "Tutorial2.soup_station.to_collect_recipe.user_tapped";
        public static readonly string T2_FIRST_DISH_COOKED_WELCOM_DIALOG_OK_PRESSED = "Tutorial2.first_dish_cooked.welcome_dialog.ok_pressed";
        public static readonly string T2_ORDER_WHEEL_TAPPED_TO_SERVE_FIRST_COOKED_RECIPE = "Tutorial2.orderwheel.to_serve_first_cooked_recipe.user_tapped";
        /// <summary>
        /// "Tutorial2.completed" closes tutorial 2, matching "Tutorial2.started" at the top of the
        /// block.
        /// </summary>
        public static readonly string T2_SECOND_LEVEL_TUTORIAL_COMPLETED = "Tutorial2.completed";

        /////////////////////////////// Tutorial end 3 ////////////////////////////////////////////
        public static readonly string T3_TUTORIAL_STARTED = "Tutorial3.started";
        /// <summary>
        /// This goal-dialog name has just two segments, "Tutorial3" and "goaldialogshown", with no
        /// separate element or action part.
        /// </summary>
        public static readonly string T3_TUTORIAL_GOALDIALOGSHOWN = "Tutorial3.goaldialogshown";
        public static readonly string T3_OBJECT_PLACEMENT_TUTORIAL_STARTED = "Tutorial3.object_placement_tutorial.started";
        public static readonly string T3_PLACE_NEW_TABLE_DIALOG_OK_PRESSED = "Tutorial3.place_new_table_dialog.ok_pressed";
        public static readonly string T3_TAPPED_HUD_OPEN_BUTTON = "Tutorial3.hud_open_button.user_tapped";
        public static readonly string T3_TAPPED_HUD_TABLE_BUTTON = "Tutorial3.hud_table_button.user_tapped";
        /// <summary>
        /// The object-placement steps run from the HUD open button to the HUD table button to the
        /// placed table. Only the placement step uses the table segment.
        /// </summary>
        public static readonly string T3_TABLE_SUCCESSFULLY_PALCED = "Tutorial3.table.successfully_placed";
        public static readonly string T3_OBJECT_PLACEMENT_TUTORIAL_COMPLETE = "Tutorial3.object_placement_tutorial.complete";
        public static readonly string T3_THIRD_LEVEL_TUTORIAL_COMPLETED = "Tutorial3.completed";

        /////////////////////////////// Tutorial end 4 ////////////////////////////////////////////

        public static readonly string T4_TUTORIAL_STARTED = "Tutorial4.started";
        /// <summary>
        /// Tutorial 4 strings mostly use four or more segments. This one has two: "Tutorial4" and
        /// "told_to_wait_new_order".
        /// </summary>
        public static readonly string T4_TOLD_TO_WAIT_FOR_NEW_ORDER = "Tutorial4.told_to_wait_new_order";
        public static readonly string T4_WAITER_PLACED_WHATSNEW_ORDER = "Tutorial4.whatsnew_order.waiter_placed";
        public static readonly string T4_TAPPED_ON_ORDERWHEEL_TO_CHECK_WHATSNEW = "Tutorial4.whatsnew_order.orderwheel.user_tapped";
        public static readonly string T4_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN = "Tutorial4.order_screen.close_button.user_tapped";
        public static readonly string T4_TAPPED_ON_SOUP_STATION_TO_COOK_WHATSNEW = "Tutorial4.soup_station.to_cook_whatsnew.user_tapped";
        public static readonly string T4_TOMATO_SOUP_INFO_DIALOG_OK_PRESSED = "Tutorial4.tomato_soup_info_dialog.ok_pressed";
        public static readonly string T4_TAPPED_CLOSE_BUTTON_IN_RECIPE_SCREEN = "Tutorial4.recipe_screen.close_button.user_tapped";
        /// <summary>
        /// All eleven backyard fields, from this started field through
        /// T4_BACKYARD_TUTORIAL_COMPLETED, begin with "Tutorial4.backyard_tutorail.". A prefix
        /// filter has to use that segment exactly as written for the match to work.
        /// </summary>
        public static readonly string T4_BACKYARD_TUTORIAL_STARTED = "Tutorial4.backyard_tutorail.started";
        public static readonly string T4_GARDNER_WELCOME_DIALOG_OK_PRESSED = "Tutorial4.backyard_tutorail.welcome_dialog.ok_pressed";
        public static readonly string T4_GARDNER_SECOND_INFO_DIALOG_OK_PRESSED = "Tutorial4.backyard_tutorail.second_info_dialog.ok_pressed";
        /// <summary>
        /// The soil-plot fields share "Tutorial4.backyard_tutorail.soil_plots." and end in
        /// user_tapped or user_swiped. The last segment separates a tap from a swipe on the same
        /// element.
        /// </summary>
        public static readonly string T4_TAPPED_ON_SOIL_PLOT_TO_OPEN_UI = "Tutorial4.backyard_tutorail.soil_plots.user_tapped";
        public static readonly string T4_TAPPED_ON_BUY_BUTTON_TO_PURCHASE_SEEDS = "Tutorial4.backyard_tutorail.seeds_buy_button.user_tapped";
        public static readonly string T4_SWIPED_ON_SOIL_PLOTS_TO_SEED = "Tutorial4.backyard_tutorail.soil_plots.user_swiped";
        public static readonly string T4_GARDNER_COMPLETED_SEEDING = "Tutorial4.backyard_tutorail.gardner.seeding_completed";
        /// <summary>
        /// The instant-complete and harvest dialog fields end in shown_to_user, so they name a
        /// dialog being displayed rather than a button press.
        /// </summary>
        public static readonly string T4_INSTANT_COMPLETE_DIALOG_IS_PRESENTED = "Tutorial4.backyard_tutorail.instant_complete_dialog.shown_to_user";
        public static readonly string T4_HARVEST_DIALOG_IS_PRESENTED = "Tutorial4.backyard_tutorail.harvest_dialog.shown_to_user";
        public static readonly string T4_GARDNER_COMPLETED_HARVESTING = "Tutorial4.backyard_tutorail.gardner.completed_harvesting";
        public static readonly string T4_BACKYARD_TUTORIAL_COMPLETED = "Tutorial4.backyard_tutorail.completed";
        /// <summary>
        /// After the backyard block, the menu card, menu table, tomato soup serve and good-luck
        /// steps go back to sitting directly under "Tutorial4.", without the backyard level.
        /// </summary>
        public static readonly string T4_MENUCARD_DIALOG_OK_PRESSED = "Tutorial4.menucard.dialog.ok_pressed";
        public static readonly string T4_MENUCARD_CLOSE_BUTTON_TAPPED = "Tutorial4.menucard.close_button.user_tapped";
        public static readonly string T4_MENUTABLE_INFO_DIALOG_OK_PRESSED = "Tutorial4.menutable.info_dialog.ok_pressed";
        public static readonly string T4_SERVE_BUTTON_TAPPED_FOR_TOMATO_SOUP = "Tutorial4.tomato_soup.serve_button.user_tapped";
        public static readonly string T4_GOODLUCK_DIALOG_OK_PRESSED = "Tutorial4.goodluck_dialog.ok_pressed";
        public static readonly string T4_FOURTH_LEVEL_TUTORIAL_COMPLETED = "Tutorial4.completed";

        /////////////////////////////// Tutorial end 5 ////////////////////////////////////////////
        public static readonly string T5_FIFTH_LEVEL_TUTORIAL_STARTED = "Tutorial5.started";

        /// <summary>
        /// Tutorial 5 covers three runs of steps, separated by blank lines: adding a friend,
        /// visiting the bot restaurant, and the gift and social UI steps. All of them share the
        /// "Tutorial5." first segment.
        /// </summary>
        public static readonly string T5_NOTIFIED_TO_ADD_FRIENDS_DIALOG_OK_PRESSED = "Tutorial5.add_friend_notification_dialog.ok_pressed";
        public static readonly string T5_TAPPED_ON_SOCIAL_BUTTON = "Tutorial5.social_button.user_tapped";
        public static readonly string T5_ADDFRIEND_DIALOG_OK_BUTTON_PRESSED = "Tutorial5.add_friend_dialog.ok_pressed";

        /// <summary>
        /// The bot-restaurant icon fields sit under "Tutorial5.bot_restaurent_icon.", while the
        /// later three sit under "Tutorial5.bot_restaurent.". A prefix match on
        /// "Tutorial5.bot_restaurent." catches only those later three, because the dot must follow
        /// "restaurent" directly.
        /// </summary>
        public static readonly string T5_BOT_RESTAURENT_HIGHLIGHT_ANIM_SHOWN = "Tutorial5.bot_restaurent_icon.highlight_anim_shown";
        public static readonly string T5_BOT_RESTAURENT_ICON_TAPPED = "Tutorial5.bot_restaurent_icon.user_tapped";
        public static readonly string T5_BOT_RESTAURENT_WELCOME_DIALOG_OK_PRESSED = "Tutorial5.bot_restaurent.bot_restaurent_welcome_dialog.ok_pressed";
        public static readonly string T5_NOTIFIED_OF_HOME_BUTTON = "Tutorial5.bot_restaurent.notified_home_button";
        public static readonly string T5_TAPPED_HOME_BUTTON_IN_BOT_RESTAURENT = "Tutorial5.bot_restaurent.home_button.user_tapped";

        /// <summary>
        /// The social UI steps share "Tutorial5.socialui." for the checkbox, accept, close,
        /// add-friend tab and add-friend info dialog. The gift-notification tap instead sits under
        /// "Tutorial5.social_button.", next to the plain social button tap.
        /// </summary>
        public static readonly string T5_FRIEND_NOTIFICATION_DIALOG_OK_PRESSED = "Tutorial5.friend_notification_dialog.ok_pressed";
        public static readonly string T5_TAPPED_ON_SOCIAL_BUTTON_WITH_GIFT_ANIMATION = "Tutorial5.social_button.gift_notification.user_tapped";
        public static readonly string T5_NOTIFIED_ABOUT_GIFT_FROM_BOT = "Tutorial5.gift_from_bot_notification_dialog.ok_pressed";
        public static readonly string T5_TAPPED_ON_CHECKBOX_BOT_ICON = "Tutorial5.socialui.checkbox_bot_icon.user_tapped";
        public static readonly string T5_TAPPED_ON_ACCEPT_BUTTON_IN_SOCIAL_UI = "Tutorial5.socialui.accept_button.user_tapped";
        public static readonly string T5_TAPPED_ON_CLOSE_BUTTON_IN_SOCIAL_UI = "Tutorial5.socialui.close_button.user_tapped";
        public static readonly string T5_TAPPED_ON_ADDFRIEND_TAB_IN_SOCIAL_UI = "Tutorial5.socialui.addfriend_tab.user_tapped";
        public static readonly string T5_ADDFRIEND_INFO_DIALOG_OK_PRESSED = "Tutorial5.socialui.addfriend_info_dialog.ok_pressed";
        public static readonly string T5_GOODIES_PANEL_INFO_DIALOG_OK_PRESSED = "Tutorial5.goodies_panel_info_dialog.ok_pressed";
        public static readonly string T5_FIFTH_LEVEL_TUTORIAL_COMPLETED = "Tutorial5.completed";

        //////////////FB login alert shown to user in level 5 ////////
        public static readonly string T5_FB_LOGIN_ALERT_SHOWN_TO_USER = "Tutorial5_Fb.loginAlert.shown";
        /// <summary>
        /// These three use "Tutorial5_Fb" as the first segment. A filter on "Tutorial5." does not
        /// match them, and a filter on "Tutorial5" without the dot matches both groups.
        /// </summary>
        public static readonly string T5_FB_LOGIN_ALERT_USER_LOGGED_IN_YES = "Tutorial5_Fb.logged_in.yes";
        public static readonly string T5_FB_LOGIN_ALERT_USER_LOGGED_IN_NO = "Tutorial5_Fb.logged_in.no";

        /////////////////////////////Startup level tutorial i.e, tutorial 6////////////////////////////

        public static readonly string T6_TUTORIAL_STARTED = "Tutorial6.started";
        /// <summary>
        /// Tutorial 6 nests its stage steps under "Tutorial6.singer_stage.", and the info,
        /// collect-button and upgrade dialogs differ only in the third segment.
        /// </summary>
        public static readonly string T6_STARUP_TUTORIAL_CONGRATS_DIALOG_OK_PRESSED = "Tutorial6.starup_congrats.ok_pressed";
        public static readonly string T6_GETCLASSY_DIALOG_OK_PRESSED = "Tutorial6.get_classy_dialog.ok_pressed";
        public static readonly string T6_SINGER_STAGE_USER_TAPPED = "Tutorial6.singer_stage.user_tapped";
        public static readonly string T6_SINGER_STAGE_INFO_DIALOG_OK_PRESSED = "Tutorial6.singer_stage.info_dialog.ok_pressed";
        public static readonly string T6_SINGER_STAGE_COLLECT_BUTTON_INFO_DIALOG_OK_PRESSED = "Tutorial6.singer_stage.collect_button_dialog.ok_pressed";
        public static readonly string T6_SINGER_STAGE_UPGRADE_INFO_DIALOG_OK_PRESSED = "Tutorial6.singer_stage.upgrade_info_dialog.ok_pressed";
        public static readonly string T6_TUTORIAL_COMPLETED = "Tutorial6.completed";


        /////////////////////////////Availaable level tutorial i.e, tutorial 7////////////////////////////

        public static readonly string T7_REDISIGN_TUTORIAL_STARTED = "Tutorial7.redisign_tutorial.started";
        /// <summary>
        /// Tutorial 7 is a single nested pair: started and completed under redisign_tutorial.
        /// </summary>
        public static readonly string T7_REDISIGN_TUTORIAL_COMPLETED = "Tutorial7.redisign_tutorial.completed";


        //profitability change tutorial
        public static readonly string T_CART_TUTORIAL_SHOWN = "Tutorial_cart.cart_button.shown";
        /// <summary>
        /// The cart tutorial uses "Tutorial_cart" as its first segment rather than a numbered
        /// tutorial, so no TutorialN filter covers it.
        /// </summary>
        public static readonly string T_CART_LIST_TUTORIAL_SHOWN= "Tutorial_cart.list_view.shown";


        /// <summary>
        /// The three currency values are single lower-case words with no dots or placeholders. They
        /// are labels rather than event paths, unlike the fields around them.
        /// </summary>
        public static readonly string VIRTUAL_CURRENCY_CASH = "cash";
        public static readonly string VIRTUAL_CURRENCY_COINS = "coins";
        public static readonly string VIRTUAL_CURRENCY_GOODIES = "goodies";

        //////////////////////vc item events///////////////////

        //1.clasify events based on gameplay actions of user.

        public static readonly string APPLIANCE_PURCHASE_SUCCESS = "Appliance.%s.Purchase.Success";
        /// <summary>
        /// The success/fail fields from here to the decor block are templates. The %s marks where
        /// the item is inserted. For example, replacing %s with "Oven" gives
        /// "Appliance.Oven.Purchase.Success". .NET composite formatting uses {0}-style holes and
        /// leaves %s untouched, so the insertion has to replace the literal "%s" text.
        /// </summary>
        public static readonly string APPLIANCE_PURCHASE_FAIL = "Appliance.%s.Purchase.Fail";


        /// <summary>
        /// Backyard, table and chef templates keep the same three-part tail after the item:
        /// Purchase.Success or Purchase.Fail, and Hire.Success or Hire.Fail for the chef.
        /// </summary>
        public static readonly string BACKYARD_PURCHASE_SUCCESS = "Backyard.%s.Purchase.Success";
        public static readonly string BACKYARD_PURCHASE_FAIL = "Backyard.%s.Purchase.Fail";


        public static readonly string TABLE_PURCHASE_SUCCESS = "Table.%s.Purchase.Success";
        public static readonly string TABLE_PURCHASE_FAIL = "Table.%s.Purchase.Fail";


        public static readonly string CHEF_HIRE_SUCCESS = "Chef.%s.Hire.Success";
        public static readonly string CHEF_HIRE_FAIL = "Chef.%s.Hire.Fail";

       
        /// <summary>
        /// The ingredient templates add a store segment before the item, so the item moves from the
        /// second segment to the third. For example, "Ingrediant.MeatStore.%s.Purchase.Fail" with
        /// "Beef" gives "Ingrediant.MeatStore.Beef.Purchase.Fail".
        /// </summary>
        public static readonly string INGREDIANT_DAIRY_PURCHASE_SUCCESS = "Ingrediant.DairyStore.%s.Purchase.Sucess";
        public static readonly string INGREDIANT_DAIRY_PURCHASE_FAIL = "Ingrediant.DairyStore.%s.Purchase.Fail";


        public static readonly string INGREDIANT_MEAT_PURCHASE_SUCCESS = "Ingrediant.MeatStore.%s.Purchase.Sucess";
        public static readonly string INGREDIANT_MEAT_PURCHASE_FAIL = "Ingrediant.MeatStore.%s.Purchase.Fail";


        public static readonly string INGREDIANT_SUPERMARKET_PURCHASE_SUCCESS = "Ingrediant.SuperMarket.%s.Purchase.Sucess";
        public static readonly string INGREDIANT_SUPERMARKET_PURCHASE_FAIL = "Ingrediant.SuperMarket.%s.Purchase.Fail";

        /// <summary>
        /// The chef store follows the same four-store layout as the dairy, meat and supermarket
        /// templates above.
        /// </summary>
        public static readonly string INGREDIANT_CHEFSTORE_PURCHASE_SUCCESS = "Ingrediant.ChefStore.%s.Purchase.Sucess";
        public static readonly string INGREDIANT_CHEFSTORE_PURCHASE_FAIL = "Ingrediant.ChefStore.%s.Purchase.Fail";


        /// <summary>
        /// Restaurant and kitchen decor add both a location and a Floor or Wall segment, putting
        /// the item fourth. For example, "Decor.Kitchen.Wall.%s.Purchase.Success" with "Clock"
        /// gives "Decor.Kitchen.Wall.Clock.Purchase.Success".
        /// </summary>
        public static readonly string DECOR_RESTAURENT_FLOOR_DECOR_PURCHASE_SUCCESS = "Decor.Restaurent.Floor.%s.Purchase.Success";
        public static readonly string DECOR_RESTAURENT_WALL_DECOR_PURCHASE_SUCCESS = "Decor.Restaurent.Wall.%s.Purchase.Success";

        public static readonly string DECOR_KITCHEN_FLOOR_DECOR_PURCHASE_SUCCESS = "Decor.Kitchen.Floor.%s.Purchase.Success";
        public static readonly string DECOR_KITCHEN_WALL_DECOR_PURCHASE_SUCCESS = "Decor.Kitchen.Wall.%s.Purchase.Success";

        public static readonly string DECOR_RESTAURENT_FLOOR_DECOR_PURCHASE_FAIL = "Decor.Restaurent.Floor.%s.Purchase.Fail";
        public static readonly string DECOR_RESTAURENT_WALL_DECOR_PURCHASE_FAIL = "Decor.Restaurent.Wall.%s.Purchase.Fail";

        public static readonly string DECOR_KITCHEN_FLOOR_DECOR_PURCHASE_FAIL = "Decor.Kitchen.Floor.%s.Purchase.Fail";
        public static readonly string DECOR_KITCHEN_WALL_DECOR_PURCHASE_FAIL = "Decor.Kitchen.Wall.%s.Purchase.Fail";

        /// <summary>
        /// Backyard decor has no Floor or Wall level, so its item is the third segment, not the
        /// fourth. A parser that reads the item by position must branch on the second segment.
        /// </summary>
        public static readonly string DECOR_BACKYARD_PURCHASE_SUCCESS  = "Decor.Backyard.%s.Purchase.Success";
        public static readonly string DECOR_BACKYARD_PURCHASE_FAIL     = "Decor.Backyard.%s.Purchase.Fail";


       
        /////////////////////////// custom vc events/////////////////

        public static readonly string APPLIANCE_PURCHASED = "Purchased.Appliance";
        /// <summary>
        /// The "Purchased." names carry no placeholder, so each is used as-is and names only the
        /// category, such as staff or a terrain plot, not which item.
        /// </summary>
        public static readonly string STAFF_HIRED = "Purchased.Staff";
        public static readonly string BACKYARD_SEEDED = "Purchased.Backyard_Seed";
        public static readonly string TABLE_PURCHASED = "Purchased.Table";
        /// <summary>
        /// The decor category names join the location and the decor kind with a dot and an
        /// underscore, for example "Purchased.Restaurent.Wall_Decor". This differs from the dotted
        /// "Decor.Restaurent.Wall" path in the templates above.
        /// </summary>
        public static readonly string DECOR_RESTAURENT_WALLDECOR_PURCHASED = "Purchased.Restaurent.Wall_Decor";
        public static readonly string DECOR_RESTAURENT_FLOORDECOR_PURCHASED = "Purchased.Restaurent.Floor_Decor";
        public static readonly string DECOR_KITCHEN_WALLDECOR_PURCHASED = "Purchased.Kitchen.Wall_Decor";
        public static readonly string DECOR_KITCHEN_FLOORDECOR_PURCHASED = "Purchased.Kitchen.Floor_Decor";
        public static readonly string DECOR_BACKYARD_PURCHASED = "Purchased.Backyard_Decors";
        public static readonly string TERRAIN_PLOT_PURCHASED = "Purchased.Terrain_Plot";





        ///////////////////////////////custom Event Name for VIRTUAL ECONOMY//////////////////////////


        //1.Usage
        public static readonly string APPLIANCE_COOKED_RECIPE = "Appliance.Recipe_Prepared";
        /// <summary>
        /// A payload template with a matching field name, APPLIANCE_COOKED_RECIPE_PAYLOAD, appears
        /// further down. The cart field likewise has INGREDINAT_ADDED_TO_CART_COUNT_PAYLOAD.
        /// </summary>
        public static readonly string APPLINACE_INGREDIANT_CART_PRESSED = "Appliance.Ingrediant_AddedToCart";
        public static readonly string MENU_STAND_TAPPED = "Menustand.Tapped";

        //2.Utilities Expansion

        public static readonly string UTILITIES_OPENED_SINGER_STAGE = "Utilities.Opened.Singer_Stage";
        /// <summary>
        /// The three utilities share "Utilities.Opened.", so a prefix match on it returns the
        /// singer stage, wine counter and parking lot.
        /// </summary>
        public static readonly string UTILITIES_OPENED_WINECOUNTER = "Utilities.Opened.Wine_Counter";
        public static readonly string UTILITIES_OPENED_PARKINGLOT = "Utilities.Opened.Parking_lot";

        //3.Store
        public static readonly string STORE_DAIRY_ENTERED = "Store.Dairy_Store.Entered";
        /// <summary>
        /// The store-entered names put the store in the second segment with a _Store suffix, for
        /// example "Store.Meat_Store.Entered".
        /// </summary>
        public static readonly string STORE_MEAT_ENTERED = "Store.Meat_Store.Entered";
        public static readonly string STORE_SUPERMARKET_ENTERED = "Store.Supermarket_Store.Entered";

        //4.Settings
        public static readonly string SETTING_MUSIC = "Setting.Music";
        /// <summary>
        /// SETTING_MUSIC, SETTING_SFX and SETTING_OTHER hold exactly the same text as
        /// SETTING_MUSIC_APSALAR, SETTING_SFX_APSALAR and SETTING_OTHER_APSALAR further down. C#
        /// string equality compares content, so a received value cannot show which of the two
        /// fields produced it.
        /// </summary>
        public static readonly string SETTING_SFX = "Setting.Sfx";
        public static readonly string SETTING_OTHER = "Setting.Other";


        //5.Gameplay
        public static readonly string GAMEPLAY_LEVEL_STARTED = "Gameplay.Level%d.Start";
        /// <summary>
        /// The %d takes the level number with no separator after "Level". For example, replacing %d
        /// with 12 in the start template gives "Gameplay.Level12.Start", and the complete template
        /// gives "Gameplay.Level12.Complete".
        /// </summary>
        public static readonly string GAMEPLAY_LEVEL_COMPLETED = "Gameplay.Level%d.Complete";


        //1.In-App Purchase Funnel
        public static readonly string INAPP_STORE_ENTERED = "InApp.store.entered";
        /// <summary>
        /// The cash and coin store branches mirror each other. The tapped name has no placeholder,
        /// while the purchase name takes %s between pack and purchase. For example,
        /// "InApp.coin_store.coin_pack.%s.purchase" with "small" gives
        /// "InApp.coin_store.coin_pack.small.purchase".
        /// </summary>
        public static readonly string INAPP_CASH_STORE_PACK_TAPPED = "InApp.cash_store.cash_pack.user_tapped";
        public static readonly string INAPP_CASH_STORE_PACK_PURCHASE = "InApp.cash_store.cash_pack.%s.purchase";
        public static readonly string INAPP_STORE_EXIT = "InApp.store.exit";
        public static readonly string INAPP_COIN_STORE_PACK_TAPPED = "InApp.coin_store.coin_pack.user_tapped";
        public static readonly string INAPP_COIN_STORE_PACK_PURCHASE = "InApp.coin_store.coin_pack.%s.purchase";

        /// <summary>
        /// Success and cancellation carry no store or pack segment, so the same two names serve
        /// both the cash and coin branches.
        /// </summary>
        public static readonly string INAPP_STORE_PURCHASE_SUCCESS = "InApp.store.purchase_success";
        public static readonly string INAPP_STORE_PURCHASE_CANCELLED = "InApp.store.purchase_cancelled";

        //2.InApp-Ingrediant Purchase Funnel
        public static readonly string INAPP_TRADE_GOODIES_PACK_PURCHASE_SUCCESS = "InApp_Trade.GoodiesPack.%s.Puchase.Success";
        /// <summary>
        /// The trade goodies templates put the pack identifier third, before the Success or Fail
        /// tail, the same way the cash and coin purchase templates do.
        /// </summary>
        public static readonly string INAPP_TRADE_GOODIES_PACK_PURCHASE_FAIL    = "InApp_Trade.GoodiesPack.%s.Puchase.Fail";


        //1.Social Expansion
        public static readonly string SOCIAL_ADDED_FRIEND = "Social.Friend.Added";

        /// <summary>
        /// Each social action appears as a Friend and a Bot pair that differ only in the second
        /// segment. A prefix match on "Social.Bot." returns the five bot fields: gift sent, gift
        /// received, help-me received, asked started and asked completed.
        /// </summary>
        public static readonly string SOCIAL_GIFTSENT_FRIEND_GOODIE = "Social.Friend.GiftSent.Goodie";
        public static readonly string SOCIAL_GIFTSENT_BOT_GOODIE = "Social.Bot.GiftSent.Goodie";

        public static readonly string SOCIAL_GIFTRECEIVED_FRIEND_GOODIE = "Social.Friend.GiftReceived.Goodie";
        public static readonly string SOCIAL_GIFTRECEIVED_BOT_GOODIE = "Social.Bot.GiftReceived.Goodie";

        public static readonly string SOCIAL_HELPMERECEIVED_FRIEND_GOODIE = "Social.Friend.HelpMeReceived.Goodie";
        public static readonly string SOCIAL_HELPMERCEIVED_BOT_GOODIE = "Social.Bot.HelpMeReceived.Goodie";

        /// <summary>
        /// The asked flow has two stages, Started and Completed, as the fourth segment after
        /// "Asked.Goodie".
        /// </summary>
        public static readonly string SOCIAL_ASKED_FRIEND_GOODIE_STARTED = "Social.Friend.Asked.Goodie.Started";
        public static readonly string SOCIAL_ASKED_BOT_GOODIE_STARTED = "Social.Bot.Asked.Goodie.Started";

        public static readonly string SOCIAL_ASKED_FRIEND_GOODIE_COMPLETED = "Social.Friend.Asked.Goodie.Completed";
        public static readonly string SOCIAL_ASKED_BOT_GOODIE_COMPLETED = "Social.Bot.Asked.Goodie.Completed";


        //2.Utilities Expansion - Virtual Currency  Expansion

        public static readonly string STORAGE_STEAM_STATION_UPGRADED   = "Storage.Steam_Station.Upgraded";
        /// <summary>
        /// The three storage upgrade names share "Storage." and end in ".Upgraded".
        /// STORAGE_EVENT_PAYLOAD below has an upgrade_success flag, the player level and the
        /// upgraded value.
        /// </summary>
        public static readonly string STORAGE_VEGITABLE_RACK_UPGRADED  = "Storage.Vegitable_Rack.Upgraded";
        public static readonly string STORAGE_REFRIGERATOT_UPGRADED    = "Storage.Refrigerator.Upgraded";


        //3.Instant Expansion

        public static readonly string INSTANT_USED_IN_BACKYARD = "Instant.Used.Backyard";
        /// <summary>
        /// The six "Instant.Used." fields, from backyard through appliance slot unlock, differ only
        /// in the third segment. INSTANT_USED_PAYLOAD has an instant_used_for text slot next to the
        /// player level.
        /// </summary>
        public static readonly string INSTANT_USED_IN_COOKING = "Instant.Used.Cooking";
        public static readonly string INSTANT_USED_PLOT_CONSTRUCTION = "Instant.Used.Plot_Contruction";
        public static readonly string INSTANT_USED_APPLIANCE_CONSTRUCTION = "Instant.Used.Appliance_Construction";
        public static readonly string INSTANT_USED_STORAGE_UPGRADE = "Instant.Used.Storage_Upgrade";
        public static readonly string INSTANT_USED_APPLIANCE_SLOT_UNLOCK = "Instant.Used.Appliance_Slot_Unlock";

        //4.Collectables
        public static readonly string COLLECTABLE_RECEIVED = "Collectable.Received";

        //5.OrderWheel -WhatsNew
        public static readonly string ORDER_WHEEL_WHATSNEW_RECEIVED = "Orderwheel.whatsnew.received";
        /// <summary>
        /// Received and prepared share "Orderwheel.whatsnew.". ORDER_WHEEL_WHATSNEW_PAYLOAD has the
        /// recipe name as %s after the player level.
        /// </summary>
        public static readonly string ORDER_WHEEL_WHATSNEW_PREPARED = "Orderwheel.whatsnew.prepared";



        ///////////////////////////// Compare Event withPrevious Version Apsalr - Start ///////////

        //1.Custom Events
        public static readonly string CORELOOP_CUSTOMER_SEATED          = "Coreloop.customer.seated";
        /// <summary>
        /// The nine Coreloop fields share the "Coreloop." first segment and split by their second
        /// segment into customer (three fields), order (five) and user (one). Within order, the
        /// third segment separates the waiter's steps from the user's.
        /// </summary>
        public static readonly string CORELOOP_WAITER_RECIEVED_ORDER    = "Coreloop.order.waiter.received";
        public static readonly string CORELOOP_WAITER_PALCED_ORDER      = "Coreloop.order.waiter.placed";
        public static readonly string CORELOOP_USER_READ_ORDER          = "Coreloop.order.user.read";
        public static readonly string CORELOOP_USER_PREAPRED_RECIPE     = "Coreloop.order.user.preapred_recipe";
        public static readonly string CORELOOP_USER_TAPPED_SERVE_BUTTON = "Coreloop.order.user.served";
        public static readonly string CORELOOP_CUSTOMER_RECIPE_SERVED   = "Coreloop.customer.recipe_served";
        public static readonly string CORELOOP_CUSTOMER_COMPLETED_EATING = "Coreloop.customer.completed_eating";
        public static readonly string CORELOOP_USER_COLLECTS_COINS_XP    = "Coreloop.user.collects_coin_xp";
        /// <summary>
        /// PUSH_NOTIFICATION is a single segment with no dots. PUSH_NOTIFICATION_PAYLOAD has one
        /// allowed flag as %d.
        /// </summary>
        public static readonly string PUSH_NOTIFICATION                  = "PushNotification";


        //2.DailyBonus
        public static readonly string DAILY_LOGIN_BONUS_COLLECTED   = "DailyLoginBonus.Collected";

        //3.FB-AddFriends
        public static readonly string FACEBOOK_ADDFRIEND_SEND       = "Fb.AddFriend.Request.Sent";

        //4.Packs
        public static readonly string STARTER_PACK_PURCHASED        = "Starter_Pack.%s.Purchased";
        /// <summary>
        /// The starter pack templates take the pack in the second segment. For example,
        /// "Starter_Pack.%s.closed" with "gold" gives "Starter_Pack.gold.closed".
        /// STARTER_PACK_PAYLOAD is the only template here that uses %f, for a purchase duration.
        /// </summary>
        public static readonly string STARTER_PACK_CLOSED           = "Starter_Pack.%s.closed";

        //5.Rate now
        public static readonly string RATE_NOW_DIALOG_RATE_TAPPED       = "RateNowDailog.user_tapped.ratenow";
        /// <summary>
        /// The three rate dialog choices share "RateNowDailog.user_tapped." and differ only in the
        /// last segment.
        /// </summary>
        public static readonly string RATE_NOW_DIALOG_REMAINDLATER_TAPPED= "RateNowDailog.user_tapped.remaindlater";
        public static readonly string RATE_NOW_DIALOG_NOTHANKS_TAPPED    = "RateNowDailog.user_tapped.nothanks";

        //6.goodie limit
        public static readonly string GOODIE_LIMIT_INCREASED = "GoodieLimit.Increased_to.%d";

        //7.Invite friends
        public static readonly string INVITE_FRIND_VIA_FACEBOOK = "InviteFriend.via.Facebook";
        /// <summary>
        /// Facebook and mail invites share "InviteFriend.via." and differ only in the last segment.
        /// </summary>
        public static readonly string INVITE_FRIND_VIA_MAIL     = "InviteFriend.via.Mail";

        //8.Visit chefs
        public static readonly string VISIT_RANDOM_CHEF = "Visit.Random_Chef";
        /// <summary>
        /// Random-chef and friend visits share "Visit."; VISIT_RESTAURENT_PAYLOAD below holds only
        /// the player level.
        /// </summary>
        public static readonly string VISIT_FRIEND = "Visit.Friend";

        //9.Facebook login
        public static readonly string FB_LOGIN_FROM_CHEFS_CIRCLE = "FacebookLogin.logged.from_chefscircleUI";
        /// <summary>
        /// The two login fields share "FacebookLogin.logged." and name where the login came from.
        /// </summary>
        public static readonly string FB_LOGIN_FROM_DIALOG = "FacebookLogin.logged.from_dialog";
        /// <summary>
        /// SHARE_MEDIA_FACEBOOK is a bare word, not a dotted event path.
        /// </summary>
        public static readonly string SHARE_MEDIA_FACEBOOK = "Facebook";

        //10.Fb Like event
        public static readonly string FB_LIKE_LOC_DIALOG = "FBLikeDialog";
        /// <summary>
        /// The two like-location values, "FBLikeDialog" and "Settings", are single words that name
        /// a place rather than an event.
        /// </summary>
        public static readonly string FB_LIKE_LOC_SETTINGS = "Settings";

        //11.Starup level
        public static readonly string STAR_LEVEL_1_ACHIVED = "Starup.Achieved.Level1";
        /// <summary>
        /// Star levels 1 to 5 each have their own fixed name rather than a %d template like the
        /// gameplay level names.
        /// </summary>
        public static readonly string STAR_LEVEL_2_ACHIVED = "Starup.Achieved.Level2";
        public static readonly string STAR_LEVEL_3_ACHIVED = "Starup.Achieved.Level3";
        public static readonly string STAR_LEVEL_4_ACHIVED = "Starup.Achieved.Level4";
        public static readonly string STAR_LEVEL_5_ACHIVED = "Starup.Achieved.Level5";
        /// <summary>
        /// This template fills %d before %s, so values must be inserted in that order. For example,
        /// level 3 and goal "serve" give "Starlevel3.Goal_serve.Achieved".
        /// </summary>
        public static readonly string STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED = "Starlevel%d.Goal_%s.Achieved";



        ////Load Payload Parameters
        //1.vc events payload
        public static readonly string PURCHASE_ITEM_PAYLOAD = "{{ \"player_level\";: \"%d\", \"coin_count\";: \"%d\";}}";
        /// <summary>
        /// Each payload template is shaped as key-value text with placeholders for values. The
        /// doubled braces are the .NET composite-format escape for one brace, so they become single
        /// braces only if the string goes through string.Format; used as-is they stay doubled. The
        /// two templates here differ only in the second key, coin_count versus goodies_count.
        /// </summary>
        public static readonly string INGREDIANT_PURCHASE_ITEM_PAYLOAD = "{{ \"player_level\";: \"%d\", \"goodies_count\";: \"%d\";}}";

        //2.vc - cook events
        public static readonly string INGREDINAT_ADDED_TO_CART_COUNT_PAYLOAD = "{{ \"ingrediant_added_to_cart\";: \"%s\", \"amount_added_to_cart\";: \"%d\";}}";
        /// <summary>
        /// Four slots filled in order: recipe_name takes text, then cooked_successfully,
        /// instant_cooked and servings_cooked take integers. Every placeholder sits inside quotes,
        /// so even the %d values end up as quoted text.
        /// </summary>
        public static readonly string APPLIANCE_COOKED_RECIPE_PAYLOAD = "{{ \"recipe_name\";: \"%s\", \"cooked_successfully\";: \"%d\", \"instant_cooked\";: \"%d\", \"servings_cooked\";: \"%d\";}}";

        //3.In-App Purchase funnel payload
        public static readonly string INAPP_PURCHASE_PAYLOAD = "{{ \"player_level\";: \"%d\", \"amount_bought\";: \"%d\";}}";

        //4.Social Expansion Payload
        public static readonly string SOCIAL_ASK_FRIEND_EVENT_PAYLOAD = "{{ \"player_level\";: \"%d\";}}";
        /// <summary>
        /// SOCIAL_ASK_FRIEND_EVENT_PAYLOAD holds only the player level, while
        /// SOCIAL_ADD_FRIEND_PAYLOAD holds only a friend count.
        /// </summary>
        public static readonly string SOCIAL_ADD_FRIEND_PAYLOAD = "{{ \"friend_count\";: \"%d\";}}";

        //5.Utilities Expansion Payload
        public static readonly string STORAGE_EVENT_PAYLOAD = "{{ \"upgrade_success\";: \"%d\", \"player_level\";: \"%d\", \"upgraded_value\";: \"%d\";}}";
        /// <summary>
        /// LEVELUP_PAYLOAD takes three %s values, one each for the cash, coin and goodie ranges, in
        /// that order.
        /// </summary>
        public static readonly string LEVELUP_PAYLOAD = "{{ \"cash_range\";: \"%s\", \"coin_range\";: \"%s\", \"goodie_range\";: \"%s\";}}";

        //6.Instant Expansion Payload
        public static readonly string INSTANT_USED_PAYLOAD = "{{ \"player_level\";: \"%d\", \"instant_used_for\";: \"%s\";}}";

        //7.Collectable expansion
        public static readonly string COLLECTABLE_RECEIVED_PAYLOAD = "{{ \"player_level\";: \"%d\", \"collectable_type_recived\";: \"%s\", \"location_collected\";: \"%s\";}}";

        //8.OrderWheel-WhatsNew Expansion
        public static readonly string ORDER_WHEEL_WHATSNEW_PAYLOAD = "{{ \"player_level\";: \"%d\", \"whats_new_recipe\";: \"%s\";}}";


        //9.Store expansion
        public static readonly string SIMPLE_PURCHASE_PAYLOAD = "{{ \"player_level\";: \"%d\", \"purchase_item_name\";: \"%s\";}}";

        //10.Settings Payload
        public static readonly string SETTING_SOUND_PAYLOAD = "{{ \"On\";: \"%d\", \"Off\";: \"%d\";}}";
        /// <summary>
        /// SETTING_SOUND_PAYLOAD has On and Off integer slots. SETTING_OTHER_PAYLOAD has four
        /// integer slots, one per option, filled in the order iTunes, Moregames, About, Talk_to_us.
        /// </summary>
        public static readonly string SETTING_OTHER_PAYLOAD = "{{ \"iTunes\";: \"%d\", \"Moregames\";: \"%d\", \"About\";: \"%d\", \"Talk_to_us\";: \"%d\";}}";



        //==================================================

        //1.Custom
        public static readonly string PUSH_NOTIFICATION_PAYLOAD = "{{ \"allowed\";: \"%d\";}}";

        //2.Store exp
        public static readonly string INAPP_CASH_STORE_PACK_TAPPED_PAYLOAD = "{{ \"cash_pack_name\";: \"%s\";}}";
        /// <summary>
        /// The tapped payloads carry a pack name as %s. The two purchase payloads below carry a
        /// purchase_success integer.
        /// </summary>
        public static readonly string INAPP_COIN_STORE_PACK_TAPPED_PAYLOAD = "{{ \"coin_pack_name\";: \"%s\";}}";
        public static readonly string INAPP_CASH_STORE_PACK_PURCHASE_PAYLOAD = "{{ \"purchase_success\";: \"%d\";}}";
        public static readonly string INAPP_COIN_STORE_PACK_PURCHASE_PAYLOAD = "{{ \"purchase_success\";: \"%d\";}}";
        /// <summary>
        /// INAPP_STORE_PURCHASE_PAYLOAD has one pack_name slot and no store kind.
        /// </summary>
        public static readonly string INAPP_STORE_PURCHASE_PAYLOAD = "{{ \"pack_name\";: \"%s\";}}";

        //3.facebook expansion
        public static readonly string DAILY_LOGIN_BONUS_COLLECTED_PAYLOAD = "{{ \"%s\";: \"%d\";}}";
        /// <summary>
        /// The friend-request payload has one integer slot, friend_request_sent.
        /// </summary>
        public static readonly string FACEBOOK_ADDFRIEND_SEND_PAYLOAD = "{{ \"friend_request_sent\";: \"%d\";}}";

        //4.Packs
        public static readonly string STARTER_PACK_PAYLOAD = "{{ \"player_level\";: \"%d\", \"purchase_duration\";: \"%f\";}}";

        // 5.Rate now
        public static readonly string RATE_NOW_PAYLOAD = "{{ \"player_level\";: \"%d\";}}";

        //6.goodie limit
        public static readonly string GOODIE_LIMIT_INCREASE_PAYLOAD = "{{ \"player_level\";: \"%d\";}}";

        //7.invite friends
        public static readonly string INVITE_FRIEND_PAYLOAD = "{{ \"player_level\";: \"%d\";}}";

        //8.visit restaurent
        public static readonly string VISIT_RESTAURENT_PAYLOAD = "{{ \"player_level\";: \"%d\";}}";

        //9.login from
        public static readonly string FB_LOGIN_PAYLOAD = "{{ \"player_level\";: \"%d\";}}";

        //10.starup payload
        public static readonly string STAR_UP_PAYLOAD = "{{ \"player_level\";: \"%d\";}}";


  
        //tutorials - olddata
        public static readonly string T1_CUTSCENE_JOURNEY_OK_PRESSED_APSALAR = "t1.cutscene.journey.ok";
        /// <summary>
        /// From here the fields carry an _APSALAR or _APSALR suffix and shorter strings. A field
        /// usually pairs with the unsuffixed field of the same base name above, for example
        /// T1_TUTORIAL_STARTED "Tutorial1.started" with T1_TUTORIAL_STARTED_APSALAR "t1.start".
        /// Which one to read is left to the caller.
        /// </summary>
        public static readonly string T1_CUTSCENE_GETTINGSTARTED_OK_PRESSED_APSALAR = "t1.cutscene.started.ok";
        public static readonly string T1_CUTSCENE_RESTAURENT_NAME_ENTERED_APSALAR = "t1.cutscene.restname";
        public static readonly string T1_TUTORIAL_STARTED_APSALAR = "t1.start";
        public static readonly string T1_WELCOME_DIALOG_OK_PRESSED_APSALAR = "t1.welcome.ok";
        /// <summary>
        /// T1_PLACE_FIRST_TABLE_APSALAR has no unsuffixed field of the same base name in this
        /// class.
        /// </summary>
        public static readonly string T1_PLACE_FIRST_TABLE_APSALAR = "t1.placefirsttable.ok";
        public static readonly string T1_ORDERWHEEL_TUTORIAL_STARTED_APSALAR = "t1.orderwheelt.started";
        public static readonly string T1_WAITING_ORDER_DIALOG_OK_PRESSED_APSALAR = "t1.orderwheelt.dialog.ok";
        public static readonly string T1_WAITER_REACHED_ORDER_WHEEL_APSALAR     = "t1.orderwheelt.waiterreach";
        public static readonly string T1_TAPS_ORDER_WHEEL_APSALAR = "t1.orderwheelt.usertap";
        public static readonly string T1_ORDER_PAPER_GLOW_SHOWN_APSALAR = "t1.orderwheelt.orderpaperglow";
        public static readonly string T1_ORDER_SERVE_BUTTON_TAPPED_APSALAR = "t1.orderwheelt.usertapserve";
        public static readonly string T1_COMPLETES_ORDER_WHEEL_TUTORIAL_APSALAR = "t1.orderwheelt.completed";
        public static readonly string T1_CUSTOMER_FINISHES_MEAL_APSALAR = "t1.customer.finishmeal";
        public static readonly string T1_TAP_TO_COLLECT_COINS_DIALOG_OK_PRESSED_APSALAR = "t1.customer.tapcoincollectdialog.ok";
        public static readonly string T1_TAPPED_ON_TABLE_TO_COLLECT_COINS_APSALAR = "t1.customer.taptablecoins";
        public static readonly string T1_FIRST_LEVEL_TUTORIAL_COMPLETED_APSALAR = "t1.complete";

        public static readonly string T2_TUTORIAL_STARTED_APSALAR = "t2.start";

        /// <summary>
        /// T2_ADDFRIEND_DIALOG_OK_BUTTON_PRESSED_APSALAR likewise has no unsuffixed partner.
        /// </summary>
        public static readonly string T2_ADDFRIEND_DIALOG_OK_BUTTON_PRESSED_APSALAR = "t2.addfrienddialog.ok";
        public static readonly string T2_PLACED_NEW_ORDERS_ON_ORDERWHEEL_APSALAR = "t2.orderwheel.waiterplace";
        public static readonly string T2_TAPPED_ON_ORDER_WHEEL_APSALAR = "t2.usertaps";
        public static readonly string T2_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN_APSALAR = "t2.tapclosebutton";
        public static readonly string T2_INTRODUCED_TO_LINECOOK_APSALAR = "t2.linecookdialog.ok";
        public static readonly string T2_NOTIFIED_TO_TAP_SOUP_STATION_APSALAR = "t2.soupstationtapdialog.ok";
        public static readonly string T2_TAPPED_ON_SOUP_STATION_APSALAR = "t2.soupstation.usertap";


        public static readonly string T2_STARTED_APPLIANCE_INGREDIENT_TUTORIAL_APSALAR = "t3.appl_ingre.tutorialstart";
        public static readonly string T2_TAPPED_ON_CREAM_CART_BUTTON_APSALAR = "t3.creamcart.usertap";
        public static readonly string T2_TAPPED_ON_CLOSE_BUTTON_RECIPE_SCREEN_APSALAR = "t3.recipeclose.usertap";
        public static readonly string T2_TAPPED_ON_COLLECT_BUTTON_GOODIE_DIALOG_APSALAR = "t3.goodie_collectbutton.usertap";
        public static readonly string T2_TAPPED_ON_CREAM_STORE_BUILDING_APSALAR = "t3.creamstorebuilding.usertap";
        public static readonly string T2_CREAM_STORE_WELCOME_DIALOG_OK_PRESSED_APSALAR = "t3.creamstorewelcomedialog.ok";
        public static readonly string T2_CREAM_STORE_CART_TUTORIAL_DIALOG_OK_PRESSED_APSALAR = "t3.creamstorecarttutdialog.ok";
        public static readonly string T2_GOODIE_INTRODUCTION_OK_PRESSED_APSALAR = "t3.store.goodie_intro.ok";
        public static readonly string T2_CREAM_STORE_BUY_BUTTON_PRESSED_APSALAR = "t3.creamstorebuy.usertap";
        public static readonly string T2_CREAM_STORE_CLOSE_BUTTON_PRESSED_APSALAR = "t3.creamstoreclose.usertap";
        public static readonly string T2_COMPLETED_APPLIANCE_INGREDIENT_TUTORIAL_APSALR = "t3.appl_ingre.tutorialcomplete";



        public static readonly string T2_SOUP_STATION_TAPPED_TO_COOK_APSALAR = "t3.soupstationtocook.usertap";
        /// <summary>
        /// The T3 and T2 cook and instant fields hold different strings, "t3.recipecook.usertap"
        /// versus "t2.recipecook.usertap", so both can be used side by side.
        /// </summary>
        public static readonly string T3_COOK_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR = "t3.recipecook.usertap";
        public static readonly string T3_INSTANT_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR = "t3.recipeinstacook.usertap";

        public static readonly string T2_COOK_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR = "t2.recipecook.usertap";
        public static readonly string T2_INSTANT_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR = "t2.recipeinstacook.usertap";

        public static readonly string T2_SOUP_STATION_TAPPED_TO_COLLECT_RECIPE_APSALAR = "t2.soupstationcollect.usertap";
        public static readonly string T2_FIRST_DISH_COOKED_WELCOM_DIALOG_OK_PRESSED_APSALAR = "t2.firstdishdialog.ok";
        public static readonly string T2_ORDER_WHEEL_TAPPED_TO_SERVE_FIRST_COOKED_RECIPE_APSALAR = "t2.orderwheelservefirstdish.ok";
        /// <summary>
        /// T2_SECOND_LEVEL_TUTORIAL_COMPLETED_APSALAR ends tutorial 2 with the two-segment short
        /// form "t2.complete".
        /// </summary>
        public static readonly string T2_SECOND_LEVEL_TUTORIAL_COMPLETED_APSALAR= "t2.complete";

        public static readonly string T3_TUTORIAL_STARTED_APSALAR = "t3.start";
        public static readonly string T3_TUTORIAL_GOALDIALOGSHOWN_APSALAR = "t3.goaldialogshown";
        public static readonly string T3_OBJECT_PLACEMENT_TUTORIAL_STARTED_APSALAR = "t3.objectplacetut.start";
        public static readonly string T3_PLACE_NEW_TABLE_DIALOG_OK_PRESSED_APSALAR = "t3.placenewtabledialog.ok";
        public static readonly string T3_TAPPED_HUD_OPEN_BUTTON_APSALAR = "t3.hudopenbutton.usertap";
        public static readonly string T3_TAPPED_HUD_TABLE_BUTTON_APSALAR = "t3.hudtablebutton.usertap";
        public static readonly string T3_TABLE_SUCCESSFULLY_PALCED_APSALAR = "t3.tableplacesuccess";
        public static readonly string T3_OBJECT_PLACEMENT_TUTORIAL_COMPLETE_APSALAR = "t3.objectplacetut.complete";
        /// <summary>
        /// The short tutorial-complete names all follow "tN.complete", from "t1.complete" through
        /// "t6.complete".
        /// </summary>
        public static readonly string T3_THIRD_LEVEL_TUTORIAL_COMPLETED_APSALAR = "t3.complete";

        public static readonly string T4_TUTORIAL_STARTED_APSALAR = "t4.start";
        public static readonly string T4_TOLD_TO_WAIT_FOR_NEW_ORDER_APSALAR = "t4.told_to_wait_new_order";
        public static readonly string T4_WAITER_PLACED_WHATSNEW_ORDER_APSALAR = "t4.whatsnewwaiterplace";
        public static readonly string T4_TAPPED_ON_ORDERWHEEL_TO_CHECK_WHATSNEW_APSALAR = "t4.whatsneworderwheel.usertap";
        public static readonly string T4_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN_APSALAR = "t4.orderclosebutton.usertap";
        public static readonly string T4_TAPPED_ON_SOUP_STATION_TO_COOK_WHATSNEW_APSALAR = "t4.soupstationtocook.usertap";
        public static readonly string T4_TOMATO_SOUP_INFO_DIALOG_OK_PRESSED_APSALAR = "t4.tomatosoupinfodialog.ok";
        public static readonly string T4_TAPPED_CLOSE_BUTTON_IN_RECIPE_SCREEN_APSALAR = "t4.recipeclosebutton.usertap";
        public static readonly string T4_BACKYARD_TUTORIAL_STARTED_APSALAR = "t4.backyardtut.start";
        public static readonly string T4_GARDNER_WELCOME_DIALOG_OK_PRESSED_APSALAR = "t4.backyardtut.welcome.ok";
        public static readonly string T4_GARDNER_SECOND_INFO_DIALOG_OK_PRESSED_APSALAR = "t4.backyardtut.infodialog.ok";
        public static readonly string T4_TAPPED_ON_SOIL_PLOT_TO_OPEN_UI_APSALAR = "t4.backyardtut.soilplot.usertap";
        public static readonly string T4_TAPPED_ON_BUY_BUTTON_TO_PURCHASE_SEEDS_APSALAR = "t4.backyardtut.seedsbuy.usertap";
        public static readonly string T4_SWIPED_ON_SOIL_PLOTS_TO_SEED_APSALAR = "t4.backyardtut.soilplot.userswipe";
        public static readonly string T4_GARDNER_COMPLETED_SEEDING_APSALAR = "t4.backyardtut.gardnerseed.done";
        public static readonly string T4_INSTANT_COMPLETE_DIALOG_IS_PRESENTED_APSALAR = "t4.backyardtut.instadialog.ok";
        public static readonly string T4_HARVEST_DIALOG_IS_PRESENTED_APSALAR = "t4.backyardtut.harvestdialog";
        public static readonly string T4_GARDNER_COMPLETED_HARVESTING_APSALAR = "t4.backyardtut.harvestcomplete";
        public static readonly string T4_BACKYARD_TUTORIAL_COMPLETED_APSALAR = "t4.backyardtut.complete";
        public static readonly string T4_MENUCARD_DIALOG_OK_PRESSED_APSALAR            = "t4.menudialog.ok";
        public static readonly string T4_MENUCARD_CLOSE_BUTTON_TAPPED_APSALAR          = "t4.menuclose.ok";
        /// <summary>
        /// The added-to-menu and menu-card-shown fields exist only in this suffixed group, with no
        /// long-form partner above.
        /// </summary>
        public static readonly string T4_MENUCARD_ADDEDTOMENU_DIALOG_OK_PRESSED_APSALAR= "t4.menudialog.addedtomenu";
        public static readonly string T4_MENUCARD_OPENED_BUTTON_TAPPED_APSALAR         = "t4.menudialog.menucardshown";
        public static readonly string T4_MENUTABLE_INFO_DIALOG_OK_PRESSED_APSALAR = "t4.menutable_dialog.ok";
        public static readonly string T4_SERVE_BUTTON_TAPPED_FOR_TOMATO_SOUP_APSALAR = "t4.tomatosoupserve.usertap";
        public static readonly string T4_GOODLUCK_DIALOG_OK_PRESSED_APSALAR = "t4.goodluckdialog.ok";
        public static readonly string T4_FOURTH_LEVEL_TUTORIAL_COMPLETED_APSALAR = "t4.complete";

        public static readonly string T5_FIFTH_LEVEL_TUTORIAL_STARTED_APSALAR = "t5.start";
        public static readonly string T5_NOTIFIED_TO_ADD_FRIENDS_DIALOG_OK_PRESSED_APSALAR = "t5.addfriendnotifydialog.ok";
        public static readonly string T5_TAPPED_ON_SOCIAL_BUTTON_APSALAR = "t5.socialbutton.usertap";
        public static readonly string T5_ADDFRIEND_DIALOG_OK_BUTTON_PRESSED_APSALAR = "t5.addfrienddialog.ok";
        public static readonly string T5_BOT_RESTAURENT_HIGHLIGHT_ANIM_SHOWN_APSALAR = "t5.botrestohighlight";
        public static readonly string T5_BOT_RESTAURENT_ICON_TAPPED_APSALAR = "t5.botresto.usertap";
        public static readonly string T5_BOT_RESTAURENT_WELCOME_DIALOG_OK_PRESSED_APSALAR = "t5.botrestodialog.ok";
        public static readonly string T5_NOTIFIED_OF_HOME_BUTTON_APSALAR = "t5.botrestohomenotify.ok";
        public static readonly string T5_TAPPED_HOME_BUTTON_IN_BOT_RESTAURENT_APSALAR = "t5.botrestohomebutton.usertap";

        /// <summary>
        /// These three fields use the short "tN." form but carry no suffix, and none has a
        /// long-form partner.
        /// </summary>
        public static readonly string T5_FIFTH_LEVEL_TUTORIAL_EXPLORE_FRENCH_CUISNE = "t5.reachlevel6explorefrenchcuisinedialog";

        public static readonly string T6_SIXTH_LEVEL_TUTORIAL_COOK_BBQ_SERVING = "t6.cookservingofbbqchicken";

        public static readonly string T7_SEVENTH_LEVEL_TUTORIAL_BBQ_COMPL = "t7.bbqcookingcompleted";

        public static readonly string T5_FRIEND_NOTIFICATION_DIALOG_OK_PRESSED_APSALAR = "t5.friendnotifydialog.ok";
        public static readonly string T5_TAPPED_ON_SOCIAL_BUTTON_WITH_GIFT_ANIMATION_APSALAR = "t5.socialgiftnotify.usertap";
        public static readonly string T5_NOTIFIED_ABOUT_GIFT_FROM_BOT_APSALAR = "t5.botgiftnotifydialog.ok";
        public static readonly string T5_TAPPED_ON_CHECKBOX_BOT_ICON_APSALAR = "t5.socialuicheckbox.usertap";
        public static readonly string T5_TAPPED_ON_ACCEPT_BUTTON_IN_SOCIAL_UI_APSALAR = "t5.socialuiaccept.usertap";
        public static readonly string T5_TAPPED_ON_CLOSE_BUTTON_IN_SOCIAL_UI_APSALAR = "t5.socialuiclose.usertap";
        public static readonly string T5_TAPPED_ON_ADDFRIEND_TAB_IN_SOCIAL_UI_APSALAR = "t5.addfriendtab.usertap";
        public static readonly string T5_ADDFRIEND_INFO_DIALOG_OK_PRESSED_APSALAR = "t5.addfriend_infodialog.ok";
        public static readonly string T5_GOODIES_PANEL_INFO_DIALOG_OK_PRESSED_APSALAR = "t5.goodiesinfodialog.ok";
        public static readonly string T5_FIFTH_LEVEL_TUTORIAL_COMPLETED_APSALAR = "t5.complete";

        /// <summary>
        /// The short Facebook alert names use "t5_Fb" as the first segment, mirroring
        /// "Tutorial5_Fb" in the long form.
        /// </summary>
        public static readonly string T5_FB_LOGIN_ALERT_SHOWN_TO_USER_APSALAR    = "t5_Fb.loginAlert.shown";
        public static readonly string T5_FB_LOGIN_ALERT_USER_LOGGED_IN_YES_APSALAR = "t5_Fb.logged_in.yes";
        public static readonly string T5_FB_LOGIN_ALERT_USER_LOGGED_IN_NO_APSALAR  = "t5_Fb.logged_in.no";

        public static readonly string T6_TUTORIAL_STARTED_APSALAR = "t6.start";
        public static readonly string T6_STARUP_TUTORIAL_CONGRATS_DIALOG_OK_PRESSED_APSALAR = "t6.starupcongrats.ok";
        public static readonly string T6_GETCLASSY_DIALOG_OK_PRESSED_APSALAR = "t6.getclassydialog.ok";
        public static readonly string T6_SINGER_STAGE_USER_TAPPED_APSALAR = "t6.singerstage.usertap";
        public static readonly string T6_SINGER_STAGE_INFO_DIALOG_OK_PRESSED_APSALAR = "t6.singerstagedialog.ok";
        public static readonly string T6_SINGER_STAGE_COLLECT_BUTTON_INFO_DIALOG_OK_PRESSED_APSALAR = "t6.singerstagecollectdialog.ok";
        public static readonly string T6_SINGER_STAGE_UPGRADE_INFO_DIALOG_OK_PRESSED_APSALAR = "t6.singerstageupgradedialog.ok";
        public static readonly string T6_TUTORIAL_COMPLETED_APSALAR = "t6.complete";


        /// <summary>
        /// Tutorial 7's short pair sits under "t7.redisign_tuto".
        /// </summary>
        public static readonly string T7_REDISIGN_TUTORIAL_STARTED_APSALAR = "t7.redisign_tuto.started";
        public static readonly string T7_REDISIGN_TUTORIAL_COMPLETED_APSALAR = "t7.redisign_tuto.completed";

        //profitability changes:

        public static readonly string T_CART_TUTORIAL_SHOWN_APSALAR = "tCart.cartbutton.shown";
        /// <summary>
        /// The short cart tutorial names use "tCart" as the first segment.
        /// </summary>
        public static readonly string T_CART_LIST_TUTORIAL_SHOWN_APSALAR = "tCart.list_view.shown";
        


        //store
        public static readonly string INAPP_STORE_ENTERED_APSALAR = "InApp.store.entered";
        public static readonly string INAPP_CASH_STORE_PACK_TAPPED_APSALAR = "InApp.cash_pack.user_tapped";
        public static readonly string INAPP_CASH_STORE_PACK_PURCHASE_APSALAR = "InApp.cash_pack.%s.purchase";
        public static readonly string INAPP_STORE_EXIT_APSALAR = "InApp.store.exit";
        public static readonly string INAPP_COIN_STORE_PACK_TAPPED_APSALAR = "InApp.coin_pack.user_tapped";
        public static readonly string INAPP_COIN_STORE_PACK_PURCHASE_APSALAR = "InApp.coin_pack.%s.purchase";

        public static readonly string INAPP_STORE_PURCHASE_SUCCESS_APSALAR = "InApp.store.purchase_success";
        public static readonly string INAPP_STORE_PURCHASE_CANCELLED_APSALAR = "InApp.store.purchase_cancelled";
        /// <summary>
        /// The short trade success name has no %s, unlike
        /// INAPP_TRADE_GOODIES_PACK_PURCHASE_SUCCESS, so it is used without inserting a pack.
        /// </summary>
        public static readonly string INAPP_TRADE_GOODIES_PACK_PURCHASE_SUCCESS_APSALAR = "InApp.Trade.purchase_success";


        //social events
        public static readonly string SOCIAL_ADDED_FRIEND_APSALAR = "Social.Friend.Added";

        /// <summary>
        /// The short social names drop the trailing ".Goodie". SOCIAL_ADDED_FRIEND_APSALAR is
        /// identical to SOCIAL_ADDED_FRIEND.
        /// </summary>
        public static readonly string SOCIAL_GIFTSENT_FRIEND_GOODIE_APSALAR = "Social.Friend.GiftSent";
        public static readonly string SOCIAL_GIFTSENT_BOT_GOODIE_APSALAR = "Social.Bot.GiftSent";

        public static readonly string SOCIAL_GIFTRECEIVED_FRIEND_GOODIE_APSALAR = "Social.Friend.GiftReceived";
        public static readonly string SOCIAL_GIFTRECEIVED_BOT_GOODIE_APSALAR = "Social.Bot.GiftReceived";

        public static readonly string SOCIAL_HELPMERECEIVED_FRIEND_GOODIE_APSALAR = "Social.Friend.HelpMeReceived";
        public static readonly string SOCIAL_HELPMERCEIVED_BOT_GOODIE_APSALAR = "Social.Bot.HelpMeReceived";

        public static readonly string SOCIAL_ASKED_FRIEND_GOODIE_STARTED_APSALAR = "Social.Friend.AskedStarted";
        public static readonly string SOCIAL_ASKED_BOT_GOODIE_STARTED_APSALAR = "Social.Bot.Asked.Started";

        public static readonly string SOCIAL_ASKED_FRIEND_GOODIE_COMPLETED_APSALAR = "Social.Friend.Asked.Completed";
        public static readonly string SOCIAL_ASKED_BOT_GOODIE_COMPLETED_APSALAR = "Social.Bot.Asked.Completed";


        ////////////////////// Custom Corelaoop Events

        public static readonly string CORELOOP_CUSTOMER_SEATED_APSALAR = "Corelp.cust.seated";
        public static readonly string CORELOOP_WAITER_RECIEVED_ORDER_APSALAR = "Corelp.order.waiter.received";
        public static readonly string CORELOOP_WAITER_PALCED_ORDER_APSALAR = "Corelp.order.waiter.placed";
        public static readonly string CORELOOP_USER_READ_ORDER_APSALAR = "Corelp.order.user.read";
        public static readonly string CORELOOP_USER_PREAPRED_RECIPE_APSALAR = "Corelp.order.user.prep_recp";
        public static readonly string CORELOOP_USER_TAPPED_SERVE_BUTTON_APSALAR = "Corelp.order.user.served";
        public static readonly string CORELOOP_CUSTOMER_RECIPE_SERVED_APSALAR = "Corelp.cust.recipe_served";
        public static readonly string CORELOOP_CUSTOMER_COMPLETED_EATING_APSALAR = "Corelp.cust.completed_eating";
        public static readonly string CORELOOP_USER_COLLECTS_COINS_XP_APSALAR = "Corelp.user.collects_coin_xp";

        /////////////////Custom Settings Event

        public static readonly string SETTING_MUSIC_APSALAR = "Setting.Music";
        public static readonly string SETTING_SFX_APSALAR = "Setting.Sfx";
        public static readonly string SETTING_OTHER_APSALAR = "Setting.Other";


        /// <summary>
        /// MENU_STAND_TAPPED_APSALAR holds the same text as MENU_STAND_TAPPED.
        /// </summary>
        public static readonly string MENU_STAND_TAPPED_APSALAR = "Menustand.Tapped";

        //UTILITES EXPANSION
        public static readonly string UTILITIES_OPENED_SINGER_STAGE_APSALAR = "Util.Opened.Singer_Stage";
        public static readonly string UTILITIES_OPENED_WINECOUNTER_APSALAR = "Util.Opened.Wine_Counter";
        public static readonly string UTILITIES_OPENED_PARKING_LOT_APSALAR = "Util.Opened.Parking_Lot";

        public static readonly string UTILITIES_LOCKED_SINGER_STAGE_APSALAR = "Util.Locked.Singer_Stage";
        public static readonly string UTILITIES_LOCKED_WINECOUNTER_APSALAR = "Util.Locked.Wine_Counter";
        public static readonly string UTILITIES_LOCKED_PARKING_LOT_APSALAR = "Util.Locked.Parking_Lot";


        //Store Entrance

        public static readonly string STORE_DAIRY_ENTERED_APSALAR   = "Store.Dairy.Entered";
        public static readonly string STORE_MEAT_ENTERED_APSALAR    = "Store.Meat.Entered";
        public static readonly string STORE_SUPERMARKET_ENTERED_APSALAR  = "Store.Supermarket.Entered";


       //fb expansions

        public static readonly string FACEBOOK_ADDFRIEND_SEND_APSALAR = "Fb.AddFriend.Invite.Sent";
        /// <summary>
        /// FACEBOOK_ADDFRIEND_ADDED_APSALAR has no unsuffixed partner, and the short send name uses
        /// "Invite" where the long one uses "Request".
        /// </summary>
        public static readonly string FACEBOOK_ADDFRIEND_ADDED_APSALAR = "Fb.AddFriend.Added";

        //STARTER_PACK_PURCHASED  Custom Event Triggered
        public static readonly string STARTER_PACK_PURCHASED_APSALAR = "Starter_pack1.purchased";
        public static readonly string STARTER_PACK_CLOSED_APSALAR = "Starter_pack1.closed";

        //offer_pack

        public static readonly string OFFER_PACK_PURCHASED_APSALAR = "Offer_pack.purchased";
        public static readonly string OFFER_PACK_SHOWN_APSALAR = "Offer_pack.Shown";


        //Rate now

        public static readonly string RATE_NOW_DIALOG_RATE_TAPPED_APSALAR       = "Ratenow.rate";
        public static readonly string RATE_NOW_DIALOG_REMAINDLATER_TAPPED_APSALAR= "Ratenow.remaindlater";
        public static readonly string RATE_NOW_DIALOG_NOTHANKS_TAPPED_APSALAR    = "Ratenow.nothanks";

        //Goodie Limit increased

        public static readonly string GOODIE_LIMIT_INCREASED_APSALR = "GoodieLimit.Incr.%d";

        //Invite Friend Via

        public static readonly string INVITE_FRIND_VIA_FACEBOOK_APSALR = "Invite.via.Facebook";
        public static readonly string INVITE_FRIND_VIA_MAIL_APSALR = "Invite.via.Mail";

        /// <summary>
        /// The _APSALR_FB variants use underscores instead of dots, making each one a single
        /// segment.
        /// </summary>
        public static readonly string INVITE_FRIND_VIA_FACEBOOK_APSALR_FB = "Invite_via_Facebook";
        public static readonly string INVITE_FRIND_VIA_MAIL_APSALR_FB = "Invite_via_Mail";

        //Visit Chef

        public static readonly string VISIT_RANDOM_CHEF_APSALR = "Visit.Random_Chef";
        public static readonly string VISIT_FRIEND_APSALR = "Visit.Friend";
        /// <summary>
        /// VISIT_RECENT_HELPER has no suffix and no long-form partner. The two visit fields above
        /// it equal their unsuffixed partners.
        /// </summary>
        public static readonly string VISIT_RECENT_HELPER = "Visit.Recent_Helper";

        //FB Login

        public static readonly string FB_LOGIN_FROM_CHEFS_CIRCLE_APSALR = "Fb.logged.chefscircleUI";
        public static readonly string FB_LOGIN_FROM_DIALOG_APSALR = "Fb.logged.dialog";

        //Starup level events
        public static readonly string STAR_LEVEL_1_ACHIVED_APSALR   = "Starup.Achieved.Level1";
        public static readonly string STAR_LEVEL_2_ACHIVED_APSALR   = "Starup.Achieved.Level2";
        public static readonly string STAR_LEVEL_3_ACHIVED_APSALR   = "Starup.Achieved.Level3";
        public static readonly string STAR_LEVEL_4_ACHIVED_APSALR   = "Starup.Achieved.Level4";
        public static readonly string STAR_LEVEL_5_ACHIVED_APSALR   = "Starup.Achieved.Level5";
        /// <summary>
        /// Same slot order as the long template, %d then %s. For example, level 3 and goal "serve"
        /// give "StarL3.Goal_serve.Achvd".
        /// </summary>
        public static readonly string STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR = "StarL%d.Goal_%s.Achvd";


        //Double tap confirmation EVent

        public static readonly string SETTINGS_DOUBLE_TAP_CONFIRM= "Settings.DoubleTapConfirm";


        //UPP 1.8 added level upgrade events
        
        public static readonly string ACADEMYLEVELUPGRADE = "Academy_Level_Upgrade";
        /// <summary>
        /// These names use underscores between words and no dots, so each is a single segment
        /// without a category prefix.
        /// </summary>
        public static readonly string WORKSHOP_LEVEL_UPGRADE = "Workshop_Level_Upgrade";
        public static readonly string CHEF_CHALLENGE_EVENT = "Chef_Challenge_Event";

    }
}
