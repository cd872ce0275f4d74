/*
 * Holds compile-time string constants that name image assets for menus, currencies, boosters,
 * terrain plots, characters and social panels, grouped roughly by screen. Most entries are
 * complete PNG paths. Some end in a slash and act as folder prefixes that other code joins with
 * file names; the welcome and mascot paths in this class are built that way. Because each value is
 * const, it is fixed into any code that uses it when that code compiles. Several names resolve to
 * the same file, so editing one of them leaves the others pointing at the old image.
 */
namespace StarChef
{
    public partial class SCImagePathsHeader
    {
        /// <summary>
        /// The glow images are separate files from the buttons and ticket they belong to, and the
        /// ticket glow is kept in the order scene folder instead of common.
        /// </summary>
        public const string kSCBuyButtonGlowImagePath   = "assets/images/ui_graphics/common/button_glow.png";
        public const string kSCCloseButtonGlowImagePath = "assets/images/ui_graphics/common/close_glow.png";
        public const string kSCOrderTicketGlowImagePath = "assets/images/ui_graphics/order_scene/order_paper_glow.png";

        /// <summary>
        /// Two wall images, one plain and one for the garden, both in the decorative scene folder.
        /// </summary>
        public const string kDummyWallImage = "assets/images/ui_graphics/decorative_scene/dummy_wall.png";
        public const string kDummyGardenWallImage = "assets/images/ui_graphics/decorative_scene/dummy_garden_wall.png";

        /// <summary>
        /// The two arrow files differ only in the r or l letter before the shared _0001 suffix.
        /// </summary>
        public const string kRightArrowImage = "assets/images/ui_graphics/common/arrow_r_0001.png";
        public const string kLeftArrowImage  = "assets/images/ui_graphics/common/arrow_l_0001.png";

        /// <summary>
        /// The coin and cash paths are the same strings as kCoinIcon and kCashIcon further down, so
        /// a change to only one name would make the two show different images.
        /// </summary>
        public const string kCoinImage      = "assets/images/ui_graphics/gameplay_scene/coin_icon.png";
        public const string kCashImage      = "assets/images/ui_graphics/gameplay_scene/cash_icon.png";
        public const string kGoodieImage    = "assets/images/ui_graphics/gameplay_scene/goodies_icon.png";

        /// <summary>
        /// Each store gets a board image and a canopy image in the ingredient scene folder.
        /// </summary>
        public const string kDairyStoreBoard        = "assets/images/ui_graphics/ingredient_scene/dairy_store_board.png";
        public const string kDairyStoreCanopy       = "assets/images/ui_graphics/ingredient_scene/dairy_store_canopy.png";

        public const string kMeatStoreBoard         = "assets/images/ui_graphics/ingredient_scene/meat_store_board.png";
        public const string kMeatStoreCanopy        = "assets/images/ui_graphics/ingredient_scene/meat_store_canopy.png";

        /// <summary>
        /// The file names for this pair don't follow the same pattern: the board is
        /// market_store_board.png while the canopy is super_market_store_canopy.png.
        /// </summary>
        public const string kSuperMarketStoreBoard   = "assets/images/ui_graphics/ingredient_scene/market_store_board.png";
        public const string kSuperMarketStoreCanopy  = "assets/images/ui_graphics/ingredient_scene/super_market_store_canopy.png";
        
        public const string kChefStoreBoard         = "assets/images/ui_graphics/ingredient_scene/chef_store_board.png";
        public const string kChefStoreCanopy        = "assets/images/ui_graphics/ingredient_scene/chef_store_canopy.png";
		
		/// <summary>
		/// Chef rank icons, one per rank from plain chef up to star chef, all in the common folder.
		/// </summary>
		public const string kChefIcon       = "assets/images/ui_graphics/common/chef_icon.png";
        public const string kStationChefIcon= "assets/images/ui_graphics/common/station_chef_icon.png";
        public const string kSousChefIcon   = "assets/images/ui_graphics/common/sous_chef_icon.png";
        public const string kHeadChefIcon   = "assets/images/ui_graphics/common/head_chef_icon.png";
        public const string kExecChefIcon   = "assets/images/ui_graphics/common/executive_chef_icon.png";
        public const string kStarChefIcon   = "assets/images/ui_graphics/common/star_chef_icon.png";

        /// <summary>
        /// Folder prefix ending in a slash; the mascot and head image paths elsewhere in this class
        /// come from appending file names to it, so moving the folder moves all of them.
        /// </summary>
        public const string kChefImagePath = "assets/images/ui_graphics/tutorials/";
        public const string kFoodTypeImagePath = "assets/images/ui_graphics/gameplay_scene/"; //Base path for gameplay_scene. To append food types
        /// <summary>
        /// Folder prefix for dialog text images; the welcome, awesome, greetings and catering text
        /// paths are built from it.
        /// </summary>
        public const string kCuisineTextImagePath = "assets/images/ui_graphics/dialogs/";

        /// <summary>
        /// The tile highlight is the floor outline image.
        /// </summary>
        public const string kSCTileHighlightImagePath = "assets/images/ui_graphics/common/floor_outline.png";

        /// <summary>
        /// The like icon has three states, marked by the same _n, _p or _d suffix on both the
        /// constant name and the file name.
        /// </summary>
        public const string kSCImagePathLikeIcon_N = "assets/images/ui_graphics/social_scene/like_icon_n.png";
        public const string kSCImagePathLikeIcon_P = "assets/images/ui_graphics/social_scene/like_icon_p.png";
        public const string kSCImagePathLikeIcon_D = "assets/images/ui_graphics/social_scene/like_icon_d.png";

        /// <summary>
        /// These carrier images, one full and one empty, live under the character folder, not
        /// ui_graphics.
        /// </summary>
        public const string kSCImagePathDeliGuyBikeCarrierFull      = "assets/images/character/male/deliveryboy/001/bike_carrier_full.png";
        public const string kSCImagePathDeliGuyBikeCarrierEmty      = "assets/images/character/male/deliveryboy/001/bike_carrier.png";


        /// <summary>
        /// The mystery box has an enabled file and a disabled file. The goody entry uses
        /// goodies_pack_0003.png, the same file as kSCVideoAdCreditGoodies and kSCGoodiePack.
        /// </summary>
        public const string kSCLoginBonusPanelMysteryBox        = "assets/images/ui_graphics/social_scene/special_mystery_box_n.png";
        public const string kSCLoginBonusPanelMysteryBoxDisable = "assets/images/ui_graphics/social_scene/special_mystery_box_d.png";
        public const string kSCLoginBonusPanelCoin              = "assets/images/ui_graphics/gameplay_scene/coin_gift.png";
        public const string kSCLoginBonusPanelGoody             = "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png";
        public const string kSCLoginBonusPanelXp                = "assets/images/ui_graphics/gameplay_scene/xp_gift_icon.png";

        /// <summary>
        /// The three video ad reward images are the same files as kSCCashPack, kSCCoinsPack and
        /// kSCGoodiePack below.
        /// </summary>
        public const string kSCVideoAdCreditCash     = "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png";
        public const string kSCVideoAdCreditCoin     = "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png";
        public const string kSCVideoAdCreditGoodies  = "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png";

        /// <summary>
        /// Each booster has an icon in the in-app folder and a thumbnail in common. Only the
        /// goodies and cook time boosters also define an active panel image.
        /// </summary>
        public const string kSCBoosterGoodiesActivePanelPath  = "assets/images/ui_graphics/common/goodies_booster_pack_active.png";
        public const string kSCBoosterGoodiesIconPath         = "assets/images/ui_graphics/in_app_scene/goodies_unlimited.png";
        public const string kSCBoosterGoodiesThumbnailPath    = "assets/images/ui_graphics/common/goodies_booster_pack_icon.png";

        public const string kSCBoosterCookTimeActivePanelPath = "assets/images/ui_graphics/common/cook_booster_pack_active.png";
        public const string kSCBoosterCookTimeIconPath        = "assets/images/ui_graphics/in_app_scene/cook_half_time.png";
        public const string kSCBoosterCookTimeThumbnailPath   = "assets/images/ui_graphics/common/cook_booster_pack_icon.png";

        public const string kSCBoosterOrderCoinsIconPath      = "assets/images/ui_graphics/in_app_scene/coin_doubled.png";
        public const string kSCBoosterOrderCoinsThumbnailPath = "assets/images/ui_graphics/common/coin_booster_pack_icon.png";

        public const string kSCBoosterOrderXPIconPath         = "assets/images/ui_graphics/in_app_scene/xp_doubled.png";
        public const string kSCBoosterOrderXPThumbnailPath    = "assets/images/ui_graphics/common/xp_booster_pack_icon.png";

        public const string kSCBoosterPlantGrowthIconPath     = "assets/images/ui_graphics/in_app_scene/crop_half_time.png";
        public const string kSCBoosterPlantGrowthThumbnailPath= "assets/images/ui_graphics/common/crop_booster_pack_icon.png";

        /// <summary>
        /// The yield icon path is the same string as kYieldBenifitCoinImagePath.
        /// </summary>
        public const string kSCBoosterPlantYieldIconPath      = "assets/images/ui_graphics/in_app_scene/yield_doubled.png";
        public const string kSCBoosterPlantYieldThumbnailPath = "assets/images/ui_graphics/common/yield_booster_pack_icon.png";


        public const string kPlayButtonIconPath     = "assets/images/ui_graphics/gameplay_scene/play_btn.png";

        /// <summary>
        /// One storage-full image per storage kind: refrigerator, vegetable rack and steam table.
        /// </summary>
        public const string kStorageRefrigPath      = "assets/images/ui_graphics/common/storage_full_refrigerator.png";
        public const string kStorageVegRackPath     = "assets/images/ui_graphics/common/storage_full_vegetable_rack.png";
        public const string kStorageSteamTablePath  = "assets/images/ui_graphics/common/storage_full_steam_table.png";

        /// <summary>
        /// Holder images for coins, cash and chef hats, all in the common folder.
        /// </summary>
        public const string kCoinHolder     = "assets/images/ui_graphics/common/coin_holder.png";
        public const string kCashHolder     = "assets/images/ui_graphics/common/cash_holder.png";
        public const string kChefHatHolder  = "assets/images/ui_graphics/common/chef_hat_holder.png";

        /// <summary>
        /// The clock image is taken from the charity scene folder.
        /// </summary>
        public const string kClockImagePath = "assets/images/ui_graphics/charity_scene/charity_clock_01.png";

        /// <summary>
        /// The workshop benefit entry points at coin_icon_n.png in the in-app folder. The yield
        /// benefit entry is the same file as kSCBoosterPlantYieldIconPath.
        /// </summary>
        public const string kworkshopBenifitCoinImagePath = "assets/images/ui_graphics/in_app_scene/coin_icon_n.png";
        public const string kYieldBenifitCoinImagePath = "assets/images/ui_graphics/in_app_scene/yield_doubled.png";

        /// <summary>
        /// These repeat earlier values: kCoinIcon equals kCoinImage, kCashIcon equals kCashImage
        /// and kChefHatIcon equals kChefHatStandard.
        /// </summary>
        public const string kCoinIcon       = "assets/images/ui_graphics/gameplay_scene/coin_icon.png";
        public const string kCashIcon       = "assets/images/ui_graphics/gameplay_scene/cash_icon.png";
        public const string kChefHatIcon    = "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png";

        /// <summary>
        /// Unlike every other entry, this is a web base address, not an asset path. It ends in a
        /// slash, so a file name can be appended to it directly.
        /// </summary>
        public const string kLevelUpShareIconPath   = "http://www.sharehost.example/sc/share/";

        /// <summary>
        /// Pack images for goodies, cash and coins; they are the same files used by the video ad
        /// and login bonus entries above.
        /// </summary>
        public const string kSCGoodiePack             = "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png";
        public const string kSCCashPack               = "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png";
        public const string kSCCoinsPack              = "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png";
        

        /// <summary>
        /// Icons for the backyard and the three ingredient stores. The farm constant loads
        /// backyard_icon.png.
        /// </summary>
        public const string kSCFarmImage         = "assets/images/ui_graphics/common/backyard_icon.png";
        public const string kSCDairyStoreImage   = "assets/images/ui_graphics/common/dairy_store_icon.png";
        public const string kSCMeatStoreImage    = "assets/images/ui_graphics/common/meat_store_icon.png";
        public const string kSCSuperMarketImage  = "assets/images/ui_graphics/common/super_market_icon.png";

        /// <summary>
        /// Standard and premium hat icons; the standard path can also be reached as kChefHatIcon.
        /// </summary>
        public const string kChefHatStandard = "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png";
        public const string kChefHatPremium  = "assets/images/ui_graphics/gameplay_scene/chef_hat_premium_icon.png";

        public const string kXpImage = "assets/images/ui_graphics/gameplay_scene/xp_icon.png";  
    
        /// <summary>
        /// Folder prefix for catering banners, with a trailing slash so file names can be appended.
        /// </summary>
        public const string kCateringBannerPath = "assets/images/ui_graphics/catering_scene/";
        
        /// <summary>
        /// Folder prefix for special objects, kept under the decorative folder outside ui_graphics.
        /// </summary>
        public const string kSpecialObjectPath = "assets/images/decorative/special_objects/";

        /// <summary>
        /// One buy-plot image per purchasable area, all in the common folder. Most file names start
        /// with buy_, but the singer stage, fortune hut, service and chef challenge building
        /// entries do not.
        /// </summary>
        public const string kTerrainPlot                = "assets/images/ui_graphics/common/buy_default.png";
        public const string kTerrainPlotRestaurant1     = "assets/images/ui_graphics/common/buy_restaurant_01.png";
        public const string kTerrainPlotRestaurant2     = "assets/images/ui_graphics/common/buy_restaurant_02.png";
        public const string kTerrainPlotRestKitchen1    = "assets/images/ui_graphics/common/buy_restaurant_kitchen_01.png";
        public const string kTerrainPlotRestKitchen2    = "assets/images/ui_graphics/common/buy_restaurant_kitchen_02.png";
        public const string kTerrainPlotChefStore       = "assets/images/ui_graphics/common/buy_chef_store.png";
        public const string kTerrainPlotCommunity       = "assets/images/ui_graphics/common/buy_community_truck.png";
        public const string kTerrainPlotSingerStage     = "assets/images/ui_graphics/common/singer_stage.png";
        public const string kTerrainPlotFortuneHut      = "assets/images/ui_graphics/common/fortune_hut.png";
        public const string kTerrainPlotJoeService      = "assets/images/ui_graphics/common/joe_service.png";
        public const string kTerrainPlotWineCounter     = "assets/images/ui_graphics/common/buy_wine_counter.png";
        public const string kTerrainPlotCatering1       = "assets/images/ui_graphics/common/buy_catering_truck_01.png";
        public const string kTerrainPlotCatering2       = "assets/images/ui_graphics/common/buy_catering_truck_02.png";
        public const string kTerrainPlotBackYard1       = "assets/images/ui_graphics/common/buy_backyard_01.png";
        public const string kTerrainPlotBackYard2       = "assets/images/ui_graphics/common/buy_backyard_02.png";
        public const string kTerrainPlotGardenRestaurant1= "assets/images/ui_graphics/common/buy_garden_restaurant_01.png";
        public const string kTerrainPlotParkingLot      = "assets/images/ui_graphics/common/buy_car_parking.png";
        public const string kTerrainPlotPoolParty       = "assets/images/ui_graphics/common/buy_poolparty.png";
        public const string kTerrainPlotKitchen1        = "assets/images/ui_graphics/common/buy_kitchen_01.png";
        public const string kTerrainPlotKitchen2        = "assets/images/ui_graphics/common/buy_kitchen_02.png";
        public const string kTerrainPlotKitchen3        = "assets/images/ui_graphics/common/buy_kitchen_03.png";
        public const string kTerrainPlotVIPLounge       = "assets/images/ui_graphics/common/buy_vip_lounge.png";
        public const string kTerrainPlotAcademy         = "assets/images/ui_graphics/common/buy_academy.png";
        public const string kTerrainPlotWorkshop        = "assets/images/ui_graphics/common/buy_workshop.png";
        /// <summary>
        /// The soil plot image comes from the backyard folder. The default slot image is
        /// factory_default_icon.png in the workshop scene folder.
        /// </summary>
        public const string kWorkshopSoilPlotImgePath   = "assets/images/backyard/soil_0001.png";
        public const string kWorkshopSlotDefaultImgePath= "assets/images/ui_graphics/workshop_scene/factory_default_icon.png"; 
        public const string kTerrainPlotChefChallengeBuilding = "assets/images/ui_graphics/common/chef_challenge_building.png";
        


        /// <summary>
        /// Tutorial character portraits. The bartender entry uses the same m_mascot.png file as the
        /// first entry. Several of these files are also reached through the mascot constants built
        /// from kChefImagePath, so the two sets must change together to stay the same image.
        /// </summary>
        public const string kCharacterMatt              = "assets/images/ui_graphics/tutorials/m_mascot.png";
        public const string kCharacterNicole            = "assets/images/ui_graphics/tutorials/french_chef.png";
        public const string kCharacterBartender         = "assets/images/ui_graphics/tutorials/m_mascot.png";
        public const string kCharacterKathy             = "assets/images/ui_graphics/tutorials/f_kathy.png";
        public const string kCharacterHector            = "assets/images/ui_graphics/tutorials/gardener.png";


        /// <summary>
        /// The first two friend panels share chef_blue_panel.png. The follow panel has one white
        /// panel file and a separate variant file.
        /// </summary>
        public const string kSocialFBFriendPanel        = "assets/images/ui_graphics/common/chef_blue_panel.png";
        public const string kSocialGCFriendPanel        = "assets/images/ui_graphics/common/chef_blue_panel.png";
        public const string kSocialFollowFriendPanel    = "assets/images/ui_graphics/common/chef_white_panel.png";
        public const string kSocialFollowFriendPanel_iPhone = "assets/images/ui_graphics/common/chef_white_panel_iphone.png";
        /// <summary>
        /// The default profile photo and the bot profile image are different files in the social
        /// scene folder.
        /// </summary>
        public const string kDefaultProfileImage        = "assets/images/ui_graphics/social_scene/default_photo.png";
        public const string kBotProfileImage            = "assets/images/ui_graphics/social_scene/gusteau.png";
        /// <summary>
        /// Notification images for a received gift and for a purchase from the chef store.
        /// </summary>
        public const string kRemoteNotificationGift     = "assets/images/ui_graphics/common/chef_gift_p.png";
        public const string kRemoteNotificationPurchasedFromChefStore = "assets/images/ui_graphics/common/chef_store_icon.png";

        /// <summary>
        /// Category icons for appliances, crops, tables, chefs and decor, each the _n file of its
        /// kind. The table entry points at utilities_n.png.
        /// </summary>
        public const string kAppleinceIconImage = "assets/images/ui_graphics/gameplay_scene/appliance_n.png";
        public const string kCropIconImage = "assets/images/ui_graphics/gameplay_scene/crop_n.png";
        public const string kTableIconImage = "assets/images/ui_graphics/gameplay_scene/utilities_n.png";
        public const string kChefIconImage = "assets/images/ui_graphics/gameplay_scene/chef_n.png";
        public const string kDecorIconImage = "assets/images/ui_graphics/gameplay_scene/deco_n.png";
        /// <summary>
        /// Help action images for catering, watering and cooking. Watering uses chef_drop.png.
        /// </summary>
        public const string kHelpCateringImage = "assets/images/ui_graphics/common/help_catering.png";
        public const string kHelpWateringImage = "assets/images/ui_graphics/common/chef_drop.png";
        public const string kHelpCookingImage = "assets/images/ui_graphics/common/chef_cooking.png";
        /// <summary>
        /// Gift images for sending a gift and for thanking, both in the common folder.
        /// </summary>
        public const string kSendGiftIconImage = "assets/images/ui_graphics/common/chef_gift.png";
        public const string kThanksGiftIconImage = "assets/images/ui_graphics/common/chef_gift_thank.png";
        /// <summary>
        /// The cup image sits under the character folder, not ui_graphics.
        /// </summary>
        public const string kFortuneGuyCup = "assets/images/character/male/fortuneguy/001/cup_01.png";

        /// <summary>
        /// The badge entry is a folder prefix with a trailing slash. The crown and lounge entries
        /// end with no extension and no slash, so any text appended to them becomes part of the
        /// file name itself.
        /// </summary>
        public const string kVIPBadeIcon    = "assets/images/ui_graphics/vip_system/";
        public const string kVIPCrownIcon   = "assets/images/ui_graphics/vip_system/vip_diamond_icon";
        public const string kVIPLoungeIcon  = "assets/images/ui_graphics/vip_system/lounge_icon";

        /// <summary>
        /// This is the same kind of stem as the crown and lounge entries: it has no extension and
        /// no trailing slash.
        /// </summary>
        public const string kWorkshopBuildingIcon = "assets/images/ui_graphics/workshop_scene/factory_building";
        /// <summary>
        /// Academy and workshop entries mix folder prefixes that end in a slash with complete PNG
        /// paths. The pillar and machine images come from the terrain folder.
        /// </summary>
        public const string kAcademyCharacterImage = "assets/images/character/academy/";
        public const string kAcademyUIImagePath = "assets/images/ui_graphics/academy_scene/";
        public const string kAcademySlotBgImagePath = "assets/images/ui_graphics/academy_scene/academy_slot.png";
        public const string kAcademyPillarImagePath = "assets/images/terrain/academy_piller.png";
        public const string kWorkShopMachineImagePath = "assets/images/terrain/workshop_pillar.png";
        public const string kWorkshopEntityImagePath = "assets/images/ui_graphics/workshop_scene/";
        public const string kWorkshopFastCookIconImagePath = "assets/images/ui_graphics/workshop_scene/factory_cook_icon.png";
        public const string kWorkshopSlotIconImagePath = "assets/images/ui_graphics/workshop_scene/factory_slot_icon.png";
        /// <summary>
        /// The additional slot image is the green price board from the chefs store UI folder.
        /// </summary>
        public const string kSCAdditionalSlotImagePath   = "assets/images/ui_graphics/chefs_store_ui/price_board_green_n.png";
        public const string kGoodiesIconImagePath = "assets/images/ui_graphics/in_app_scene/goodies_icon_n.png";

        /// <summary>
        /// Assorted icons from several scene folders. The hammer and bonus images come from the
        /// telrara folder.
        /// </summary>
        public const string kConstuctionHammerImagePath = "assets/images/ui_graphics/telrara/construction_hammer.png";
        public const string kHelpIconImagePath = "assets/images/ui_graphics/gameplay_scene/help_icon.png";
        public const string kJoeIconImagePath = "assets/images/ui_graphics/academy_scene/academy_joe_icon.png";
        public const string kSkatingShoeIconImagePath = "assets/images/ui_graphics/staff_scene/shoes_icon.png";
        public const string kDialyBonusIconImagePath = "assets/images/ui_graphics/telrara/luxury_bonus.png";
        public const string kCookingTimeIconImagePath = "assets/images/ui_graphics/recipe_scene/cook_time_icon.png";

        /// <summary>
        /// The construction icon and the default academy profile image also come from the telrara
        /// folder.
        /// </summary>
        public const string kBuildingPlotConstructImagePath = "assets/images/ui_graphics/telrara/building_construction_icon.png";
        public const string kAcademyDefaultProfileImage = "assets/images/ui_graphics/telrara/academy_icon.png";
        //chef challenge
        public const string kChefChallengeImagePath                 = "assets/images/ui_graphics/chef_challenge/";
        /// <summary>
        /// The active and unlock indicators both point at exclamation_mark.png, so the two states
        /// look the same unless one of the paths is changed.
        /// </summary>
        public const string kChefChallengeActiveIndicatorPath       = "assets/images/ui_graphics/chef_challenge/exclamation_mark.png";
        public const string kChefChallengeUnlockIndicatorPath       = "assets/images/ui_graphics/chef_challenge/exclamation_mark.png";
        /// <summary>
        /// The coming soon and reload states each have their own icon file.
        /// </summary>
        public const string kChefChallengeComingSoonIndicatorPath   = "assets/images/ui_graphics/chef_challenge/coming_soon_icon.png";
        public const string kChefChallengeReloadIndicatorPath       = "assets/images/ui_graphics/chef_challenge/wait_icon.png";
        public const string kChefChallengeKeyPath = "assets/images/ui_graphics/chef_challenge/chef_chellenge_key.png";

        /// <summary>
        /// This folder path has no trailing slash, unlike the other folder prefixes, so a separator
        /// is needed before a file name. The promo image path below writes the separator out
        /// itself.
        /// </summary>
        public const string kRemyCrossPormoDirPath = "assets/images/ui_graphics/cross_promo";
        public const string kRemyCrossPormoImage = "assets/images/ui_graphics/cross_promo/promo.png";

    }
}
