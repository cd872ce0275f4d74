using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GameServer;
using StarChef;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Currencies and in-app purchases, offers and booster packs, VIP, ads and analytics.
	public class MonetizationTests
	{
		// A fresh player and frame loop, with the game variables given.
		static void Fresh(params object[] inVariables)
		{
			PlayerLoop.Reset();
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<SceneHandler>();
			SCGameVariablesConfigManager.Instance().InitFromJSON(D(inVariables));
			SCUserDetailsManager.Instance.DeleteInstance();
		}

		// The store as the game sets it up: the cash packs of the in-app config, then the products fetched from the store.
		static void Store()
		{
			foreach (string name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
				typeof(IAPInterface).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			SCCashStoreConfigManager.Instance.InitFromJSON(D("cash_packs", L(D("product_id", "cash_pack_1", "name", "Pile", "count", 40L, "price", 0.99))));
			SCInappPurchaseManager.Instance.FetchAllInappPurchaseProducts();
			PlayerLoop.Run(3);
		}

		// The game's server stand-in, which registers the purchases the game sends it.
		static LocalGameServer Server()
		{
			string root = Path.Combine(Path.GetTempPath(), "monetization-" + Guid.NewGuid().ToString("N"));
			LocalGameServer server = new LocalGameServer(0, Path.Combine(root, "server"), Path.Combine(root, "config"));
			SCNetworkInterface.Instance().InitNetworkInteface(server.Url);
			return server;
		}

		// J33: a cash pack paid through the store is registered with the server and waits in the profile until collected.
		[Fact]
		public void PurchasePaidThroughTheStoreIsCreditedForCollection()
		{
			Fresh();
			Store();
			using (Server())
			{
				SCInappPurchaseManager.Instance.BuyProductWithId("cash_pack_1", (int)SCIAPPackType.eSCIAPPackTypeCash);
				Assert.True(PurchasingManager.CompletePendingPurchase());
				PlayerLoop.Run(3);
			}
			SCNetworkInterface.Instance().InitNetworkInteface(SCDefaults.SC_SERVER_URL);

			Assert.Equal(40, SCUserDetailsManager.Instance.GetInAppPurchasedCash());
			Assert.True(SCUserDetailsManager.Instance.HasMadeInApp());
			int cash = SCUserDetailsManager.Instance.GetCashCount();
			SCUserDetailsManager.Instance.CreditInAppPurchasedCash();
			Assert.Equal(cash + 40, SCUserDetailsManager.Instance.GetCashCount());
			Assert.Equal(0, SCUserDetailsManager.Instance.GetInAppPurchasedCash());
		}

		[Fact]
		public void PurchaseWithAForgedReceiptIsRefused()
		{
			Fresh();
			Store();
			IStoreController store = (IStoreController)typeof(IAPInterface).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Product pack = store.products.WithID(Application.identifier + ".cash_pack_1");
			string purchase = MiniJSON.Json.Serialize(D("orderId", "GPA.1", "packageName", Application.identifier, "productId", pack.definition.id, "purchaseState", 0L));
			typeof(Product).GetProperty("receipt").SetValue(pack, MiniJSON.Json.Serialize(D("Store", "GooglePlay", "TransactionID", "1",
				"Payload", MiniJSON.Json.Serialize(D("json", purchase, "signature", Convert.ToBase64String(new byte[256]))))));
			PurchaseEventArgs delivered = (PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { pack }, null);

			using (Server())
			{
				IAPInterface.SharedInstance().ProcessPurchase(delivered);
				PlayerLoop.Run(3);
			}
			SCNetworkInterface.Instance().InitNetworkInteface(SCDefaults.SC_SERVER_URL);

			Assert.Equal(0, SCUserDetailsManager.Instance.GetInAppPurchasedCash());
			Assert.False(SCUserDetailsManager.Instance.HasMadeInApp());
		}

		[Fact]
		public void UnpaidPurchaseGivesNothing()
		{
			Fresh();
			Store();
			Assert.True(SCInappPurchaseManager.Instance.IsProductFetchedWithId("cash_pack_1"));

			SCInappPurchaseManager.Instance.BuyProductWithId("cash_pack_1", (int)SCIAPPackType.eSCIAPPackTypeCash);
			Assert.True(SCInappPurchaseManager.Instance.IsPurchasing());
			PlayerLoop.Run(3);

			Assert.False(SCInappPurchaseManager.Instance.IsPurchasing());
			Assert.Equal(0, SCUserDetailsManager.Instance.GetInAppPurchasedCash());
			Assert.False(PurchasingManager.CompletePendingPurchase());
		}

		[Fact]
		public void PurchaseTheStoreRefusesAtOnceIsLoggedAndEnds()
		{
			Fresh();
			Store();
			SCInappPurchaseManager.Instance.LoadPurchseLog(D());

			SCInappPurchaseManager.Instance.BuyProductWithId("cash_pack_9", (int)SCIAPPackType.eSCIAPPackTypeCash);

			Assert.False(SCInappPurchaseManager.Instance.IsPurchasing());
			Dictionary<string, object> save = D();
			SCInappPurchaseManager.Instance.SavePurchaseLog(save);
			Dictionary<string, object> log = ((Dictionary<string, object>[])save["inap_logs"])[0];
			Assert.Equal(new[] { "BuyProduct", "cash_pack_9", "failed" }, (string[])log["p_log"]);
		}

		// A booster pack of the config (rewards of type 1 take cook time to zero) as CheckAndShowBoosterPack offers it.
		static SCUserBoosterPackInfo OfferBooster()
		{
			SCInAppOfferConfigManager.Instance.InitFromJSON(D("booster_p_infs", L(D("id", 7L, "p_id", "booster_7", "c_type", 1L, "rwd_type", 1L, "disp_dur", 600L,
				"c_amts", L(D("lvl", 0L, "amt", 20L)), "act_durs", L(D("lvl", 0L, "dur", 3600L)), "extend", D("duration", 1800L)))));
			SCUserBoosterPackInfo pack = SCUserDetailsManager.Instance.GetBoosterPackInfo();
			pack.LoadFromInfo(SCInAppOfferConfigManager.Instance.GetBoosterPackInfos()[0]);
			pack.SetDisplayStartTime(SCGameTimeManager.Instance().GetCurrentTime());
			return pack;
		}

		// J34: a booster pack offered from the config and bought through the store is active for its duration.
		[Fact]
		public void BoosterPackBoughtThroughTheStoreTurnsActiveForItsDuration()
		{
			Fresh();
			SCUserBoosterPackInfo pack = OfferBooster();
			Store();
			Assert.True(pack.CanDisplay());
			Assert.True(SCInappPurchaseManager.Instance.IsProductFetchedWithId("booster_7"));

			using (Server())
			{
				SCInappPurchaseManager.Instance.BuyProductWithId("booster_7", (int)SCIAPPackType.eSCIAPPackTypeBooster);
				Assert.True(PurchasingManager.CompletePendingPurchase());
				PlayerLoop.Run(3);
			}
			SCNetworkInterface.Instance().InitNetworkInteface(SCDefaults.SC_SERVER_URL);

			Assert.True(pack.IsActive());
			Assert.False(pack.CanDisplay());
			Assert.Equal(0, pack.GetReducedValue(300));
		}

		[Fact]
		public void BoosterPackExtensionAddsToTheTimeLeft()
		{
			Fresh();
			SCUserBoosterPackInfo pack = OfferBooster();
			SCOfferManager.Instance.BoosterPackPurchaseDidComplete();
			double now = SCGameTimeManager.Instance().GetCurrentTime();
			pack.SetPurchasedTime(now - 600);

			SCOfferManager.Instance.BoosterPackPurchaseDidComplete();

			Assert.InRange(pack.GetActiveDuration(), 3000 + 1800 - 2, 3000 + 1800);
			Assert.True(pack.IsActive());
		}

		[Fact]
		public void ComboOfferIsPickedForTheLanguageAndDevice()
		{
			Fresh("can_show_combo_offer_pack_tab", true);
			SCInAppOfferConfigManager.Instance.LoadOfferPacksFromJson(D("combo_offer_packs", L(
				D("product_id", "combo_1", "type", 1L, "cash_count", 10L, "keys", L("xx")),
				D("product_id", "combo_2", "type", 1L, "cash_count", 10L),
				D("product_id", "combo_3", "type", 1L, "cash_count", 10L, "coin_count", 100L))));

			SCOfferManager.Instance.CheckAndGenerateComboOfferPack();

			Assert.Equal("combo_3", SCUserDetailsManager.Instance.GetComboOfferPack().GetOfferStoreID());
			Assert.True(SCOfferManager.Instance.IsComboOfferPackAvailable());
		}

		[Fact]
		public void PersonalOfferIsPickedByTheSegmentsCashLimitWithinTheDailyAllowance()
		{
			Fresh("personal_offer_pack_per_day", 1L);
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			SCInAppOfferConfigManager.Instance.InitFromJSON(D(
				"prsnl_pcks", L(D("id", 2L, "product_id", "personal_2", "cash_count", 30L, "duration", 600L), D("id", 3L, "product_id", "personal_3", "cash_count", 90L, "duration", 600L)),
				"prsnl_pck_sgmnts", L(D("lvl", 0L, "csh_lmts", L(D("amt", 10L, "p_id", 2L), D("amt", 100L, "p_id", 3L))))));
			SCUserDetailsManager.Instance.SetCashCount(50);

			SCOfferManager.Instance.CheckAndGeneratePersonalOfferPack();

			SCUserOfferStore offer = SCUserDetailsManager.Instance.GetPersonalOfferPack();
			Assert.Equal("personal_3", offer.GetOfferStoreID());
			Assert.True(offer.CanDisplay());
			Assert.Equal(1, SCUserDetailsManager.Instance.GetPersonalOfferPackCount());

			// Once it has run out, today's allowance is spent: no other offer comes.
			offer.SetDisplayStartTime(offer.GetDisplayStartTime() - 601);
			SCUserDetailsManager.Instance.SetCashCount(5);
			SCOfferManager.Instance.CheckAndGeneratePersonalOfferPack();
			Assert.Equal("personal_3", offer.GetOfferStoreID());
			Assert.False(offer.CanDisplay());
		}

		static void VipConfig()
		{
			SCVIPConfigManager.Instance().LoadFromJson(D(
				"vip_lvl_infs", L(D("lvl", 1L, "req_vip_pts", 0L, "bnft", D("iap_p", 10L)), D("lvl", 2L, "req_vip_pts", 100L, "bnft", D("iap_p", 20L))),
				"vip_dur_infs", L(D("iap_p", 1L, "d", 3600L), D("iap_p", 5L, "d", 7200L)),
				"vip_pnt_infs", L(D("iap_p", 1L, "p", 50L), D("iap_p", 5L, "p", 150L))));
		}

		// J35: a purchase's price gives VIP points and time, and the points raise the VIP level and its perks.
		[Fact]
		public void PurchaseGivesVipPointsTimeAndLevel()
		{
			Fresh();
			VipConfig();
			SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(5), SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(5));

			Assert.Equal(150, SCUserDetailsManager.Instance.GetVIPPoints());
			Assert.Equal(2, SCUserDetailsManager.Instance.GetVIPLevel());
			Assert.Equal(7200, SCUserDetailsManager.Instance.GetVIPDuration());
			Assert.True(SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra));
			Assert.Equal(20, SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra));
		}

		[Fact]
		public void VipTimeAddsUpWhileActiveAndItsPerksEndWithIt()
		{
			Fresh();
			VipConfig();
			SCVIPManager.Instance.AddVIPInfos(150, 7200);
			SCVIPManager.Instance.AddVIPInfos(50, 3600);
			Assert.Equal(10800, SCUserDetailsManager.Instance.GetVIPDuration());
			Assert.Equal(200, SCUserDetailsManager.Instance.GetVIPPoints());
			Assert.Equal(8, SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra), 40));
			Assert.Equal(1, SCVIPManager.Instance.GetMoneyBackValue(20, 2));
			Assert.Equal(0, SCVIPManager.Instance.GetMoneyBackValue(0, 40));

			SCUserDetailsManager.Instance.SetVIPStartTime(SCGameTimeManager.Instance().GetCurrentTime() - 10801);
			Assert.False(SCVIPManager.Instance.IsVIPTimeActive());
			Assert.False(SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra));
			Assert.Equal(2, SCUserDetailsManager.Instance.GetVIPLevel());
		}

		// A subscription of the player's save whose period the store no longer shows, so the game asks the server.
		static SCTelraRaManager Subscribed()
		{
			SCTelraRaConfigManager.Instance().InitFromJSON(D("ply_in_lxry", L(D("pck_id", "luxury_1", "pck_cst", "$4.99", "sub_dys", 30L, "fr_trl_dys", 3L))));
			SCTelraRaManager.DeleteInstance();
			IAPInterface.mProductFetchCompletionCallback = null;
			System.DateTime bought = System.DateTime.UtcNow.AddDays(-40);
			SCTelraRaManager.Instance().LoadFromJsonServer(D("ply_n_lxry", D("actv_pck_id", "luxury_1", "is_actv", true, "sbscr_pltfrm", 2L, "sbscr_state", 1L,
				"pck_pur_dt", bought.ToString("o"), "pck_expr_dt", bought.AddDays(30).ToString("o"))));
			return SCTelraRaManager.Instance();
		}

		// The server's subscription status reply, handed to the manager's reader as the network does.
		static void StatusReply(SCTelraRaManager inManager, Dictionary<string, object> inDetails)
		{
			typeof(SCTelraRaManager).GetMethod("SubscriptionStatusDidComplete", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(inManager,
				new object[] { D("message_type", 182L, "message_data", D("status", 301L, "transaction_details", inDetails)) });
		}

		[Fact]
		public void ServerStatusKeepsARenewedSubscriptionAndEndsACancelledOne()
		{
			Fresh();
			SCTelraRaManager luxury = Subscribed();
			StatusReply(luxury, D("product_id", Application.identifier + ".luxury_1", "auto_renew_status", true));
			Assert.True(luxury.IsSubscriptionActive());
			Assert.Equal("luxury_1", luxury.GetActivePackId());
			Assert.True(luxury.GetRemainingRenewalTime() > 0);

			StatusReply(luxury, D("product_id", Application.identifier + ".luxury_1", "notification_type", "CANCEL"));
			Assert.False(luxury.IsSubscriptionActive());

			luxury = Subscribed();
			StatusReply(luxury, D("product_id", Application.identifier + ".luxury_2", "auto_renew_status", true));
			Assert.False(luxury.IsSubscriptionActive());
		}

		// J36: with no ad to show, the rewarded video gives no reward and the TV is not offered.
		[Fact]
		public void RewardedVideoWithNoFillGivesNoReward()
		{
			Fresh("can_show_ad_mob_rewarded_video_ads", true, "should_show_super_sonic_video_ads", true,
				"ad_mob_rewarded_video_ad_count_per_day_for_non_payers", 3L, "super_sonic_ad_count_per_day_for_non_payers", 3L);
			SCAdMobManager.Instance.Initialize();
			CSuperSonicManager.Instance();
			SCVideoAdManager.Instance.LoadVideoAds();
			PlayerLoop.Run(3);

			Assert.False(SCVideoAdManager.Instance.CanShowVideoAdInTerrainTV());
			SCVideoAdManager.Instance.ShowVideoAdInTerrainTV();
			PlayerLoop.Run(3);
			Assert.False(SCUserDetailsManager.Instance.ShouldCreditRewardForVideoAds());
			Assert.Equal(0, SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay());
		}

		[Fact]
		public void NativeAdWithNoFillIsNotShownAndCapsResetOnANewDay()
		{
			Fresh("is_native_ad_enabled", true, "fb_native_ad_request_limit", 5L);
			SCAdConfigManager.Instance.LoadFromJson(D("fb_n_ads", L(D("id", 3L, "en", 1L, "anrd_p_id", "billboard", "cnt_pd", 2L, "cnt_ph", 1L))));
			SCNativeAdInfo billboard = SCAdConfigManager.Instance.GetNativeAdInfoWithId(3);
			SCUserNativeAdInfo seen = SCUserDetailsManager.Instance.GetUserNativeAdInfoWithId(3);

			SCAdManager.Instance.CacheFBInterstitial(billboard);
			PlayerLoop.Run(3);
			Assert.False(SCAdManager.Instance.ShowFBInterstitialWithPlacement(3));
			Assert.Equal(0, seen.GetCmpltdCntPerDay());

			// Yesterday's views used up the caps; today they count from zero again.
			double yesterday = SCGameTimeManager.Instance().GetCurrentTime() - 86400 * 2;
			seen.SetFBADRequestTime(yesterday);
			seen.SetFBADViewTime(yesterday);
			seen.SetCmpltdCntPerDay(2);
			seen.SetCmpltdCntPerHr(1);
			Assert.True(SCAdManager.Instance.CanShowFbInterstitial(billboard));
			Assert.Equal(0, seen.GetCmpltdCntPerDay());
		}

		[Fact]
		public void OfferWallWithNoServiceGivesNoReward()
		{
			Fresh("can_show_tapjoy_offer_wall", true);
			SCTapjoyHandler.Instance.SetOffersRewardAmount(0);
			CTapjoyManager.Instance();
			PlayerLoop.Run(3);

			CTapjoyManager.Instance().ShowOffers();
			CTapjoyManager.Instance().GetTapPoints();
			PlayerLoop.Run(3);

			Assert.Equal(0, SCTapjoyHandler.Instance.GetOffersRewardAmount());
			Assert.False(CTapjoyManager.Instance().IsVideoAdAvailable());
		}

		// The game's analytics hub is internal to the game's assembly.
		static object Analytics(string inMethod, params object[] inArgs)
		{
			return Call(Internal("SCEventManager"), inMethod, inArgs);
		}

		// J40: game actions become analytics events; those over the daily limit are summed until the next send.
		[Fact]
		public void AdInteractionsAreSummedWhileTheDailyLimitHoldsThemBack()
		{
			Fresh();
			SCEventConfigManager.Instance.LoadFromJson(D("lcl_evnt_infs", L(D("id", 12L, "lg", 1L, "lmt", 1L, "intvl", 1L))));
			SCUserEventInfo ads = SCUserDetailsManager.Instance.GetUserEventInfo(12);

			Analytics("SendAdInteractionsEvent", 7, 1);
			Assert.Equal(1, ads.GetCount());
			Assert.Empty(ads.GetAttributeValueInfos());

			Analytics("SendAdInteractionsEvent", 7, 1);
			Analytics("SendAdInteractionsEvent", 7, 2);
			Assert.Equal(3, ads.GetAttributeValue(7));

			Assert.True((bool)Analytics("SendAllPendingLocalyticsEvents", true));
			Assert.Empty(ads.GetAttributeValueInfos());
			Assert.Equal(2, ads.GetCount());
		}
	}
}
