using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StarChef;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Currencies and in-app purchases, offers and booster packs, VIP, ads and analytics.
	public class MonetizationTests
	{
		// A returning player of the level given, past the first tutorials and intros (from level 7, the cuisine intro of the
		// cheese toast), holding the star its level has given (the first at level 6), who has not paid yet.
		static string Returning(int inLevel)
		{
			return "{'completed_tuts':[10,30,114,117,130,135,141,142,143,144,145,146,211,212,213,9600],'objects':[],'u_details':{'level':" + inLevel
				+ ",'star':" + (inLevel >= 6 ? 1 : 0) + (inLevel >= 7 ? ",'cuisine_intro_shown_ids':[1]" : "") + ",'shw_admy_intro_dlg':false,'shw_wrksp_intro_dlg':false,'cash':10,'coins':500}}";
		}

		// The buy button of the store's pack at inIndex.
		static Button Buy(InAppPurchaseScene inStore, int inIndex)
		{
			return inStore.mInAppViewCellsArr[inIndex].mPurchaseButtonGO.GetComponent<Button>();
		}

		// A purchase through the store that the test pays (the store answers the game at the next frame), registered with
		// the server; the dialog that collects it.
		static InAppCollectDialog Pay(Button inBuy)
		{
			Click(inBuy, 0);
			Assert.True(PurchasingManager.CompletePendingPurchase());
			PlayerLoop.RunUntil(() => Open<InAppCollectDialog>(SceneHandler.SceneType.InAppCollectDialog) != null, 300);
			return Open<InAppCollectDialog>(SceneHandler.SceneType.InAppCollectDialog);
		}

		// The dialogs the game shows on its own a few seconds after the start (the offer, the booster pack, the sign-in
		// reminder), closed as the player closes them.
		static void ClosePopups(int inWait)
		{
			PlayerLoop.Run(inWait);
			for (int i = 0; i < 4; i++)
			{
				PlayerLoop.RunUntil(() => Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene) != null || Open<BoosterPackDialog>(15054) != null
					|| Open<GPGSorFacebookReminderDialog>(15189) != null, 60);
				InAppGeneralOfferScene offer = Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene);
				BoosterPackDialog booster = Open<BoosterPackDialog>(15054);
				GPGSorFacebookReminderDialog reminder = Open<GPGSorFacebookReminderDialog>(15189);
				if (offer != null) Click(offer.m_OfferScene.m_CloseControl.GetComponent<Button>(), 30);
				else if (booster != null) Click(booster.mCloseButton, 30);
				else if (reminder != null) Click(reminder.m_Reminder.m_CloseBtn.GetComponent<Button>(), 30);
			}
		}

		// The top menu's cash button opens the store with the packs of inapp_data. Unpaid, a pack's purchase ends in the
		// store's failure and credits nothing; paid, it is registered with the server, collected and shown in the top menu,
		// and the server's in-app tracking answers the total paid; the cash of a collected pack flies from its picture.
		[Fact]
		public void StoreCreditsACashPackOnlyWhenTheStorePays()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(1)))
				{
					TopMenu top = SceneHandler.Instance().mTopMenu;
					Click(top.mCashBtn, 30);
					InAppPurchaseScene store = Open<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene);
					Assert.Equal(new[] { "40", "250" }, store.mInAppViewCellsArr.Where(c => c.gameObject.activeSelf).Select(c => c.mPackCountText.text));

					Click(Buy(store, 0), 5);
					AlertView1 failure = UnityEngine.Object.FindObjectOfType<AlertView1>();
					Assert.Equal("IN_APP_FAIL_TITLE_ANDROID", failure.title);
					Assert.False(PurchasingManager.CompletePendingPurchase());
					Assert.Equal(10, SCUserDetailsManager.Instance.GetCashCount());
					Click(failure.m_Button.GetComponent<Button>());

					InAppCollectDialog collect = Pay(Buy(store, 1));
					Assert.Equal("+250", collect.mValueText2.text);
					Click(collect.mClaimButton, 60);
					Assert.Equal(260, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal("260", top.mCashText.text);
					Assert.Equal(4.99, SCUserDetailsManager.Instance.GetTotalCostOfAllInApp(), 2);

					// The next pack, bought as a VIP, comes with its share back; its cash flies from the pack's picture in the
					// dialog (raised by the VIP row) to the top menu.
					InAppCollectDialog again = Pay(Buy(store, 0));
					Vector2 picture = again.mItem2.transform.position;
					Click(again.mClaimButton, 0);
					Assert.Equal(picture, SceneHandler.Instance().transform.OfType<RectTransform>().Last(t => t.name == "cash").anchoredPosition);
					PlayerLoop.Run(60);
					Assert.Equal("304", top.mCashText.text);
				}
			});
		}

		// Goodies refill by one for each refill time that passed since the saved game, up to the level's limit, and the
		// top menu shows them against the limit.
		[Fact]
		public void GoodiesRefillForTheTimeAway()
		{
			NewProcess(_ =>
			{
				double away = (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds - 650;
				using (Boot(null, Returning(1).Replace("'coins':500", "'goodies':20,'goodies_start_time':" + away.ToString(System.Globalization.CultureInfo.InvariantCulture))))
				{
					Assert.Equal(22, SCUserDetailsManager.Instance.GetGoodiesCount());
					Assert.Equal("22/30", SceneHandler.Instance().mTopMenu.mGoodiesText.text);
				}
			});
		}

		// A few seconds after the start the game offers inapp_data's offer and booster pack. The offer, paid through the
		// store, credits its cash and coins; the booster pack, reopened from its HUD panel and bought with cash, runs for its
		// time, which its status dialog counts down.
		[Fact]
		public void OfferAndBoosterPackOfTheStartAreBoughtThroughTheStoreAndWithCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(1)))
				{
					PlayerLoop.RunUntil(() => Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene) != null, 300);
					InAppGeneralOfferScene offer = Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene);
					Assert.Equal("100", offer.m_OfferScene.m_CashPackText.text);
					Assert.Equal("5,000", offer.m_OfferScene.m_CoinPackText.text);
					Click(Pay(offer.m_OfferScene.m_BuyControl.GetComponent<Button>()).mClaimButton, 60);
					Assert.Equal(110, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(5500, SCUserDetailsManager.Instance.GetCoinsCount());

					UserInterfaceScene hud = SceneHandler.Instance().mUserInterfaceScene;
					Click(hud.mBoosterPackPanel.GetComponent<Button>(), 30);
					Click(Open<BoosterPackDialog>(15054).mBuyButton);
					Assert.Equal(105, SCUserDetailsManager.Instance.GetCashCount());
					Assert.True(SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().IsActive());
					Click(hud.mBoosterPackPanel.GetComponent<Button>(), 30);
					Assert.StartsWith("59m", Open<BoosterPackStatusDialog>(15055).mPackTimeText.text);
				}
			});
		}

		// A player of the VIP intro's level sees the intro for non-payers; a paid purchase adds the points of its price,
		// which raise the VIP level, and the VIP button opens the VIP scene with the level and the points to the next one.
		[Fact]
		public void PaidPurchaseRaisesTheVipLevelShownInTheVipScene()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(8)))
				{
					UserInterfaceScene hud = SceneHandler.Instance().mUserInterfaceScene;
					Click(hud.mVIPIntroDlgBtn, 30);
					VIPSystemIntroDialog intro = Open<VIPSystemIntroDialog>(SceneHandler.SceneType.RedesignVIPMemberDialog);
					Assert.True(intro.mNonPayerDescTexts.activeSelf);
					Click(intro.mOKButton, 30);

					Click(SceneHandler.Instance().mTopMenu.mCashBtn, 30);
					InAppPurchaseScene store = Open<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene);
					Click(Pay(Buy(store, 1)).mClaimButton, 60);
					Click(store.transform.Find("CloseButton").GetComponent<Button>(), 30);
					Assert.Equal(2, SCUserDetailsManager.Instance.GetVIPLevel());
					Assert.Equal(120, SCUserDetailsManager.Instance.GetVIPPoints());

					Click(hud.mVIPStatusButton, 30);
					VIPSystemScene vip = Open<VIPSystemScene>(50001);
					Assert.Equal("2", vip.mVIPTime_LevelTxt.text);
					Click(vip.mTabVIPCenter, 30);
					Assert.Equal("120/500", vip.mScrollRectContentView.transform.GetChild(1).GetComponent<VIPSystemItemScrollViewCell>().mPointsText.text);
				}
			});
		}

		// From its intro, the subscription's panel leads through the pack, its trial and its terms to the store: unpaid,
		// nothing is given; paid, the purchase's success is shown and the panel opens the active subscription.
		[Fact]
		public void SubscriptionIsGivenOnlyForAPaidPurchase()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(12)))
				{
					UserInterfaceScene hud = SceneHandler.Instance().mUserInterfaceScene;
					PlayerLoop.RunUntil(() => Open<TelraRaIntroDialog>(SceneHandler.SceneType.TelraRaIntroDialog) != null, 120);
					Click(Open<TelraRaIntroDialog>(SceneHandler.SceneType.TelraRaIntroDialog).mOkButton, 60);
					ClosePopups(150);
					TelraRaTermsAndConditionsDialog terms = null;
					for (int round = 0; round < 2; round++)
					{
						Click(hud.mPILStausBtn, 60);
						Click(Open<TelraRaInAppScene>(SceneHandler.SceneType.TelraRaInAppScene).mInAppListViews[0].mPurchaseButton, 60);
						Click(Open<TelraRaConfirmationDialog>(SceneHandler.SceneType.TelraRaConfirmationDialog).mStartTrialBtn, 60);
						terms = Open<TelraRaTermsAndConditionsDialog>(SceneHandler.SceneType.TelraRaTermsAndConditionsDialog);
						PlayerLoop.Run(120);
						terms.mScrollBar.value = 1;
						terms.mScrollBar.value = 0;
						if (round == 0)
						{
							Click(terms.mStartTrialBtn, 5);
							AlertView1 failure = UnityEngine.Object.FindObjectOfType<AlertView1>();
							Assert.Equal("IN_APP_FAIL_TITLE_ANDROID", failure.title);
							Assert.False(SCTelraRaManager.Instance().IsSubscriptionActive());
							Click(failure.m_Button.GetComponent<Button>());
							Click(terms.mCloseButton, 60);
							ClosePopups(0);
						}
					}
					Click(terms.mStartTrialBtn, 0);
					Assert.True(PurchasingManager.CompletePendingPurchase());
					PlayerLoop.RunUntil(() => Open<TelraRaPurchaseSuccessDialog>(SceneHandler.SceneType.TelraRaPurchaseSuccessDialog) != null, 300);
					Assert.True(SCTelraRaManager.Instance().IsSubscriptionActive());
					PlayerLoop.Run(120);
					Click(Open<TelraRaPurchaseSuccessDialog>(SceneHandler.SceneType.TelraRaPurchaseSuccessDialog).mOKButton, 60);
					ClosePopups(0);
					Click(hud.mPILStausBtn, 60);
					Assert.NotNull(Open<TelraRaActiveDialog>(SceneHandler.SceneType.TelraRaActiveDialog));
				}
			});
		}

		// A subscription of the saved game whose period has lapsed, and which the store no longer shows, is asked of the
		// server, which holds no purchase of it for this player: it ends.
		[Fact]
		public void LapsedSubscriptionTheServerDoesNotHoldEnds()
		{
			NewProcess(_ =>
			{
				string bought = DateTime.UtcNow.AddDays(-40).ToString("o"), ended = DateTime.UtcNow.AddDays(-10).ToString("o");
				using (Boot(null, Returning(12).Replace("'cash':10", "'has_made_subsc_inapp':true").TrimEnd('}') + "},'ply_n_lxry':{'actv_pck_id':'luxury_1',"
					+ "'is_actv':true,'sbscr_pltfrm':2,'sbscr_state':1,'pck_pur_dt':'" + bought + "','pck_expr_dt':'" + ended + "'}}"))
				{
					PlayerLoop.Run(30);
					Assert.False(SCTelraRaManager.Instance().IsSubscriptionActive());
					Assert.True(string.IsNullOrEmpty(SCTelraRaManager.Instance().GetActivePackId()));
				}
			});
		}

		// The ads the game asks for at the start (the rewarded video of the TV, the interstitial of the offer dialog)
		// have no fill: the TV is not put on the map, closing the offer shows no interstitial and no reward is given.
		[Fact]
		public void WithNoAdNoTvIsShownAndNoRewardGiven()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(1)))
				{
					PlayerLoop.RunUntil(() => Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene) != null, 300);
					Click(Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene).m_OfferScene.m_CloseControl.GetComponent<Button>(), 30);
					Assert.False(SCAdMobManager.Instance.IsInterstitialAdLoaded("iap_dialog_interstitial"));
					Assert.False(SCVideoAdManager.Instance.CanShowVideoAdInTerrainTV());
					Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10104));
					Assert.False(SCUserDetailsManager.Instance.ShouldCreditRewardForVideoAds());
					Assert.Equal(10, SCUserDetailsManager.Instance.GetCashCount());
				}
			});
		}

		// A player whose saved game shows the cross-promotion button (past its level) taps it: the promotion opens, and
		// its visit opens the promoted game's store page, closes and hides the button.
		[Fact]
		public void CrossPromotionButtonOpensThePromotedGamesStorePage()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(8).Replace("'cash':10", "'cash':10,'shw_remy_cross_promo_btn':true")))
				{
					UserInterfaceScene hud = SceneHandler.Instance().mUserInterfaceScene;
					Assert.True(hud.mRemyCrossPromoBtn.gameObject.activeInHierarchy);
					Click(hud.mRemyCrossPromoBtn, 30);
					RemyCrossPromotionDialog promotion = Open<RemyCrossPromotionDialog>((int)SceneHandler.SceneType.RemyCrossPromotionDialog);
					Assert.Equal(SCGameVariablesConfigManager.Instance().GetRemyPlayStoreLink(), OpenedUrl(() => Click(promotion.mDownLoadNowBtn, 30)));
					Assert.Null(Open<RemyCrossPromotionDialog>((int)SceneHandler.SceneType.RemyCrossPromotionDialog));
					Assert.False(hud.mRemyCrossPromoBtn.gameObject.activeInHierarchy);
				}
			});
		}

		// A purchase whose receipt the store did not sign is refused by the server: nothing is credited.
		[Fact]
		public void PurchaseWithAForgedReceiptIsRefused()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(1)))
				{
					IStoreController store = (IStoreController)typeof(IAPInterface).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
					Product pack = store.products.WithID(Application.identifier + ".cash_pack_1");
					string purchase = MiniJSON.Json.Serialize(D("orderId", "GPA.1", "packageName", Application.identifier, "productId", pack.definition.id, "purchaseState", 0L));
					typeof(Product).GetProperty("receipt").SetValue(pack, MiniJSON.Json.Serialize(D("Store", "GooglePlay", "TransactionID", "1",
						"Payload", MiniJSON.Json.Serialize(D("json", purchase, "signature", Convert.ToBase64String(new byte[256]))))));
					IAPInterface.SharedInstance().ProcessPurchase((PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { pack }, null));
					PlayerLoop.Run(30);

					Assert.Equal(0, SCUserDetailsManager.Instance.GetInAppPurchasedCash());
					Assert.False(SCUserDetailsManager.Instance.HasMadeInApp());
				}
			});
		}

		// The rules below run on the managers alone, with their small inputs: a fresh player with the game variables given.
		static void Fresh(params object[] inVariables)
		{
			PlayerLoop.Reset();
			SCGameVariablesConfigManager.Instance().InitFromJSON(D(inVariables));
			SCUserDetailsManager.Instance.DeleteInstance();
		}

		// On the sixth day in a row the daily login's mystery bonus is a booster pack: its tap starts the pack, which
		// BoosterPackCollectDialog shows with its boost.
		[Fact]
		public void DailyLoginMysteryBoosterPackIsCollected()
		{
			NewProcess(_ =>
			{
				double yesterday = (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds - 24 * 3600;
				using (Boot(null, Returning(2).Replace("'coins':500", "'coins':500,'dly_bonus_login_time':" + yesterday + ",'dly_bonus_conse_login_cnt':5,'dly_bonus_credited':1")))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdDailyLogin).First());
					DailyLoginBonusScene bonus = Open<DailyLoginBonusScene>(15051);
					Click(bonus.m_BonusPanel4, 30);
					BoosterPackCollectDialog collect = Open<BoosterPackCollectDialog>(15068);
					Assert.Equal("50%", collect.mBoostPercentText.text);
					Assert.True(SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().IsActive());
					Assert.True(SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime));
				}
			});
		}

		// A player short of goodies buying cheese in the dairy store gets OutOfGoodiesDialog, which offers the missing
		// goodies for cash; paying (tapped twice, to confirm) buys the cheese with them.
		[Fact]
		public void TooFewGoodiesForAnIngredientOpenOutOfGoodies()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(1).Replace("'coins':500", "'coins':500,'goodies':1")))
				{
					CloseOfferAndBoosterPack();
					Input.multiTouchEnabled = false;
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(9400).Single(), 30);
					Input.multiTouchEnabled = true;
					Click(Open<IngredientsScene>(SceneHandler.SceneType.IngredientsScene).mCoinButton, 30);
					OutOfGoodiesDialog dialog = Open<OutOfGoodiesDialog>(28001);
					Assert.Equal("1", dialog.mReqItemCount.text);
					Assert.Equal(0, SCGameStateManager.Instance.GetAvailableCount(5351));
					Click(dialog.mInstantButton);
					Click(dialog.mInstantButton, 30);
					Assert.Equal(1, SCGameStateManager.Instance.GetAvailableCount(5351));
					Assert.Equal(0, SCUserDetailsManager.Instance.GetGoodiesCount());
					Assert.Equal(9, SCUserDetailsManager.Instance.GetCashCount());
				}
			});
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

		// VIP time adds up while it runs; the perk of the level (a share of a purchase back) ends with it, the level stays.
		[Fact]
		public void VipTimeAddsUpWhileActiveAndItsPerksEndWithIt()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Returning(1)))
				{
					SCVIPManager.Instance.AddVIPInfos(120, 259200);
					SCVIPManager.Instance.AddVIPInfos(20, 86400);
					Assert.Equal(345600, SCUserDetailsManager.Instance.GetVIPDuration());
					Assert.Equal(140, SCUserDetailsManager.Instance.GetVIPPoints());
					Assert.Equal(4, SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra), 40));
					Assert.Equal(1, SCVIPManager.Instance.GetMoneyBackValue(20, 2));
					Assert.Equal(0, SCVIPManager.Instance.GetMoneyBackValue(0, 40));

					SCUserDetailsManager.Instance.SetVIPStartTime(SCGameTimeManager.Instance().GetCurrentTime() - 345601);
					Assert.False(SCVIPManager.Instance.IsVIPTimeActive());
					Assert.False(SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra));
					Assert.Equal(2, SCUserDetailsManager.Instance.GetVIPLevel());
				}
			});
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

		// The game's analytics hub is internal to the game's assembly.
		static object Analytics(string inMethod, params object[] inArgs)
		{
			return Call(Internal("SCEventManager"), inMethod, inArgs);
		}

		// Game actions become analytics events; those over the daily limit are summed until the next send.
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
