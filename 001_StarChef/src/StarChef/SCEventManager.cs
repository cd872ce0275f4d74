using System;
using System.Collections.Generic;
using UnityEngine;
namespace StarChef
{
	/// <summary>
	/// Analytics hub for the game. Every public method here turns a game action into events for
	/// Singular, Localytics, the SegTar services or the Facebook SDK. Nothing here changes game
	/// state except the bookkeeping it keeps in SCUserDetailsManager and PlayerPrefs.
	/// </summary>
	internal class SCEventManager
	{
		/// <summary>
		/// The instance is created eagerly when the type is first touched, so there is exactly one
		/// per app domain. The private constructor stops any other instance being made.
		/// </summary>
		private static readonly SCEventManager instance = new SCEventManager();
		/// <summary>
		/// This holds the object name of the pending instant-cash bypass. SetBypassGlobalVariables
		/// stores it and SendBypassWithCashEvents reads it and then clears it.
		/// </summary>
		private string m_InstantBypassObject;
		/// <summary>
		/// This holds the category of the pending bypass. Zero means none is pending, and no case
		/// in SendBypassWithCashEvents matches zero.
		/// </summary>
		private int m_InstantBypassType;
		private SCEventManager()
		{
			this.m_InstantBypassObject = string.Empty;
			this.m_InstantBypassType = 0;
		}
		public static SCEventManager Instance
		{
			get
			{
				return SCEventManager.instance;
			}
		}
		~SCEventManager()
		{
		}
		public void SendEvent(string eventName, string eventPayLoad)
		{
		}
		/// <summary>
		/// Reports a tutorial step to Singular and, if Localytics event 2 is enabled and allowed to
		/// log, also to Localytics as a single key/value pair.
		/// </summary>
		public void SendTutorialEvent(string eventName, string eventPayLoad)
		{
			SingularSDK.Event(eventName);
			// This records the raw step name as the last event triggered. SendInAppEvents later
			// appends that name to the Payer_States payload.
			SCUserDetailsManager.Instance.SetLastEventTriggered(eventName);

			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(2);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				// The event name must contain a '.'. If it has none, IndexOf returns -1 and
				// Substring(0, -1) throws ArgumentOutOfRangeException.
				int num = eventName.IndexOf('.');
				string key = eventName.Substring(0, num);
				// The name is split at the first dot only. For example, "Tutorial.Step.3" gives
				// key "Tutorial" and value "Step.3".
				string value = eventName.Substring(key.Length + 1, eventName.Length - key.Length - 1);
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add(key, value);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), dictionary);
			}
		}
		/// <summary>
		/// Sends the bare event to Singular and also records it as the last event triggered, so a
		/// later purchase payload can reference it.
		/// </summary>
		public void SendApsalarEvent(string eventName, string eventPayLoad)
		{
			SingularSDK.Event(eventName);
			SCUserDetailsManager.Instance.SetLastEventTriggered(eventName);
		}
		/// <summary>
		/// Reports a store purchase. Singular gets a per-pack breakdown, a running "Payer_States"
		/// entry with a player snapshot, and SegTar an in-app event. The purchase counter is
		/// advanced on every call, whether or not purchaseSuccess is true.
		/// </summary>
		public void SendInAppEvents(string packName, string boxName, uint packType, uint boughtCount, double cost, double localCost, string localCurrency, bool purchaseSuccess, string packID, uint offerPackType, bool firstIAP)
		{
			// Spaces become underscores so the name is a single token in the Singular payload. For
			// example, "Big Pack" becomes "Big_Pack".
			string text = packName.Replace(" ", "_");

			// The level is narrowed from uint to int so it can be formatted with %d. "level_%03d"
			// pads it to three digits, so level 7 becomes "level_007".
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			// Pack types 1 and 2 share one breakdown keyed by offerPackType. Type 3 is reported
			// only when the purchase succeeded. Any other pack type skips this block but still
			// reaches Payer_States below.
			switch (packType)
			{
			case 1u:
			case 2u:
				// Offer types 0 and 1 go under "IAP_Purchases" and offer types 2 and 3 go under
				// "IAP_Offer". The suffix tells them apart inside each event. Any other offer type
				// sends nothing here.
				switch (offerPackType)
				{
				case 0u:
					SingularSDK.Event("IAP_Purchases", new object[]
					{
						Neuron.CUtilities.CStringWithFormat("%s_Normal", new object[]
						{
							packID
						}),
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					break;
				case 1u:
					SingularSDK.Event("IAP_Purchases", new object[]
					{
						Neuron.CUtilities.CStringWithFormat("%s_Starter", new object[]
						{
							packID
						}),
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					break;
				case 2u:
					SingularSDK.Event("IAP_Offer", new object[]
					{
						Neuron.CUtilities.CStringWithFormat("%s_Offer", new object[]
						{
							packID
						}),
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					break;
				case 3u:
					SingularSDK.Event("IAP_Offer", new object[]
					{
						Neuron.CUtilities.CStringWithFormat("%s_Booster", new object[]
						{
							packID
						}),
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					break;
				}
				break;
			case 3u:
				if (purchaseSuccess)
				{
					SingularSDK.Event(SCEventNames.INAPP_TRADE_GOODIES_PACK_PURCHASE_SUCCESS_APSALAR, new object[]
					{
						"goodies_pack_name",
						text
					});
				}
				break;
			}
			if (purchaseSuccess)
			{
				SCEventInfo sCEventInfo = null;
				sCEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(11);
			}
			// The current purchase number is read before the snapshot is built, so the first
			// purchase is reported as "Purchase_000". The value is written back as one higher
			// below.
			int num = SCUserDetailsManager.Instance.GetInAppPurchaseNumber();
			int daysSinceLastInappPurchase = SCUserDetailsManager.Instance.GetDaysSinceLastInappPurchase();
			int daysSinceInstall = SCUserDetailsManager.Instance.GetDaysSinceInstall();
			string lastEventTriggered = SCUserDetailsManager.Instance.GetLastEventTriggered();
			int cashCount = SCUserDetailsManager.Instance.GetCashCount();
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			// Snapshot payload with fields in a fixed order: name, whole cost, level, days since
			// install, days since last purchase, coins, cash, last event. For example, pack "Gold"
			// at 4.99 on level 12 gives "Gold_4_12_...". The (int) cast truncates the cost, so
			// 4.99 becomes 4.
			string text2 = Neuron.CUtilities.CStringWithFormat("%s_%d_%d_%d_%d_%d_%d_%s", new object[]
			{
				packName,
				(int)cost,
				currentLevelNumber,
				daysSinceInstall,
				daysSinceLastInappPurchase,
				coinsCount,
				cashCount,
				lastEventTriggered
			});
			// %03d pads the counter to three digits, so purchase number 5 is sent as
			// "Purchase_005". Counts of 1000 and above simply grow wider.
			string eventName = Neuron.CUtilities.CStringWithFormat("Purchase_%03d", new object[]
			{
				num
			});
			SingularSDK.Event("Payer_States", eventName, text2);

			// The increment happens after the event is sent, so each call consumes exactly one
			// number, including failed purchases.
			SCUserDetailsManager.Instance.SetInAppPurchaseNumber(num + 1);
			// SegTar in-app events are sent only when the SegTar switch is on and the purchase
			// succeeded.
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && purchaseSuccess)
			{
				SegTar.STEInAppEvent sTEInAppEvent = new SegTar.STEInAppEvent();
				string text3 = string.Empty;
				string text4 = string.Empty;
				// The product ID is only filled when packID already contains the bundle
				// identifier. In that case the bundle prefix is added and then cut off again at
				// its first match, which leaves text4 equal to packID. When packID does not
				// contain it, text4 stays empty.
				if (packID.Contains(SCUtilities.GetBundleIdentifier()))
				{
					text3 = SCUtilities.GetBundleIdentifier() + "." + packID;
				}
				string bundleIdentifier = SCUtilities.GetBundleIdentifier();
				if (text3.IndexOf(bundleIdentifier) != -1)
				{
					text4 = text3.Substring(bundleIdentifier.Length + 1);
				}
				// Only pack types 1 and 2 produce a SegTar event. Each offer type maps to its own
				// event name, and the currency is always reported as "USD" with a quantity of 1.
				switch (packType)
				{
				case 1u:
				case 2u:
					switch (offerPackType)
					{
					case 0u:
						sTEInAppEvent.eventName = "Normal_Pack_Purchased";
						sTEInAppEvent.productName = packName;
						sTEInAppEvent.currencyCode = "USD";
						sTEInAppEvent.productID = text4;
						sTEInAppEvent.productQuanity = 1;
						sTEInAppEvent.productCost = cost;

						SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);

						break;
					case 1u:
						sTEInAppEvent.eventName = "Starter_Pack_Purchased";
						sTEInAppEvent.productName = packName;
						sTEInAppEvent.currencyCode = "USD";
						sTEInAppEvent.productID = text4;
						sTEInAppEvent.productQuanity = 1;
						sTEInAppEvent.productCost = cost;

						SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);

						break;
					case 2u:
						sTEInAppEvent.eventName = "Offer_Pack_Purchased";
						sTEInAppEvent.productName = packName;
						sTEInAppEvent.currencyCode = "USD";
						sTEInAppEvent.productID = text4;
						sTEInAppEvent.productQuanity = 1;
						sTEInAppEvent.productCost = cost;

						SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);

						break;
					case 3u:
						// A "_Ext" suffix is added when boughtCount is above zero, which separates
						// repeat booster buys from the first one.
						sTEInAppEvent.eventName = "Booster_Pack_Purchased" + ((boughtCount <= 0u) ? string.Empty : "_Ext");
						sTEInAppEvent.productName = packName;
						sTEInAppEvent.currencyCode = "USD";
						sTEInAppEvent.productID = text4;
						sTEInAppEvent.productQuanity = 1;
						sTEInAppEvent.productCost = cost;

						SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);

						break;
					}
					break;
				}
			}
		}
		/// <summary>
		/// Reports a subscription purchase to Singular on every call. SegTar is reported only on
		/// success, with the SegTar switch on, and only when the luxury manager says a free trial
		/// was used for the derived product ID.
		/// </summary>
		public void SendSubscrpitionInAppEvents(string packName, string boxName, uint packType, uint boughtCount, double cost, double localCost, string localCurrency, bool purchaseSuccess, string packID, bool firstIAP)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("IAP_Subscription", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("%s_Subscription", new object[]
				{
					packID
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			if (purchaseSuccess)
			{
				SCEventInfo sCEventInfo = null;
				sCEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(11);
			}
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && purchaseSuccess)
			{
				string text = string.Empty;
				string text2 = string.Empty;
				// This derives the product ID the same way SendInAppEvents does: it equals packID
				// when packID contains the bundle identifier, and is empty otherwise. An empty ID
				// is what gets passed to the free-trial check in that case.
				if (packID.Contains(SCUtilities.GetBundleIdentifier()))
				{
					text = SCUtilities.GetBundleIdentifier() + "." + packID;
				}
				string bundleIdentifier = SCUtilities.GetBundleIdentifier();
				if (text.IndexOf(bundleIdentifier) != -1)
				{
					text2 = text.Substring(bundleIdentifier.Length + 1);
				}
				if (SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(text2))
				{
					SegTar.STEInAppEvent sTEInAppEvent = new SegTar.STEInAppEvent();
					sTEInAppEvent.eventName = "Subscrpition_Pack_Purchased";
					sTEInAppEvent.productName = packName;
					sTEInAppEvent.currencyCode = "USD";
					sTEInAppEvent.productID = text2;
					sTEInAppEvent.productQuanity = 1;
					sTEInAppEvent.productCost = cost;

					SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);
				}
			}
		}
		public void SendInAppStoreEnterEvent(bool entered)
		{
			if (entered)
			{
			}
		}
		public void SendInAppStorePackTappedEvent(int packType, string packName)
		{
			string text = packName.Replace(" ", "_");

			string text2 = string.Empty;
		}
		/// <summary>
		/// Store purchase outcome. Successes and cancellations are told apart by purchase_success.
		/// Only pack types 1 (cash store) and 2 (coin store) are reported, and other types send
		/// nothing.
		/// </summary>
		public void SendInAppStorePackPurchasedEvent(int packType, string packName, double packCost, bool purchase_success)
		{
			string text = packName.Replace(" ", "_");

			string text2 = string.Empty;
			string text3 = string.Empty;
			if (purchase_success)
			{
				if (packType == 1)
				{
					SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_SUCCESS_APSALAR, new object[]
					{
						"cash_store",
						text
					});
				}
				else if (packType == 2)
				{
					SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_SUCCESS_APSALAR, new object[]
					{
						"coin_store",
						text
					});
				}
			}
			else if (packType == 1)
			{
				// A cancellation is also forwarded to SegTar, and that happens before the Singular
				// event.
				this.SendPackPurchaseCancelledEvent(packType, packCost, text);
				SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_CANCELLED_APSALAR, new object[]
				{
					"cash_store",
					text
				});
			}
			else if (packType == 2)
			{
				this.SendPackPurchaseCancelledEvent(packType, packCost, text);
				SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_CANCELLED_APSALAR, new object[]
				{
					"coin_store",
					text
				});
			}
		}
		/// <summary>
		/// Reports a purchase together with the balance held before it. Types 3 and 6 also carry
		/// the cash balance given in the optional last argument, and unknown types send nothing.
		/// </summary>
		public void SendIndividualInAppEvents(int packType, int packNum, int currencyBeforeInApp, int cash_before_goodie_purchase = 0)
		{
			switch (packType)
			{
			case 1:
			{
				// The pack number is passed as a format argument alongside a "{0}" placeholder, so
				// the resulting name depends on how CStringWithFormat treats that placeholder.
				string text = Neuron.CUtilities.CStringWithFormat("Cash_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				SingularSDK.Event(text, new object[]
				{
					"level_purchased",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					"cash_before_purchase",
					currencyBeforeInApp
				});
				break;
			}
			case 2:
			{
				string text = Neuron.CUtilities.CStringWithFormat("Coin_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				SingularSDK.Event(text, new object[]
				{
					"level_purchased",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					"coin_before_purchase",
					currencyBeforeInApp
				});
				break;
			}
			case 3:
			{
				string text = Neuron.CUtilities.CStringWithFormat("Goodie_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				SingularSDK.Event(text, new object[]
				{
					"level_purchased",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					"goodie_before_purchase",
					currencyBeforeInApp,
					"cash_before_goodie_purchase",
					cash_before_goodie_purchase
				});
				break;
			}
			case 5:
			{
				string text = "Personal_pack.purchsed";
				SingularSDK.Event(text, new object[]
				{
					"level_purchased",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					"cash_before_purchase",
					currencyBeforeInApp
				});
				break;
			}
			case 6:
			{
				string text = Neuron.CUtilities.CStringWithFormat("ChefHats_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				SingularSDK.Event(text, new object[]
				{
					"level_purchased",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					"chef_hats_before_purchase",
					currencyBeforeInApp,
					"cash_before_chef_hats_purchase",
					cash_before_goodie_purchase
				});
				break;
			}
			}
		}
		/// <summary>
		/// On success it sends the level and duration. On close it sends only the cleaned pack
		/// name.
		/// </summary>
		public void SendStarterPackPurchaseEvents(string packName, double duration, bool purchase_success)
		{
			string text = packName.Replace(" ", "_");

			string text2 = string.Empty;
			string text3 = string.Empty;
			if (purchase_success)
			{
				SingularSDK.Event(SCEventNames.STARTER_PACK_PURCHASED_APSALAR, new object[]
				{
					"level_purchased",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					"purchased_duration",
					duration
				});
			}
			else
			{
				SingularSDK.Event(SCEventNames.STARTER_PACK_CLOSED_APSALAR, new object[]
				{
					"pack_name",
					text
				});
			}
		}
		public void SendOfferPackPurchasedEvent(string packName)
		{
			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			// The level is appended without padding. For example, "Chef Pack" on level 9 gives
			// "Chef Pack_lvl9".
			string text = Neuron.CUtilities.CStringWithFormat("%s_lvl%d", new object[]
			{
				packName,
				(int)currentLevelNumber
			});
			SingularSDK.Event(SCEventNames.OFFER_PACK_PURCHASED_APSALAR, new object[]
			{
				"offer_packs",
				text,
				null
			});
		}
		/// <summary>
		/// Marks the first purchase in Singular and in SegTar. SegTar sends it as a one-time event.
		/// </summary>
		public void SendFirstPurchaseEvent()
		{
			SingularSDK.Event("FirstPurchase");
			this.SendGrowFirstPurchaseEvent();
		}
		/// <summary>
		/// Only goodies spending is reported. Cash and coins return early without sending anything.
		/// </summary>
		public void SendVirtualItemPurchaseEvent(string virtualItem, string virtualCurrency, int cost, int quantity)
		{
			string text = virtualItem.Replace(" ", "_");
			// The total spent is cost times quantity in int arithmetic, so very large products
			// wrap around.
			int num = cost * quantity;
			if (string.Compare(SCEventNames.VIRTUAL_CURRENCY_CASH, virtualCurrency) == 0)
			{
				return;
			}
			if (string.Compare(SCEventNames.VIRTUAL_CURRENCY_COINS, virtualCurrency) == 0)
			{
				return;
			}
			if (string.Compare(SCEventNames.VIRTUAL_CURRENCY_GOODIES, virtualCurrency) == 0)
			{
				string eventPayLoad = string.Empty;
				// Buckets are closed at the upper bound. A total of 5 goes to "0_5", 6 goes to
				// "6_10", and zero or negative totals also land in "0_5".
				if (num <= 5)
				{
					eventPayLoad = "0_5";
				}
				else if (num <= 10)
				{
					eventPayLoad = "6_10";
				}
				else if (num <= 20)
				{
					eventPayLoad = "11_20";
				}
				else if (num <= 30)
				{
					eventPayLoad = "21_30";
				}
				else if (num <= 40)
				{
					eventPayLoad = "31_40";
				}
				else if (num <= 50)
				{
					eventPayLoad = "41_50";
				}
				else if (num <= 75)
				{
					eventPayLoad = "51_75";
				}
				else if (num <= 100)
				{
					eventPayLoad = "76_100";
				}
				else if (num <= 150)
				{
					eventPayLoad = "101_150";
				}
				else if (num <= 200)
				{
					eventPayLoad = "151_200";
				}
				else if (num <= 300)
				{
					eventPayLoad = "201_300";
				}
				else if (num <= 500)
				{
					eventPayLoad = "301_500";
				}
				else if (num <= 1000)
				{
					eventPayLoad = "501_1000";
				}
				else
				{
					eventPayLoad = "Greater_than_1000";
				}
				SingularSDK.Event("Goodies.Sink.New", new object[]
				{
					text,
					eventPayLoad
				});

				// Every goodies spend also counts as a "Goodies_Consumed" fun nugget.
				this.SendFunNuggetsEvent(15, 0, 0);
			}
		}
		/// <summary>
		/// Reports a soft-currency item purchase by category. Some categories check whether a sale
		/// was running for entityID. A value of -1 means no entity and always takes the non-sale
		/// path.
		/// </summary>
		public void SendSimplePurchaseEvent(int type, string purchsedName, int entityID = -1)
		{
			purchsedName = purchsedName.Replace(" ", "_");

			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (type)
			{
			case 1:
				// The sale path needs a real entity ID, at least one appliance offer, and an offer
				// for that ID. It returns right after the sale events, so it skips the fun nugget
				// and the last-event update.
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"Appliances",
						purchsedName
					});
					// The item name comes first and the padded level second. The backyard case
					// below reverses that order.
					SingularSDK.Event("LevelvsAppliances_SALE", new object[]
					{
						purchsedName,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					break;
				}
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Appliances",
					purchsedName
				});
				SingularSDK.Event("LevelvsAppliances", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				// The last-event marker is recorded only on the non-sale path.
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_Appliances");
                SendFunNuggetsEvent(1, 0, 0);
				break;
			case 2:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Staff",
					purchsedName
				});
				SingularSDK.Event("LevelvsStaff", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SendFunNuggetsEvent(3, 0, 0);

				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_Staff");
				break;
			case 3:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Backyard_seed",
					purchsedName
				});
				SingularSDK.Event("LevelvsBackyardHarvest", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					}),
					purchsedName
				});
				SendFunNuggetsEvent(12, 0, 0);

				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_backyardseed");
				break;
			case 4:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Table",
					purchsedName
				});
				SingularSDK.Event("LevelvsTables", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SendFunNuggetsEvent(4, 0, 0);


				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_Table");
				break;
			case 5:
				// The decor categories also ask the appliance-offer checks whether a sale applies
				// to them.
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"Rest.Wall.Decor",
						purchsedName
					});
					SingularSDK.Event("LevelvsRest.Wall.Decors_SALE", new object[]
					{
						purchsedName,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					break;
				}
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Rest.Wall.Decor",
					purchsedName
				});
				SingularSDK.Event("LevelvsRest.Wall.Decors", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SendFunNuggetsEvent(7, 0, 0);

				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_RestWallDecor");
				break;
			case 6:
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"Rest.Floor.Decor",
						purchsedName
					});
					SingularSDK.Event("LevelvsRest.Floor.Decors_SALE", new object[]
					{
						purchsedName,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					break;
				}
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Rest.Floor.Decor",
					purchsedName
				});
				SingularSDK.Event("LevelvsRest.Floor.Decors", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SendFunNuggetsEvent(7, 0, 0);

				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_RestFloorDecor");
				break;
			case 7:
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"Kitchen.Wall.Decor",
						purchsedName
					});
					SingularSDK.Event("LevelvsKitchen.Wall.Decor_SALE", new object[]
					{
						purchsedName,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				else
				{
					SingularSDK.Event("Virtual.Item.Purchased", new object[]
					{
						"Kitchen.Wall.Decor",
						purchsedName
					});
					SingularSDK.Event("LevelvsKitchen.Wall.Decor", new object[]
					{
						purchsedName,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_kitchenwallDecor");
					SendFunNuggetsEvent(6, 0, 0);
				}

				break;
			// In case 8 the sale events are not followed by a break, so on a sale both the sale
			// and non-sale events are sent, plus the nugget.
			case 8:
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"Kitchen.Floor.Decor",
						purchsedName
					});
					SingularSDK.Event("LevelvsKitchen.Floor.Decor_SALE", new object[]
					{
						purchsedName,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Kitchen.Floor.Decor",
					purchsedName
				});
				SingularSDK.Event("LevelvsKitchen.Floor.Decor", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_kitchenfloorDecor");
                SendFunNuggetsEvent(6, 0, 0);
				break;
			case 9:
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"Backyard.Decor",
						purchsedName
					});
				}
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Backyard.Decor",
					purchsedName
				});
                SendFunNuggetsEvent(5, 0, 0);
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_backyardDecor");
				break;
			case 10:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Terrain.plot",
					purchsedName
				});
				SingularSDK.Event("LevelvsTerrain.plot", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
                SendFunNuggetsEvent(2, 0, 0);
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_terrainplot");
				break;
			case 11:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Backyard.farm_soil",
					purchsedName
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_farmsoil");
				break;
			case 12:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Goodies",
					purchsedName
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_goodies");
				break;
			case 13:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Ingrediants",
					purchsedName
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_ingrediant");
				SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
				break;
			case 14:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"Special Objects",
					purchsedName
				});
				SingularSDK.Event("LevelvsUtilities", new object[]
				{
					purchsedName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});


				SendFunNuggetsEvent(24, 0, 0);
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_spObjects");
				break;
			case 15:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"GardenTable",
					purchsedName
				});
				// Garden items reuse the restaurant event names. A "gd_" prefix on the item name
				// keeps them apart.
				SingularSDK.Event("LevelvsTables", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("gd_%s", new object[]
					{
						purchsedName
					}),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
                SendFunNuggetsEvent(4, 0, 0);
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_gardentable");
				break;
			case 16:
				// Garden decor behaves the same way as case 8. The sale events are added on top of
				// the regular ones.
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"GardenRest.Wall.Decor",
						purchsedName
					});
					SingularSDK.Event("LevelvsRest.Wall.Decors_SALE", new object[]
					{
						Neuron.CUtilities.CStringWithFormat("gd_%s", new object[]
						{
							purchsedName
						}),
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"GardenRest.Wall.Decor",
					purchsedName
				});
				SingularSDK.Event("LevelvsRest.Wall.Decors", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("gd_%s", new object[]
					{
						purchsedName
					}),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
                SendFunNuggetsEvent(8, 0, 0);

				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_gardenwall");
				break;
			case 17:
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"GardenRest.Floor.Decor",
						purchsedName
					});
					SingularSDK.Event("LevelvsRest.Floor.Decors_SALE", new object[]
					{
						Neuron.CUtilities.CStringWithFormat("gd_%s", new object[]
						{
							purchsedName
						}),
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"GardenRest.Floor.Decor",
					purchsedName
				});
				SingularSDK.Event("LevelvsRest.Floor.Decors", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("gd_%s", new object[]
					{
						purchsedName
					}),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
                SendFunNuggetsEvent(8, 0, 0);
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_gardenfloor");
				break;
			case 18:
				SingularSDK.Event("Virtual.Item.Purchased", new object[]
				{
					"ChefHats",
					purchsedName
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_chefhat");
				break;
			}
		}
		/// <summary>
		/// Only one outcome is reported per call. giftSent takes priority over giftRecieved, and
		/// with both false only the last-event marker is updated.
		/// </summary>
		public void SendSocialGiftSentRecievedEvents(bool giftSent = false, bool giftRecieved = false, bool isBot = false)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Social_interations");
			if (giftSent)
			{
				if (isBot)
				{
					SingularSDK.Event("Social_interations", new object[]
					{
						"Bot",
						"Gift_Sent_to_bot"
					});
				}
				else
				{
					SingularSDK.Event("Social_interations", new object[]
					{
						"Friend",
						"Gift_Sent_to_friend"
					});
				}
			}
			else if (giftRecieved)
			{
				if (isBot)
				{
					SingularSDK.Event("Social_interations", new object[]
					{
						"Bot",
						"Gift_recv_by_bot"
					});
				}
				else
				{
					SingularSDK.Event("Social_interations", new object[]
					{
						"Friend",
						"Gift_recv_by_friend"
					});
				}
			}
		}
		/// <summary>
		/// Reports nothing when the friend count is zero or negative.
		/// </summary>
		public void SendSocialAddFriendEvent(int friendCount)
		{
			if (friendCount > 0)
			{

				SingularSDK.Event("Social_interations", new object[]
				{
					"Friend",
					"Added_friend",
					"Friend_count",
					friendCount
				});
			}
		}
		public void SendGameCenterFriedsAddedEvent(int friendCount)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("GameCenterFriends");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("GameCenterFriends", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				friendCount
			});
		}
		public void SendSocialAskedFriendEvent(bool isBot)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Social_interations");
			if (isBot)
			{
				SingularSDK.Event("Social_interations", new object[]
				{
					"Bot",
					"Asked_goodie"
				});
			}
			else
			{
				SingularSDK.Event("Social_interations", new object[]
				{
					"Friend",
					"Asked_friend"
				});
			}
		}
		/// <summary>
		/// Help types 1 and 2 send the entity name as it is. Type 3 prefixes it with "Cat_". Each
		/// type also adds one to its own Localytics attribute (1 to 3) under event 4.
		/// </summary>
		public void SendSocialRequestForHelpEvent(int helpType, string entityName)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SCUserDetailsManager.Instance.SetLastEventTriggered("Social_Request_help");
			switch (helpType)
			{
			case 1:
				SingularSDK.Event("Social_Request_help", new object[]
				{
					entityName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				this.SendLocalyticsEventWithAttribute(4, 1, 1);
				break;
			case 2:
				SingularSDK.Event("Social_Request_help", new object[]
				{
					entityName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				this.SendLocalyticsEventWithAttribute(4, 2, 1);
				break;
			case 3:
				SingularSDK.Event("Social_Request_help", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("Cat_%s", new object[]
					{
						entityName
					}),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				this.SendLocalyticsEventWithAttribute(4, 3, 1);
				break;
			}

			// The social activity is tracked even for unknown help types.
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		/// <summary>
		/// This mirrors the request-for-help method, using Localytics attributes 4 to 6. The
		/// helped-friend nugget is sent before the type check, so it is counted for every type.
		/// </summary>
		public void SendSocialHelpedFriendEvent(int helpType, string entityName)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SCUserDetailsManager.Instance.SetLastEventTriggered("Social_Helped_request");
            SendFunNuggetsEvent(20, 0, 0);
			switch (helpType)
			{
			case 1:
				SingularSDK.Event("Social_Helped_request", new object[]
				{
					entityName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				this.SendLocalyticsEventWithAttribute(4, 4, 1);
				break;
			case 2:
				SingularSDK.Event("Social_Helped_request", new object[]
				{
					entityName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				this.SendLocalyticsEventWithAttribute(4, 5, 1);
				break;
			case 3:
				SingularSDK.Event("Social_Helped_request", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("Cat_%s", new object[]
					{
						entityName
					}),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				this.SendLocalyticsEventWithAttribute(4, 6, 1);
				break;
			}

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		public void SendTutorialStartEvent(string name)
		{
			this.SendGrowGenericEvent(name);
		}
		public void SendTutorialCompleteEvent(string name)
		{
			this.SendGrowTutorialCompleteEvent(name);
		}
		/// <summary>
		/// Reports level progress. The currency balances are bucketed into range labels so that
		/// they group well in Singular. Most events go out only when isCompleted is true. The
		/// Facebook level event goes out on every call.
		/// </summary>
		public void SendLevelCompletedEvents(int levelNumber, bool isCompleted)
		{
			string eventName = Neuron.CUtilities.CStringWithFormat("Level%d_Completed", new object[]
			{
				levelNumber
			});
			string eventParam = string.Empty;
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
			string text4 = string.Empty;
			int cashCount = SCUserDetailsManager.Instance.GetCashCount();
			// Cash buckets are closed at their upper bound. For example, 5 gives "0_5", 50 gives
			// "21_50" and 50001 gives "Greater_than_50000". Negative balances fall into "0_5".
			if (cashCount <= 5)
			{
				text2 = "0_5";
			}
			else if (cashCount <= 10)
			{
				text2 = "6_10";
			}
			else if (cashCount <= 20)
			{
				text2 = "11_20";
			}
			else if (cashCount <= 50)
			{
				text2 = "21_50";
			}
			else if (cashCount <= 100)
			{
				text2 = "51_100";
			}
			else if (cashCount <= 200)
			{
				text2 = "101_200";
			}
			else if (cashCount <= 300)
			{
				text2 = "201_300";
			}
			else if (cashCount <= 400)
			{
				text2 = "301_400";
			}
			else if (cashCount <= 500)
			{
				text2 = "401_500";
			}
			else if (cashCount <= 750)
			{
				text2 = "501_750";
			}
			else if (cashCount <= 1000)
			{
				text2 = "751_1000";
			}
			else if (cashCount <= 2000)
			{
				text2 = "1001_2000";
			}
			else if (cashCount <= 3000)
			{
				text2 = "2001_3000";
			}
			else if (cashCount <= 5000)
			{
				text2 = "3001_5000";
			}
			else if (cashCount <= 7500)
			{
				text2 = "5001_7500";
			}
			else if (cashCount <= 10000)
			{
				text2 = "7501_10000";
			}
			else if (cashCount <= 20000)
			{
				text2 = "10001_20000";
			}
			else if (cashCount <= 50000)
			{
				text2 = "20001_50000";
			}
			else
			{
				text2 = "Greater_than_50000";
			}
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			// The coin buckets are wider and cap at "Greater_than_100000". The range labels must
			// stay in step with the coin buckets used by the sink and source reports.
			if (coinsCount <= 5)
			{
				text3 = "0_5";
			}
			else if (coinsCount <= 10)
			{
				text3 = "6_10";
			}
			else if (coinsCount <= 20)
			{
				text3 = "11_20";
			}
			else if (coinsCount <= 50)
			{
				text3 = "21_50";
			}
			else if (coinsCount <= 100)
			{
				text3 = "51_100";
			}
			else if (coinsCount <= 200)
			{
				text3 = "101_200";
			}
			else if (coinsCount <= 500)
			{
				text3 = "201_500";
			}
			else if (coinsCount <= 1000)
			{
				text3 = "501_1000";
			}
			else if (coinsCount <= 2000)
			{
				text3 = "1001_2000";
			}
			else if (coinsCount <= 3000)
			{
				text3 = "2001_3000";
			}
			else if (coinsCount <= 4000)
			{
				text3 = "3001_4000";
			}
			else if (coinsCount <= 5000)
			{
				text3 = "4001_5000";
			}
			else if (coinsCount <= 7500)
			{
				text3 = "5001_7500";
			}
			else if (coinsCount <= 10000)
			{
				text3 = "7501_10000";
			}
			else if (coinsCount <= 15000)
			{
				text3 = "10001_15000";
			}
			else if (coinsCount <= 20000)
			{
				text3 = "15001_20000";
			}
			else if (coinsCount <= 25000)
			{
				text3 = "20001_25000";
			}
			else if (coinsCount <= 30000)
			{
				text3 = "25001_30000";
			}
			else if (coinsCount <= 40000)
			{
				text3 = "30001_40000";
			}
			else if (coinsCount <= 50000)
			{
				text3 = "40001_50000";
			}
			else if (coinsCount <= 75000)
			{
				text3 = "50001_75000";
			}
			else if (coinsCount <= 100000)
			{
				text3 = "75001_100000";
			}
			else
			{
				text3 = "Greater_than_100000";
			}
			int goodiesCount = SCUserDetailsManager.Instance.GetGoodiesCount();
			// Goodies use the same ladder as goodies spending in SendVirtualItemPurchaseEvent.
			if (goodiesCount <= 5)
			{
				text4 = "0_5";
			}
			else if (goodiesCount <= 10)
			{
				text4 = "6_10";
			}
			else if (goodiesCount <= 20)
			{
				text4 = "11_20";
			}
			else if (goodiesCount <= 30)
			{
				text4 = "21_30";
			}
			else if (goodiesCount <= 40)
			{
				text4 = "31_40";
			}
			else if (goodiesCount <= 50)
			{
				text4 = "41_50";
			}
			else if (goodiesCount <= 75)
			{
				text4 = "51_75";
			}
			else if (goodiesCount <= 100)
			{
				text4 = "76_100";
			}
			else if (goodiesCount <= 150)
			{
				text4 = "101_150";
			}
			else if (goodiesCount <= 200)
			{
				text4 = "151_200";
			}
			else if (goodiesCount <= 300)
			{
				text4 = "201_300";
			}
			else if (goodiesCount <= 500)
			{
				text4 = "301_500";
			}
			else if (goodiesCount <= 1000)
			{
				text4 = "501_1000";
			}
			else
			{
				text4 = "Greater_than_1000";
			}
			string text5 = text2;
			string text6 = text3;
			string text7 = text4;
			if (isCompleted)
			{
				SingularSDK.Event("LevelCompleted",
					"level_number", levelNumber, 
					"cash", text5, 
					"coins", text6, 
					"goodies", text7);
			}

			// The last-event marker is updated even when the level was not completed.
			SCUserDetailsManager.Instance.SetLastEventTriggered("LevelCompleted");
			if (isCompleted)
			{
				// Each level gets its own event for levels 1 to 30. Between 31 and 60 only
				// multiples of 5 get one, for example 35 and 40. Above 60 there is none.
				if (levelNumber <= 30)
				{
					SingularSDK.Event(eventName, new object[]
					{
						"cash",
						text5,
						"coins",
						text6,
						"goodies",
						text7
					});
				}
				else if (levelNumber <= 60 && levelNumber % 5 == 0)
				{
					SingularSDK.Event(eventName, new object[]
					{
						"cash",
						text5,
						"coins",
						text6,
						"goodies",
						text7
					});
				}

				SingularSDK.Event("LevelvsCash", new object[]
				{
					text5,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNumber
					})
				});
				SingularSDK.Event("LevelvsCoins", new object[]
				{
					text6,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNumber
					})
				});
				SingularSDK.Event("LevelvsGoodies", new object[]
				{
					text7,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNumber
					})
				});


				// A false CanShowChartboostAds is used here to pick out payers, who get a second
				// set of events with a "Payers_" prefix.
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCash", new object[]
					{
						text5,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							levelNumber
						})
					});
					SingularSDK.Event("Payers_LevelvsCoins", new object[]
					{
						text6,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							levelNumber
						})
					});
					SingularSDK.Event("Payers_LevelvsGoodies", new object[]
					{
						text7,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							levelNumber
						})
					});
				}
			}
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && isCompleted)
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				sTEvent.eventName = "Level_Completed";
				sTEvent.numericValue = (double)levelNumber;
				sTEvent.textValue = "Level_" + levelNumber;
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("CashRange", text5);
				dictionary.Add("CoinRange", text6);
				int daysSinceInstall = SCUserDetailsManager.Instance.GetDaysSinceInstall();
				// The day number goes into both the key and the value. For example, day 12 gives
				// the entry "Day_12" = 12.
				string key = "Day_" + daysSinceInstall;
				dictionary.Add(key, daysSinceInstall);
				sTEvent.attributes = dictionary;

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);

				SegTar.STEUserEvent sTEUserEvent = new SegTar.STEUserEvent();
				// The user snapshot is tagged with the next level, since the completed level has
				// already been left.
				uint currentLevel = (uint)(levelNumber + 1);
				sTEUserEvent.details = this.GetLevelInfoDict(currentLevel);
				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent(sTEUserEvent);
			}
			Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
			dictionary2.Add("fb_level", levelNumber);
			// A null value counts as no value to sum, and the level is passed as the "fb_level"
			// parameter.
			Facebook.Unity.FB.LogAppEvent("fb_mobile_level_achieved", default(float?), dictionary2);
			if (isCompleted)
			{
				SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(1);
				if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
				{
					Dictionary<string, string> dictionary3 = new Dictionary<string, string>();
					dictionary3.Add("Completed_Level", levelNumber.ToString());
					// %04d pads the day, so day 7 becomes "Day_0007".
					dictionary3.Add("Dayz_Since_Install", Neuron.CUtilities.CStringWithFormat("Day_%04d", new object[]
					{
						SCUserDetailsManager.Instance.GetDaysSinceInstall()
					}));
					this.SendLocalyticsEvent(localyticsEventInfo.GetName(), dictionary3);
				}
			}
		}
		/// <summary>
		/// Star level 1 sends no Singular event. Every star level updates the last-event marker
		/// and, when enabled, sends "Star_%02d" to Localytics, for example "Star_03".
		/// </summary>
		public void SendStarUpGoalEvent(int starLevel)
		{
			switch (starLevel)
			{
			case 1:
				break;
			case 2:
				SingularSDK.Event(SCEventNames.STAR_LEVEL_2_ACHIVED_APSALR, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 3:
				SingularSDK.Event(SCEventNames.STAR_LEVEL_3_ACHIVED_APSALR, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 4:
				SingularSDK.Event(SCEventNames.STAR_LEVEL_4_ACHIVED_APSALR, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 5:
				SingularSDK.Event(SCEventNames.STAR_LEVEL_5_ACHIVED_APSALR, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			}
			SCUserDetailsManager.Instance.SetLastEventTriggered("Starup.Achieved");
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(3);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add("Star_Up_Achieved", Neuron.CUtilities.CStringWithFormat("Star_%02d", new object[]
				{
					starLevel
				}));
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), dictionary);
			}
		}
		/// <summary>
		/// Goal types 1 to 9 fill the shared name template with the star level and a goal label.
		/// Type 10 sends the label under "StarUp_Goal_Details" instead.
		/// </summary>
		public void SendStarUpIndividualGoalEvents(int starLevel, int goalType)
		{
			string empty = string.Empty;
			string empty2 = string.Empty;
			switch (goalType)
			{
			case 1:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"Table_place"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 2:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"Rest_Decor_place"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 3:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"KitcDecor_place"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 4:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"FarmDecor_place"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 5:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"Staff_place"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 6:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"plot_placement"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 7:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"friend_additions"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 8:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"utility_construction"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 9:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"garden_decors"
				});
				SingularSDK.Event(empty, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 10:
				empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"appliance_addition"
				});
				SingularSDK.Event("StarUp_Goal_Details", empty, (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
				break;
			}
			SCUserDetailsManager.Instance.SetLastEventTriggered("Starup.goal.Achieved");
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(3);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				string empty3 = string.Empty;
				// Only goal types 1 to 8 have a Localytics label. For other types the label stays
				// empty and nothing goes to Localytics. Some labels differ in case from the
				// Singular labels above, for example "Plot_placement".
				switch (goalType)
				{
				case 1:
					empty3 = "Table_place";
					break;
				case 2:
					empty3 = "Rest_Decor_place";
					break;
				case 3:
					empty3 = "KitcDecor_place";
					break;
				case 4:
					empty3 = "FarmDecor_place";
					break;
				case 5:
					empty3 = "Staff_place";
					break;
				case 6:
					empty3 = "Plot_placement";
					break;
				case 7:
					empty3 = "Friend_additions";
					break;
				case 8:
					empty3 = "Utility_construction";
					break;
				}
				if (empty3 != string.Empty)
				{
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add(Neuron.CUtilities.CStringWithFormat("Star_%02d", new object[]
					{
						starLevel
					}), empty3);
					this.SendLocalyticsEvent(localyticsEventInfo.GetName(), dictionary);
				}
			}
		}
		public void SendWhatsNewRecipeOrderEvent(string recipeName, bool isReceived)
		{
			string empty = string.Empty;
			recipeName = recipeName.Replace(" ", "_");
		}
		/// <summary>
		/// Only the appliance and recipe names are sent. The other arguments are accepted but not
		/// reported.
		/// </summary>
		public void SendRecipeCookedEvent(string applianceName, string recipeName, bool successful, bool instantCooked, int servingsCooked)
		{
			applianceName = applianceName.Replace(" ", "_");
			recipeName = recipeName.Replace(" ", "_");

			SingularSDK.Event("Appliance_recipe_cooked", applianceName, recipeName);
			SCUserDetailsManager.Instance.SetLastEventTriggered("Appliance_recipe_cooked");
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
		}
		public void SendIngrediantAddedToCartEvent(string stationName, string ingrediantName, int totalIngrediantCount)
		{
			stationName = stationName.Replace(" ", "_");
			ingrediantName = ingrediantName.Replace(" ", "_");

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
		}
		/// <summary>
		/// The payload pairs the level with a payer flag. Level 12 gives "12_p" for a payer and
		/// "12_np" otherwise.
		/// </summary>
		public void SendSettingsDoubleTapConfirmEvents(bool inState)
		{
			int num = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			string eventPayLoad = num + "_p";
			if (flag)
			{
				eventPayLoad = num + "_p";
			}
			else
			{
				eventPayLoad = num + "_np";
			}
			if (inState)
			{
				SingularSDK.Event(SCEventNames.SETTINGS_DOUBLE_TAP_CONFIRM, new object[]
				{
					"Enable",
					eventPayLoad
				});
			}
			else
			{
				SingularSDK.Event(SCEventNames.SETTINGS_DOUBLE_TAP_CONFIRM, new object[]
				{
					"Disable",
					eventPayLoad
				});
			}
		}
		public void SendRemyCrossPromotionViewedEvent(int inMsgId)
		{
			SingularSDK.Event("Cross_Promotion", new object[]
			{
				inMsgId.ToString(),
				"Viewed"
			});
		}
		public void SendRemyCrossPromotionConvertedEvent(int inMsgId)
		{
			SingularSDK.Event("Cross_Promotion", new object[]
			{
				inMsgId.ToString(),
				"Converted"
			});
		}
		/// <summary>
		/// An empty or null placement name sends nothing and leaves the last-event marker
		/// unchanged. The same rule applies to the AdMob impression methods below.
		/// </summary>
		public void SendFANImpression_ApsalarEvent(string inPlacementName)
		{
			if (!string.IsNullOrEmpty(inPlacementName))
			{
				int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				SingularSDK.Event("FAN_Impressions", new object[]
				{
					inPlacementName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("FAN_Impressions");
			}
		}
		public void SendFANClick_ApsalarEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("FAN_Clicks", new object[]
			{
				"level",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			SCUserDetailsManager.Instance.SetLastEventTriggered("FAN_Clicks");
		}
		public void SendInMobiClick_ApsalarEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("InMobi_Clicks", new object[]
			{
				"level",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			SCUserDetailsManager.Instance.SetLastEventTriggered("InMobi_Clicks");
		}
		public void SendAdMobBannerImpression_ApsalarEvent(string inPlacementName)
		{
			if (!string.IsNullOrEmpty(inPlacementName))
			{
				int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				SingularSDK.Event("AdMob_Banner_Impressions", new object[]
				{
					inPlacementName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("AdMob_Banner_Impressions");
			}
		}
		public void SendAdMobInterstitialImpression_ApsalarEvent(string inPlacementName)
		{
			if (!string.IsNullOrEmpty(inPlacementName))
			{
				int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				SingularSDK.Event("AdMob_Interstitial_Impressions", new object[]
				{
					inPlacementName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("AdMob_Interstitial_Impressions");
			}
		}
		/// <summary>
		/// This is a diagnostic for a missing appliance. The report includes the virtual items
		/// config digest and the config ID, so mismatched config data can be found.
		/// </summary>
		public void SendApplianceMiss_ApsalarEvent(uint inEntityID, bool isPurchased)
		{
			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string mD5DigestForFileAtPath = SCUtilities.GetMD5DigestForFileAtPath("/assets/config/virtual_items.gz");
			int configId = SCGameConfigManager.Instance().GetConfigId();
			SingularSDK.Event("Appliance_missing", new object[]
			{
				"level",
				string.Format("level_{0:000}", (int)currentLevelNumber),
				"appl_id",
				string.Format("{0}", (int)inEntityID),
				"purchased",
				string.Format("{0}", isPurchased),
				"vrt_cfg_md5",
				string.Format("{0}", mD5DigestForFileAtPath),
				"cfg_id",
				string.Format("{0}", configId)
			});
		}
		/// <summary>
		/// Event type 1 is a conversion and type 2 an invite sent. The last-event marker is set for
		/// any type, including unknown ones.
		/// </summary>
		public void SendFBReferral_InviteApsalarEvent(int eventType)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("FB_Referrals");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if (eventType == 1)
			{
				SingularSDK.Event("FB_Referrals", new object[]
				{
					"Conversions",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (eventType == 2)
			{
				SingularSDK.Event("FB_Referrals", new object[]
				{
					"Invite_sent",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
		}
		public void SendUtilOpendEvent(int utilNum)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (utilNum)
			{
			case 1:
				SingularSDK.Event("Utility_Opening", new object[]
				{
					"Singer_stage",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Utility_Opening_Singer");
				break;
			case 2:
				SingularSDK.Event("Utility_Opening", new object[]
				{
					"Wine_counter",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Utility_Opening_Wine");
				break;
			case 3:
				SingularSDK.Event("Utility_Opening", new object[]
				{
					"Parking_lot",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Utility_Opening_Parking");
				break;
			}
		}
		public void SendUserUpdateValueEvents(int level, int starLevel, int xp, int coins, int cash, int goodies, int decorPoints)
		{
		}
		public void SendStorageUpgradeEvents(int storageType, int upgradedCapacity, bool isSuccess)
		{
			string empty = string.Empty;
			if (isSuccess)
			{
				switch (storageType)
				{
				case 1:
					SingularSDK.Event("Storage_Upgrade", new object[]
					{
						"Steam_Station_upgraded_capacity",
						upgradedCapacity,
						"Steam_Station_upgraded_in_level",
						SCUserDetailsManager.Instance.GetCurrentLevelNumber()
					});
					break;
				case 2:
					SingularSDK.Event("Storage_Upgrade", new object[]
					{
						"Vegitable_Rack_upgraded_capacity",
						upgradedCapacity,
						"Vegitable_Rack_upgraded_in_level",
						SCUserDetailsManager.Instance.GetCurrentLevelNumber()
					});
					break;
				case 3:
					SingularSDK.Event("Storage_Upgrade", new object[]
					{
						"Refrigerator_upgraded_capacity",
						upgradedCapacity,
						"Refrigerator_upgraded_in_level",
						SCUserDetailsManager.Instance.GetCurrentLevelNumber()
					});
					break;
				}
				SCUserDetailsManager.Instance.SetLastEventTriggered("Storage_Upgrade");
			}
		}
		public void SendStorageItemRemoveEvents(int storageType, string itemName, int count)
		{
			switch (storageType)
			{
			case 1:
				SingularSDK.Event("Storage_Steam_Station_Item_Remove", new object[]
				{
					itemName,
					count
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Storage_Steam_Station_Item_Remove");
				break;
			case 2:
				SingularSDK.Event("Storage_Vegitable_Rack__Item_Remove", new object[]
				{
					itemName,
					count
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Storage_Vegitable_Rack_Item_Remove");
				break;
			case 3:
				SingularSDK.Event("Storage_Refrigerator_Item_Remove", new object[]
				{
					itemName,
					count
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Storage_Refrigerator_Item_Remove");
				break;
			}
		}
		/// <summary>
		/// Every instant use goes to "LevelvsInstant". A separate per-tutorial breakdown is sent
		/// only while the player is on level 4 or lower.
		/// </summary>
		public void SendInstantOptionUsedEvent(int type, string instantUsed, int instantCost)
		{
			string empty = string.Empty;
			instantUsed = instantUsed.Replace(" ", "_");
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 4u)
			{
			}
			SCUserDetailsManager.Instance.SetLastEventTriggered("Instant_Option_used");
			SingularSDK.Event("LevelvsInstant", new object[]
			{
				instantUsed,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					(int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				})
			});


			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.ePayer);
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() <= 4u)
			{
				switch (type)
				{
				case 1:
					SingularSDK.Event("Instant_used_in_tutorial", new object[]
					{
						"Backyard",
						instantUsed
					});
					break;
				case 2:
					SingularSDK.Event("Instant_used_in_tutorial", new object[]
					{
						"Cooking",
						instantUsed
					});
					break;
				case 3:
					SingularSDK.Event("Instant_used_in_tutorial", new object[]
					{
						"Plot_construction",
						instantUsed
					});
					break;
				case 4:
					SingularSDK.Event("Instant_used_in_tutorial", new object[]
					{
						"Appliance_construction",
						instantUsed
					});
					break;
				case 5:
					SingularSDK.Event("Instant_used_in_tutorial", new object[]
					{
						"Storage_upgrade",
						instantUsed
					});
					break;
				case 6:
					SingularSDK.Event("Instant_used_in_tutorial", new object[]
					{
						"Appliance_slot_unlcok",
						instantUsed
					});
					break;
				}
			}
		}
		/// <summary>
		/// Reports nothing when the collectable ID has no game entity. Unknown locations still set
		/// the last-event marker.
		/// </summary>
		public void SendCollectableReceivedEvent(int collectableType, int location)
		{
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)collectableType);
			if (gameEntity == null)
			{
				return;
			}
			string empty = string.Empty;
			SCUserDetailsManager.Instance.SetLastEventTriggered("Collectable_received");
			switch (location)
			{
			case 0:
				SingularSDK.Event("Collectable_received", new object[]
				{
					"Serving",
					gameEntity.GetEntityName()
				});
				break;
			case 1:
				SingularSDK.Event("Collectable_received", new object[]
				{
					"Harvesting",
					gameEntity.GetEntityName()
				});
				break;
			case 2:
				SingularSDK.Event("Collectable_received", new object[]
				{
					"TerrainUnveiling",
					gameEntity.GetEntityName()
				});
				break;
			case 3:
				SingularSDK.Event("Collectable_received", new object[]
				{
					"DailyLogin",
					gameEntity.GetEntityName()
				});
				break;
			case 4:
				SingularSDK.Event("Collectable_received", new object[]
				{
					"Visted_Friend",
					gameEntity.GetEntityName()
				});
				break;
			}
		}
		public void SendDailyLoginBonusReceivedEvent(string collectableType, int amount)
		{
			string empty = string.Empty;
			collectableType = collectableType.Replace(" ", "_");
			SCUserDetailsManager.Instance.SetLastEventTriggered("RoadSideGift_Collected");
			SingularSDK.Event(SCEventNames.DAILY_LOGIN_BONUS_COLLECTED, new object[]
			{
				collectableType,
				amount
			});
		}
		public void SendPushNotificationEvent(bool allowed)
		{
			string empty = string.Empty;
			SingularSDK.Event(SCEventNames.PUSH_NOTIFICATION, new object[]
			{
				"Allowed",
				allowed
			});
		}

		public void SendCurrencyGivenEvent(string currencyName, double amount)
		{
			SingularSDK.Event("Currency_given_to_user", new object[]
			{
				currencyName,
				amount
			});
		}

		public void SendRateNowDialogEvents(int option)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (option)
			{
			case 1:
				SingularSDK.Event(SCEventNames.RATE_NOW_DIALOG_RATE_TAPPED_APSALAR, new object[]
				{
					"Level",
					currentLevelNumber
				});
				break;
			case 2:
				SingularSDK.Event(SCEventNames.RATE_NOW_DIALOG_REMAINDLATER_TAPPED_APSALAR, new object[]
				{
					"Level",
					currentLevelNumber
				});
				break;
			case 3:
				SingularSDK.Event(SCEventNames.RATE_NOW_DIALOG_NOTHANKS_TAPPED_APSALAR, new object[]
				{
					"Level",
					currentLevelNumber
				});
				break;
			}
		}
		public void SendMaxGoodieLimitIncreaseEvents(int incresedLimit)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Goodie_Limit_Increase");
			string empty = string.Empty;
			empty = Neuron.CUtilities.CStringWithFormat(SCEventNames.GOODIE_LIMIT_INCREASED_APSALR, new object[]
			{
				incresedLimit
			});
			SingularSDK.Event(empty, new object[]
			{
				"Goodie_Limit_Increase",
				SCUserDetailsManager.Instance.GetCurrentLevelNumber()
			});
		}
		public void SendInviteFriendEvents(int eventType)
		{
			switch (eventType)
			{
			case 1:
				SingularSDK.Event(SCEventNames.INVITE_FRIND_VIA_FACEBOOK_APSALR, new object[]
				{
					"Level",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 2:
				SingularSDK.Event(SCEventNames.INVITE_FRIND_VIA_MAIL_APSALR, new object[]
				{
					"Level",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			}
		}
		public void SendVisitOtherRestaurentEvents(int visitType)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Vist_random_chef");
			switch (visitType)
			{
			case 1:
				SingularSDK.Event(SCEventNames.VISIT_RANDOM_CHEF_APSALR, new object[]
				{
					"Level",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 2:
				SingularSDK.Event(SCEventNames.VISIT_FRIEND_APSALR, new object[]
				{
					"Level",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 3:
				SingularSDK.Event(SCEventNames.VISIT_RECENT_HELPER, new object[]
				{
					"Level",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			}
		}
		public void SendFacebookLoginEvent(bool successful, int errorCode)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("FacebookLogin");
			if (successful)
			{
				SingularSDK.Event("FacebookLogin", new object[]
				{
					"Success",
					1
				});
			}
			else
			{
				SingularSDK.Event("FacebookLogin", new object[]
				{
					"Failure",
					errorCode
				});
			}
		}
		public void SendFacebookLoginEvents(int location)
		{
			switch (location)
			{
			case 1:
				SingularSDK.Event(SCEventNames.FB_LOGIN_FROM_CHEFS_CIRCLE_APSALR, new object[]
				{
					"Level",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 2:
				SingularSDK.Event(SCEventNames.FB_LOGIN_FROM_DIALOG_APSALR, new object[]
				{
					"Level",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			}
		}
		public void SendRemainderDialogEvents(int remainderType)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Remainder_dialog_shown");
			switch (remainderType)
			{
			case 1:
				SingularSDK.Event("Remainder_dialog_shown", new object[]
				{
					"InstallMoreTables",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 2:
				SingularSDK.Event("Remainder_dialog_shown", new object[]
				{
					"UpgradeTables",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 3:
				SingularSDK.Event("Remainder_dialog_shown", new object[]
				{
					"InstallMoreSoilPlots",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 4:
				SingularSDK.Event("Remainder_dialog_shown", new object[]
				{
					"ContructTerrainPlots",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 5:
				SingularSDK.Event("Remainder_dialog_shown", new object[]
				{
					"ForceContructTerrainPlots",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 6:
				SingularSDK.Event("Remainder_dialog_shown", new object[]
				{
					"SpeedupConstructingTerrainPlots",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			}
		}
		/// <summary>
		/// The coin balance is bucketed on the same ladder as SendLevelCompletedEvents. The
		/// level-upgrade key and balance key embed the utility level, so level 3 gives
		/// "level3_upgraded".
		/// </summary>
		public void SendUtilityLevelUpgradeEvents(int utilityType, int level)
		{
			string empty = string.Empty;
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			if (coinsCount <= 5)
			{
				empty = "0_5";
			}
			else if (coinsCount <= 10)
			{
				empty = "6_10";
			}
			else if (coinsCount <= 20)
			{
				empty = "11_20";
			}
			else if (coinsCount <= 50)
			{
				empty = "21_50";
			}
			else if (coinsCount <= 100)
			{
				empty = "51_100";
			}
			else if (coinsCount <= 200)
			{
				empty = "101_200";
			}
			else if (coinsCount <= 500)
			{
				empty = "201_500";
			}
			else if (coinsCount <= 1000)
			{
				empty = "501_1000";
			}
			else if (coinsCount <= 2000)
			{
				empty = "1001_2000";
			}
			else if (coinsCount <= 3000)
			{
				empty = "2001_3000";
			}
			else if (coinsCount <= 4000)
			{
				empty = "3001_4000";
			}
			else if (coinsCount <= 5000)
			{
				empty = "4001_5000";
			}
			else if (coinsCount <= 7500)
			{
				empty = "5001_7500";
			}
			else if (coinsCount <= 10000)
			{
				empty = "7501_10000";
			}
			else if (coinsCount <= 15000)
			{
				empty = "10001_15000";
			}
			else if (coinsCount <= 20000)
			{
				empty = "15001_20000";
			}
			else if (coinsCount <= 25000)
			{
				empty = "20001_25000";
			}
			else if (coinsCount <= 30000)
			{
				empty = "25001_30000";
			}
			else if (coinsCount <= 40000)
			{
				empty = "30001_40000";
			}
			else if (coinsCount <= 50000)
			{
				empty = "40001_50000";
			}
			else if (coinsCount <= 75000)
			{
				empty = "50001_75000";
			}
			else if (coinsCount <= 100000)
			{
				empty = "75001_100000";
			}
			else
			{
				empty = "Greater_than_100000";
			}
			string eventPayLoad = empty;
			switch (utilityType)
			{
			case 1:
				SingularSDK.Event("Singer_stage_level_upgrade", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level%d_upgraded", new object[]
					{
						level
					}),
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					Neuron.CUtilities.CStringWithFormat("Coin_bal_when_upgr_level%d", new object[]
					{
						level
					}),
					eventPayLoad
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Singer_stage_level_upgrade");
				break;
			case 2:
				SingularSDK.Event("Wine_counter_level_upgrade", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level%d_upgraded", new object[]
					{
						level
					}),
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					Neuron.CUtilities.CStringWithFormat("Coin_bal_when_upgr_level%d", new object[]
					{
						level
					}),
					eventPayLoad
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Wine_counter_level_upgrade");
				break;
			case 3:
				SingularSDK.Event("Parking_Lot_level_upgrade", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level%d_upgraded", new object[]
					{
						level
					}),
					SCUserDetailsManager.Instance.GetCurrentLevelNumber(),
					Neuron.CUtilities.CStringWithFormat("Coin_bal_when_upgr_level%d", new object[]
					{
						level
					}),
					eventPayLoad
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Parking_Lot_level_upgrade");
				break;
			}
		}
		/// <summary>
		/// SetBypassGlobalVariables must be called first, because this reads the stored type and
		/// object. Both are reset at the end, so each setup is reported once.
		/// </summary>
		public void SendBypassWithCashEvents(int byPassCash)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Bypassed_with_Instant_Cash");
			switch (this.m_InstantBypassType)
			{
			case 1:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Cooking",
					this.m_InstantBypassObject
				});
				break;
			case 2:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Buy_Ingrediants",
					this.m_InstantBypassObject
				});
				break;
			case 3:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Staff_Hire",
					this.m_InstantBypassObject
				});
				break;
			case 4:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Decor_purchase",
					this.m_InstantBypassObject
				});
				// Some bypass categories also add the cash to a Localytics cash-sink location. For
				// example, decor uses location 11 and special-object upgrade uses location 3.
				this.SendCashSinksByLevelEvent(11, byPassCash);
				break;
			case 5:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Backyard_purchase",
					this.m_InstantBypassObject
				});
				break;
			case 6:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Spl_Object_upgrade",
					this.m_InstantBypassObject
				});
				this.SendCashSinksByLevelEvent(3, byPassCash);
				break;
			case 7:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Terrain_Purchase",
					this.m_InstantBypassObject
				});
				break;
			case 8:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Storage_upgrade",
					this.m_InstantBypassObject
				});
				break;
			case 9:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Appliance_purchase",
					this.m_InstantBypassObject
				});
				break;
			case 10:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Orders",
					this.m_InstantBypassObject
				});
				break;
			case 11:
				// Catering orders embed the level in the object. For example, "Soup" on level 8
				// gives "cat_Soup_Lv8".
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Catering_Orders",
					Neuron.CUtilities.CStringWithFormat("cat_%s_Lv%d", new object[]
					{
						this.m_InstantBypassObject,
						(int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()
					})
				});
				break;
			case 12:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Decor_purchase",
					this.m_InstantBypassObject
				});
				this.SendCashSinksByLevelEvent(12, byPassCash);
				break;
			case 13:
				// Type 13 only feeds the Localytics cash sink, with no Singular bypass event of
				// its own. It still gets the "LevelvsBypassWithCash" event below.
				this.SendCashSinksByLevelEvent(14, byPassCash);
				break;
			case 14:
				SingularSDK.Event("Bypassed_with_Instant_Cash", new object[]
				{
					"Backyard_purchase",
					this.m_InstantBypassObject
				});
				this.SendCashSinksByLevelEvent(13, byPassCash);
				break;
			}
			// This event goes out for every stored type, including 0 and unknown ones.
			SingularSDK.Event("LevelvsBypassWithCash", new object[]
			{
				this.m_InstantBypassObject,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					(int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				})
			});
			// The state is cleared after sending, so a second call without a new setup reports
			// type 0 with an empty object.
			this.m_InstantBypassType = 0;
			this.m_InstantBypassObject = string.Empty;


			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.ePayer);
		}
		public void SetBypassGlobalVariables(string byPassObject, int byPassType)
		{
			this.m_InstantBypassType = byPassType;
			this.m_InstantBypassObject = byPassObject;
		}
		public void SendRandomChefFriendAddedEvent()
		{
			SingularSDK.Event("RandomChefFriendAdded", new object[]
			{
				"level_num",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					(int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				})
			});
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		public void SendVersionNumber()
		{
			string appVersion = SCUtilities.GetAppVersion();
		}
		public void SendDeviceTypeEvent()
		{
			string systemModel = SCUtilities.GetSystemModel();
			string systemVersion = SCUtilities.GetSystemVersion();
			if (SCUtilities.IsDeviceIPad())
			{
				SingularSDK.Event("Device_iPad", new object[]
				{
					systemModel,
					systemVersion
				});
			}
			else
			{
				SingularSDK.Event("Device_iPhone", new object[]
				{
					systemModel,
					systemVersion
				});
			}
		}
		/// <summary>
		/// Currency type 1 (cash) and type 2 (coins) use the same bucket ladders as the balances in
		/// SendLevelCompletedEvents. Both also send a "Payers_" copy when CanShowChartboostAds is
		/// false.
		/// </summary>
		public void SendLevelvsCashCoinSinkEvent(int currencyType, int currencySpent)
		{
			string empty = string.Empty;
			string empty2 = string.Empty;
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (currencyType)
			{
			case 1:
				if (currencySpent <= 5)
				{
					empty = "0_5";
				}
				else if (currencySpent <= 10)
				{
					empty = "6_10";
				}
				else if (currencySpent <= 20)
				{
					empty = "11_20";
				}
				else if (currencySpent <= 50)
				{
					empty = "21_50";
				}
				else if (currencySpent <= 100)
				{
					empty = "51_100";
				}
				else if (currencySpent <= 200)
				{
					empty = "101_200";
				}
				else if (currencySpent <= 300)
				{
					empty = "201_300";
				}
				else if (currencySpent <= 400)
				{
					empty = "301_400";
				}
				else if (currencySpent <= 500)
				{
					empty = "401_500";
				}
				else if (currencySpent <= 750)
				{
					empty = "501_750";
				}
				else if (currencySpent <= 1000)
				{
					empty = "751_1000";
				}
				else if (currencySpent <= 2000)
				{
					empty = "1001_2000";
				}
				else if (currencySpent <= 3000)
				{
					empty = "2001_3000";
				}
				else if (currencySpent <= 5000)
				{
					empty = "3001_5000";
				}
				else if (currencySpent <= 7500)
				{
					empty = "5001_7500";
				}
				else if (currencySpent <= 10000)
				{
					empty = "7501_10000";
				}
				else if (currencySpent <= 20000)
				{
					empty = "10001_20000";
				}
				else if (currencySpent <= 50000)
				{
					empty = "20001_50000";
				}
				else
				{
					empty = "Greater_than_50000";
				}
				string eventPayLoad = empty;
				SingularSDK.Event("LevelvsCashSink", new object[]
				{
					eventPayLoad,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCashSink", new object[]
					{
						eventPayLoad,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			case 2:
				if (currencySpent <= 5)
				{
					empty2 = "0_5";
				}
				else if (currencySpent <= 10)
				{
					empty2 = "6_10";
				}
				else if (currencySpent <= 20)
				{
					empty2 = "11_20";
				}
				else if (currencySpent <= 50)
				{
					empty2 = "21_50";
				}
				else if (currencySpent <= 100)
				{
					empty2 = "51_100";
				}
				else if (currencySpent <= 200)
				{
					empty2 = "101_200";
				}
				else if (currencySpent <= 500)
				{
					empty2 = "201_500";
				}
				else if (currencySpent <= 1000)
				{
					empty2 = "501_1000";
				}
				else if (currencySpent <= 2000)
				{
					empty2 = "1001_2000";
				}
				else if (currencySpent <= 3000)
				{
					empty2 = "2001_3000";
				}
				else if (currencySpent <= 4000)
				{
					empty2 = "3001_4000";
				}
				else if (currencySpent <= 5000)
				{
					empty2 = "4001_5000";
				}
				else if (currencySpent <= 7500)
				{
					empty2 = "5001_7500";
				}
				else if (currencySpent <= 10000)
				{
					empty2 = "7501_10000";
				}
				else if (currencySpent <= 15000)
				{
					empty2 = "10001_15000";
				}
				else if (currencySpent <= 20000)
				{
					empty2 = "15001_20000";
				}
				else if (currencySpent <= 25000)
				{
					empty2 = "20001_25000";
				}
				else if (currencySpent <= 30000)
				{
					empty2 = "25001_30000";
				}
				else if (currencySpent <= 40000)
				{
					empty2 = "30001_40000";
				}
				else if (currencySpent <= 50000)
				{
					empty2 = "40001_50000";
				}
				else if (currencySpent <= 75000)
				{
					empty2 = "50001_75000";
				}
				else if (currencySpent <= 100000)
				{
					empty2 = "75001_100000";
				}
				else
				{
					empty2 = "Greater_than_100000";
				}
				string eventPayLoad2 = empty2;
				SingularSDK.Event("LevelvsCoinSink", new object[]
				{
					eventPayLoad2,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCoinSink", new object[]
					{
						eventPayLoad2,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			}
			// The SegTar activity is tracked even for unknown currency types, which are cast to
			// uint as given.
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackCurrencyActivity((uint)currencyType, SegTar.eGameCurrencyActivityType.eCurrencySink);
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.ePayer);
		}
		/// <summary>
		/// Chef hat type 2 is reported as "Pre" and type 1 as "Std". Both use the same bucket
		/// ladder.
		/// </summary>
		public void SendLevelvsChefHatSinkEvent(int chefHatType, int currencySpent)
		{
			string empty = string.Empty;
			string empty2 = string.Empty;
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (chefHatType)
			{
			case 2:
				if (currencySpent <= 2)
				{
					empty = "0_2";
				}
				else if (currencySpent <= 5)
				{
					empty = "3_5";
				}
				else if (currencySpent <= 10)
				{
					empty = "6_10";
				}
				else if (currencySpent <= 20)
				{
					empty = "11_20";
				}
				else if (currencySpent <= 30)
				{
					empty = "21_30";
				}
				else if (currencySpent <= 40)
				{
					empty = "31_40";
				}
				else if (currencySpent <= 50)
				{
					empty = "41_50";
				}
				else if (currencySpent <= 75)
				{
					empty = "51_75";
				}
				else if (currencySpent <= 100)
				{
					empty = "76_100";
				}
				else if (currencySpent <= 250)
				{
					empty = "101_250";
				}
				else if (currencySpent <= 500)
				{
					empty = "251_500";
				}
				else if (currencySpent <= 1000)
				{
					empty = "501_1000";
				}
				else if (currencySpent <= 2000)
				{
					empty = "1001_2000";
				}
				else if (currencySpent <= 5000)
				{
					empty = "3001_5000";
				}
				else
				{
					empty = "Greater_than_5000";
				}
				string eventPayLoad = empty;
				SingularSDK.Event("LevelvsPre_ChefHatSink", new object[]
				{
					eventPayLoad,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 1:
				if (currencySpent <= 2)
				{
					empty2 = "0_2";
				}
				else if (currencySpent <= 5)
				{
					empty2 = "3_5";
				}
				else if (currencySpent <= 10)
				{
					empty2 = "6_10";
				}
				else if (currencySpent <= 20)
				{
					empty2 = "11_20";
				}
				else if (currencySpent <= 30)
				{
					empty2 = "21_30";
				}
				else if (currencySpent <= 40)
				{
					empty2 = "31_40";
				}
				else if (currencySpent <= 50)
				{
					empty2 = "41_50";
				}
				else if (currencySpent <= 75)
				{
					empty2 = "51_75";
				}
				else if (currencySpent <= 100)
				{
					empty2 = "76_100";
				}
				else if (currencySpent <= 250)
				{
					empty2 = "101_250";
				}
				else if (currencySpent <= 500)
				{
					empty2 = "251_500";
				}
				else if (currencySpent <= 1000)
				{
					empty2 = "501_1000";
				}
				else if (currencySpent <= 2000)
				{
					empty2 = "1001_2000";
				}
				else if (currencySpent <= 5000)
				{
					empty2 = "3001_5000";
				}
				else
				{
					empty2 = "Greater_than_5000";
				}
				string eventPayLoad2 = empty2;
				SingularSDK.Event("LevelvsStd_ChefHatSink", new object[]
				{
					eventPayLoad2,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			}
		}
		public void SendTutorialHelpDialogTappedEvent(int dialogType)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (dialogType)
			{
			case 1:
				SingularSDK.Event("TutorialHelpButtonTapped", new object[]
				{
					"DialogType1",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 2:
				SingularSDK.Event("TutorialHelpButtonTapped", new object[]
				{
					"DialogType2",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			}
		}

		public void SendOfferPackShownEvent(string packName)
		{
			SingularSDK.Event(SCEventNames.OFFER_PACK_SHOWN_APSALAR, new object[]
			{
				packName,
				SCUserDetailsManager.Instance.GetCurrentLevelNumber()
			});
		}
		public void SendIngrediantInfoButtonTappedEvent(string name)
		{
			SingularSDK.Event("Miscellaneous", new object[]
			{
				"Ingredaint_Info_Tapped_iPhone",
				name
			});
		}
		public void SendTreeWitheringEvent(int potID, string TreeName)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Trees_Withering", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("{0}.Wither.Pot{1}", new object[]
				{
					TreeName,
					potID
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendIngrediantStoreTappedEvent(string StoreName)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("IngrediantStoreTapped", new object[]
			{
				StoreName,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
            SendFunNuggetsEvent(16, 0, 0);
		}
		/// <summary>
		/// The dish count feeds the "Dishes_Served" nugget and is also joined to the dish name, so
		/// "Pasta" with 3 gives "Pasta_3".
		/// </summary>
		public void SendLevelvsDishesEvent(string dishName, int dishCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            SendFunNuggetsEvent(11, dishCount, 0);

			SingularSDK.Event("LevelvsDishes", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("%s_%d", new object[]
				{
					dishName,
					dishCount
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendFoodTruckVisitEvent()
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Visited_foodtruck");
			SendFunNuggetsEvent(23, 0, 0);
		}
		public void SendLikeUsImpressions(string inShareMediaType)
		{
		}
		public void SendFBLikeUsImpression(string inLocation)
		{
			SingularSDK.Event("FBLikeUsImpressions", new object[]
			{
				"location",
				inLocation
			});
		}
		public void SendLikeUsClicks(string inShareMediaType)
		{
			SingularSDK.Event("LikeUsClicks ", new object[]
			{
				"media_type",
				inShareMediaType
			});
		}
		public void SendLikeUsCancel(string inShareMediaType)
		{
			SingularSDK.Event("LikeUsCancel", new object[]
			{
				"media_type",
				inShareMediaType
			});
		}
		/// <summary>
		/// Offer ID 0 means expired and 1 means already claimed. Any other ID means claimed, and
		/// the reward is padded to six digits, so 250 becomes "Claimed_000250".
		/// </summary>
		public void SendFacebookOfferInfo(int inLevel, int inOfferId, int rewardAmount = 0)
		{
			if (inOfferId == 0)
			{
				SingularSDK.Event("FB_Deeplink", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("Expired", new object[0]),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
			else if (inOfferId == 1)
			{
				SingularSDK.Event("FB_Deeplink", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("Already_Claimed", new object[0]),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
			else
			{
				SingularSDK.Event("FB_Deeplink", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("Claimed_%06d", new object[]
					{
						rewardAmount
					}),
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
		}
		public void SendBranchReferRedeemInfo(string inRedeemType, int inCount)
		{
			SingularSDK.Event("Game_Referral", new object[]
			{
				inRedeemType,
				inCount
			});
		}
		public void SendLocalizationInfo(int inLevel, string inLanguage)
		{
			SingularSDK.Event("Localization", new object[]
			{
				inLanguage,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					inLevel
				})
			});
		}
		public void SendChartboostImpression()
		{
		}
		public void SendChartboostClick()
		{
		}
		public void SendLocalNotificationDisableEvent(string inId)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Miscellaneous", new object[]
			{
				"LocalNotificationDisabled",
				inId
			});
		}
		/// <summary>
		/// Share types 1 to 10 each map to a label. Type 2 also includes the star rating. The
		/// social activity is tracked for every type.
		/// </summary>
		public void SendFacebookOpenGraphShareEvent(int type)
		{
			int starRating = (int)SCUserDetailsManager.Instance.GetStarRating();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SCUserDetailsManager.Instance.SetLastEventTriggered("FbOpenGraphShareEvent");
			if (type == 1)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Level_Up",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 2)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Star_Up",
					Neuron.CUtilities.CStringWithFormat("level_%03d_star_%d", new object[]
					{
						currentLevelNumber,
						starRating
					})
				});
			}
			else if (type == 3)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Request_Help_Watering",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 4)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Request_Help_Cooking",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 5)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Request_Help_Catering",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 6)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Add_Dish",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 7)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Discover_Recipe",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 8)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Explore_Cuisine",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 9)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Unlock_Decor",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (type == 10)
			{
				SingularSDK.Event("FbOpenGraphShareEvent", new object[]
				{
					"Unlock_Appliance",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		/// <summary>
		/// For failures the error code goes into the level string and the label comes second, which
		/// is the reverse of the success event.
		/// </summary>
		public void SendFacebookOpenGraphShareFAILEvent(int type, int errorCode)
		{
			int starRating = (int)SCUserDetailsManager.Instance.GetStarRating();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if (type == 1)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Level_Up"
				});
			}
			else if (type == 2)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_star_%d_err_%d", new object[]
					{
						currentLevelNumber,
						starRating,
						errorCode
					}),
					"Star_Up"
				});
			}
			else if (type == 3)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Request_Help_Watering"
				});
			}
			else if (type == 4)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Request_Help_Cooking"
				});
			}
			else if (type == 5)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Request_Help_Catering"
				});
			}
			else if (type == 6)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Add_Dish"
				});
			}
			else if (type == 7)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Discover_Recipe"
				});
			}
			else if (type == 8)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Explore_Cuisine"
				});
			}
			else if (type == 9)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Unlock_Decor"
				});
			}
			else if (type == 10)
			{
				SingularSDK.Event("FbOpenGraphShareEvent_FAIL", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d_err_%d", new object[]
					{
						currentLevelNumber,
						errorCode
					}),
					"Unlock_Appliance"
				});
			}
		}
		public void SendTerrainConstructionEvent(int TerrainID)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Terrain_Const_Comp", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("Terrain_%d", new object[]
				{
					TerrainID
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		/// <summary>
		/// This matches the sink report but for currency gained. In-app gains are tracked as IAP
		/// activity, not as a currency source.
		/// </summary>
		public void SendLevelvsCashCoinSourceEvent(int currencyType, int currencyGained, bool isInAppPurchase = false)
		{
			string empty = string.Empty;
			string empty2 = string.Empty;
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (currencyType)
			{
			case 1:
				if (currencyGained <= 5)
				{
					empty = "0_5";
				}
				else if (currencyGained <= 10)
				{
					empty = "6_10";
				}
				else if (currencyGained <= 20)
				{
					empty = "11_20";
				}
				else if (currencyGained <= 50)
				{
					empty = "21_50";
				}
				else if (currencyGained <= 100)
				{
					empty = "51_100";
				}
				else if (currencyGained <= 200)
				{
					empty = "101_200";
				}
				else if (currencyGained <= 300)
				{
					empty = "201_300";
				}
				else if (currencyGained <= 400)
				{
					empty = "301_400";
				}
				else if (currencyGained <= 500)
				{
					empty = "401_500";
				}
				else if (currencyGained <= 750)
				{
					empty = "501_750";
				}
				else if (currencyGained <= 1000)
				{
					empty = "751_1000";
				}
				else if (currencyGained <= 2000)
				{
					empty = "1001_2000";
				}
				else if (currencyGained <= 3000)
				{
					empty = "2001_3000";
				}
				else if (currencyGained <= 5000)
				{
					empty = "3001_5000";
				}
				else if (currencyGained <= 7500)
				{
					empty = "5001_7500";
				}
				else if (currencyGained <= 10000)
				{
					empty = "7501_10000";
				}
				else if (currencyGained <= 20000)
				{
					empty = "10001_20000";
				}
				else if (currencyGained <= 50000)
				{
					empty = "20001_50000";
				}
				else
				{
					empty = "Greater_than_50000";
				}
				string eventPayLoad = empty;
				SingularSDK.Event("LevelvsCashSource", new object[]
				{
					eventPayLoad,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCashSource", new object[]
					{
						eventPayLoad,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			case 2:
				if (currencyGained <= 5)
				{
					empty2 = "0_5";
				}
				else if (currencyGained <= 10)
				{
					empty2 = "6_10";
				}
				else if (currencyGained <= 20)
				{
					empty2 = "11_20";
				}
				else if (currencyGained <= 50)
				{
					empty2 = "21_50";
				}
				else if (currencyGained <= 100)
				{
					empty2 = "51_100";
				}
				else if (currencyGained <= 200)
				{
					empty2 = "101_200";
				}
				else if (currencyGained <= 500)
				{
					empty2 = "201_500";
				}
				else if (currencyGained <= 1000)
				{
					empty2 = "501_1000";
				}
				else if (currencyGained <= 2000)
				{
					empty2 = "1001_2000";
				}
				else if (currencyGained <= 3000)
				{
					empty2 = "2001_3000";
				}
				else if (currencyGained <= 4000)
				{
					empty2 = "3001_4000";
				}
				else if (currencyGained <= 5000)
				{
					empty2 = "4001_5000";
				}
				else if (currencyGained <= 7500)
				{
					empty2 = "5001_7500";
				}
				else if (currencyGained <= 10000)
				{
					empty2 = "7501_10000";
				}
				else if (currencyGained <= 15000)
				{
					empty2 = "10001_15000";
				}
				else if (currencyGained <= 20000)
				{
					empty2 = "15001_20000";
				}
				else if (currencyGained <= 25000)
				{
					empty2 = "20001_25000";
				}
				else if (currencyGained <= 30000)
				{
					empty2 = "25001_30000";
				}
				else if (currencyGained <= 40000)
				{
					empty2 = "30001_40000";
				}
				else if (currencyGained <= 50000)
				{
					empty2 = "40001_50000";
				}
				else if (currencyGained <= 75000)
				{
					empty2 = "50001_75000";
				}
				else if (currencyGained <= 100000)
				{
					empty2 = "75001_100000";
				}
				else
				{
					empty2 = "Greater_than_100000";
				}
				string eventPayLoad2 = empty2;
				SingularSDK.Event("LevelvsCoinSource", new object[]
				{
					eventPayLoad2,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCoinSource", new object[]
					{
						eventPayLoad2,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			}
			if (!isInAppPurchase)
			{
				SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackCurrencyActivity((uint)currencyType, SegTar.eGameCurrencyActivityType.eCurrencySource);
			}
			else
			{
				SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackIAPActivity();
			}
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.ePayer);
		}
		public void SendUnfriendEvent(int inLevel)
		{
			SingularSDK.Event("Unfriend_Random_Friend", new object[]
			{
				"Unfriend",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					inLevel
				})
			});
		}
		/// <summary>
		/// Types 4 and 5 look up an entity name and send nothing if it does not exist. Type 33 is
		/// checked separately from 3. Whatever the type, the gift-sent nugget and the social
		/// activity are always recorded.
		/// </summary>
		public void SendGiftsRandomFriend(int inLevel, int inGiftType, int inItemID, int inCount)
		{
			string text = string.Empty;
			switch (inGiftType)
			{
			case 1:
				text = "Cash";
				break;
			case 2:
				text = "Coins";
				break;
			case 3:
				text = "Goodies";
				break;
			case 33:
				text = "Thankyou_Goodies";
				break;
			case 4:
			{
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemID);
				if (gameEntity != null)
				{
					text = "R_" + gameEntity.GetEntityName();
				}
				break;
			}
			case 5:
			{
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemID);
				if (gameEntity != null)
				{
					text = "I_" + gameEntity.GetEntityName();
				}
				break;
			}
			}
			if (text.Length > 0)
			{
				// The count is appended to the label, so 10 cash gives "Cash_10".
				text = Neuron.CUtilities.CStringWithFormat("%s_%d", new object[]
				{
					text,
					inCount
				});
				SingularSDK.Event("Gifts_Random_Friend", new object[]
				{
					text,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}

			SendFunNuggetsEvent(17, 0, 0);

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		public void SendRecentHelpTabEvent(int eventType)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (eventType)
			{
			case 1:
				SingularSDK.Event("Recent_Help_Tab", new object[]
				{
					"Sent_Gift",
					Neuron.CUtilities.CStringWithFormat("level_03%d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 2:
				SingularSDK.Event("Recent_Help_Tab", new object[]
				{
					"Visit",
					Neuron.CUtilities.CStringWithFormat("level_03%d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			}
		}
		public void SendLikeRestaurantEvent(int inLevel)
		{
			SingularSDK.Event("Like_Restaurant_Tapped", new object[]
			{
				"Likes",
				Neuron.CUtilities.CStringWithFormat("level_03%d", new object[]
				{
					inLevel
				})
			});
            SendFunNuggetsEvent(19, 0, 0);
		}
		/// <summary>
		/// Like levels 0, 1 and 2 map to bronze, silver and gold trophies. Other values send
		/// nothing.
		/// </summary>
		public void SendLikeRestaurantStatus(int inLikeLevel, int inLevel)
		{
			string empty = string.Empty;
			switch (inLikeLevel)
			{
			case 0:
				empty = "bronze_trophy";
				break;
			case 1:
				empty = "silver_trophy";
				break;
			case 2:
				empty = "gold_trophy";
				break;
			}
			if (empty.Length != 0)
			{
				SingularSDK.Event("Like_Restaurant_Status", new object[]
				{
					"Status",
					empty,
					empty,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
		}
		public void SendOrderNowCallEvent(bool isFree, string itemName)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Order_Now");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if (isFree)
			{
				SingularSDK.Event("Order_Now_Calls", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					}),
					Neuron.CUtilities.CStringWithFormat("%s_Free", new object[]
					{
						itemName
					})
				});
			}
			else
			{
				SingularSDK.Event("Order_Now_Calls", new object[]
				{
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					}),
					Neuron.CUtilities.CStringWithFormat("%s_Paid", new object[]
					{
						itemName
					})
				});
			}
		}
		public void SendOrderNowPurchaseEvent(string itemName, int itemQty)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Order_Now_purchase");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Order_Now_Purchase", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				Neuron.CUtilities.CStringWithFormat("%s_%d", new object[]
				{
					itemName,
					itemQty
				})
			});
            SendFunNuggetsEvent(22, 0, 0);

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.ePayer);
		}
		/// <summary>
		/// Only sources 2, 6 and 4 have an event name. Other sources send nothing, although their
		/// amount is still bucketed.
		/// </summary>
		public void SendCollectSourceEvent(int inCollectSource, int inAmount, int inLevel)
		{
			string empty = string.Empty;
			string empty2 = string.Empty;
			if (inCollectSource == 2)
			{
				empty2 = "Wine Counter [Coin Source]";
			}
			else if (inCollectSource == 6)
			{
				empty2 = "Parking Lot [Cash Source]";
			}
			else if (inCollectSource == 4)
			{
				empty2 = "Singer Stage [XP Source]";
			}
			// The first bucket starts at 1 ("1_25"), but zero and negative amounts also land in
			// it.
			if (inAmount <= 25)
			{
				empty = "1_25";
			}
			else if (inAmount <= 50)
			{
				empty = "26_50";
			}
			else if (inAmount <= 100)
			{
				empty = "51_100";
			}
			else if (inAmount <= 200)
			{
				empty = "101_200";
			}
			else if (inAmount <= 300)
			{
				empty = "201_300";
			}
			else if (inAmount <= 500)
			{
				empty = "301_500";
			}
			else if (inAmount <= 1000)
			{
				empty = "501_1000";
			}
			else if (inAmount <= 1500)
			{
				empty = "1001_1500";
			}
			else if (inAmount <= 2000)
			{
				empty = "1501_2000";
			}
			else if (inAmount <= 3000)
			{
				empty = "2001_3000";
			}
			else if (inAmount <= 4000)
			{
				empty = "3001_4000";
			}
			else if (inAmount <= 5000)
			{
				empty = "4001_5000";
			}
			else
			{
				empty = "5001+";
			}
			if (empty2.Length > 0 && empty.Length > 0)
			{
				SingularSDK.Event(empty2, new object[]
				{
					empty,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
		}
		public void SendLevelvsSessionsEvent(int inLevel, int inSessions)
		{
			string empty = string.Empty;
			if (inSessions <= 5)
			{
				empty = "0_5";
			}
			else if (inSessions <= 10)
			{
				empty = "6_10";
			}
			else if (inSessions <= 20)
			{
				empty = "11_20";
			}
			else if (inSessions <= 50)
			{
				empty = "21_50";
			}
			else if (inSessions <= 100)
			{
				empty = "51_100";
			}
			else if (inSessions <= 200)
			{
				empty = "101_200";
			}
			else if (inSessions <= 500)
			{
				empty = "201_500";
			}
			else if (inSessions <= 1000)
			{
				empty = "501_1000";
			}
			else if (inSessions <= 2000)
			{
				empty = "1001_2000";
			}
			else if (inSessions <= 3000)
			{
				empty = "2001_3000";
			}
			else if (inSessions <= 4000)
			{
				empty = "3001_4000";
			}
			else if (inSessions <= 5000)
			{
				empty = "4001_5000";
			}
			else if (inSessions <= 7500)
			{
				empty = "5001_7500";
			}
			else if (inSessions <= 10000)
			{
				empty = "7501_10000";
			}
			else if (inSessions <= 25000)
			{
				empty = "10001_25000";
			}
			else if (inSessions <= 50000)
			{
				empty = "25001_50000";
			}
			else if (inSessions <= 75000)
			{
				empty = "50001_75000";
			}
			else if (inSessions <= 100000)
			{
				empty = "75001_100000";
			}
			else
			{
				empty = "100001+";
			}
			if (empty.Length != 0)
			{
				SingularSDK.Event("Level_Vs_Sessions", new object[]
				{
					empty,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
		}
		public void SendLevelVsDayEvent(int inLevel, int inDays)
		{
			SingularSDK.Event("Level_Vs_Day_of_Install", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					inLevel
				}),
				Neuron.CUtilities.CStringWithFormat("day_%d", new object[]
				{
					inDays
				})
			});
		}
		public void SendDailyLoginBonusReceivedEvent_NEW(string itemName, int itemQty)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("DailyLoginBonus_NEW", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				Neuron.CUtilities.CStringWithFormat("%s_%d", new object[]
				{
					itemName,
					itemQty
				})
			});
		}
		public void SendLocalSaveEvent(int type)
		{
			if (type == 1)
			{
				SingularSDK.Event("Miscellaneous", new object[]
				{
					"Local_Save",
					"ServerDown"
				});
			}
			else if (type == 2)
			{
				SingularSDK.Event("LocalSave_Mode", new object[]
				{
					"Local_Save",
					"SaveFailed"
				});
			}
		}
		public void SendConfigSelectionEvent(int type)
		{
			SingularSDK.Event("Game_Config", new object[]
			{
				"Config",
				Neuron.CUtilities.CStringWithFormat("Config_%02d", new object[]
				{
					type
				})
			});
		}
		public void SendServerOpFailedEvent(int errorCode)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Miscellaneous", new object[]
			{
				"ServerOperation_Failed",
				Neuron.CUtilities.CStringWithFormat("Err_%d", new object[]
				{
					errorCode
				})
			});
		}
		/// <summary>
		/// The Singular payload always uses "Reward_&lt;amount&gt;_&lt;trail&gt;", whatever the
		/// reward type. For example, amount 50 on trail 2 gives "Reward_50_2".
		/// </summary>
		public void SendVideoAdsViewEvent(int rewardType, int rewardAmount, int trailNumber)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string eventParam = string.Empty;

			switch (rewardType)
			{
			case 1:

				eventParam = "Cash_%d_%d";
				break;
			case 2:

				eventParam = "Coins_%d_%d";
				break;
			case 3:

				eventParam = "Goodies_%d_%d";
				break;
			default:

				eventParam = "Reward_%d_%d";
				break;
			}
			SingularSDK.Event("VideoAds_Views", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				Neuron.CUtilities.CStringWithFormat("Reward_%d_%d", new object[]
				{
					rewardAmount,
					trailNumber
				})
			});
		}
		public void SendVideoAdRequestsEvent(string inAdProvider)
		{
			SingularSDK.Event("VideoAds_Fill_Rate", new object[]
			{
				inAdProvider,
				"Requests"
			});
		}
		public void SendVideoAdImpressionsEvent(string inAdProvider)
		{
			SingularSDK.Event("VideoAds_Fill_Rate", new object[]
			{
				inAdProvider,
				"Impressions"
			});
		}
		public void SendTapjoyVideoAdsViewEvent(int rewardType, int rewardAmount, int trailNumber)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string eventParam = string.Empty;
	
			switch (rewardType)
			{
			case 1:
			
				eventParam = "Cash_%d_%d";
				break;
			case 2:
		
				eventParam = "Coins_%d_%d";
				break;
			case 3:
		
				eventParam = "Goodies_%d_%d";
				break;
			default:
	
				eventParam = "Reward_%d_%d";
				break;
			}
			SingularSDK.Event("Tapjoy_VideoAds_Views", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				Neuron.CUtilities.CStringWithFormat("Reward_%d_%d", new object[]
				{
					rewardAmount,
					trailNumber
				})
			});
		}
		public void SendTapjoyOfferWallTapEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Tapjoy_Offerwall_Taps", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				"Taps"
			});
		}
		public void SendTapjoyOfferWallConversions(int rewardType, int rewardAmount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string eventParam = string.Empty;
		
			switch (rewardType)
			{
			case 1:
		
				eventParam = "Cash_%d_%d";
				break;
			case 2:
	
				eventParam = "Coins_%d_%d";
				break;
			case 3:
	
				eventParam = "Goodies_%d_%d";
				break;
			default:
		
				eventParam = "Reward_%d_%d";
				break;
			}
			SingularSDK.Event("Tapjoy_Offerwall_Conversions", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				Neuron.CUtilities.CStringWithFormat("Cash_%d", new object[]
				{
					rewardAmount
				})
			});
		}
		public void SendSuperSonicVideoAdTVClickEvent()
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("SuperSonice_VideoAds_click");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("SuperSonice_VideoAds", new object[]
			{
				"TV_Clicks",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendAdMobVideoAdTVClickEvent()
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("AdMob_VideoAds_Click");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("AdMob_VideoAds", new object[]
			{
				"TV_Clicks",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendSuperSonicVideoAdViewsEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("SuperSonice_VideoAds", new object[]
			{
				"Video_Views",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			SCUserDetailsManager.Instance.SetLastEventTriggered("SuperSonice_VideoAds_viewed");
		}
		public void SendAdMobVideoAdViewsEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("AdMob_VideoAds", new object[]
			{
				"Video_Views",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			SCUserDetailsManager.Instance.SetLastEventTriggered("AdMob_VideoAds_Viewed");
		}
		public void SendSuperSonicVideoAdRewardEvent(int attributeType, int rewardAmount)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("SuperSonice_VideoAds_reward");
			switch (attributeType)
			{
			case 1:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Cash_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 2:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Coins_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 3:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Goodies_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 4:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Recipe_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 5:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("ChefHat_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 6:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Crop_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 7:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Ingredient_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			}
		}
		public void SendSuperSonicVideoConversionEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("SuperSonice_VideoConversions", new object[]
			{
				"Completed_Views",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			this.SendAdInteractionsEvent(5, 1);
		}
		public void SendFBVideoConversionEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("FB_Rewarded_Video_Conversions", new object[]
			{
				"Completed_Views",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			this.SendAdInteractionsEvent(8, 1);
		}
		public void SendAdMobVideoConversionEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("AdMob_Rewarded_Video_Conversions", new object[]
			{
				"Completed_Views",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			this.SendAdInteractionsEvent(9, 1);
		}
		public void SendTapjoyVideoConversionEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Tapjoy_VideoConversions", new object[]
			{
				"Completed_Views",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendTapjoyVideoAdViewsEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Tapjoy_VideoAds", new object[]
			{
				"Video_Views",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
			SCUserDetailsManager.Instance.SetLastEventTriggered("Tapjoy_VideoAds_viewed");
		}
		public void SendTapJoyAttemptEvent(int VideoCount)
		{
			SingularSDK.Event("Tapjoy_VideoAds", new object[]
			{
				"Attempts",
				VideoCount.ToString()
			});
		}
		public void SendTapjoyVideoAdRewardEvent(int attributeType, int rewardAmount)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Tapjoy_VideoAds_reward");
			switch (attributeType)
			{
			case 1:
				SingularSDK.Event("Tapjoy_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Cash_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 2:
				SingularSDK.Event("Tapjoy_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Coins_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 3:
				SingularSDK.Event("Tapjoy_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Goodies_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 4:
				SingularSDK.Event("Tapjoy_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Recipe_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 5:
				SingularSDK.Event("Tapjoy_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("ChefHat_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 6:
				SingularSDK.Event("Tapjoy_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Crop_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			case 7:
				SingularSDK.Event("Tapjoy_VideoAds", new object[]
				{
					"Rewards",
					Neuron.CUtilities.CStringWithFormat("Ingredient_%d", new object[]
					{
						rewardAmount
					})
				});
				break;
			}
		}
		public void SendHolidayEventTimerTapEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendHolidayEventCompletedEvent(double time_remain)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			// %f prints the remaining time with six decimals. For example, 12.5 with a payer gives
			// "12.500000_1".
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					flag ? 1 : 0
				})
			});
		}
		public void SendHolidayEventGoalCompletedEvent(string recipeName, int count)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendHolidayEventNotAttemptedEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendHolidayEventPartialCompletedEvent(int xp, int coins)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Partial_Event_Completed",
				Neuron.CUtilities.CStringWithFormat("%d_%d_level_%03d_%d", new object[]
				{
					xp,
					coins,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarEventTimerTapEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarEventCompletedEvent(double time_remain)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarEventGoalCompletedEvent(string recipeName, int count)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%03d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarEventNotAttemptedEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarDailyGoalsCompletedEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			// The calendar day number comes from the daily calendar manager, not from an argument.
			int dailyCalendarDayNumber = SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Daily_Goals_Completed",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d_%d", new object[]
				{
					currentLevelNumber,
					dailyCalendarDayNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarDecorOrKeyCollectedEvent(int day)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Decor_Or_Key_Collected",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarFBShareEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"FB_Share",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendValentineEventTimerTapEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendValentineEventCompletedEvent(double time_remain)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					flag ? 1 : 0
				})
			});
		}
		public void SendValentineEventGoalCompletedEvent(string recipeName, int count)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendValentineEventNotAttemptedEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendValentineEventPartialCompletedEvent(int xp, int coins)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Partial_Event_Completed",
				Neuron.CUtilities.CStringWithFormat("%d_%d_level_%03d_%d", new object[]
				{
					xp,
					coins,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyChallengeTimerTapEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyChallengeCompletedEvent(double time_remain)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyChallengeGoalCompletedEvent(string recipeName, int count)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyChallengeNotAttemptedEvent()
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendDailyChallengePartialCompletedEvent(int xp, int coins)
		{
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Partial_Event_Completed",
				Neuron.CUtilities.CStringWithFormat("%d_%d_level_%03d_%d", new object[]
				{
					xp,
					coins,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendBoosterPackShownEvent(int packType)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (packType)
			{
			case 1:
				SingularSDK.Event("Booster_Packs_Shown", new object[]
				{
					"Infinite_Goodies",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 2:
				SingularSDK.Event("Booster_Packs_Shown", new object[]
				{
					"Cooking_Time",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 3:
				SingularSDK.Event("Booster_Packs_Shown", new object[]
				{
					"Order_Coins",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 4:
				SingularSDK.Event("Booster_Packs_Shown", new object[]
				{
					"Order_XP",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 5:
				SingularSDK.Event("Booster_Packs_Shown", new object[]
				{
					"Plant_Growth",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 6:
				SingularSDK.Event("Booster_Packs_Shown", new object[]
				{
					"Extra_Crops",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			}
		}
		/// <summary>
		/// Pack types 1 to 6 map to names, and other types send nothing. Currency type 2 also
		/// appends the amount, so level 9, "p1", 3 gives "9_p1_3".
		/// </summary>
		public void SendBoosterPackPurchaseEvent(int packType, int currencyType, string productId, int inAmount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string text = null;
			switch (packType)
			{
			case 1:
				text = "Infinite_Goodies";
				break;
			case 2:
				text = "Cooking_Time";
				break;
			case 3:
				text = "Order_Coins";
				break;
			case 4:
				text = "Order_XP";
				break;
			case 5:
				text = "Plant_Growth";
				break;
			case 6:
				text = "Extra_Crops";
				break;
			}
			if (text != null)
			{
				switch (currencyType)
				{
				case 1:
					SingularSDK.Event("Booster_Packs_Purchase", new object[]
					{
						text,
						Neuron.CUtilities.CStringWithFormat("%d_%s", new object[]
						{
							currentLevelNumber,
							productId
						})
					});
					break;
				case 2:
					SingularSDK.Event("Booster_Packs_Purchase", new object[]
					{
						text,
						Neuron.CUtilities.CStringWithFormat("%d_%s_%d", new object[]
						{
							currentLevelNumber,
							productId,
							inAmount
						})
					});
					break;
				}
			}
		}
		public void SendNightModeEvent(int gameMode)
		{
		}
		public void SendSocialConnectEvent(int type)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SCUserDetailsManager.Instance.SetLastEventTriggered("SocialConnect");
			switch (type)
			{
			case 1:
				SingularSDK.Event("SocialConnect", new object[]
				{
					"FacebookLike",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 2:
				SingularSDK.Event("SocialConnect", new object[]
				{
					"TwitterFollow",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 3:
				SingularSDK.Event("SocialConnect", new object[]
				{
					"StarChefNews",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			}
		}
		public void SendAchievementCompleteEvent(string achievement, int levelNum)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Achievements");
			SingularSDK.Event("Achievements", new object[]
			{
				achievement,
				Neuron.CUtilities.CStringWithFormat("level_%03d",
				new object[]
				{
					levelNum
				})
			});
		}
		public void SendTVAdTapEvent(int adType, int levelNum)
		{
		}

		/// <summary>
		/// Type 1 means requests and type 2 impressions. Ad types 1, 2 and 3 are Chartboost,
		/// Facebook and Tapjoy, and any other combination sends nothing.
		/// </summary>
		public void SendInterstitialAdsFillRateEvent(int adType, int type)
		{
			string rate = null;
			switch (type)
			{
			case 1:
				rate = "Requests";
				break;
			case 2:
				rate = "Impressions";
				break;
			}
			if (rate != null)
			{
				switch (adType)
				{
				case 1:
					SingularSDK.Event("InterstitialAds_Fill_Rate", new object[]
					{
						"Chartboost",
						rate
					});
					break;
				case 2:
					SingularSDK.Event("InterstitialAds_Fill_Rate", new object[]
					{
						"Facebook",
						rate
					});
					break;
				case 3:
					SingularSDK.Event("InterstitialAds_Fill_Rate", new object[]
					{
						"Tapjoy",
						rate
					});
					break;
				}
			}
		}
		public void SendInterstitialAdsClickEvent(int adType, int levelNum)
		{
			switch (adType)
			{
			case 1:
				SingularSDK.Event("InterstitialAds_Clicks", new object[]
				{
					"Chartboost",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNum
					})
				});
				break;
			case 2:
				SingularSDK.Event("InterstitialAds_Clicks", new object[]
				{
					"Facebook",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNum
					})
				});
				break;
			case 3:
				SingularSDK.Event("InterstitialAds_Clicks", new object[]
				{
					"Tapjoy",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNum
					})
				});
				break;
			}
		}
		public void SendServingsUpgradeEvent(string recipeName, int slotNumber, int servingsCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SCUserDetailsManager.Instance.SetLastEventTriggered("Servings_Upgrade");
			SingularSDK.Event("Servings_Upgrade", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("%s_Slot%d_x%d", new object[]
				{
					recipeName,
					slotNumber,
					servingsCount
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendApplianceSlotUpgradeEvent(string applainceName, int slotNum)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SCUserDetailsManager.Instance.SetLastEventTriggered("Appliance_Slot_Upgrade");
			SingularSDK.Event("Appliance_Slot_Upgrade", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("%s_SLNO_%d", new object[]
				{
					applainceName,
					slotNum
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendNewWineCounterUpgradeEvent(int slot)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if (slot == 1)
			{
				SingularSDK.Event("N_Wine_Counter_Upgrade", new object[]
				{
					"Barrel2",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
			else if (slot == 2)
			{
				SingularSDK.Event("N_Wine_Counter_Upgrade", new object[]
				{
					"Crate2",
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
			}
		}
		public void SendNewWineCounterFillEvent(string name)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("N_Wine_Counter_Fill", new object[]
			{
				name,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendNewWineCounter_CoinsEarned(int coinsEarned)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string empty = string.Empty;
			if (coinsEarned <= 5)
			{
				empty = "0_5";
			}
			else if (coinsEarned <= 10)
			{
				empty = "6_10";
			}
			else if (coinsEarned <= 20)
			{
				empty = "11_20";
			}
			else if (coinsEarned <= 50)
			{
				empty = "21_50";
			}
			else if (coinsEarned <= 100)
			{
				empty = "51_100";
			}
			else if (coinsEarned <= 200)
			{
				empty = "101_200";
			}
			else if (coinsEarned <= 500)
			{
				empty = "201_500";
			}
			else if (coinsEarned <= 1000)
			{
				empty = "501_1000";
			}
			else if (coinsEarned <= 2000)
			{
				empty = "1001_2000";
			}
			else if (coinsEarned <= 3000)
			{
				empty = "2001_3000";
			}
			else if (coinsEarned <= 4000)
			{
				empty = "3001_4000";
			}
			else if (coinsEarned <= 5000)
			{
				empty = "4001_5000";
			}
			else if (coinsEarned <= 7500)
			{
				empty = "5001_7500";
			}
			else if (coinsEarned <= 10000)
			{
				empty = "7501_10000";
			}
			else if (coinsEarned <= 15000)
			{
				empty = "10001_15000";
			}
			else if (coinsEarned <= 20000)
			{
				empty = "15001_20000";
			}
			else if (coinsEarned <= 25000)
			{
				empty = "20001_25000";
			}
			else if (coinsEarned <= 30000)
			{
				empty = "25001_30000";
			}
			else if (coinsEarned <= 40000)
			{
				empty = "30001_40000";
			}
			else if (coinsEarned <= 50000)
			{
				empty = "40001_50000";
			}
			else if (coinsEarned <= 75000)
			{
				empty = "50001_75000";
			}
			else if (coinsEarned <= 100000)
			{
				empty = "75001_100000";
			}
			else
			{
				empty = "Greater_than_100000";
			}
			SCUserDetailsManager.Instance.SetLastEventTriggered("N_Wine_Counter_CoinsEarned");
			SingularSDK.Event("N_Wine_Counter_CoinsEarned", new object[]
			{
				empty,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		/// <summary>
		/// This is a single fan-out for "Fun_Nuggets" counters. Only attribute types 9 and 11 carry
		/// their numeric argument, and the other types send a fixed "Value". Callers pass these IDs
		/// directly, so renumbering them means updating every call site.
		/// </summary>
		public void SendFunNuggetsEvent(int attributeType, int dishCount = 0, int customerServed = 0)
		{
			switch (attributeType)
			{
			case 1:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Appliances"
				});
				break;
			case 2:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Terrain_Plots"
				});
				break;
			case 3:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Staff"
				});
				break;
			case 4:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Tables"
				});
				break;
			case 5:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Backyard_decor"
				});
				break;
			case 6:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Kithen_decor"
				});
				break;
			case 7:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Restaurent_decor"
				});
				break;
			case 8:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Virtual_Item_Purchased",
					"Garden_decor"
				});
				break;
			case 9:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Customers_Served",
					Neuron.CUtilities.CStringWithFormat("%d", new object[]
					{
						customerServed
					})
				});
				break;
			case 10:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Orders_Served",
					"Value"
				});
				break;
			case 11:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Dishes_Served",
					Neuron.CUtilities.CStringWithFormat("%d", new object[]
					{
						dishCount
					})
				});
				break;
			case 12:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Veggies_harvested",
					"Value"
				});
				break;
			case 13:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Dishes_Sold_in_FooTruck",
					"Value"
				});
				break;
			case 14:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Veggies_Sold_in_FoodTruck",
					"Value"
				});
				break;
			case 15:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Goodies_Consumed",
					"Value"
				});
				break;
			case 16:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Store_Visits",
					"Value"
				});
				break;
			case 17:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Gift_Sent",
					"Value"
				});
				break;
			case 18:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Restaurent_Visited",
					"Value"
				});
				break;
			case 19:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Restaurent_Liked",
					"Value"
				});
				break;
			case 20:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Restaurents_Helped",
					"Value"
				});
				break;
			case 21:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Catering_Order_completed",
					"Value"
				});
				break;
			case 22:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Order_Now_Completed",
					"Value"
				});
				break;
			case 23:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Food_Truck_Deliveries",
					"Value"
				});
				break;
			case 24:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Utility_Built",
					"Value"
				});
				break;
			case 25:
				SingularSDK.Event("Fun_Nuggets", new object[]
				{
					"Redesign_Button_Taps",
					"Value"
				});
				break;
			}
		}
		/// <summary>
		/// The wrappers below each map onto one Localytics event ID: 6 coin sinks, 7 coin sources,
		/// 8 cash sinks, 9 cash sources, 10 goodie sinks, 16 and 17 chef-hat sinks and sources.
		/// Each adds the amount to that location's attribute.
		/// </summary>
		public void SendCoinSinksByLevelEvent(int location, int coins)
		{
			this.SendLocalyticsEventWithAttribute(6, location, coins);
		}
		public void SendChefHatSinksByLevelEvent(int location, int chefHatCount)
		{
			this.SendLocalyticsEventWithAttribute(16, location, chefHatCount);
		}
		public void SendChefHatSourcesByLevelEvent(int location, int chefHatCount)
		{
			this.SendLocalyticsEventWithAttribute(17, location, chefHatCount);
		}
		public void SendCoinSourcesByLevelEvent(int location, int coins)
		{
			this.SendLocalyticsEventWithAttribute(7, location, coins);
		}
		public void SendCashSinksByLevelEvent(int location, int cash)
		{
			this.SendLocalyticsEventWithAttribute(8, location, cash);
		}
		public void SendCashSourcesByLevel(int location, int cash)
		{
			this.SendLocalyticsEventWithAttribute(9, location, cash);
		}
		/// <summary>
		/// Zero or negative amounts are dropped here so that they cannot reset or reduce a running
		/// total.
		/// </summary>
		public void SendGoodieSinksByLevel(int location, int goodies)
		{
			if (goodies > 0)
			{
				this.SendLocalyticsEventWithAttribute(10, location, goodies);
			}
		}
		public void SendAdInteractionsEvent(int type, int count)
		{
			if (count > 0)
			{
				this.SendLocalyticsEventWithAttribute(12, type, count);
			}
		}
		public void SendFBReferralsEvent(int type, int count)
		{
			if (count > 0)
			{
				this.SendLocalyticsEventWithAttribute(13, type, count);
			}
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		public void SendFBDeepLinkEvent(int type, int count)
		{
			if (count > 0)
			{
				this.SendLocalyticsEventWithAttribute(15, type, count);
			}
		}
		public void SendGameReferralRewardRedeemInfo(int type, int count)
		{
			if (count > 0)
			{
				this.SendLocalyticsEventWithAttribute(14, type, count);
			}
		}
		/// <summary>
		/// Goes to Localytics only when event 14 may log. Singular gets the same channel and count
		/// whenever the channel is non-empty and the count is positive.
		/// </summary>
		public void SendGameReferralInstallEvent(string channel, int count)
		{
			if (!string.IsNullOrEmpty(channel) && count > 0)
			{
				SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(14);
				if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
				{
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add(channel, count.ToString());
					this.SendLocalyticsEvent("Game_Referral", dictionary);
				}
				SingularSDK.Event("Game_Referral", new object[]
				{
					channel,
					count
				});
			}
		}
		/// <summary>
		/// Seeds the level dimension with "Level_001" only on the first run, meaning when no level
		/// has been stored yet.
		/// </summary>
		public void CheckAndSetInitialLevelCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_level"))
			{
				this.SetLevelCustomDimension(1);
			}
		}
		/// <summary>
		/// The level is padded to three digits, so 42 becomes "Level_042". It is stored in
		/// PlayerPrefs so that later runs know the dimension was set, and sent as custom dimension
		/// 0.
		/// </summary>
		public void SetLevelCustomDimension(int level)
		{
			string text = Neuron.CUtilities.CStringWithFormat("Level_%03d", new object[]
			{
				level
			});
			string @string = PlayerPrefs.GetString("localytics_dimension_level", string.Empty);
			PlayerPrefs.SetString("localytics_dimension_level", text);
			Prime31.Localytics.setCustomDimension(0, text.ToString());
		}
		/// <summary>
		/// Config IDs are padded to three digits, so 4 becomes "Config_004", and sent as dimension
		/// 1.
		/// </summary>
		public void SetGameConfigCustomDimension(int configID)
		{
			string text = Neuron.CUtilities.CStringWithFormat("Config_%03d", new object[]
			{
				configID
			});
			string @string = PlayerPrefs.GetString("localytics_dimension_config", string.Empty);
			PlayerPrefs.SetString("localytics_dimension_config", text);
			Prime31.Localytics.setCustomDimension(1, text.ToString());
		}
		public void CheckAndSetInitialIAPCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_iap"))
			{
				this.SetIAPCustomDimension(false);
			}
		}
		/// <summary>
		/// Dimension 2 holds a simple payer flag. Dimension 4 holds the tier by amount spent.
		/// </summary>
		public void SetIAPCustomDimension(bool hasPurchased)
		{
			string text = (!hasPurchased) ? "Non-Payers" : "Payers";
			string @string = PlayerPrefs.GetString("localytics_dimension_iap", string.Empty);
			PlayerPrefs.SetString("localytics_dimension_iap", text);


			Prime31.Localytics.setCustomDimension(2, text.ToString());
		}
		public void CheckAndSetInitialIAPPackCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_iap_pack"))
			{
				this.SetIAPPackCustomDimension("No_Purchase");
			}
		}
		/// <summary>
		/// The platform is written only once, as dimension 6, and the stored int just marks that it
		/// was done.
		/// </summary>
		public void CheckAndSetPlatformCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_platform"))
			{
				string text = "Google Play";
				PlayerPrefs.SetInt("localytics_dimension_platform", 1);
				Prime31.Localytics.setCustomDimension(6, text.ToString());
			}
		}
		public void SetIAPPackCustomDimension(string inPack)
		{
			string text = inPack;
			PlayerPrefs.SetString("localytics_dimension_iap_pack", text);


			Prime31.Localytics.setCustomDimension(3, text.ToString());
		}
		public void CheckAndSetInitialPayerStatusCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_payer_status"))
			{
				this.SetPayerStatusCustomDimension(SCUserDetailsManager.Instance.GetTotalCostOfAllInApp());
			}
		}
		/// <summary>
		/// The tier comes from the total spent on in-app purchases, with each upper bound
		/// inclusive. A total of 0 or less is Non_Payers, up to 3 is Minnow, up to 10 is Dolphin,
		/// up to 300 is Whale and above that Super_Whale. For example, 10.01 is Whale.
		/// </summary>
		public void SetPayerStatusCustomDimension(float inTotalIAPCost)
		{
			string text = null;
			if (inTotalIAPCost <= 0f)
			{
				text = "Non_Payers";
			}
			else if (inTotalIAPCost <= 3f)
			{
				text = "Minnow";
			}
			else if (inTotalIAPCost <= 10f)
			{
				text = "Dolphin";
			}
			else if (inTotalIAPCost <= 300f)
			{
				text = "Whale";
				// Only the Whale tier also sets the Whale sub-tier in dimension 5.
				this.SetWhalePayerStatusCustomDimension(inTotalIAPCost);
			}
			else
			{
				text = "Super_Whale";
			}
			if (text != null)
			{


				Prime31.Localytics.setCustomDimension(4, text.ToString());
			}
		}
		/// <summary>
		/// Dimension 7 is also written by the daily-challenge and VIP setters, so whichever of
		/// these runs last decides its value.
		/// </summary>
		public void SetRobinhoodConfigOverrideCustomDimension(string inValue)
		{
			if (!string.IsNullOrEmpty(inValue))
			{


				Prime31.Localytics.setCustomDimension(7, inValue);
			}
		}
		/// <summary>
		/// This is only called for totals above 10 and up to 300, and each bound is inclusive. For
		/// example, 20 gives "Whale_10to20" and 20.5 gives "Whale_20to50".
		/// </summary>
		public void SetWhalePayerStatusCustomDimension(float inTotalIAPCost)
		{
			string text = null;
			if (inTotalIAPCost <= 20f)
			{
				text = "Whale_10to20";
			}
			else if (inTotalIAPCost <= 50f)
			{
				text = "Whale_20to50";
			}
			else if (inTotalIAPCost <= 100f)
			{
				text = "Whale_50to100";
			}
			else if (inTotalIAPCost <= 200f)
			{
				text = "Whale_100to200";
			}
			else
			{
				text = "Whale_200to300";
			}
			if (text != null)
			{


				Prime31.Localytics.setCustomDimension(5, text.ToString());
			}
		}
		public void SetSpecialEventCustomDimension(bool hasFilledFirstDish)
		{
		}
		public void CheckAndSetInitialDailyChallengeCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_daily_challenge"))
			{
				this.SetSpecialEventCustomDimension(false);
			}
		}
		public void SetDailyChallengeCustomDimension(bool hasFilledFirstDish)
		{
			string text = (!hasFilledFirstDish) ? "No" : "Filled_First_Dish";
			PlayerPrefs.SetString("localytics_dimension_daily_challenge", text);


			Prime31.Localytics.setCustomDimension(7, text.ToString());
		}
		public void CheckAndSetInitialDailyCalendarCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_chf_chlng"))
			{
				this.SetDailyCalendarCustomDimension(false);
			}
		}
		public void SetDailyCalendarCustomDimension(bool hasFilledFirstDish)
		{
			string text = (!hasFilledFirstDish) ? "No" : "Filled_First_Dish";
			PlayerPrefs.SetString("localytics_dimension_chf_chlng", text);


			Prime31.Localytics.setCustomDimension(8, text.ToString());
		}
		public void CheckAndSetInitialDailyCalendarEventCompletedCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_chf_chlng_compltd"))
			{
				this.SetDailyCalendarEventCompletedCustomDimension(false);
			}
		}
		/// <summary>
		/// This shares dimension 8 with SetDailyCalendarCustomDimension, so the later call replaces
		/// the earlier value.
		/// </summary>
		public void SetDailyCalendarEventCompletedCustomDimension(bool hasCompletedEvent)
		{
			string text = (!hasCompletedEvent) ? "No" : "Has_Completed_Event";
			PlayerPrefs.SetString("localytics_dimension_chf_chlng_compltd", text);


			Prime31.Localytics.setCustomDimension(8, text.ToString());
		}
		/// <summary>
		/// The four community-event setters all write dimension 9, so it holds only the latest
		/// state. Each one keeps its own PlayerPrefs key.
		/// </summary>
		public void SetCommunityEventContributedFirstItemCustomDimension()
		{
			string text = "Cont_First_Item";
			PlayerPrefs.SetString("com_evnt_cont_fist_itm", text);


			Prime31.Localytics.setCustomDimension(9, text.ToString());
		}
		public void SetCommunityEventEligibleForGlobalEventCustomDimension()
		{
			string text = "Elig_Glob_Evnt";
			PlayerPrefs.SetString("com_evnt_elig_glob_evnt", text);


			Prime31.Localytics.setCustomDimension(9, text.ToString());
		}
		public void SetCommunityEventGlobalCompletedCustomDimension()
		{
			string text = "Evnt_Completed";
			PlayerPrefs.SetString("com_evnt_glob_comp", text);


			Prime31.Localytics.setCustomDimension(9, text.ToString());
		}
		public void SetCommunityEventPersonalGoalNotCompletedCustomDimension()
		{
			string text = "Pers_Goal_Not_Comp";
			PlayerPrefs.SetString("com_evnt_per_goal_nt_comp", text);


			Prime31.Localytics.setCustomDimension(9, text.ToString());
		}
		public void SetVIPLevelCustomDimension(int inLevel)
		{
			string text = "VIP_Level_" + inLevel.ToString();


			Prime31.Localytics.setCustomDimension(7, text.ToString());
		}
		public void SendStar5DialogTapEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Miscellaneous", new object[]
			{
				"Star5_DialogTaps",
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendChefHatSourceEvent(int sourceType, int amount, int chefHatType)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (sourceType)
			{
			case 1:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"Video_Rewards",
						Neuron.CUtilities.CStringWithFormat("S_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"Video_Rewards",
						Neuron.CUtilities.CStringWithFormat("P_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			case 2:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"Catering",
						Neuron.CUtilities.CStringWithFormat("S_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"Catering",
						Neuron.CUtilities.CStringWithFormat("P_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			case 3:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"DailyLoginBonus",
						Neuron.CUtilities.CStringWithFormat("S_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"DailyLoginBonus",
						Neuron.CUtilities.CStringWithFormat("P_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			case 4:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"GiftBox_roadside",
						Neuron.CUtilities.CStringWithFormat("S_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"GiftBox_roadside",
						Neuron.CUtilities.CStringWithFormat("P_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			case 5:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"StarUp",
						Neuron.CUtilities.CStringWithFormat("S_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"StarUp",
						Neuron.CUtilities.CStringWithFormat("P_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			case 6:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"In-app",
						Neuron.CUtilities.CStringWithFormat("S_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"In-app",
						Neuron.CUtilities.CStringWithFormat("P_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			case 7:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"Chefs_Challenge",
						Neuron.CUtilities.CStringWithFormat("S_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_source", new object[]
					{
						"Chefs_Challenge",
						Neuron.CUtilities.CStringWithFormat("P_level_%03d_%d", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			}
		}
		/// <summary>
		/// Sink type 2 reports the decor name and not the amount. Type 3 reports the servings count
		/// and ignores the hat type.
		/// </summary>
		public void SendChefHatSinkEvent(int sourceType, int amount, int chefHatType, int servingsCount = 0, string decorName = "")
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (sourceType)
			{
			case 1:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_sink", new object[]
					{
						"Fortune_Hut",
						Neuron.CUtilities.CStringWithFormat("level_%03d_%d_S", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_sink", new object[]
					{
						"Fortune_Hut",
						Neuron.CUtilities.CStringWithFormat("level_%03d_%d_P", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}


				break;
			case 2:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_sink", new object[]
					{
						decorName,
						Neuron.CUtilities.CStringWithFormat("level_%03d_S", new object[]
						{
							currentLevelNumber
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_sink", new object[]
					{
						decorName,
						Neuron.CUtilities.CStringWithFormat("level_%03d_P", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			case 3:
				SingularSDK.Event("Chefhat_sink", new object[]
				{
					"Speedy_service",
					Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
					{
						currentLevelNumber,
						servingsCount
					})
				});
				break;
			case 4:
				if (chefHatType == 1)
				{
					SingularSDK.Event("Chefhat_sink", new object[]
					{
						"Chefs_Challenge",
						Neuron.CUtilities.CStringWithFormat("level_%03d_%d_S", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				else if (chefHatType == 2)
				{
					SingularSDK.Event("Chefhat_sink", new object[]
					{
						"Chefs_Challenge",
						Neuron.CUtilities.CStringWithFormat("level_%03d_%d_P", new object[]
						{
							currentLevelNumber,
							amount
						})
					});
				}
				break;
			}
		}
		/// <summary>
		/// Input type 1 (cash) and input type 2 (chef hat) use the same reward labels. Any other
		/// input or reward type sends nothing.
		/// </summary>
		public void SendFortuneHutEvent(int rewardType, int sourceInputType, int amount)
		{
            
			switch (sourceInputType)
			{
			case 1:
				switch (rewardType)
				{
				case 1:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Cash",
						Neuron.CUtilities.CStringWithFormat("Crop_%d", new object[]
						{
							amount
						})
					});
					break;
				case 2:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Cash",
						Neuron.CUtilities.CStringWithFormat("Recipe_%d", new object[]
						{
							amount
						})
					});
					break;
				case 3:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Cash",
						Neuron.CUtilities.CStringWithFormat("Coins_%d", new object[]
						{
							amount
						})
					});
					break;
				case 4:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Cash",
						Neuron.CUtilities.CStringWithFormat("Goodies_%d", new object[]
						{
							amount
						})
					});
					break;
				case 5:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Cash",
						Neuron.CUtilities.CStringWithFormat("Decor_%d", new object[]
						{
							amount
						})
					});
					break;
				case 6:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Cash",
						Neuron.CUtilities.CStringWithFormat("Cash_%d", new object[]
						{
							amount
						})
					});
					break;
				case 7:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Cash",
						Neuron.CUtilities.CStringWithFormat("ChefHats_%d", new object[]
						{
							amount
						})
					});
					break;
				}
				break;
			case 2:
				switch (rewardType)
				{
				case 1:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Chef_Hat",
						Neuron.CUtilities.CStringWithFormat("Crop_%d", new object[]
						{
							amount
						})
					});
					break;
				case 2:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Chef_Hat",
						Neuron.CUtilities.CStringWithFormat("Recipe_%d", new object[]
						{
							amount
						})
					});
					break;
				case 3:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Chef_Hat",
						Neuron.CUtilities.CStringWithFormat("Coins_%d", new object[]
						{
							amount
						})
					});
					break;
				case 4:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Chef_Hat",
						Neuron.CUtilities.CStringWithFormat("Goodies_%d", new object[]
						{
							amount
						})
					});
					break;
				case 5:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Chef_Hat",
						Neuron.CUtilities.CStringWithFormat("Decor_%d", new object[]
						{
							amount
						})
					});
					break;
				case 6:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Chef_Hat",
						Neuron.CUtilities.CStringWithFormat("Cash_%d", new object[]
						{
							amount
						})
					});
					break;
				case 7:
					SingularSDK.Event("FortuneHut", new object[]
					{
						"Chef_Hat",
						Neuron.CUtilities.CStringWithFormat("ChefHats_%d", new object[]
						{
							amount
						})
					});
					break;
				}
				break;
			}
		}
		public void SendWaiterRealtedEvents(int purchaseType, int servingCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (purchaseType)
			{
			case 1:
				SingularSDK.Event("Waiter_Purchase_info", new object[]
				{
					"ThirdWaiter",
					Neuron.CUtilities.CStringWithFormat("Level_%d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 2:
				SingularSDK.Event("Waiter_Purchase_info", new object[]
				{
					"SpeedyService",
					Neuron.CUtilities.CStringWithFormat("Level_%d_%d", new object[]
					{
						currentLevelNumber,
						servingCount
					})
				});
				break;
			}
		}
		public void SendPoolPartyCompletionEvent(int partyStatus)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (partyStatus)
			{
			case 1:
				SingularSDK.Event("PoolParty_Info", new object[]
				{
					"Started",
					Neuron.CUtilities.CStringWithFormat("Level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 2:
				SingularSDK.Event("PoolParty_Info", new object[]
				{
					"Completed",
					Neuron.CUtilities.CStringWithFormat("Level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			}
		}
		public void SendPoolPartyStausEvent(int happynessRating, int partyRating, int extraDishes)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("PoolParty_Info", new object[]
			{
				"PoolParty_Rating",
				Neuron.CUtilities.CStringWithFormat("%d_%d_%d_%d", new object[]
				{
					partyRating,
					extraDishes,
					happynessRating,
					currentLevelNumber
				})
			});
		}
		public void SendPoolPartyEarlyBirdEvent(int timeRemaining)
		{
			SingularSDK.Event("PoolParty_Info", new object[]
			{
				"Early_Bird",
				timeRemaining
			});
		}
		public void SendPoolPartyRecipeServedEvent(string recipeName)
		{
			SingularSDK.Event("PoolParty_Info", new object[]
			{
				"SurpriseRecipe_served",
				recipeName
			});
		}
		public void SendPoolPartyContructedEvent()
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("PoolParty_Info", new object[]
			{
				"PoolpartyConstructed",
				Neuron.CUtilities.CStringWithFormat("Level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendOutofCurrencyEvent(int currencyType, int requiredCount)
		{
			switch (currencyType)
			{
			case 1:
				SingularSDK.Event("Miscellaneous", new object[]
				{
					"OutofCurrency",
					"Cash"
				});
				break;
			case 2:
				SingularSDK.Event("Miscellaneous", new object[]
				{
					"OutofCurrency",
					"Coins"
				});
				break;
			case 3:
				SingularSDK.Event("Miscellaneous", new object[]
				{
					"OutofCurrency",
					"Goodies"
				});
				break;
			}
			// The SegTar event carries the amount the player was short, and it is sent only for
			// the three known currencies.
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				switch (currencyType)
				{
				case 1:
					sTEvent.eventName = "Outofcurrency_Cash";
					sTEvent.numericValue = (double)requiredCount;
					sTEvent.textValue = "Cash";

					SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);

					break;
				case 2:
					sTEvent.eventName = "Outofcurrency_Coin";
					sTEvent.numericValue = (double)requiredCount;
					sTEvent.textValue = "Coins";

					SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);

					break;
				case 3:
					sTEvent.eventName = "Outofcurrency_Goodies";
					sTEvent.numericValue = (double)requiredCount;
					sTEvent.textValue = "Goodies";

					SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);

					break;
				}
			}
		}
		public void SendGetChurnDetails()
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GetChurnDetails();
			}
		}
		public void SendGameLaunchedEvent()
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GameLaunchComplete();
			}
		}
		/// <summary>
		/// Zero surprise counts are not sent.
		/// </summary>
		public void SendSurpriseMeOrderEvent(int surpriseCount)
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && surpriseCount != 0)
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				sTEvent.eventName = "SurpriseMe_orders";
				sTEvent.numericValue = (double)surpriseCount;

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);
			}
		}
		public void SendPackPurchaseCancelledEvent(int pack_type, double packCost, string pack_name)
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				sTEvent.eventName = "Purchase Cancelled";
				sTEvent.textValue = pack_name;

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);
			}
		}
		public void SendGrowTutorialCompleteEvent(string name)
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				sTEvent.eventName = name;

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);
			}
		}
		/// <summary>
		/// This is marked one-time, so SegTar treats repeated calls as a single occurrence.
		/// </summary>
		public void SendGrowFirstPurchaseEvent()
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				sTEvent.evenType = SegTar.STEventType.STEventType_onetime;
				sTEvent.eventName = "FirstPurchase";
				sTEvent.numericValue = 1.0;

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);
			}
		}
		public void SendGrowGenericEvent(string eventName)
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				sTEvent.eventName = eventName;
				sTEvent.numericValue = 1.0;

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);
			}
		}

		public void SendCommunityEventCompleted(int inId, double inRemainingTime)
		{
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Completed",
				string.Empty + inId + "_" + inRemainingTime
			});
		}
		public void SendCommunityEventPersonalGoal(int inId, int inCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Personal_Goal",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%04d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					flag ? 1 : 0
				})
			});
		}
		public void SendCommunityEventPersonalContribution(int inId, int inCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Personal_Contribution",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%04d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					flag ? 1 : 0
				})
			});
		}
		/// <summary>
		/// The reward events pad the count differently: three digits for reward 1, four for reward
		/// 2, five for reward 3. Each one pads the day to two digits.
		/// </summary>
		public void SendCommunityEventAcheivedReward1(int inId, int inCount, int inDay)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Reward_1",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%03d_%02d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					inDay,
					flag ? 1 : 0
				})
			});
		}
		public void SendCommunityEventAcheivedReward2(int inId, int inCount, int inDay)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Reward_2",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%04d_%02d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					inDay,
					flag ? 1 : 0
				})
			});
		}
		public void SendCommunityEventAcheivedReward3(int inId, int inCount, int inDay)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Reward_3",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%05d_%02d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					inDay,
					flag ? 1 : 0
				})
			});
		}
		public void SendCommunityEventNotAttempted(int inId)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					flag ? 1 : 0
				})
			});
		}
		public void SendCommunityEventGlobalContribution(int inId, int inCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool flag = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Global_Contribution",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%03d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					flag ? 1 : 0
				})
			});
		}
		public void SendFTUECompletionEvent(int status)
		{
			switch (status)
			{
			case 1:
				SingularSDK.Event("Miscellaneous", new object[]
				{
					"FTUE_Video",
					"Started"
				});
				break;
			case 2:
				SingularSDK.Event("Miscellaneous", new object[]
				{
					"FTUE_Video",
					"Completed"
				});
				break;
			}
		}
		public void SendCateringTimeBonusEvent(string CateringEventName, int xpBonus, int coinBonus)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Catering_Bonus");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Catering_Bonus", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("%s", new object[]
				{
					CateringEventName
				}),
				Neuron.CUtilities.CStringWithFormat("%03d_XB_%05d_CB_%05d", new object[]
				{
					currentLevelNumber,
					xpBonus,
					coinBonus
				})
			});
		}
		public void SendCateringEventTimeExtendEvent(string CateringEventName, int extendCount)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Catering_ExtendTime");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Catering_ExtendTime", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("%s", new object[]
				{
					CateringEventName
				}),
				Neuron.CUtilities.CStringWithFormat("Level_%03d_Extend_%02d", new object[]
				{
					currentLevelNumber,
					extendCount
				})
			});
		}
		public void SendCateringEventCancelEvent(string CateringEventName)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Catering_CancelEvent");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Catering_CancelEvent", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("%s", new object[]
				{
					CateringEventName
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendCateringAcceptEvent(string CateringEventName)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Catering_Accepts");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Catering_Accepts", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				CateringEventName
			});
		}
		public void SendCateringCompleteEvent(string CateringEventName)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Catering_Completed");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Catering_Completed", new object[]
			{
				CateringEventName,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
            SendFunNuggetsEvent(21, 0, 0);
		}
		public void SendCateringDishCompleteEvent(string dishName, int dishQty)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Catering_Dish_Complete");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Catering_Dish_Complete", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				Neuron.CUtilities.CStringWithFormat("%s_%d", new object[]
				{
					dishName,
					dishQty
				})
			});
		}
		public void SendChefsStoreSlotPurchasedEvent(int slotNum)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("ChefsStore_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("ChefsStore_Slot_Purchased", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("Slot_%d", new object[]
				{
					slotNum
				}),
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendChefsStoreItemPutForSoldEvent(string ItemName, int ItemQty, int ItemPrice)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("ChefsStore_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("ChefsStore_Items_PutForSold", new object[]
			{
				ItemName,
				Neuron.CUtilities.CStringWithFormat("qty_%d_price_%d_lvl_%d", new object[]
				{
					ItemQty,
					ItemPrice,
					currentLevelNumber
				})
			});
		}
		public void SendChefStore_ClearSlotEvent(string ItemName, int ItemQty, int ItemPrice)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("ChefsStore_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("ChefsStore_Items_ClearSlot", new object[]
			{
				ItemName,
				Neuron.CUtilities.CStringWithFormat("qty_%d_price_%d_lvl_%d", new object[]
				{
					ItemQty,
					ItemPrice,
					currentLevelNumber
				})
			});
		}
		public void SendChefsStore_FoodTruckItemBoughtEvent(string ItemName, int ItemQty, int ItemPrice, int entityType)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("FoodTruck_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("FoodTruck_Items_Bought", new object[]
			{
				ItemName,
				Neuron.CUtilities.CStringWithFormat("qty_%d_price_%d_lvl_%d", new object[]
				{
					ItemQty,
					ItemPrice,
					currentLevelNumber
				})
			});

			// Entity type 4 counts as veggies sold and type 7 as dishes sold in the food truck.
			// Other types add no nugget.
			if (entityType == 4)
			{
				SendFunNuggetsEvent(14, 0, 0);
			}
			else if (entityType == 7)
			{
				SendFunNuggetsEvent(13, 0, 0);
			}
		}
		public void SendChefsStore_FoodTruckItemBoughtAtDiscountEvent(string ItemName, int ItemQty, int ItemPrice, int entityType)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("FoodTruck_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("FoodTruck_Items_Bought_Discount", new object[]
			{
				ItemName,
				Neuron.CUtilities.CStringWithFormat("qty_%d_price_%d_lvl_%d", new object[]
				{
					ItemQty,
					ItemPrice,
					currentLevelNumber
				})
			});
			if (entityType == 4)
			{
				SendFunNuggetsEvent(14, 0, 0);
			}
			else if (entityType == 7)
			{
				SendFunNuggetsEvent(13, 0, 0);
			}
		}
		public void SendChefsStore_FoodTruckSpeedupEvent(int cashSpent)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("FoodTruck_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("ChefsStore_FoodTruck_Speedup", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				cashSpent
			});
		}
		public void SendChefStore_FoodTruckSoldOutSlotEvent(string ItemName, int ItemQty, int ItemPrice)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("FoodTruck_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("ChefsStore_FoodTruck_SoldOutSlot", new object[]
			{
				ItemName,
				Neuron.CUtilities.CStringWithFormat("qty_%d_price_%d_lvl_%d", new object[]
				{
					ItemQty,
					ItemPrice,
					currentLevelNumber
				})
			});
		}
		public void SendChefStore_PlayerVisitEvent()
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("ChefsStore_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("ChefsStore_PlayerRest_Visited", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				"Visited"
			});
		}
		public void SendChefStore_PlayerVisitAndPurchaseEvent(string itemName, int itemQty, int itemPrice)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("ChefsStore_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("ChefsStore_PlayerRest_Visited", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				Neuron.CUtilities.CStringWithFormat("%s_%d_%d", new object[]
				{
					itemName,
					itemQty,
					itemPrice
				})
			});
		}
		public void SendFoodTruck_PlayerVisitEvent()
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("FoodTruck_Info");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("FoodTruck_PlayerRest_Visited", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				"Visited"
			});
		}
		public void SendOrderDeliverySpecialOfferEvent(int cashRequired)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Cash_sinks_by_level");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Cash_sink_Joe_special_offer", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				cashRequired
			});
			// The same cash is also added to Localytics cash-sink location 31. The mystery gift
			// below uses location 32.
			StarChef.SCEventManager.Instance.SendCashSinksByLevelEvent(31, cashRequired);
		}
		public void SendMysteryGiftBought_Event(int cashRequired)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Cash_sinks_by_level");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Cash_sink_Mystery_giftbox", new object[]
			{
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				}),
				cashRequired
			});
			StarChef.SCEventManager.Instance.SendCashSinksByLevelEvent(32, cashRequired);
		}
		public void SendRestaurantBoardPlaced_Event(string inBoardName)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Rest_Board_Placed");
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Restaurant_Board_Placed", new object[]
			{
				inBoardName,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		public void SendVideoViewCountEvent(int videoType, int VideoCount)
		{
			switch (videoType)
			{
			case 1:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"TerrainTV_Atmpt",
					VideoCount
				});
				break;
			case 2:
				SingularSDK.Event("SuperSonice_VideoAds", new object[]
				{
					"StoreTV_Atmpt",
					VideoCount
				});
				break;
			}
		}
		public void SendDownloadEvent(string inFileName, string inGameId, int inDuration)
		{
			SingularSDK.Event("Download_CDN", new object[]
			{
				inFileName,
				inGameId + "_t" + inDuration.ToString()
			});
		}
		public void SendAppleMusicCatalogPlaybackEvent(bool canPlay)
		{
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(19);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				string key = "Subscribed";
				string value = (!canPlay) ? "No" : "Yes";
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add(key, value);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), dictionary);
			}
		}
		public void SendDailyRecommendationsEvent(bool status)
		{
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(19);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				string key = "Daily_Recommendations";
				string value = (!status) ? "Disabled" : "Enabled";
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add(key, value);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), dictionary);
			}
		}
		/// <summary>
		/// Applies several attribute values to one Localytics event and then tries to send it. The
		/// events that have an interval accumulate values, and the others overwrite them.
		/// </summary>
		public void SendLocalyticsEventWithAttributes(int eventID, Dictionary<int, int> attribValueInfos)
		{
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(eventID);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				SCUserEventInfo userEventInfo = SCUserDetailsManager.Instance.GetUserEventInfo(localyticsEventInfo.GetID());
				foreach (KeyValuePair<int, int> current in attribValueInfos)
				{
					if (localyticsEventInfo.GetInterval() > 0)
					{
						// An interval above zero means the values build up between sends. For
						// example, a stored 30 plus a new 20 gives 50 until the next successful
						// send clears it.
						userEventInfo.SetAttributeValue(current.Key, current.Value + userEventInfo.GetAttributeValue(current.Key));
					}
					else
					{
						userEventInfo.SetAttributeValue(current.Key, current.Value);
					}
				}

				// The send may be held back by the per-interval limit. In that case the values
				// stay stored and build up further.
				this.SendLocalyticsEventWithID(eventID, false);
			}
		}
		public void SendLocalyticsEventWithAttribute(int eventID, int attribID, int attribValue)
		{
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(eventID);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				SCUserEventInfo userEventInfo = SCUserDetailsManager.Instance.GetUserEventInfo(localyticsEventInfo.GetID());
				if (localyticsEventInfo.GetInterval() > 0)
				{
					userEventInfo.SetAttributeValue(attribID, attribValue + userEventInfo.GetAttributeValue(attribID));
				}
				else
				{
					userEventInfo.SetAttributeValue(attribID, attribValue);
				}
				this.SendLocalyticsEventWithID(eventID, false);
			}
		}
		/// <summary>
		/// Sends the stored attributes of one event and returns true if anything was sent. On
		/// success it stamps the time, counts the send and clears the stored values.
		/// </summary>
		private bool SendLocalyticsEventWithID(int eventID, bool force)
		{
			bool result = false;
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(eventID);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				SCUserEventInfo userEventInfo = SCUserDetailsManager.Instance.GetUserEventInfo(localyticsEventInfo.GetID());
				// Nothing is pending unless at least one attribute has been stored.
				if (userEventInfo.GetAttributeValueInfos().Count > 0)
				{
					double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
					double time = SCUtilities.GetLocalTime(currentTime);
					double time2 = SCUtilities.GetLocalTime(userEventInfo.GetTimestamp());
					bool flag = true;
					// When force is true the limit is ignored. Otherwise, once the interval in
					// days has passed since the last send, the count restarts at zero. If the
					// count has reached the limit, the send is held back. For example, with limit
					// 1 and interval 1, there is at most one send per day.
					if (!force && localyticsEventInfo.GetLimit() > 0)
					{
						if (localyticsEventInfo.GetInterval() > 0 && SCUtilities.GetDayDifference(time2, time) >= localyticsEventInfo.GetInterval())
						{
							userEventInfo.SetCount(0);
						}
						if (userEventInfo.GetCount() >= localyticsEventInfo.GetLimit())
						{
							flag = false;
						}
					}
					if (flag)
					{
						int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						Dictionary<int, int> attributeValueInfos = userEventInfo.GetAttributeValueInfos();
						if (attributeValueInfos.Count > 0)
						{
							string text = localyticsEventInfo.GetName();
							Dictionary<string, string> dictionary = new Dictionary<string, string>();
							foreach (KeyValuePair<int, int> current in attributeValueInfos)
							{
								int key = current.Key;
								int value = current.Value;
								string attributeName = localyticsEventInfo.GetAttributeName(key);
								object obj = null;
								// These event IDs send one Localytics event per attribute with
								// Type, Level and amount. Event 4 labels its value "Count" and the
								// rest "Amount". They also go into the combined event below.
								switch (eventID)
								{
								case 4:
								case 6:
								case 7:
								case 8:
								case 9:
								case 10:
								case 16:
								case 17:
								{
									if (!string.IsNullOrEmpty(attributeName))
									{
										Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
										dictionary2.Add("Type", attributeName);
										dictionary2.Add("Level", Neuron.CUtilities.CStringWithFormat("Level_%03d", new object[]
										{
											currentLevelNumber
										}));
										if (eventID == 4)
										{
											dictionary2.Add("Count", value.ToString());
										}
										else
										{
											dictionary2.Add("Amount", value.ToString());
										}
                                      
										
										this.SendLocalyticsEvent(text, dictionary2);
										obj = value;
										result = true;
									}
									break;
								}
								// Event 3 values are sent as "Goal_<n>" strings.
								case 3:
									obj = Neuron.CUtilities.CStringWithFormat("Goal_%d", new object[]
									{
										value
									});
									break;
								default:
									obj = value;
									break;
								}
								// Attributes with no configured name are left out of the combined
								// event.
								if (attributeName != null && attributeName.Length > 0 && obj != null)
								{
									dictionary.Add(attributeName, obj.ToString());
								}
							}
							if (text != null && dictionary.Count > 0)
							{
                                
								this.SendLocalyticsEvent(text, dictionary);
								result = true;
							}

							// The bookkeeping runs only after something was actually sent, so
							// values that were held back or had no name are kept.
							if (result)
							{

								userEventInfo.SetTimestamp(currentTime);
								userEventInfo.SetCount(userEventInfo.GetCount() + 1);
								userEventInfo.ClearAttributeValueInfos();

							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Localytics must be switched on in the game variables, and a null name or null attribute
		/// map is ignored. An empty name is passed through.
		/// </summary>
		public void SendLocalyticsEvent(string eventName, Dictionary<string, string> attributes)
		{
			if (SCGameVariablesConfigManager.Instance().IsLocalyticsEnabled() && eventName != null && attributes != null)
			{
				Prime31.Localytics.tagEventWithAttributes(eventName, attributes);
			}
		}
		/// <summary>
		/// This also needs a positive customer value and rejects an empty name. A null name is not
		/// checked here.
		/// </summary>
		public void SendLocalyticsEvent(string eventName, Dictionary<string, string> attributes, int customerValueIncrease)
		{
			if (SCGameVariablesConfigManager.Instance().IsLocalyticsEnabled() && eventName != string.Empty && attributes != null && customerValueIncrease > 0)
			{
				Prime31.Localytics.tagEventWithAttributesAndCustomerValue(eventName, attributes, (long)customerValueIncrease);
			}
		}
		/// <summary>
		/// Flushes every pending event, with force passed through. The send is called before the OR
		/// so that it is never skipped once an earlier one has succeeded.
		/// </summary>
		public bool SendAllPendingLocalyticsEvents(bool force)
		{
			bool flag = false;
			Dictionary<int, SCUserEventInfo> userEventInfos = SCUserDetailsManager.Instance.GetUserEventInfos();
			foreach (KeyValuePair<int, SCUserEventInfo> current in userEventInfos)
			{
				if (current.Value != null)
				{
					flag = (this.SendLocalyticsEventWithID(current.Value.GetID(), force) || flag);
				}
			}
			return flag;
		}
		public void SendSegTarVirtualCurrencyData()
		{
			SegTar.STEUserEvent sTEUserEvent = new SegTar.STEUserEvent();
			uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			sTEUserEvent.details = StarChef.SCEventManager.Instance.GetLevelInfoDict(currentLevel);
			// The VIP fields are added only after level 5.
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5u)
			{
				sTEUserEvent.details.Add("is_vip", SCVIPManager.Instance.IsVIPTimeActive());
				sTEUserEvent.details.Add("vip_level", SCUserDetailsManager.Instance.GetVIPLevel());
			}
			sTEUserEvent.details.Add("subscribed", SCTelraRaManager.Instance().IsActive());

			SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent(sTEUserEvent);
		}
		/// <summary>
		/// The keys are fixed because the SegTar user snapshot depends on them. "l" is the level
		/// given, not necessarily the current one.
		/// </summary>
		public Dictionary<string, object> GetLevelInfoDict(uint currentLevel)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("l", currentLevel);
			int cashCount = SCUserDetailsManager.Instance.GetCashCount();
			dictionary.Add("Cash", cashCount);
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			dictionary.Add("Coin", coinsCount);
			int goodiesCount = SCUserDetailsManager.Instance.GetGoodiesCount();
			dictionary.Add("Goodies", goodiesCount);
			return dictionary;
		}
		public void SendServerEvent(List<string> msgs)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("logs", msgs);
			SCNetworkInterface.Instance().PostRequest(dictionary, SC_MESSAGE_TYPE.SCM_EVENT_LOGS, null, null, null, null, true);
		}
		public void SendDay1LevelCompleteEvents(string levelNo)
		{
			SingularSDK.Event("Day1Level" + levelNo + "Complete");
		}
		/// <summary>
		/// Attribute IDs 1 to 5 map to luxury funnel steps. Step 1 reports the count, and the
		/// others report the pack ID. Unknown IDs, or a null pack ID, send nothing.
		/// </summary>
		public void SendTelraRaEventWithPackId(int attritudeId, int count = 0, string packId = null)
		{
			string text = null;
			string text2 = null;
			switch (attritudeId)
			{
			case 1:
				text = "Luxury_Activate";
				text2 = count.ToString();
				break;
			case 2:
				text = "Free_Trial_Details";
				text2 = packId;
				break;
			case 3:
				text = "Start_Trial";
				text2 = packId;
				break;
			case 4:
				text = "Agree_Terms_And_Conditions";
				text2 = packId;
				break;
			case 5:
				text = "PIL_Purchase_Success";
				text2 = packId;
				break;
			}
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(18);
			if (localyticsEventInfo != null && text != null && text2 != null && localyticsEventInfo.CanLog())
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add(text, text2);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), dictionary);
			}
		}
		/// <summary>
		/// The cost comes from the configured pack price string, which is converted to a number.
		/// Nothing is sent if the product ID has no luxury config entry.
		/// </summary>
		public void SendSubscrpitionInAppEvents(string inProductId)
		{

			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{
				SCTelraRaInfo sCTelraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(inProductId);
				if (sCTelraRaInfo != null)
				{
					string packCost = sCTelraRaInfo.GetPackCost();
					double doubleValueFromCurrency = SCUtilities.GetDoubleValueFromCurrency(packCost);

					SegTar.STEInAppEvent sTEInAppEvent = new SegTar.STEInAppEvent();
					sTEInAppEvent.eventName = "Subscrpition_Pack_Purchased";
					sTEInAppEvent.productName = sCTelraRaInfo.GetPackName();
					sTEInAppEvent.currencyCode = "USD";
					sTEInAppEvent.productID = inProductId;
					sTEInAppEvent.productQuanity = 1;
					sTEInAppEvent.productCost = doubleValueFromCurrency;

					SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);
				}
			}
		}
	}
}
