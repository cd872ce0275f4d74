/*
 * Turns gameplay, purchase, ad, social and live-event actions into analytics calls. Most methods
 * build an event name plus string or number parameters and pass them to SingularSDK.Event; some
 * also feed SegTar event and activity managers, the Facebook app-event API or Localytics. Player
 * context such as current level, currency balances, payer state and days since install is read
 * from SCUserDetailsManager at send time. Many methods also store a last-triggered event name
 * there, which SendInAppEvents later reads into its purchase snapshot. Counted Localytics events
 * build up per event ID in SCUserEventInfo and are flushed by SendLocalyticsEventWithID, either
 * right away or through SendAllPendingLocalyticsEvents, while the custom-dimension setters persist
 * values in PlayerPrefs and push them to Localytics by slot index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace StarChef
{
	/// <summary>
	/// Every caller shares one object through Instance, and the private constructor allows no
	/// other. As a result, the two bypass fields below act as global state for every caller of
	/// SetBypassGlobalVariables and SendBypassWithCashEvents.
	/// </summary>
	internal class SCEventManager
	{
		/// <summary>
		/// The static initializer creates the instance the first time the type is touched, so
		/// Instance never returns null and needs no lock.
		/// </summary>
		private static readonly SCEventManager instance = new SCEventManager();
		/// <summary>
		/// Holds the name of the item whose timer was skipped with cash. SetBypassGlobalVariables
		/// fills it; SendBypassWithCashEvents reports it in its events and then resets it to empty.
		/// </summary>
		private string m_InstantBypassObject;
		/// <summary>
		/// Selects the category branch in SendBypassWithCashEvents. Zero is the idle value: it
		/// matches no case there, so only the generic LevelvsBypassWithCash event goes out,
		/// carrying whatever object name is stored.
		/// </summary>
		private int m_InstantBypassType;
		/// <summary>
		/// Starts in the idle bypass state (type 0, empty object), so a bypass report sent before
		/// any SetBypassGlobalVariables call carries no category.
		/// </summary>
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
		/// <summary>
		/// Has an empty body, so calls to it send nothing to any analytics service, and both
		/// arguments are ignored.
		/// </summary>
		public void SendEvent(string eventName, string eventPayLoad)
		{
		}
		/// <summary>
		/// Sends the raw tutorial name to Singular, records it as the last triggered event, then
		/// mirrors it to Localytics event 2 as one key/value attribute split at the first dot. For
		/// "Tutorial.Step_03" the attribute is {"Tutorial": "Step_03"}; for "A.B.C" it is {"A":
		/// "B.C"}. The name must contain a dot whenever event 2 can log: without one, IndexOf
		/// returns -1 and Substring(0, -1) throws ArgumentOutOfRangeException, after the Singular
		/// call has already gone out.
		/// </summary>
		public void SendTutorialEvent(string eventName, string eventPayLoad)
		{
			SingularSDK.Event(eventName);
			SCUserDetailsManager.Instance.SetLastEventTriggered(eventName);

			// GetLocalyticsEventInfo returns null when event 2 is not configured, and CanLog
			// decides whether it may be logged now. In either case the split below is skipped
			// entirely.
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(2);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				int dotIndex = eventName.IndexOf('.');
				string key = eventName.Substring(0, dotIndex);
				// The start index key.Length + 1 skips the dot itself, and the length covers
				// everything after it. The value is therefore the rest of the name, which is empty
				// for a name such as "Tutorial.".
				string value = eventName.Substring(key.Length + 1, eventName.Length - key.Length - 1);
				Dictionary<string, string> attributes = new Dictionary<string, string>();
				attributes.Add(key, value);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), attributes);
			}
		}
		/// <summary>
		/// Makes the same Singular call and last-event update as SendTutorialEvent but without the
		/// Localytics mirror; the payload argument is not sent.
		/// </summary>
		public void SendApsalarEvent(string eventName, string eventPayLoad)
		{
			SingularSDK.Event(eventName);
			SCUserDetailsManager.Instance.SetLastEventTriggered(eventName);
		}
		/// <summary>
		/// Reports a store purchase attempt in three layers. First, a Singular event chosen by
		/// packType and offerPackType. Second, a Payer_States snapshot of the player's economy,
		/// sent for every call. Third, for successful purchases with SegTar events enabled, a typed
		/// in-app event. The stored in-app purchase counter also advances on every call, so callers
		/// should make exactly one call per attempt.
		/// </summary>
		public void SendInAppEvents(string packName, string boxName, uint packType, uint boughtCount, double cost, double localCost, string localCurrency, bool purchaseSuccess, string packID, uint offerPackType, bool firstIAP)
		{
			// Spaces become underscores only for the goodies-pack Singular parameter; the
			// Payer_States payload and the SegTar product name below use the raw packName.
			string cleanPackName = packName.Replace(" ", "_");

			// Read once and reused for every level parameter and for the snapshot, so all events
			// from this call carry the same level.
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			// Pack types 1 and 2 share one branch keyed by offerPackType. Pack type 3 reports only
			// successful goodies-pack purchases. Any other pack type sends no Singular event here
			// but still reaches the snapshot below.
			switch (packType)
			{
			case 1u:
			case 2u:
				// offerPackType 0 (Normal) and 1 (Starter) go to IAP_Purchases; 2 (Offer) and 3
				// (Booster) go to IAP_Offer. The first parameter is the pack ID with that suffix
				// and the second is the padded level. Any other offerPackType sends nothing from
				// this switch.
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
				// Failed goodies-pack purchases are not reported here;
				// SendInAppStorePackPurchasedEvent is the method that reports cancellations, for
				// cash and coin store packs.
				if (purchaseSuccess)
				{
					SingularSDK.Event(SCEventNames.INAPP_TRADE_GOODIES_PACK_PURCHASE_SUCCESS_APSALAR, new object[]
					{
						"goodies_pack_name",
						cleanPackName
					});
				}
				break;
			}
			if (purchaseSuccess)
			{
				SCEventInfo sCEventInfo = null;
				sCEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(11);
			}
			// These snapshot values are read fresh at this point. GetLastEventTriggered returns
			// whatever an earlier Send method stored; this method does not set it, so the snapshot
			// shows the last tracked action before the purchase.
			int purchaseNumber = SCUserDetailsManager.Instance.GetInAppPurchaseNumber();
			int daysSinceLastInappPurchase = SCUserDetailsManager.Instance.GetDaysSinceLastInappPurchase();
			int daysSinceInstall = SCUserDetailsManager.Instance.GetDaysSinceInstall();
			string lastEventTriggered = SCUserDetailsManager.Instance.GetLastEventTriggered();
			int cashCount = SCUserDetailsManager.Instance.GetCashCount();
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			// Joins the fields with underscores in a fixed order: pack name, cost truncated to
			// whole units, level, days since install, days since last purchase, coins, cash, last
			// event. A 4.99 pack is reported as 4 because the int cast drops the fraction.
			// Underscores inside packName or the last event name add extra separators, so readers
			// that split by position must allow for them.
			string snapshotPayload = Neuron.CUtilities.CStringWithFormat("%s_%d_%d_%d_%d_%d_%d_%s", new object[]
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
			// The purchase ordinal becomes the Payer_States attribute name, which keeps first,
			// second and later purchases separable. With printf-style padding, purchase number 7
			// gives Purchase_007.
			string eventName = Neuron.CUtilities.CStringWithFormat("Purchase_%03d", new object[]
			{
				purchaseNumber
			});
			// Sent for every call, successful or not, before the counter is advanced, so the name
			// reflects the number stored before this attempt.
			SingularSDK.Event("Payer_States", eventName, snapshotPayload);

			// Increments even for unsuccessful attempts, so the counter tracks calls to this
			// method rather than confirmed purchases.
			SCUserDetailsManager.Instance.SetInAppPurchaseNumber(purchaseNumber + 1);
			// SegTar reporting needs both the config switch and a successful purchase; a failed
			// purchase produces no SegTar event here.
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && purchaseSuccess)
			{
				SegTar.STEInAppEvent sTEInAppEvent = new SegTar.STEInAppEvent();
				string bundlePackId = string.Empty;
				string productId = string.Empty;
				// The product ID is only filled when packID already contains the bundle
				// identifier. In that case the bundle prefix is added and then cut off again at
				// its first match, which leaves productId equal to packID. When packID does not
				// contain it, productId stays empty.
				if (packID.Contains(SCUtilities.GetBundleIdentifier()))
				{
					bundlePackId = SCUtilities.GetBundleIdentifier() + "." + packID;
				}
				string bundleIdentifier = SCUtilities.GetBundleIdentifier();
				if (bundlePackId.IndexOf(bundleIdentifier) != -1)
				{
					productId = bundlePackId.Substring(bundleIdentifier.Length + 1);
				}
				// Only pack types 1 and 2 produce SegTar events; pack type 3 and all others skip
				// this switch. Every branch reports quantity 1, currency code "USD" and the cost
				// argument, not localCost.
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
						sTEInAppEvent.productID = productId;
						sTEInAppEvent.productQuanity = 1;
						sTEInAppEvent.productCost = cost;

						SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);

						break;
					case 1u:
						sTEInAppEvent.eventName = "Starter_Pack_Purchased";
						sTEInAppEvent.productName = packName;
						sTEInAppEvent.currencyCode = "USD";
						sTEInAppEvent.productID = productId;
						sTEInAppEvent.productQuanity = 1;
						sTEInAppEvent.productCost = cost;

						SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);

						break;
					case 2u:
						sTEInAppEvent.eventName = "Offer_Pack_Purchased";
						sTEInAppEvent.productName = packName;
						sTEInAppEvent.currencyCode = "USD";
						sTEInAppEvent.productID = productId;
						sTEInAppEvent.productQuanity = 1;
						sTEInAppEvent.productCost = cost;

						SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent(sTEInAppEvent);

						break;
					case 3u:
						// boughtCount is unsigned, so "<= 0u" is true only for zero. A count of
						// zero is reported as Booster_Pack_Purchased and any higher count as
						// Booster_Pack_Purchased_Ext.
						sTEInAppEvent.eventName = "Booster_Pack_Purchased" + ((boughtCount <= 0u) ? string.Empty : "_Ext");
						sTEInAppEvent.productName = packName;
						sTEInAppEvent.currencyCode = "USD";
						sTEInAppEvent.productID = productId;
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
		/// Subscription counterpart of SendInAppEvents. It always sends IAP_Subscription with the
		/// pack ID and level. It reports a SegTar in-app event only when SegTar events are enabled,
		/// the purchase succeeded, and SCTelraRaManager confirms a free trial was taken for the
		/// derived product ID. It builds no Payer_States snapshot and does not advance the purchase
		/// counter.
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
				// Derives the product ID with the same steps as SendInAppEvents: text2 stays empty
				// unless packID contains the bundle identifier, in which case it ends up equal to
				// packID.
				string text = string.Empty;
				string text2 = string.Empty;
				if (packID.Contains(SCUtilities.GetBundleIdentifier()))
				{
					text = SCUtilities.GetBundleIdentifier() + "." + packID;
				}
				string bundleIdentifier = SCUtilities.GetBundleIdentifier();
				if (text.IndexOf(bundleIdentifier) != -1)
				{
					text2 = text.Substring(bundleIdentifier.Length + 1);
				}
				// When text2 is empty, the free-trial lookup receives an empty string, and its
				// answer for that string decides whether the SegTar event is sent.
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
			string cleanPackName = packName.Replace(" ", "_");
		}
		/// <summary>
		/// Reports the outcome of a cash-store (packType 1) or coin-store (packType 2) purchase.
		/// Success sends only the Singular success event. Failure first sends the SegTar
		/// cancellation through SendPackPurchaseCancelledEvent, then the Singular cancelled event.
		/// Any other pack type sends nothing for either outcome.
		/// </summary>
		public void SendInAppStorePackPurchasedEvent(int packType, string packName, double packCost, bool purchase_success)
		{
			string cleanPackName = packName.Replace(" ", "_");

			if (purchase_success)
			{
				if (packType == 1)
				{
					SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_SUCCESS_APSALAR, new object[]
					{
						"cash_store",
						cleanPackName
					});
				}
				else if (packType == 2)
				{
					SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_SUCCESS_APSALAR, new object[]
					{
						"coin_store",
						cleanPackName
					});
				}
			}
			else if (packType == 1)
			{
				// The cancellation helper checks the SegTar switch itself, so this call sends
				// nothing when SegTar events are disabled; it receives the underscore-cleaned
				// name.
				this.SendPackPurchaseCancelledEvent(packType, packCost, cleanPackName);
				SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_CANCELLED_APSALAR, new object[]
				{
					"cash_store",
					cleanPackName
				});
			}
			else if (packType == 2)
			{
				this.SendPackPurchaseCancelledEvent(packType, packCost, cleanPackName);
				SingularSDK.Event(SCEventNames.INAPP_STORE_PURCHASE_CANCELLED_APSALAR, new object[]
				{
					"coin_store",
					cleanPackName
				});
			}
		}
		/// <summary>
		/// Reports a completed pack purchase with the level and the currency balance before the
		/// purchase, under a name built from the pack kind and packNum. Handled pack types are 1
		/// (cash), 2 (coins), 3 (goodies), 5 (personal) and 6 (chef hats); 4 and any other value
		/// send nothing. cash_before_goodie_purchase is used only by types 3 and 6, which report
		/// the cash balance alongside the pack currency.
		/// </summary>
		public void SendIndividualInAppEvents(int packType, int packNum, int currencyBeforeInApp, int cash_before_goodie_purchase = 0)
		{
			switch (packType)
			{
			case 1:
			{
				string eventName = Neuron.CUtilities.CStringWithFormat("Cash_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				// Parameters alternate key and value: the level from SCUserDetailsManager, then
				// the pre-purchase balance passed in by the caller.
				SingularSDK.Event(eventName, new object[]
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
				string eventName = Neuron.CUtilities.CStringWithFormat("Coin_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				SingularSDK.Event(eventName, new object[]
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
				string eventName = Neuron.CUtilities.CStringWithFormat("Goodie_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				SingularSDK.Event(eventName, new object[]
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
				// The personal pack has a single fixed event name; packNum does not appear in it.
				string eventName = "Personal_pack.purchsed";
				SingularSDK.Event(eventName, new object[]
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
				string eventName = Neuron.CUtilities.CStringWithFormat("ChefHats_pack_{0}.purchsed", new object[]
				{
					packNum
				});
				SingularSDK.Event(eventName, new object[]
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
		/// When purchase_success is true, the level and the offered duration are sent. When false,
		/// the starter pack dialog is reported as closed, with only the underscore-cleaned pack
		/// name.
		/// </summary>
		public void SendStarterPackPurchaseEvents(string packName, double duration, bool purchase_success)
		{
			string cleanPackName = packName.Replace(" ", "_");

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
					cleanPackName
				});
			}
		}
		/// <summary>
		/// Appends the current level to the pack name, so the same pack bought at different levels
		/// shows up as separate values.
		/// </summary>
		public void SendOfferPackPurchasedEvent(string packName)
		{
			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string packNameWithLevel = Neuron.CUtilities.CStringWithFormat("%s_lvl%d", new object[]
			{
				packName,
				(int)currentLevelNumber
			});
			SingularSDK.Event(SCEventNames.OFFER_PACK_PURCHASED_APSALAR, new object[]
			{
				"offer_packs",
				packNameWithLevel,
				null
			});
		}
		/// <summary>
		/// Sends the plain FirstPurchase event to Singular, then the one-time SegTar first-purchase
		/// event, which SendGrowFirstPurchaseEvent gates by the SegTar switch.
		/// </summary>
		public void SendFirstPurchaseEvent()
		{
			SingularSDK.Event("FirstPurchase");
			this.SendGrowFirstPurchaseEvent();
		}
		/// <summary>
		/// Only goodies spending produces output: cash and coin spending return early, and any
		/// other currency name matches no branch. The total spent is bucketed into a range label
		/// and sent with the cleaned item name as Goodies.Sink.New, followed by the
		/// Goodies_Consumed fun-nugget event.
		/// </summary>
		public void SendVirtualItemPurchaseEvent(string virtualItem, string virtualCurrency, int cost, int quantity)
		{
			string cleanItemName = virtualItem.Replace(" ", "_");
			// The total is cost times quantity, e.g. 4 items at 3 goodies each gives 12. The
			// multiplication runs in C#'s default unchecked context, so a product beyond the int
			// range wraps around and can land in a low bucket.
			int totalSpent = cost * quantity;
			// A string.Compare result of 0 means an exact, case-sensitive match, so
			// virtualCurrency must equal the SCEventNames constants in spelling and casing.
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
				// Upper bounds are inclusive and checked from the lowest up, so the first limit
				// that holds wins. For example, 12 gives "11_20", 50 gives "41_50", 51 gives
				// "51_75", and a zero or negative total gives "0_5".
				if (totalSpent <= 5)
				{
					eventPayLoad = "0_5";
				}
				else if (totalSpent <= 10)
				{
					eventPayLoad = "6_10";
				}
				else if (totalSpent <= 20)
				{
					eventPayLoad = "11_20";
				}
				else if (totalSpent <= 30)
				{
					eventPayLoad = "21_30";
				}
				else if (totalSpent <= 40)
				{
					eventPayLoad = "31_40";
				}
				else if (totalSpent <= 50)
				{
					eventPayLoad = "41_50";
				}
				else if (totalSpent <= 75)
				{
					eventPayLoad = "51_75";
				}
				else if (totalSpent <= 100)
				{
					eventPayLoad = "76_100";
				}
				else if (totalSpent <= 150)
				{
					eventPayLoad = "101_150";
				}
				else if (totalSpent <= 200)
				{
					eventPayLoad = "151_200";
				}
				else if (totalSpent <= 300)
				{
					eventPayLoad = "201_300";
				}
				else if (totalSpent <= 500)
				{
					eventPayLoad = "301_500";
				}
				else if (totalSpent <= 1000)
				{
					eventPayLoad = "501_1000";
				}
				else
				{
					eventPayLoad = "Greater_than_1000";
				}
				SingularSDK.Event("Goodies.Sink.New", new object[]
				{
					cleanItemName,
					eventPayLoad
				});

				// Attribute type 15 maps to the Goodies_Consumed fun nugget.
				this.SendFunNuggetsEvent(15, 0, 0);
			}
		}
		/// <summary>
		/// Reports an item bought with in-game currency under a category chosen by type, from 1
		/// (appliances) to 18 (chef hats); unknown types send nothing. Most categories also send a
		/// Levelvs event with the padded level, store a category-specific last event, and send a
		/// fun-nugget event. For categories that can be on sale, the entity ID is checked against
		/// SCSalesManager offers, and the sale path differs by case as noted below.
		/// </summary>
		public void SendSimplePurchaseEvent(int type, string purchsedName, int entityID = -1)
		{
			// Spaces become underscores once here, so every event in every case receives the
			// cleaned name.
			purchsedName = purchsedName.Replace(" ", "_");

			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (type)
			{
			case 1:
				// An entityID of -1 means there is no entity to check, and the && chain stops
				// there without querying SCSalesManager. Every sale check in this method uses the
				// appliance offer queries, whatever the category.
				if (entityID != -1 && SCSalesManager.Instance.HasAnyOffersForAppliances() && SCSalesManager.Instance.HasAnyOffersForApplianceWithId(entityID))
				{
					SingularSDK.Event("Virtual.Item.Purchased_SALE", new object[]
					{
						"Appliances",
						purchsedName
					});
					SingularSDK.Event("LevelvsAppliances_SALE", new object[]
					{
						purchsedName,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
					// For appliances on sale, only the two _SALE events are sent; the break skips
					// the plain events, the last-event record and the fun-nugget call.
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
				// Reached only on the non-sale path, so a sale purchase of an appliance leaves the
				// last triggered event unchanged.
				SCUserDetailsManager.Instance.SetLastEventTriggered("Virtual.Item.Purchased_Appliances");
                SendFunNuggetsEvent(1, 0, 0);
				break;
			// Staff purchases have no sale check, so entityID is ignored; fun-nugget type 3 is
			// Staff.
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
				// Unlike most Levelvs events in this method, this one puts the level first and the
				// item name second.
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
					// Follows the same early-exit pattern as appliances: restaurant wall decor on
					// sale gets only the _SALE events.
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
				// Kitchen wall decor uses if/else, so a sale purchase sends only the _SALE events
				// and skips the last-event record and fun nugget. The outcome matches the early
				// breaks above.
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
			case 8:
				// Kitchen floor decor has no else. A sale purchase sends the _SALE events and then
				// also the plain events, the last-event record and the fun nugget, so it appears
				// in both sets of counts.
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
				// Backyard decor sends the sale event and then the plain one; it has no Levelvs
				// level event.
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
			// Farm soil, goodies (12) and chef hats (18) send only Virtual.Item.Purchased and the
			// last-event record, with no level event and no fun nugget.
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
				// Buying ingredients counts toward the core-loop activity that SegTar's
				// GameLearningDataManager tracks.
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
				// Garden tables share the LevelvsTables event with ordinary tables (case 4); the
				// gd_ prefix on the item name keeps them apart.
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
				// Garden wall and floor decor (16, 17) follow the kitchen-floor pattern: on sale,
				// both the _SALE and the plain events are sent, and the level events tag the item
				// with the gd_ prefix.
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
		/// giftSent is checked first, so when both flags are true only the sent event is reported.
		/// When neither flag is set, only the last event is recorded. isBot chooses between the Bot
		/// and Friend variants.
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
		/// Drops zero or negative counts; the count is sent as the value of the Friend_count key.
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
		/// <summary>
		/// Records the last event before sending, then sends the level label and the raw friend
		/// count as two positional parameters rather than key/value pairs.
		/// </summary>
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
		/// <summary>
		/// Sends Bot/Asked_goodie or Friend/Asked_friend depending on isBot, after recording the
		/// last event.
		/// </summary>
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
		/// Help types 1 and 2 send the entity name as is; type 3 prefixes it with Cat_. Each known
		/// type also adds 1 to attribute 1, 2 or 3 of counted Localytics event 4. SegTar social
		/// activity is tracked after the switch, so it is recorded even for an unknown helpType.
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
				// Goes through SendLocalyticsEventWithAttribute, so the 1 is added to the stored
				// count when event 4 has an interval. SendLocalyticsEventWithID then decides
				// whether it is sent now or stays pending.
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

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		/// <summary>
		/// Mirrors SendSocialRequestForHelpEvent from the helper's side, using attributes 4, 5 and
		/// 6 of event 4. The Restaurents_Helped fun nugget and the last event are sent before the
		/// switch, so they are recorded for any helpType.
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
		/// <summary>
		/// Tutorial starts go only to SegTar, as a generic event named after the tutorial, and only
		/// when SegTar events are enabled.
		/// </summary>
		public void SendTutorialStartEvent(string name)
		{
			this.SendGrowGenericEvent(name);
		}
		/// <summary>
		/// Tutorial completions go only to SegTar, under the tutorial's own name.
		/// </summary>
		public void SendTutorialCompleteEvent(string name)
		{
			this.SendGrowTutorialCompleteEvent(name);
		}
		/// <summary>
		/// Builds bucket labels for the current cash, coin and goodies balances and reports them
		/// for a completed level in several ways: an aggregate LevelCompleted event, a per-level
		/// LevelN_Completed event for selected levels, Levelvs and Payers_Levelvs pairs, a SegTar
		/// event plus user snapshot, and Localytics event 1. The Facebook level event and the
		/// last-event record are sent whether or not isCompleted is true.
		/// </summary>
		public void SendLevelCompletedEvents(int levelNumber, bool isCompleted)
		{
			// Embeds the level number in the event name, e.g. level 12 gives Level12_Completed;
			// this name is used only for the selected levels further down.
			string eventName = Neuron.CUtilities.CStringWithFormat("Level%d_Completed", new object[]
			{
				levelNumber
			});
			string cashRange = string.Empty;
			string coinsRange = string.Empty;
			string goodiesRange = string.Empty;
			// Cash ladder with inclusive upper bounds, checked from the bottom. For example, 250
			// cash gives "201_300", 5000 gives "3001_5000" and 5001 gives "5001_7500"; zero and
			// negative balances fall into "0_5".
			int cashCount = SCUserDetailsManager.Instance.GetCashCount();
			if (cashCount <= 5)
			{
				cashRange = "0_5";
			}
			else if (cashCount <= 10)
			{
				cashRange = "6_10";
			}
			else if (cashCount <= 20)
			{
				cashRange = "11_20";
			}
			else if (cashCount <= 50)
			{
				cashRange = "21_50";
			}
			else if (cashCount <= 100)
			{
				cashRange = "51_100";
			}
			else if (cashCount <= 200)
			{
				cashRange = "101_200";
			}
			else if (cashCount <= 300)
			{
				cashRange = "201_300";
			}
			else if (cashCount <= 400)
			{
				cashRange = "301_400";
			}
			else if (cashCount <= 500)
			{
				cashRange = "401_500";
			}
			else if (cashCount <= 750)
			{
				cashRange = "501_750";
			}
			else if (cashCount <= 1000)
			{
				cashRange = "751_1000";
			}
			else if (cashCount <= 2000)
			{
				cashRange = "1001_2000";
			}
			else if (cashCount <= 3000)
			{
				cashRange = "2001_3000";
			}
			else if (cashCount <= 5000)
			{
				cashRange = "3001_5000";
			}
			else if (cashCount <= 7500)
			{
				cashRange = "5001_7500";
			}
			else if (cashCount <= 10000)
			{
				cashRange = "7501_10000";
			}
			else if (cashCount <= 20000)
			{
				cashRange = "10001_20000";
			}
			else if (cashCount <= 50000)
			{
				cashRange = "20001_50000";
			}
			else
			{
				cashRange = "Greater_than_50000";
			}
			// Above 200, coins use a different ladder from cash: 350 coins give "201_500", while
			// 350 cash gives "301_400". SendUtilityLevelUpgradeEvents and
			// SendNewWineCounter_CoinsEarned repeat this same coin ladder.
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			if (coinsCount <= 5)
			{
				coinsRange = "0_5";
			}
			else if (coinsCount <= 10)
			{
				coinsRange = "6_10";
			}
			else if (coinsCount <= 20)
			{
				coinsRange = "11_20";
			}
			else if (coinsCount <= 50)
			{
				coinsRange = "21_50";
			}
			else if (coinsCount <= 100)
			{
				coinsRange = "51_100";
			}
			else if (coinsCount <= 200)
			{
				coinsRange = "101_200";
			}
			else if (coinsCount <= 500)
			{
				coinsRange = "201_500";
			}
			else if (coinsCount <= 1000)
			{
				coinsRange = "501_1000";
			}
			else if (coinsCount <= 2000)
			{
				coinsRange = "1001_2000";
			}
			else if (coinsCount <= 3000)
			{
				coinsRange = "2001_3000";
			}
			else if (coinsCount <= 4000)
			{
				coinsRange = "3001_4000";
			}
			else if (coinsCount <= 5000)
			{
				coinsRange = "4001_5000";
			}
			else if (coinsCount <= 7500)
			{
				coinsRange = "5001_7500";
			}
			else if (coinsCount <= 10000)
			{
				coinsRange = "7501_10000";
			}
			else if (coinsCount <= 15000)
			{
				coinsRange = "10001_15000";
			}
			else if (coinsCount <= 20000)
			{
				coinsRange = "15001_20000";
			}
			else if (coinsCount <= 25000)
			{
				coinsRange = "20001_25000";
			}
			else if (coinsCount <= 30000)
			{
				coinsRange = "25001_30000";
			}
			else if (coinsCount <= 40000)
			{
				coinsRange = "30001_40000";
			}
			else if (coinsCount <= 50000)
			{
				coinsRange = "40001_50000";
			}
			else if (coinsCount <= 75000)
			{
				coinsRange = "50001_75000";
			}
			else if (coinsCount <= 100000)
			{
				coinsRange = "75001_100000";
			}
			else
			{
				coinsRange = "Greater_than_100000";
			}
			// Goodies use the smallest ladder, topping out at "Greater_than_1000"; e.g. 60 goodies
			// give "51_75".
			int goodiesCount = SCUserDetailsManager.Instance.GetGoodiesCount();
			if (goodiesCount <= 5)
			{
				goodiesRange = "0_5";
			}
			else if (goodiesCount <= 10)
			{
				goodiesRange = "6_10";
			}
			else if (goodiesCount <= 20)
			{
				goodiesRange = "11_20";
			}
			else if (goodiesCount <= 30)
			{
				goodiesRange = "21_30";
			}
			else if (goodiesCount <= 40)
			{
				goodiesRange = "31_40";
			}
			else if (goodiesCount <= 50)
			{
				goodiesRange = "41_50";
			}
			else if (goodiesCount <= 75)
			{
				goodiesRange = "51_75";
			}
			else if (goodiesCount <= 100)
			{
				goodiesRange = "76_100";
			}
			else if (goodiesCount <= 150)
			{
				goodiesRange = "101_150";
			}
			else if (goodiesCount <= 200)
			{
				goodiesRange = "151_200";
			}
			else if (goodiesCount <= 300)
			{
				goodiesRange = "201_300";
			}
			else if (goodiesCount <= 500)
			{
				goodiesRange = "301_500";
			}
			else if (goodiesCount <= 1000)
			{
				goodiesRange = "501_1000";
			}
			else
			{
				goodiesRange = "Greater_than_1000";
			}
			if (isCompleted)
			{
				// Uses the SingularSDK.Event overload that takes the key/value arguments directly
				// instead of an object array.
				SingularSDK.Event("LevelCompleted",
					"level_number", levelNumber, 
					"cash", cashRange, 
					"coins", coinsRange, 
					"goodies", goodiesRange);
			}

			// Set even when isCompleted is false, so any call makes LevelCompleted the last event
			// the next purchase snapshot sees.
			SCUserDetailsManager.Instance.SetLastEventTriggered("LevelCompleted");
			if (isCompleted)
			{
				// Levels 1 to 30 each get their own LevelN_Completed event. From 31 to 60, only
				// multiples of five do (35 is sent, 37 is not), and above 60 none do, so at most
				// 36 distinct names arise.
				if (levelNumber <= 30)
				{
					SingularSDK.Event(eventName, new object[]
					{
						"cash",
						cashRange,
						"coins",
						coinsRange,
						"goodies",
						goodiesRange
					});
				}
				else if (levelNumber <= 60 && levelNumber % 5 == 0)
				{
					SingularSDK.Event(eventName, new object[]
					{
						"cash",
						cashRange,
						"coins",
						coinsRange,
						"goodies",
						goodiesRange
					});
				}

				// Each Levelvs event pairs one bucket label with the padded level, so the three
				// balances can be charted per level separately.
				SingularSDK.Event("LevelvsCash", new object[]
				{
					cashRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNumber
					})
				});
				SingularSDK.Event("LevelvsCoins", new object[]
				{
					coinsRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNumber
					})
				});
				SingularSDK.Event("LevelvsGoodies", new object[]
				{
					goodiesRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						levelNumber
					})
				});


				// The Payers_ copies go out only when CanShowChartboostAds returns false; they
				// repeat the three events above under separate names.
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCash", new object[]
					{
						cashRange,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							levelNumber
						})
					});
					SingularSDK.Event("Payers_LevelvsCoins", new object[]
					{
						coinsRange,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							levelNumber
						})
					});
					SingularSDK.Event("Payers_LevelvsGoodies", new object[]
					{
						goodiesRange,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							levelNumber
						})
					});
				}
			}
			// SegTar receives the level as both a number and "Level_N" text, the cash and coin
			// buckets, and a Day_N key whose value is the same day count, e.g. day 12 adds
			// {"Day_12": 12}.
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && isCompleted)
			{
				SegTar.STEvent sTEvent = new SegTar.STEvent();
				sTEvent.eventName = "Level_Completed";
				sTEvent.numericValue = (double)levelNumber;
				sTEvent.textValue = "Level_" + levelNumber;
				Dictionary<string, object> segTarAttributes = new Dictionary<string, object>();
				segTarAttributes.Add("CashRange", cashRange);
				segTarAttributes.Add("CoinRange", coinsRange);
				int daysSinceInstall = SCUserDetailsManager.Instance.GetDaysSinceInstall();
				string key = "Day_" + daysSinceInstall;
				segTarAttributes.Add(key, daysSinceInstall);
				sTEvent.attributes = segTarAttributes;

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent(sTEvent);

				SegTar.STEUserEvent sTEUserEvent = new SegTar.STEUserEvent();
				// The user snapshot describes levelNumber + 1, the level the player has just
				// reached, together with the current balances from GetLevelInfoDict.
				uint currentLevel = (uint)(levelNumber + 1);
				sTEUserEvent.details = this.GetLevelInfoDict(currentLevel);
				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent(sTEUserEvent);
			}
			// Sent for every call, including isCompleted false, through the Facebook SDK's
			// standard fb_mobile_level_achieved event with the level as fb_level. The null float
			// means no value to sum.
			Dictionary<string, object> fbParameters = new Dictionary<string, object>();
			fbParameters.Add("fb_level", levelNumber);
			Facebook.Unity.FB.LogAppEvent("fb_mobile_level_achieved", default(float?), fbParameters);
			if (isCompleted)
			{
				// Localytics event 1 is tagged directly, bypassing the counted-attribute path,
				// with the level as text and the days since install as Day_%04d.
				SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(1);
				if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
				{
					Dictionary<string, string> attributes = new Dictionary<string, string>();
					attributes.Add("Completed_Level", levelNumber.ToString());
					attributes.Add("Dayz_Since_Install", Neuron.CUtilities.CStringWithFormat("Day_%04d", new object[]
					{
						SCUserDetailsManager.Instance.GetDaysSinceInstall()
					}));
					this.SendLocalyticsEvent(localyticsEventInfo.GetName(), attributes);
				}
			}
		}
		/// <summary>
		/// Star levels 2 to 5 each have their own Singular event carrying the level; star level 1
		/// and unknown values send none. After the switch, any star level records Starup.Achieved
		/// and, if Localytics event 3 may log, tags Star_Up_Achieved with a two-digit star label.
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
				Dictionary<string, string> attributes = new Dictionary<string, string>();
				attributes.Add("Star_Up_Achieved", Neuron.CUtilities.CStringWithFormat("Star_%02d", new object[]
				{
					starLevel
				}));
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), attributes);
			}
		}
		/// <summary>
		/// Goal types 1 to 9 fill the shared STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR pattern
		/// with the star level and a goal label, then send it with the level. Type 10 instead sends
		/// the formatted name as the value of StarUp_Goal_Details. The Localytics mirror on event 3
		/// knows only goal types 1 to 8, so 9, 10 and unknown types leave goalLabel empty and skip
		/// it.
		/// </summary>
		public void SendStarUpIndividualGoalEvents(int starLevel, int goalType)
		{
			string goalEventName = string.Empty;
			switch (goalType)
			{
			case 1:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"Table_place"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 2:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"Rest_Decor_place"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 3:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"KitcDecor_place"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 4:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"FarmDecor_place"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 5:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"Staff_place"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 6:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"plot_placement"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 7:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"friend_additions"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 8:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"utility_construction"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 9:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"garden_decors"
				});
				SingularSDK.Event(goalEventName, new object[]
				{
					"level_number",
					SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				});
				break;
			case 10:
				goalEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.STAR_LEVEL_INDIVIDUAL_GOAL_ACHIEVED_APSALR, new object[]
				{
					starLevel,
					"appliance_addition"
				});
				// Uses the three-argument overload: event name, the formatted goal name as its
				// value, and the level as an int.
				SingularSDK.Event("StarUp_Goal_Details", goalEventName, (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
				break;
			}
			SCUserDetailsManager.Instance.SetLastEventTriggered("Starup.goal.Achieved");
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(3);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				string goalLabel = string.Empty;
				// These labels match the Singular ones except that the last three are capitalised
				// (Plot_placement, Friend_additions, Utility_construction), so the two services do
				// not receive identical strings for those goals.
				switch (goalType)
				{
				case 1:
					goalLabel = "Table_place";
					break;
				case 2:
					goalLabel = "Rest_Decor_place";
					break;
				case 3:
					goalLabel = "KitcDecor_place";
					break;
				case 4:
					goalLabel = "FarmDecor_place";
					break;
				case 5:
					goalLabel = "Staff_place";
					break;
				case 6:
					goalLabel = "Plot_placement";
					break;
				case 7:
					goalLabel = "Friend_additions";
					break;
				case 8:
					goalLabel = "Utility_construction";
					break;
				}
				if (goalLabel != string.Empty)
				{
					Dictionary<string, string> attributes = new Dictionary<string, string>();
					// The star level becomes the attribute name and the goal label its value. With
					// printf-style padding, star 3 with goal 1 gives {"Star_03": "Table_place"}.
					attributes.Add(Neuron.CUtilities.CStringWithFormat("Star_%02d", new object[]
					{
						starLevel
					}), goalLabel);
					this.SendLocalyticsEvent(localyticsEventInfo.GetName(), attributes);
				}
			}
		}
		public void SendWhatsNewRecipeOrderEvent(string recipeName, bool isReceived)
		{
			recipeName = recipeName.Replace(" ", "_");
		}
		/// <summary>
		/// Spaces in both names are replaced before sending, and the cook also counts as SegTar
		/// core-loop activity.
		/// </summary>
		public void SendRecipeCookedEvent(string applianceName, string recipeName, bool successful, bool instantCooked, int servingsCooked)
		{
			applianceName = applianceName.Replace(" ", "_");
			recipeName = recipeName.Replace(" ", "_");

			SingularSDK.Event("Appliance_recipe_cooked", applianceName, recipeName);
			SCUserDetailsManager.Instance.SetLastEventTriggered("Appliance_recipe_cooked");
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
		}
		/// <summary>
		/// Tracks the cart addition as SegTar core-loop activity.
		/// </summary>
		public void SendIngrediantAddedToCartEvent(string stationName, string ingrediantName, int totalIngrediantCount)
		{
			stationName = stationName.Replace(" ", "_");
			ingrediantName = ingrediantName.Replace(" ", "_");

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
		}
		/// <summary>
		/// The payload is the level plus _p for players who have made an in-app purchase and _np
		/// for others, e.g. a level 14 non-payer gives "14_np". inState picks the Enable or Disable
		/// key.
		/// </summary>
		public void SendSettingsDoubleTapConfirmEvents(bool inState)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			string eventPayLoad = currentLevelNumber + "_p";
			if (hasMadeInApp)
			{
				eventPayLoad = currentLevelNumber + "_p";
			}
			else
			{
				eventPayLoad = currentLevelNumber + "_np";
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
		/// <summary>
		/// Converts the message ID to text and pairs it with Viewed; the converted counterpart
		/// below uses the same event name, so the two can be compared per message.
		/// </summary>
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
		/// A null or empty placement name skips both the event and the last-event record.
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
		/// <summary>
		/// Sends the padded level under a fixed "level" key and records FAN_Clicks as the last
		/// event.
		/// </summary>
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
		/// <summary>
		/// Same shape as SendFANClick_ApsalarEvent, under the InMobi_Clicks name.
		/// </summary>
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
		/// <summary>
		/// Banner and interstitial impressions follow the FAN impression pattern: empty placement
		/// names are ignored entirely.
		/// </summary>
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
		/// Reports an appliance that could not be found, sending as key/value strings the level,
		/// entity ID, purchase flag, an MD5 digest of the virtual items config file, and the active
		/// config ID. string.Format with {0:000} pads the level to three digits (level 7 gives
		/// level_007), and the bool is formatted as True or False.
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
		/// eventType 1 reports a conversion and 2 a sent invite. The last event is recorded for any
		/// eventType, including unknown ones that send nothing.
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
		/// <summary>
		/// Utilities 1 to 3 (singer stage, wine counter, parking lot) each send Utility_Opening
		/// with their label and record their own last event; other numbers send nothing.
		/// </summary>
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
		/// <summary>
		/// Reports only successful upgrades. Storage types 1 to 3 send key/value pairs with the new
		/// capacity and the level, and once isSuccess is true the last event is recorded for any
		/// type.
		/// </summary>
		public void SendStorageUpgradeEvents(int storageType, int upgradedCapacity, bool isSuccess)
		{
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
		/// <summary>
		/// Storage types 1 to 3 each have their own event name and last-event name, sent with the
		/// item name and count; other types send nothing.
		/// </summary>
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
		/// The LevelvsInstant event, the last-event record and SegTar payer activity are sent on
		/// every call. The per-context Instant_used_in_tutorial event is added only while the
		/// player is at level 4 or below, with type 1 to 6 choosing the context label.
		/// </summary>
		public void SendInstantOptionUsedEvent(int type, string instantUsed, int instantCost)
		{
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
		/// Looks up the collectable type as a game entity; an unknown ID returns before anything is
		/// recorded. location 0 to 4 names where the collectable was found; other locations record
		/// the last event but send nothing.
		/// </summary>
		public void SendCollectableReceivedEvent(int collectableType, int location)
		{
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)collectableType);
			if (gameEntity == null)
			{
				return;
			}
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
		/// <summary>
		/// Spaces in the collectable type become underscores, and the amount is sent as the raw
		/// int. The last event recorded is RoadSideGift_Collected.
		/// </summary>
		public void SendDailyLoginBonusReceivedEvent(string collectableType, int amount)
		{
			collectableType = collectableType.Replace(" ", "_");
			SCUserDetailsManager.Instance.SetLastEventTriggered("RoadSideGift_Collected");
			SingularSDK.Event(SCEventNames.DAILY_LOGIN_BONUS_COLLECTED, new object[]
			{
				collectableType,
				amount
			});
		}
		/// <summary>
		/// Sends the permission result as a bool value under the Allowed key.
		/// </summary>
		public void SendPushNotificationEvent(bool allowed)
		{
			SingularSDK.Event(SCEventNames.PUSH_NOTIFICATION, new object[]
			{
				"Allowed",
				allowed
			});
		}

		/// <summary>
		/// Sends the currency name and amount as two positional values, with no level context.
		/// </summary>
		public void SendCurrencyGivenEvent(string currencyName, double amount)
		{
			SingularSDK.Event("Currency_given_to_user", new object[]
			{
				currencyName,
				amount
			});
		}

		/// <summary>
		/// Options 1 to 3 map to rate, remind later and no thanks, each sent with the current
		/// level; other options send nothing.
		/// </summary>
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
		/// <summary>
		/// Formats the increased limit into the SCEventNames pattern, so each limit value gets its
		/// own event name; the level is sent under Goodie_Limit_Increase.
		/// </summary>
		public void SendMaxGoodieLimitIncreaseEvents(int incresedLimit)
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Goodie_Limit_Increase");
			string goodieLimitEventName = string.Empty;
			goodieLimitEventName = Neuron.CUtilities.CStringWithFormat(SCEventNames.GOODIE_LIMIT_INCREASED_APSALR, new object[]
			{
				incresedLimit
			});
			SingularSDK.Event(goodieLimitEventName, new object[]
			{
				"Goodie_Limit_Increase",
				SCUserDetailsManager.Instance.GetCurrentLevelNumber()
			});
		}
		/// <summary>
		/// Event type 1 is a Facebook invite and 2 a mail invite; each carries the level, and other
		/// types send nothing.
		/// </summary>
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
		/// <summary>
		/// Visit types 1 to 3 are a random chef, a friend and a recent helper. The last event
		/// Vist_random_chef is recorded on every call, whatever the type.
		/// </summary>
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
		/// <summary>
		/// Success sends a Success value of 1; failure sends the error code under Failure. The last
		/// event is recorded in both cases.
		/// </summary>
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
		/// <summary>
		/// Location 1 is the chefs circle and 2 a dialog; other locations send nothing.
		/// </summary>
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
		/// <summary>
		/// Types 1 to 6 name the reminder shown and send it with the level; the last event is
		/// recorded for any type.
		/// </summary>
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
		/// Buckets the current coin balance with the same ladder as SendLevelCompletedEvents, then
		/// sends the upgrade event for utility types 1 to 3. The parameters form two key/value
		/// pairs whose keys embed the new utility level: upgrading to level 3 gives level3_upgraded
		/// (valued with the player level) and Coin_bal_when_upgr_level3 (valued with the coin
		/// bucket).
		/// </summary>
		public void SendUtilityLevelUpgradeEvents(int utilityType, int level)
		{
			string coinsRange = string.Empty;
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			if (coinsCount <= 5)
			{
				coinsRange = "0_5";
			}
			else if (coinsCount <= 10)
			{
				coinsRange = "6_10";
			}
			else if (coinsCount <= 20)
			{
				coinsRange = "11_20";
			}
			else if (coinsCount <= 50)
			{
				coinsRange = "21_50";
			}
			else if (coinsCount <= 100)
			{
				coinsRange = "51_100";
			}
			else if (coinsCount <= 200)
			{
				coinsRange = "101_200";
			}
			else if (coinsCount <= 500)
			{
				coinsRange = "201_500";
			}
			else if (coinsCount <= 1000)
			{
				coinsRange = "501_1000";
			}
			else if (coinsCount <= 2000)
			{
				coinsRange = "1001_2000";
			}
			else if (coinsCount <= 3000)
			{
				coinsRange = "2001_3000";
			}
			else if (coinsCount <= 4000)
			{
				coinsRange = "3001_4000";
			}
			else if (coinsCount <= 5000)
			{
				coinsRange = "4001_5000";
			}
			else if (coinsCount <= 7500)
			{
				coinsRange = "5001_7500";
			}
			else if (coinsCount <= 10000)
			{
				coinsRange = "7501_10000";
			}
			else if (coinsCount <= 15000)
			{
				coinsRange = "10001_15000";
			}
			else if (coinsCount <= 20000)
			{
				coinsRange = "15001_20000";
			}
			else if (coinsCount <= 25000)
			{
				coinsRange = "20001_25000";
			}
			else if (coinsCount <= 30000)
			{
				coinsRange = "25001_30000";
			}
			else if (coinsCount <= 40000)
			{
				coinsRange = "30001_40000";
			}
			else if (coinsCount <= 50000)
			{
				coinsRange = "40001_50000";
			}
			else if (coinsCount <= 75000)
			{
				coinsRange = "50001_75000";
			}
			else if (coinsCount <= 100000)
			{
				coinsRange = "75001_100000";
			}
			else
			{
				coinsRange = "Greater_than_100000";
			}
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
					coinsRange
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
					coinsRange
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
					coinsRange
				});
				SCUserDetailsManager.Instance.SetLastEventTriggered("Parking_Lot_level_upgrade");
				break;
			}
		}
		/// <summary>
		/// Reports a timer skipped with cash, using the category and object stored by
		/// SetBypassGlobalVariables, which must be called first. Types 1 to 14 choose the category
		/// label. Types 4, 6, 12, 13 and 14 also add the cash spent to the cash-sinks Localytics
		/// counter at locations 11, 3, 12, 14 and 13. The generic LevelvsBypassWithCash event is
		/// sent on every call, and then the stored state is reset.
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
				// Adds byPassCash at location 11 of counted Localytics event 8; cases 6, 12, 13
				// and 14 follow the same pattern with their own locations.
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
				// Catering bypasses embed the object and the current level in one value, e.g.
				// object "Party" at level 20 gives cat_Party_Lv20.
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
				// Type 13 sends no Bypassed_with_Instant_Cash event; it only feeds the cash-sink
				// counter at location 14.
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
			// Sent even when the stored type matched no case, with whatever object name is stored,
			// possibly empty.
			SingularSDK.Event("LevelvsBypassWithCash", new object[]
			{
				this.m_InstantBypassObject,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					(int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()
				})
			});
			// Because of this reset, a second call without a new SetBypassGlobalVariables reports
			// an empty object and only the generic event, rather than repeating the previous
			// bypass.
			this.m_InstantBypassType = 0;
			this.m_InstantBypassObject = string.Empty;


			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.ePayer);
		}
		/// <summary>
		/// Must be called before SendBypassWithCashEvents; a later call overwrites any earlier
		/// values that were never reported.
		/// </summary>
		public void SetBypassGlobalVariables(string byPassObject, int byPassType)
		{
			this.m_InstantBypassType = byPassType;
			this.m_InstantBypassObject = byPassObject;
		}
		/// <summary>
		/// Sends the padded level under level_num and counts the action as SegTar social activity.
		/// </summary>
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
		/// <summary>
		/// Chooses between Device_iPad and Device_iPhone using SCUtilities.IsDeviceIPad, and sends
		/// the model and OS version as positional values.
		/// </summary>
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
		/// Buckets currency spent. Type 1 uses the cash ladder and sends LevelvsCashSink; type 2
		/// uses the coin ladder and sends LevelvsCoinSink; each adds a Payers_ copy when
		/// CanShowChartboostAds is false. Both SegTar calls after the switch run for any
		/// currencyType, with the type cast to uint.
		/// </summary>
		public void SendLevelvsCashCoinSinkEvent(int currencyType, int currencySpent)
		{
			string cashSpentRange = string.Empty;
			string coinsSpentRange = string.Empty;
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (currencyType)
			{
			case 1:
				// Same cash ladder as SendLevelCompletedEvents, applied to the amount spent: 750
				// spent gives "501_750".
				if (currencySpent <= 5)
				{
					cashSpentRange = "0_5";
				}
				else if (currencySpent <= 10)
				{
					cashSpentRange = "6_10";
				}
				else if (currencySpent <= 20)
				{
					cashSpentRange = "11_20";
				}
				else if (currencySpent <= 50)
				{
					cashSpentRange = "21_50";
				}
				else if (currencySpent <= 100)
				{
					cashSpentRange = "51_100";
				}
				else if (currencySpent <= 200)
				{
					cashSpentRange = "101_200";
				}
				else if (currencySpent <= 300)
				{
					cashSpentRange = "201_300";
				}
				else if (currencySpent <= 400)
				{
					cashSpentRange = "301_400";
				}
				else if (currencySpent <= 500)
				{
					cashSpentRange = "401_500";
				}
				else if (currencySpent <= 750)
				{
					cashSpentRange = "501_750";
				}
				else if (currencySpent <= 1000)
				{
					cashSpentRange = "751_1000";
				}
				else if (currencySpent <= 2000)
				{
					cashSpentRange = "1001_2000";
				}
				else if (currencySpent <= 3000)
				{
					cashSpentRange = "2001_3000";
				}
				else if (currencySpent <= 5000)
				{
					cashSpentRange = "3001_5000";
				}
				else if (currencySpent <= 7500)
				{
					cashSpentRange = "5001_7500";
				}
				else if (currencySpent <= 10000)
				{
					cashSpentRange = "7501_10000";
				}
				else if (currencySpent <= 20000)
				{
					cashSpentRange = "10001_20000";
				}
				else if (currencySpent <= 50000)
				{
					cashSpentRange = "20001_50000";
				}
				else
				{
					cashSpentRange = "Greater_than_50000";
				}
				SingularSDK.Event("LevelvsCashSink", new object[]
				{
					cashSpentRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCashSink", new object[]
					{
						cashSpentRange,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			case 2:
				// Same coin ladder as the coin balance buckets: 750 spent gives "501_1000" here,
				// whereas the cash ladder gives "501_750".
				if (currencySpent <= 5)
				{
					coinsSpentRange = "0_5";
				}
				else if (currencySpent <= 10)
				{
					coinsSpentRange = "6_10";
				}
				else if (currencySpent <= 20)
				{
					coinsSpentRange = "11_20";
				}
				else if (currencySpent <= 50)
				{
					coinsSpentRange = "21_50";
				}
				else if (currencySpent <= 100)
				{
					coinsSpentRange = "51_100";
				}
				else if (currencySpent <= 200)
				{
					coinsSpentRange = "101_200";
				}
				else if (currencySpent <= 500)
				{
					coinsSpentRange = "201_500";
				}
				else if (currencySpent <= 1000)
				{
					coinsSpentRange = "501_1000";
				}
				else if (currencySpent <= 2000)
				{
					coinsSpentRange = "1001_2000";
				}
				else if (currencySpent <= 3000)
				{
					coinsSpentRange = "2001_3000";
				}
				else if (currencySpent <= 4000)
				{
					coinsSpentRange = "3001_4000";
				}
				else if (currencySpent <= 5000)
				{
					coinsSpentRange = "4001_5000";
				}
				else if (currencySpent <= 7500)
				{
					coinsSpentRange = "5001_7500";
				}
				else if (currencySpent <= 10000)
				{
					coinsSpentRange = "7501_10000";
				}
				else if (currencySpent <= 15000)
				{
					coinsSpentRange = "10001_15000";
				}
				else if (currencySpent <= 20000)
				{
					coinsSpentRange = "15001_20000";
				}
				else if (currencySpent <= 25000)
				{
					coinsSpentRange = "20001_25000";
				}
				else if (currencySpent <= 30000)
				{
					coinsSpentRange = "25001_30000";
				}
				else if (currencySpent <= 40000)
				{
					coinsSpentRange = "30001_40000";
				}
				else if (currencySpent <= 50000)
				{
					coinsSpentRange = "40001_50000";
				}
				else if (currencySpent <= 75000)
				{
					coinsSpentRange = "50001_75000";
				}
				else if (currencySpent <= 100000)
				{
					coinsSpentRange = "75001_100000";
				}
				else
				{
					coinsSpentRange = "Greater_than_100000";
				}
				SingularSDK.Event("LevelvsCoinSink", new object[]
				{
					coinsSpentRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCoinSink", new object[]
					{
						coinsSpentRange,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			}
			// The spend counts as a currency sink for the given type and as payer activity.
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackCurrencyActivity((uint)currencyType, SegTar.eGameCurrencyActivityType.eCurrencySink);
			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.ePayer);
		}
		/// <summary>
		/// Buckets chef hats spent. chefHatType 2 reports LevelvsPre_ChefHatSink and type 1 reports
		/// LevelvsStd_ChefHatSink, using identical ladders that start at "0_2"; other types send
		/// nothing.
		/// </summary>
		public void SendLevelvsChefHatSinkEvent(int chefHatType, int currencySpent)
		{
			string preSpentRange = string.Empty;
			string stdSpentRange = string.Empty;
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (chefHatType)
			{
			case 2:
				// Inclusive upper bounds checked from the bottom: 4 hats give "3_5", 80 give
				// "76_100", and zero or negative amounts give "0_2".
				if (currencySpent <= 2)
				{
					preSpentRange = "0_2";
				}
				else if (currencySpent <= 5)
				{
					preSpentRange = "3_5";
				}
				else if (currencySpent <= 10)
				{
					preSpentRange = "6_10";
				}
				else if (currencySpent <= 20)
				{
					preSpentRange = "11_20";
				}
				else if (currencySpent <= 30)
				{
					preSpentRange = "21_30";
				}
				else if (currencySpent <= 40)
				{
					preSpentRange = "31_40";
				}
				else if (currencySpent <= 50)
				{
					preSpentRange = "41_50";
				}
				else if (currencySpent <= 75)
				{
					preSpentRange = "51_75";
				}
				else if (currencySpent <= 100)
				{
					preSpentRange = "76_100";
				}
				else if (currencySpent <= 250)
				{
					preSpentRange = "101_250";
				}
				else if (currencySpent <= 500)
				{
					preSpentRange = "251_500";
				}
				else if (currencySpent <= 1000)
				{
					preSpentRange = "501_1000";
				}
				else if (currencySpent <= 2000)
				{
					preSpentRange = "1001_2000";
				}
				else if (currencySpent <= 5000)
				{
					preSpentRange = "3001_5000";
				}
				else
				{
					preSpentRange = "Greater_than_5000";
				}
				SingularSDK.Event("LevelvsPre_ChefHatSink", new object[]
				{
					preSpentRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			case 1:
				if (currencySpent <= 2)
				{
					stdSpentRange = "0_2";
				}
				else if (currencySpent <= 5)
				{
					stdSpentRange = "3_5";
				}
				else if (currencySpent <= 10)
				{
					stdSpentRange = "6_10";
				}
				else if (currencySpent <= 20)
				{
					stdSpentRange = "11_20";
				}
				else if (currencySpent <= 30)
				{
					stdSpentRange = "21_30";
				}
				else if (currencySpent <= 40)
				{
					stdSpentRange = "31_40";
				}
				else if (currencySpent <= 50)
				{
					stdSpentRange = "41_50";
				}
				else if (currencySpent <= 75)
				{
					stdSpentRange = "51_75";
				}
				else if (currencySpent <= 100)
				{
					stdSpentRange = "76_100";
				}
				else if (currencySpent <= 250)
				{
					stdSpentRange = "101_250";
				}
				else if (currencySpent <= 500)
				{
					stdSpentRange = "251_500";
				}
				else if (currencySpent <= 1000)
				{
					stdSpentRange = "501_1000";
				}
				else if (currencySpent <= 2000)
				{
					stdSpentRange = "1001_2000";
				}
				else if (currencySpent <= 5000)
				{
					stdSpentRange = "3001_5000";
				}
				else
				{
					stdSpentRange = "Greater_than_5000";
				}
				SingularSDK.Event("LevelvsStd_ChefHatSink", new object[]
				{
					stdSpentRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				break;
			}
		}
		/// <summary>
		/// Dialog types 1 and 2 each send their label with the padded level; other types send
		/// nothing.
		/// </summary>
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

		/// <summary>
		/// Sends the pack name and the raw level number as two positional values.
		/// </summary>
		public void SendOfferPackShownEvent(string packName)
		{
			SingularSDK.Event(SCEventNames.OFFER_PACK_SHOWN_APSALAR, new object[]
			{
				packName,
				SCUserDetailsManager.Instance.GetCurrentLevelNumber()
			});
		}
		/// <summary>
		/// Uses the shared Miscellaneous event with a fixed key and the ingredient name as its
		/// value.
		/// </summary>
		public void SendIngrediantInfoButtonTappedEvent(string name)
		{
			SingularSDK.Event("Miscellaneous", new object[]
			{
				"Ingredaint_Info_Tapped_iPhone",
				name
			});
		}
		/// <summary>
		/// Combines the tree name and pot ID into the first value and pairs it with the padded
		/// level.
		/// </summary>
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
		/// <summary>
		/// Sends the store name with the level, then counts a Store_Visits fun nugget.
		/// </summary>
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
		/// Sends the dish count to the Dishes_Served fun nugget first, then LevelvsDishes with the
		/// dish name and count joined by an underscore.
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
		/// <summary>
		/// Records the visit and the Food_Truck_Deliveries fun nugget (type 23); sends no Singular
		/// event of its own.
		/// </summary>
		public void SendFoodTruckVisitEvent()
		{
			SCUserDetailsManager.Instance.SetLastEventTriggered("Visited_foodtruck");
			SendFunNuggetsEvent(23, 0, 0);
		}
		public void SendLikeUsImpressions(string inShareMediaType)
		{
		}
		/// <summary>
		/// Sends the location where the impression happened under a location key.
		/// </summary>
		public void SendFBLikeUsImpression(string inLocation)
		{
			SingularSDK.Event("FBLikeUsImpressions", new object[]
			{
				"location",
				inLocation
			});
		}
		/// <summary>
		/// Sends the media type under media_type; SendLikeUsCancel below uses the same key.
		/// </summary>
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
		/// An inOfferId of 0 is reported as Expired, 1 as Already_Claimed, and any other ID as a
		/// claim with the reward amount padded to six digits. The level passed in is used rather
		/// than the stored current level.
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
		/// <summary>
		/// Sends the redeem type and count as positional values.
		/// </summary>
		public void SendBranchReferRedeemInfo(string inRedeemType, int inCount)
		{
			SingularSDK.Event("Game_Referral", new object[]
			{
				inRedeemType,
				inCount
			});
		}
		/// <summary>
		/// Sends the language with the level passed in by the caller.
		/// </summary>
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
		/// Types 1 to 10 name the shared story, and type 2 also embeds the star rating next to the
		/// level. The last event is recorded and SegTar social activity is tracked for any type,
		/// including unknown ones that send nothing.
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
		/// Failure counterpart of the share event: the first value combines level, error code and,
		/// for type 2, the star rating, and the story label comes second, the reverse order of the
		/// success event.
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
		/// <summary>
		/// Sends the terrain ID as Terrain_N with the padded level.
		/// </summary>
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
		/// Buckets currency gained with the cash (type 1) or coin (type 2) ladder, like
		/// SendLevelvsCashCoinSinkEvent but under Source names. SegTar records either a currency
		/// source for the type or, when isInAppPurchase is true, an IAP activity instead; payer
		/// activity is recorded either way.
		/// </summary>
		public void SendLevelvsCashCoinSourceEvent(int currencyType, int currencyGained, bool isInAppPurchase = false)
		{
			string cashGainedRange = string.Empty;
			string coinsGainedRange = string.Empty;
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (currencyType)
			{
			case 1:
				// Same cash ladder as the sink method: 1500 cash gained gives "1001_2000".
				if (currencyGained <= 5)
				{
					cashGainedRange = "0_5";
				}
				else if (currencyGained <= 10)
				{
					cashGainedRange = "6_10";
				}
				else if (currencyGained <= 20)
				{
					cashGainedRange = "11_20";
				}
				else if (currencyGained <= 50)
				{
					cashGainedRange = "21_50";
				}
				else if (currencyGained <= 100)
				{
					cashGainedRange = "51_100";
				}
				else if (currencyGained <= 200)
				{
					cashGainedRange = "101_200";
				}
				else if (currencyGained <= 300)
				{
					cashGainedRange = "201_300";
				}
				else if (currencyGained <= 400)
				{
					cashGainedRange = "301_400";
				}
				else if (currencyGained <= 500)
				{
					cashGainedRange = "401_500";
				}
				else if (currencyGained <= 750)
				{
					cashGainedRange = "501_750";
				}
				else if (currencyGained <= 1000)
				{
					cashGainedRange = "751_1000";
				}
				else if (currencyGained <= 2000)
				{
					cashGainedRange = "1001_2000";
				}
				else if (currencyGained <= 3000)
				{
					cashGainedRange = "2001_3000";
				}
				else if (currencyGained <= 5000)
				{
					cashGainedRange = "3001_5000";
				}
				else if (currencyGained <= 7500)
				{
					cashGainedRange = "5001_7500";
				}
				else if (currencyGained <= 10000)
				{
					cashGainedRange = "7501_10000";
				}
				else if (currencyGained <= 20000)
				{
					cashGainedRange = "10001_20000";
				}
				else if (currencyGained <= 50000)
				{
					cashGainedRange = "20001_50000";
				}
				else
				{
					cashGainedRange = "Greater_than_50000";
				}
				SingularSDK.Event("LevelvsCashSource", new object[]
				{
					cashGainedRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCashSource", new object[]
					{
						cashGainedRange,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			case 2:
				// Coin ladder: 1500 coins gained also give "1001_2000"; the two ladders first
				// differ above 200.
				if (currencyGained <= 5)
				{
					coinsGainedRange = "0_5";
				}
				else if (currencyGained <= 10)
				{
					coinsGainedRange = "6_10";
				}
				else if (currencyGained <= 20)
				{
					coinsGainedRange = "11_20";
				}
				else if (currencyGained <= 50)
				{
					coinsGainedRange = "21_50";
				}
				else if (currencyGained <= 100)
				{
					coinsGainedRange = "51_100";
				}
				else if (currencyGained <= 200)
				{
					coinsGainedRange = "101_200";
				}
				else if (currencyGained <= 500)
				{
					coinsGainedRange = "201_500";
				}
				else if (currencyGained <= 1000)
				{
					coinsGainedRange = "501_1000";
				}
				else if (currencyGained <= 2000)
				{
					coinsGainedRange = "1001_2000";
				}
				else if (currencyGained <= 3000)
				{
					coinsGainedRange = "2001_3000";
				}
				else if (currencyGained <= 4000)
				{
					coinsGainedRange = "3001_4000";
				}
				else if (currencyGained <= 5000)
				{
					coinsGainedRange = "4001_5000";
				}
				else if (currencyGained <= 7500)
				{
					coinsGainedRange = "5001_7500";
				}
				else if (currencyGained <= 10000)
				{
					coinsGainedRange = "7501_10000";
				}
				else if (currencyGained <= 15000)
				{
					coinsGainedRange = "10001_15000";
				}
				else if (currencyGained <= 20000)
				{
					coinsGainedRange = "15001_20000";
				}
				else if (currencyGained <= 25000)
				{
					coinsGainedRange = "20001_25000";
				}
				else if (currencyGained <= 30000)
				{
					coinsGainedRange = "25001_30000";
				}
				else if (currencyGained <= 40000)
				{
					coinsGainedRange = "30001_40000";
				}
				else if (currencyGained <= 50000)
				{
					coinsGainedRange = "40001_50000";
				}
				else if (currencyGained <= 75000)
				{
					coinsGainedRange = "50001_75000";
				}
				else if (currencyGained <= 100000)
				{
					coinsGainedRange = "75001_100000";
				}
				else
				{
					coinsGainedRange = "Greater_than_100000";
				}
				SingularSDK.Event("LevelvsCoinSource", new object[]
				{
					coinsGainedRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						currentLevelNumber
					})
				});
				if (!SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
					SingularSDK.Event("Payers_LevelvsCoinSource", new object[]
					{
						coinsGainedRange,
						Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
						{
							currentLevelNumber
						})
					});
				}
				break;
			}
			// Purchased currency is tracked as IAP activity rather than as a currency source.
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
		/// <summary>
		/// Uses the level passed by the caller, not the stored current level.
		/// </summary>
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
		/// Builds a gift label from the type: 1, 2, 3 and 33 are fixed currency labels, while 4 and
		/// 5 prefix a game entity's name with R_ or I_. The count is then appended, e.g. Coins with
		/// 50 gives Coins_50. If the type is unknown or the entity is missing, the label stays
		/// empty and no Singular event is sent, but the Gift_Sent fun nugget and SegTar social
		/// activity are still recorded.
		/// </summary>
		public void SendGiftsRandomFriend(int inLevel, int inGiftType, int inItemID, int inCount)
		{
			string giftLabel = string.Empty;
			switch (inGiftType)
			{
			case 1:
				giftLabel = "Cash";
				break;
			case 2:
				giftLabel = "Coins";
				break;
			case 3:
				giftLabel = "Goodies";
				break;
			case 33:
				giftLabel = "Thankyou_Goodies";
				break;
			case 4:
			{
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemID);
				if (gameEntity != null)
				{
					giftLabel = "R_" + gameEntity.GetEntityName();
				}
				break;
			}
			case 5:
			{
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemID);
				if (gameEntity != null)
				{
					giftLabel = "I_" + gameEntity.GetEntityName();
				}
				break;
			}
			}
			if (giftLabel.Length > 0)
			{
				giftLabel = Neuron.CUtilities.CStringWithFormat("%s_%d", new object[]
				{
					giftLabel,
					inCount
				});
				SingularSDK.Event("Gifts_Random_Friend", new object[]
				{
					giftLabel,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}

			SendFunNuggetsEvent(17, 0, 0);

			SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eSocial);
		}
		/// <summary>
		/// Event type 1 reports a gift sent from the recent help tab and 2 a visit; other types
		/// send nothing.
		/// </summary>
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
		/// <summary>
		/// Sends Likes with the level, then the Restaurent_Liked fun nugget.
		/// </summary>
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
		/// Like levels 0 to 2 map to bronze, silver and gold trophies; other values leave the name
		/// empty and nothing is sent.
		/// </summary>
		public void SendLikeRestaurantStatus(int inLikeLevel, int inLevel)
		{
			string trophyName = string.Empty;
			switch (inLikeLevel)
			{
			case 0:
				trophyName = "bronze_trophy";
				break;
			case 1:
				trophyName = "silver_trophy";
				break;
			case 2:
				trophyName = "gold_trophy";
				break;
			}
			if (trophyName.Length != 0)
			{
				SingularSDK.Event("Like_Restaurant_Status", new object[]
				{
					"Status",
					trophyName,
					trophyName,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
		}
		/// <summary>
		/// isFree chooses the _Free or _Paid suffix on the item name; the level comes first in the
		/// payload. The last event is recorded either way.
		/// </summary>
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
		/// <summary>
		/// Sends the item and quantity joined by an underscore, then the Order_Now_Completed fun
		/// nugget and SegTar payer activity.
		/// </summary>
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
		/// Only collect sources 2 (wine counter), 6 (parking lot) and 4 (singer stage) have event
		/// names; any other source leaves the name empty, and the check below sends nothing. The
		/// amount is bucketed from "1_25" upward: 120 gives "101_200", values above 5000 give
		/// "5001+", and zero or negative amounts also land in "1_25".
		/// </summary>
		public void SendCollectSourceEvent(int inCollectSource, int inAmount, int inLevel)
		{
			string amountRange = string.Empty;
			string sourceEventName = string.Empty;
			if (inCollectSource == 2)
			{
				sourceEventName = "Wine Counter [Coin Source]";
			}
			else if (inCollectSource == 6)
			{
				sourceEventName = "Parking Lot [Cash Source]";
			}
			else if (inCollectSource == 4)
			{
				sourceEventName = "Singer Stage [XP Source]";
			}
			if (inAmount <= 25)
			{
				amountRange = "1_25";
			}
			else if (inAmount <= 50)
			{
				amountRange = "26_50";
			}
			else if (inAmount <= 100)
			{
				amountRange = "51_100";
			}
			else if (inAmount <= 200)
			{
				amountRange = "101_200";
			}
			else if (inAmount <= 300)
			{
				amountRange = "201_300";
			}
			else if (inAmount <= 500)
			{
				amountRange = "301_500";
			}
			else if (inAmount <= 1000)
			{
				amountRange = "501_1000";
			}
			else if (inAmount <= 1500)
			{
				amountRange = "1001_1500";
			}
			else if (inAmount <= 2000)
			{
				amountRange = "1501_2000";
			}
			else if (inAmount <= 3000)
			{
				amountRange = "2001_3000";
			}
			else if (inAmount <= 4000)
			{
				amountRange = "3001_4000";
			}
			else if (inAmount <= 5000)
			{
				amountRange = "4001_5000";
			}
			else
			{
				amountRange = "5001+";
			}
			// The ladder always assigns amountRange, so whether anything is sent depends on the
			// source name.
			if (sourceEventName.Length > 0 && amountRange.Length > 0)
			{
				SingularSDK.Event(sourceEventName, new object[]
				{
					amountRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
		}
		/// <summary>
		/// Buckets a session count, e.g. 37 sessions give "21_50" and 120000 give "100001+". Every
		/// branch assigns a label, so the length check always passes and the event is sent.
		/// </summary>
		public void SendLevelvsSessionsEvent(int inLevel, int inSessions)
		{
			string sessionsRange = string.Empty;
			if (inSessions <= 5)
			{
				sessionsRange = "0_5";
			}
			else if (inSessions <= 10)
			{
				sessionsRange = "6_10";
			}
			else if (inSessions <= 20)
			{
				sessionsRange = "11_20";
			}
			else if (inSessions <= 50)
			{
				sessionsRange = "21_50";
			}
			else if (inSessions <= 100)
			{
				sessionsRange = "51_100";
			}
			else if (inSessions <= 200)
			{
				sessionsRange = "101_200";
			}
			else if (inSessions <= 500)
			{
				sessionsRange = "201_500";
			}
			else if (inSessions <= 1000)
			{
				sessionsRange = "501_1000";
			}
			else if (inSessions <= 2000)
			{
				sessionsRange = "1001_2000";
			}
			else if (inSessions <= 3000)
			{
				sessionsRange = "2001_3000";
			}
			else if (inSessions <= 4000)
			{
				sessionsRange = "3001_4000";
			}
			else if (inSessions <= 5000)
			{
				sessionsRange = "4001_5000";
			}
			else if (inSessions <= 7500)
			{
				sessionsRange = "5001_7500";
			}
			else if (inSessions <= 10000)
			{
				sessionsRange = "7501_10000";
			}
			else if (inSessions <= 25000)
			{
				sessionsRange = "10001_25000";
			}
			else if (inSessions <= 50000)
			{
				sessionsRange = "25001_50000";
			}
			else if (inSessions <= 75000)
			{
				sessionsRange = "50001_75000";
			}
			else if (inSessions <= 100000)
			{
				sessionsRange = "75001_100000";
			}
			else
			{
				sessionsRange = "100001+";
			}
			if (sessionsRange.Length != 0)
			{
				SingularSDK.Event("Level_Vs_Sessions", new object[]
				{
					sessionsRange,
					Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
					{
						inLevel
					})
				});
			}
		}
		/// <summary>
		/// Both the level and the install day number come from the caller; the day is not padded.
		/// </summary>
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
		/// <summary>
		/// Joins the item and quantity with an underscore, after the padded current level.
		/// </summary>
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
		/// <summary>
		/// Type 1 uses Miscellaneous with ServerDown; type 2 uses its own LocalSave_Mode event with
		/// SaveFailed; other types send nothing.
		/// </summary>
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
		/// <summary>
		/// Sends the config type as a two-digit Config_ label.
		/// </summary>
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
		/// <summary>
		/// Formats the error code as Err_ plus the number, under the ServerOperation_Failed key of
		/// Miscellaneous.
		/// </summary>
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
			// The first value is the padded level; the second joins the reward amount and the
			// trial number under a Reward_ prefix.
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
		/// <summary>
		/// Requests and impressions for a provider share the VideoAds_Fill_Rate event, with the
		/// provider as key and Requests or Impressions as value.
		/// </summary>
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
			// Same shape as VideoAds_Views, under the Tapjoy_VideoAds_Views name.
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
		/// <summary>
		/// Sends the padded level with a fixed Taps value.
		/// </summary>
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
		/// <summary>
		/// Records the last event before sending TV_Clicks with the padded level.
		/// </summary>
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
		/// <summary>
		/// Same as the click event above, under the AdMob_VideoAds names.
		/// </summary>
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
		/// <summary>
		/// Sends Video_Views with the level, then records the last event.
		/// </summary>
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
		/// <summary>
		/// Reward attribute types 1 to 7 (cash, coins, goodies, recipe, chef hat, crop, ingredient)
		/// each label the amount; other types only record the last event.
		/// </summary>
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
		/// <summary>
		/// Completed views also add 1 to attribute 5 of the ad interactions counter (Localytics
		/// event 12).
		/// </summary>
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
		/// <summary>
		/// Adds the completed view at attribute 8 of the ad interactions counter.
		/// </summary>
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
		/// <summary>
		/// Adds the completed view at attribute 9 of the ad interactions counter.
		/// </summary>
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
		/// <summary>
		/// Reports completed views with the level only; no ad interactions counter is touched.
		/// </summary>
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
		/// <summary>
		/// Sends the attempt count as text under Attempts.
		/// </summary>
		public void SendTapJoyAttemptEvent(int VideoCount)
		{
			SingularSDK.Event("Tapjoy_VideoAds", new object[]
			{
				"Attempts",
				VideoCount.ToString()
			});
		}
		/// <summary>
		/// Uses the same reward mapping as the SuperSonic version, under Tapjoy_VideoAds.
		/// </summary>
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
		/// <summary>
		/// Holiday feature events share one Singular event with a stage key. The value ends with 1
		/// for players who have made an in-app purchase and 0 for others, so a non-payer's value
		/// ends in _0.
		/// </summary>
		public void SendHolidayEventTimerTapEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Casts the remaining time to float and formats it with %f, then appends the payer flag;
		/// no level is included.
		/// </summary>
		public void SendHolidayEventCompletedEvent(double time_remain)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Sends the recipe, count, level and payer flag in one value.
		/// </summary>
		public void SendHolidayEventGoalCompletedEvent(string recipeName, int count)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Sends the level and payer flag for a player who did not take part.
		/// </summary>
		public void SendHolidayEventNotAttemptedEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Sends the XP and coins earned, then the level and payer flag.
		/// </summary>
		public void SendHolidayEventPartialCompletedEvent(int xp, int coins)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Holiday_Event_Feature", new object[]
			{
				"Partial_Event_Completed",
				Neuron.CUtilities.CStringWithFormat("%d_%d_level_%03d_%d", new object[]
				{
					xp,
					coins,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// The chefs challenge (daily calendar) uses the same stage keys and payer flag as the
		/// holiday events, under its own event name.
		/// </summary>
		public void SendDailyCalendarEventTimerTapEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarEventCompletedEvent(double time_remain)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Unlike the holiday version, this one pads the count to three digits.
		/// </summary>
		public void SendDailyCalendarEventGoalCompletedEvent(string recipeName, int count)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%03d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendDailyCalendarEventNotAttemptedEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Inserts the challenge day number from SCDailyCalendarEventManager between the level and
		/// the payer flag.
		/// </summary>
		public void SendDailyCalendarDailyGoalsCompletedEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int dailyCalendarDayNumber = SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Daily_Goals_Completed",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d_%d", new object[]
				{
					currentLevelNumber,
					dailyCalendarDayNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Reports the collection with the level and payer flag.
		/// </summary>
		public void SendDailyCalendarDecorOrKeyCollectedEvent(int day)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"Decor_Or_Key_Collected",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Reports a share with the level and payer flag.
		/// </summary>
		public void SendDailyCalendarFBShareEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Chefs_Challenge_Event_Feature", new object[]
			{
				"FB_Share",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// The Valentine event mirrors the holiday event methods stage for stage, under
		/// Valentine_Event_Feature.
		/// </summary>
		public void SendValentineEventTimerTapEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendValentineEventCompletedEvent(double time_remain)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendValentineEventGoalCompletedEvent(string recipeName, int count)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendValentineEventNotAttemptedEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendValentineEventPartialCompletedEvent(int xp, int coins)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Valentine_Event_Feature", new object[]
			{
				"Partial_Event_Completed",
				Neuron.CUtilities.CStringWithFormat("%d_%d_level_%03d_%d", new object[]
				{
					xp,
					coins,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// The daily challenge mirrors the holiday event methods stage for stage, under
		/// Daily_Challenge_Feature.
		/// </summary>
		public void SendDailyChallengeTimerTapEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Timer_Taps",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendDailyChallengeCompletedEvent(double time_remain)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Completed",
				Neuron.CUtilities.CStringWithFormat("%f_%d", new object[]
				{
					(float)time_remain,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendDailyChallengeGoalCompletedEvent(string recipeName, int count)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Goal_Completed",
				Neuron.CUtilities.CStringWithFormat("%s_%d_level_%03d_%d", new object[]
				{
					recipeName,
					count,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendDailyChallengeNotAttemptedEvent()
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("level_%03d_%d", new object[]
				{
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendDailyChallengePartialCompletedEvent(int xp, int coins)
		{
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			SingularSDK.Event("Daily_Challenge_Feature", new object[]
			{
				"Partial_Event_Completed",
				Neuron.CUtilities.CStringWithFormat("%d_%d_level_%03d_%d", new object[]
				{
					xp,
					coins,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Pack types 1 to 6 name the booster shown, using the same labels as
		/// SendBoosterPackPurchaseEvent; other types send nothing.
		/// </summary>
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
		/// Currency type 1 sends the level and product ID; type 2 also appends inAmount. An unknown
		/// pack type leaves boosterName null and nothing is sent; unknown currency types also send
		/// nothing.
		/// </summary>
		public void SendBoosterPackPurchaseEvent(int packType, int currencyType, string productId, int inAmount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string boosterName = null;
			switch (packType)
			{
			case 1:
				boosterName = "Infinite_Goodies";
				break;
			case 2:
				boosterName = "Cooking_Time";
				break;
			case 3:
				boosterName = "Order_Coins";
				break;
			case 4:
				boosterName = "Order_XP";
				break;
			case 5:
				boosterName = "Plant_Growth";
				break;
			case 6:
				boosterName = "Extra_Crops";
				break;
			}
			if (boosterName != null)
			{
				switch (currencyType)
				{
				case 1:
					SingularSDK.Event("Booster_Packs_Purchase", new object[]
					{
						boosterName,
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
						boosterName,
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
		/// <summary>
		/// Types 1 to 3 each send their label with the level; the last event is recorded for any
		/// type.
		/// </summary>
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
		/// <summary>
		/// Sends the achievement name with the padded level passed in, after recording the last
		/// event.
		/// </summary>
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
		/// Chooses the rate label first; an unknown type leaves it null, and nothing is sent even
		/// for a known adType. adType 1 to 3 then selects the network label.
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
		/// <summary>
		/// adType 1 to 3 selects the network label, sent with the padded level passed in; other
		/// types send nothing.
		/// </summary>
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
		/// <summary>
		/// Combines recipe, slot and servings into one value, e.g. slot 2 with 3 servings gives
		/// &lt;recipe&gt;_Slot2_x3.
		/// </summary>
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
		/// <summary>
		/// Joins the appliance name and slot number with _SLNO_ and pairs the result with the
		/// level.
		/// </summary>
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
		/// <summary>
		/// Slot 1 reports Barrel2 and slot 2 reports Crate2; other slots send nothing.
		/// </summary>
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
		/// <summary>
		/// Sends the name of what was filled with the padded level.
		/// </summary>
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
		/// <summary>
		/// Uses the same coin ladder as the balance buckets, e.g. 3200 coins earned give
		/// "3001_4000".
		/// </summary>
		public void SendNewWineCounter_CoinsEarned(int coinsEarned)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string coinsEarnedRange = string.Empty;
			if (coinsEarned <= 5)
			{
				coinsEarnedRange = "0_5";
			}
			else if (coinsEarned <= 10)
			{
				coinsEarnedRange = "6_10";
			}
			else if (coinsEarned <= 20)
			{
				coinsEarnedRange = "11_20";
			}
			else if (coinsEarned <= 50)
			{
				coinsEarnedRange = "21_50";
			}
			else if (coinsEarned <= 100)
			{
				coinsEarnedRange = "51_100";
			}
			else if (coinsEarned <= 200)
			{
				coinsEarnedRange = "101_200";
			}
			else if (coinsEarned <= 500)
			{
				coinsEarnedRange = "201_500";
			}
			else if (coinsEarned <= 1000)
			{
				coinsEarnedRange = "501_1000";
			}
			else if (coinsEarned <= 2000)
			{
				coinsEarnedRange = "1001_2000";
			}
			else if (coinsEarned <= 3000)
			{
				coinsEarnedRange = "2001_3000";
			}
			else if (coinsEarned <= 4000)
			{
				coinsEarnedRange = "3001_4000";
			}
			else if (coinsEarned <= 5000)
			{
				coinsEarnedRange = "4001_5000";
			}
			else if (coinsEarned <= 7500)
			{
				coinsEarnedRange = "5001_7500";
			}
			else if (coinsEarned <= 10000)
			{
				coinsEarnedRange = "7501_10000";
			}
			else if (coinsEarned <= 15000)
			{
				coinsEarnedRange = "10001_15000";
			}
			else if (coinsEarned <= 20000)
			{
				coinsEarnedRange = "15001_20000";
			}
			else if (coinsEarned <= 25000)
			{
				coinsEarnedRange = "20001_25000";
			}
			else if (coinsEarned <= 30000)
			{
				coinsEarnedRange = "25001_30000";
			}
			else if (coinsEarned <= 40000)
			{
				coinsEarnedRange = "30001_40000";
			}
			else if (coinsEarned <= 50000)
			{
				coinsEarnedRange = "40001_50000";
			}
			else if (coinsEarned <= 75000)
			{
				coinsEarnedRange = "50001_75000";
			}
			else if (coinsEarned <= 100000)
			{
				coinsEarnedRange = "75001_100000";
			}
			else
			{
				coinsEarnedRange = "Greater_than_100000";
			}
			SCUserDetailsManager.Instance.SetLastEventTriggered("N_Wine_Counter_CoinsEarned");
			SingularSDK.Event("N_Wine_Counter_CoinsEarned", new object[]
			{
				coinsEarnedRange,
				Neuron.CUtilities.CStringWithFormat("level_%03d", new object[]
				{
					currentLevelNumber
				})
			});
		}
		/// <summary>
		/// Maps an attribute type to a fixed Fun_Nuggets key. Types 1 to 8 are purchase categories
		/// under Virtual_Item_Purchased; 9 and 11 carry the customer and dish counts as text; the
		/// rest send the literal "Value". Unknown types send nothing, and within this class only
		/// SendLevelvsDishesEvent passes a nonzero count.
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
		/// These wrappers route amounts to counted Localytics events by ID: coin sinks 6, chef hat
		/// sinks 16, chef hat sources 17, coin sources 7, cash sinks 8, cash sources 9, goodie
		/// sinks 10, ad interactions 12, referrals 13, game referral rewards 14 and deep links 15.
		/// The location or type becomes the attribute ID and the amount its value.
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
		/// Zero or negative goodie amounts are dropped before they reach the counter.
		/// </summary>
		public void SendGoodieSinksByLevel(int location, int goodies)
		{
			if (goodies > 0)
			{
				this.SendLocalyticsEventWithAttribute(10, location, goodies);
			}
		}
		/// <summary>
		/// Only positive counts reach the ad interactions counter.
		/// </summary>
		public void SendAdInteractionsEvent(int type, int count)
		{
			if (count > 0)
			{
				this.SendLocalyticsEventWithAttribute(12, type, count);
			}
		}
		/// <summary>
		/// SegTar social activity is tracked even when the count is not positive.
		/// </summary>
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
		/// Requires a non-empty channel and a positive count. The Localytics tag uses the fixed
		/// name Game_Referral with the channel as attribute name, and the Singular event is sent
		/// whether or not event 14 may log.
		/// </summary>
		public void SendGameReferralInstallEvent(string channel, int count)
		{
			if (!string.IsNullOrEmpty(channel) && count > 0)
			{
				SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(14);
				if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
				{
					Dictionary<string, string> attributes = new Dictionary<string, string>();
					attributes.Add(channel, count.ToString());
					this.SendLocalyticsEvent("Game_Referral", attributes);
				}
				SingularSDK.Event("Game_Referral", new object[]
				{
					channel,
					count
				});
			}
		}
		/// <summary>
		/// Seeds the level dimension with level 1 only when its PlayerPrefs key has never been
		/// written; after that, SetLevelCustomDimension keeps it current.
		/// </summary>
		public void CheckAndSetInitialLevelCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_level"))
			{
				this.SetLevelCustomDimension(1);
			}
		}
		/// <summary>
		/// Stores the level label in PlayerPrefs, so the check above finds it on later launches,
		/// and sets Localytics custom dimension 0.
		/// </summary>
		public void SetLevelCustomDimension(int level)
		{
			string dimensionValue = Neuron.CUtilities.CStringWithFormat("Level_%03d", new object[]
			{
				level
			});
			string previousValue = PlayerPrefs.GetString("localytics_dimension_level", string.Empty);
			PlayerPrefs.SetString("localytics_dimension_level", dimensionValue);
			Prime31.Localytics.setCustomDimension(0, dimensionValue.ToString());
		}
		/// <summary>
		/// Puts the config ID into dimension 1 as a three-digit label and stores it in PlayerPrefs.
		/// </summary>
		public void SetGameConfigCustomDimension(int configID)
		{
			string dimensionValue = Neuron.CUtilities.CStringWithFormat("Config_%03d", new object[]
			{
				configID
			});
			string previousValue = PlayerPrefs.GetString("localytics_dimension_config", string.Empty);
			PlayerPrefs.SetString("localytics_dimension_config", dimensionValue);
			Prime31.Localytics.setCustomDimension(1, dimensionValue.ToString());
		}
		/// <summary>
		/// Seeds the IAP dimension as Non-Payers the first time, when no key is stored.
		/// </summary>
		public void CheckAndSetInitialIAPCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_iap"))
			{
				this.SetIAPCustomDimension(false);
			}
		}
		/// <summary>
		/// Dimension 2 holds Payers or Non-Payers, also stored under its PlayerPrefs key.
		/// </summary>
		public void SetIAPCustomDimension(bool hasPurchased)
		{
			string dimensionValue = (!hasPurchased) ? "Non-Payers" : "Payers";
			string previousValue = PlayerPrefs.GetString("localytics_dimension_iap", string.Empty);
			PlayerPrefs.SetString("localytics_dimension_iap", dimensionValue);


			Prime31.Localytics.setCustomDimension(2, dimensionValue.ToString());
		}
		/// <summary>
		/// Seeds the pack dimension with No_Purchase until a pack is recorded.
		/// </summary>
		public void CheckAndSetInitialIAPPackCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_iap_pack"))
			{
				this.SetIAPPackCustomDimension("No_Purchase");
			}
		}
		/// <summary>
		/// The platform dimension (slot 6) is pushed only while its PlayerPrefs marker is absent.
		/// The stored int is just a marker; the pushed value is the fixed Google Play label.
		/// </summary>
		public void CheckAndSetPlatformCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_platform"))
			{
				string dimensionValue = "Google Play";
				PlayerPrefs.SetInt("localytics_dimension_platform", 1);
				Prime31.Localytics.setCustomDimension(6, dimensionValue.ToString());
			}
		}
		/// <summary>
		/// Dimension 3 holds the pack most recently passed in.
		/// </summary>
		public void SetIAPPackCustomDimension(string inPack)
		{
			string dimensionValue = inPack;
			PlayerPrefs.SetString("localytics_dimension_iap_pack", dimensionValue);


			Prime31.Localytics.setCustomDimension(3, dimensionValue.ToString());
		}
		/// <summary>
		/// Seeds payer status from the player's total in-app spend while no payer-status key is
		/// stored.
		/// </summary>
		public void CheckAndSetInitialPayerStatusCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_payer_status"))
			{
				this.SetPayerStatusCustomDimension(SCUserDetailsManager.Instance.GetTotalCostOfAllInApp());
			}
		}
		/// <summary>
		/// Assigns tiers by total in-app spend with inclusive upper bounds: 0 or less is
		/// Non_Payers, up to 3 Minnow, up to 10 Dolphin, up to 300 Whale, above that Super_Whale. A
		/// Whale also gets a sub-tier in dimension 5, e.g. 25 gives Whale and Whale_20to50, while
		/// 2.5 gives Minnow and leaves dimension 5 untouched.
		/// </summary>
		public void SetPayerStatusCustomDimension(float inTotalIAPCost)
		{
			string dimensionValue = null;
			if (inTotalIAPCost <= 0f)
			{
				dimensionValue = "Non_Payers";
			}
			else if (inTotalIAPCost <= 3f)
			{
				dimensionValue = "Minnow";
			}
			else if (inTotalIAPCost <= 10f)
			{
				dimensionValue = "Dolphin";
			}
			else if (inTotalIAPCost <= 300f)
			{
				dimensionValue = "Whale";
				this.SetWhalePayerStatusCustomDimension(inTotalIAPCost);
			}
			else
			{
				dimensionValue = "Super_Whale";
			}
			if (dimensionValue != null)
			{


				Prime31.Localytics.setCustomDimension(4, dimensionValue.ToString());
			}
		}
		/// <summary>
		/// Ignores empty or null values. SetDailyChallengeCustomDimension and
		/// SetVIPLevelCustomDimension also write slot 7, so whichever of these runs last decides
		/// what slot 7 holds.
		/// </summary>
		public void SetRobinhoodConfigOverrideCustomDimension(string inValue)
		{
			if (!string.IsNullOrEmpty(inValue))
			{


				Prime31.Localytics.setCustomDimension(7, inValue);
			}
		}
		/// <summary>
		/// Called from the Whale tier, so the input lies above 10 and at most 300; e.g. 15 gives
		/// Whale_10to20 and 250 gives Whale_200to300.
		/// </summary>
		public void SetWhalePayerStatusCustomDimension(float inTotalIAPCost)
		{
			string dimensionValue = null;
			if (inTotalIAPCost <= 20f)
			{
				dimensionValue = "Whale_10to20";
			}
			else if (inTotalIAPCost <= 50f)
			{
				dimensionValue = "Whale_20to50";
			}
			else if (inTotalIAPCost <= 100f)
			{
				dimensionValue = "Whale_50to100";
			}
			else if (inTotalIAPCost <= 200f)
			{
				dimensionValue = "Whale_100to200";
			}
			else
			{
				dimensionValue = "Whale_200to300";
			}
			if (dimensionValue != null)
			{


				Prime31.Localytics.setCustomDimension(5, dimensionValue.ToString());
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
		/// <summary>
		/// Writes Filled_First_Dish or No both to its own PlayerPrefs key and to slot 7.
		/// </summary>
		public void SetDailyChallengeCustomDimension(bool hasFilledFirstDish)
		{
			string dimensionValue = (!hasFilledFirstDish) ? "No" : "Filled_First_Dish";
			PlayerPrefs.SetString("localytics_dimension_daily_challenge", dimensionValue);


			Prime31.Localytics.setCustomDimension(7, dimensionValue.ToString());
		}
		/// <summary>
		/// Seeds the daily calendar dimension with No on first run.
		/// </summary>
		public void CheckAndSetInitialDailyCalendarCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_chf_chlng"))
			{
				this.SetDailyCalendarCustomDimension(false);
			}
		}
		/// <summary>
		/// Slot 8 is shared with SetDailyCalendarEventCompletedCustomDimension; each keeps its own
		/// PlayerPrefs key, but the later call sets the slot.
		/// </summary>
		public void SetDailyCalendarCustomDimension(bool hasFilledFirstDish)
		{
			string dimensionValue = (!hasFilledFirstDish) ? "No" : "Filled_First_Dish";
			PlayerPrefs.SetString("localytics_dimension_chf_chlng", dimensionValue);


			Prime31.Localytics.setCustomDimension(8, dimensionValue.ToString());
		}
		public void CheckAndSetInitialDailyCalendarEventCompletedCustomDimension()
		{
			if (!PlayerPrefs.HasKey("localytics_dimension_chf_chlng_compltd"))
			{
				this.SetDailyCalendarEventCompletedCustomDimension(false);
			}
		}
		/// <summary>
		/// Writes Has_Completed_Event or No to its own key and to slot 8.
		/// </summary>
		public void SetDailyCalendarEventCompletedCustomDimension(bool hasCompletedEvent)
		{
			string dimensionValue = (!hasCompletedEvent) ? "No" : "Has_Completed_Event";
			PlayerPrefs.SetString("localytics_dimension_chf_chlng_compltd", dimensionValue);


			Prime31.Localytics.setCustomDimension(8, dimensionValue.ToString());
		}
		/// <summary>
		/// Each of the four community event setters stores a fixed label under its own PlayerPrefs
		/// key and overwrites slot 9, so slot 9 shows the stage set most recently.
		/// </summary>
		public void SetCommunityEventContributedFirstItemCustomDimension()
		{
			string dimensionValue = "Cont_First_Item";
			PlayerPrefs.SetString("com_evnt_cont_fist_itm", dimensionValue);


			Prime31.Localytics.setCustomDimension(9, dimensionValue.ToString());
		}
		public void SetCommunityEventEligibleForGlobalEventCustomDimension()
		{
			string dimensionValue = "Elig_Glob_Evnt";
			PlayerPrefs.SetString("com_evnt_elig_glob_evnt", dimensionValue);


			Prime31.Localytics.setCustomDimension(9, dimensionValue.ToString());
		}
		public void SetCommunityEventGlobalCompletedCustomDimension()
		{
			string dimensionValue = "Evnt_Completed";
			PlayerPrefs.SetString("com_evnt_glob_comp", dimensionValue);


			Prime31.Localytics.setCustomDimension(9, dimensionValue.ToString());
		}
		public void SetCommunityEventPersonalGoalNotCompletedCustomDimension()
		{
			string dimensionValue = "Pers_Goal_Not_Comp";
			PlayerPrefs.SetString("com_evnt_per_goal_nt_comp", dimensionValue);


			Prime31.Localytics.setCustomDimension(9, dimensionValue.ToString());
		}
		/// <summary>
		/// Puts the VIP level as VIP_Level_N into slot 7, which other setters share.
		/// </summary>
		public void SetVIPLevelCustomDimension(int inLevel)
		{
			string dimensionValue = "VIP_Level_" + inLevel.ToString();


			Prime31.Localytics.setCustomDimension(7, dimensionValue.ToString());
		}
		/// <summary>
		/// Reports a tap on the five-star dialog under Miscellaneous with the padded level.
		/// </summary>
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
		/// <summary>
		/// Source types 1 to 7 name where the chef hats came from. chefHatType 1 prefixes the value
		/// with S_ and type 2 with P_, followed by the padded level and the amount. Other source or
		/// hat types send nothing.
		/// </summary>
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
		/// Sink types 1 and 4 send the amount with an _S or _P suffix chosen by hat type. Type 2
		/// uses decorName as the key and sends only the level with the suffix. Type 3 sends
		/// servingsCount for speedy service, whatever the hat type.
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
		/// sourceInputType 1 means the spin was paid in cash and 2 in chef hats; reward types 1 to
		/// 7 label what was won, with the amount appended. Unknown combinations send nothing.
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
		/// <summary>
		/// Type 1 reports a third waiter and type 2 speedy service with the serving count; the
		/// level is not padded here.
		/// </summary>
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
		/// <summary>
		/// Status 1 reports a started party and 2 a completed one, each with the padded level.
		/// </summary>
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
		/// <summary>
		/// The value's order is party rating, extra dishes, happiness, level, which differs from
		/// the parameter order.
		/// </summary>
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
		/// <summary>
		/// Sends the remaining time as a raw int under Early_Bird.
		/// </summary>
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
		/// <summary>
		/// Reports construction with the padded level.
		/// </summary>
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
		/// <summary>
		/// Types 1 to 3 send Miscellaneous/OutofCurrency with the currency name. With SegTar
		/// enabled, they also send a typed event whose numeric value is the required amount.
		/// </summary>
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
		/// <summary>
		/// Asks SegTar for churn details only when SegTar events are enabled.
		/// </summary>
		public void SendGetChurnDetails()
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GetChurnDetails();
			}
		}
		/// <summary>
		/// Signals launch completion to SegTar, gated by the same switch.
		/// </summary>
		public void SendGameLaunchedEvent()
		{
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{

				SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GameLaunchComplete();
			}
		}
		/// <summary>
		/// Skips zero counts; the count becomes the numeric value.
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
		/// <summary>
		/// The SegTar event carries only the pack name, as its text value.
		/// </summary>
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
		/// <summary>
		/// Uses the tutorial name itself as the SegTar event name.
		/// </summary>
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
		/// Marks the event with the one-time event type and a numeric value of 1.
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
		/// <summary>
		/// Sends any name as a SegTar event with numeric value 1.
		/// </summary>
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

		/// <summary>
		/// Builds the value by string concatenation, so the remaining time uses double's default
		/// ToString under the current culture; e.g. ID 3 with 12.5 gives "3_12.5" where the decimal
		/// separator is a dot.
		/// </summary>
		public void SendCommunityEventCompleted(int inId, double inRemainingTime)
		{
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Completed",
				string.Empty + inId + "_" + inRemainingTime
			});
		}
		/// <summary>
		/// Community truck events join the ID, padded level, count and payer flag; here the count
		/// is padded to four digits.
		/// </summary>
		public void SendCommunityEventPersonalGoal(int inId, int inCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Personal_Goal",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%04d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendCommunityEventPersonalContribution(int inId, int inCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Personal_Contribution",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%04d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// The three reward tiers pad the count to three, four and five digits respectively, and
		/// add the day number as two digits.
		/// </summary>
		public void SendCommunityEventAcheivedReward1(int inId, int inCount, int inDay)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Reward_1",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%03d_%02d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					inDay,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendCommunityEventAcheivedReward2(int inId, int inCount, int inDay)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Reward_2",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%04d_%02d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					inDay,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		public void SendCommunityEventAcheivedReward3(int inId, int inCount, int inDay)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Reward_3",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%05d_%02d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					inDay,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Sends the ID, level and payer flag for a player who did not take part.
		/// </summary>
		public void SendCommunityEventNotAttempted(int inId)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Not_Attempted",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Pads the global contribution count to three digits.
		/// </summary>
		public void SendCommunityEventGlobalContribution(int inId, int inCount)
		{
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			bool hasMadeInApp = SCUserDetailsManager.Instance.HasMadeInApp();
			SingularSDK.Event("Community_Truck_Event", new object[]
			{
				"Global_Contribution",
				Neuron.CUtilities.CStringWithFormat("%d_Level_%03d_%03d_%d", new object[]
				{
					inId,
					currentLevelNumber,
					inCount,
					hasMadeInApp ? 1 : 0
				})
			});
		}
		/// <summary>
		/// Status 1 reports the FTUE video started and 2 completed; other values send nothing.
		/// </summary>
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
		/// <summary>
		/// Sends the catering name and a value combining the level with the XP and coin bonuses
		/// padded to five digits, e.g. level 12, 300 XP and 45 coins give 012_XB_00300_CB_00045.
		/// </summary>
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
		/// <summary>
		/// Pads the extend count to two digits after the level.
		/// </summary>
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
		/// <summary>
		/// Records the last event, then sends the cancelled catering name with the level.
		/// </summary>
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
		/// <summary>
		/// Sends the completion, then the Catering_Order_completed fun nugget (type 21).
		/// </summary>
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
		/// <summary>
		/// Joins the dish name and quantity, after the padded level.
		/// </summary>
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
		/// <summary>
		/// Several chefs-store methods record the same ChefsStore_Info last event, so the purchase
		/// snapshot cannot tell them apart.
		/// </summary>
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
		/// <summary>
		/// Packs the item's quantity, price and unpadded level into one value; the clear-slot and
		/// food-truck events below use the same layout.
		/// </summary>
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
		/// <summary>
		/// Entity type 4 counts as a vegetable sale (fun nugget 14) and type 7 as a dish sale (13);
		/// other types add no fun nugget.
		/// </summary>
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

			if (entityType == 4)
			{
				SendFunNuggetsEvent(14, 0, 0);
			}
			else if (entityType == 7)
			{
				SendFunNuggetsEvent(13, 0, 0);
			}
		}
		/// <summary>
		/// Same as the full-price version, under FoodTruck_Items_Bought_Discount.
		/// </summary>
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
		/// <summary>
		/// Sends the cash spent as a raw int after the padded level.
		/// </summary>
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
		/// <summary>
		/// Shares its event name with the plain visit event; the value names the item, quantity and
		/// price instead of Visited.
		/// </summary>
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
		/// <summary>
		/// Reports the cash to Singular and adds it at location 31 of the cash-sinks counter;
		/// Instance is this same object.
		/// </summary>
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
			StarChef.SCEventManager.Instance.SendCashSinksByLevelEvent(31, cashRequired);
		}
		/// <summary>
		/// Adds the cash at location 32 of the cash-sinks counter.
		/// </summary>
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
		/// <summary>
		/// Sends the board name with the padded level after recording the last event.
		/// </summary>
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
		/// <summary>
		/// Video types 1 and 2 are terrain and store TV attempts, sent with the raw count; other
		/// types send nothing.
		/// </summary>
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
		/// <summary>
		/// The value is the game ID followed by _t and the duration, e.g. "G" and 42 give "G_t42".
		/// </summary>
		public void SendDownloadEvent(string inFileName, string inGameId, int inDuration)
		{
			SingularSDK.Event("Download_CDN", new object[]
			{
				inFileName,
				inGameId + "_t" + inDuration.ToString()
			});
		}
		/// <summary>
		/// Tags Localytics event 19 with Subscribed set to Yes or No when the event may log.
		/// </summary>
		public void SendAppleMusicCatalogPlaybackEvent(bool canPlay)
		{
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(19);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				string key = "Subscribed";
				string value = (!canPlay) ? "No" : "Yes";
				Dictionary<string, string> attributes = new Dictionary<string, string>();
				attributes.Add(key, value);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), attributes);
			}
		}
		/// <summary>
		/// Shares event 19 with the playback event above but uses the Daily_Recommendations key.
		/// </summary>
		public void SendDailyRecommendationsEvent(bool status)
		{
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(19);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				string key = "Daily_Recommendations";
				string value = (!status) ? "Disabled" : "Enabled";
				Dictionary<string, string> attributes = new Dictionary<string, string>();
				attributes.Add(key, value);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), attributes);
			}
		}
		/// <summary>
		/// Applies several attribute values to one counted Localytics event before a single send.
		/// When the event has an interval above 0, each value is added to the stored one; otherwise
		/// it replaces it. For example, stored {1: 4} with input {1: 2, 3: 1} gives {1: 6, 3: 1} in
		/// the first case and {1: 2, 3: 1} in the second. If SendLocalyticsEventWithID declines to
		/// send, the values stay stored and keep building up.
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
						userEventInfo.SetAttributeValue(current.Key, current.Value + userEventInfo.GetAttributeValue(current.Key));
					}
					else
					{
						userEventInfo.SetAttributeValue(current.Key, current.Value);
					}
				}

				this.SendLocalyticsEventWithID(eventID, false);
			}
		}
		/// <summary>
		/// Single-attribute form of the method above, e.g. SendCoinSinksByLevelEvent(5, 100) on
		/// interval event 6 turns a stored 40 at attribute 5 into 140.
		/// </summary>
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
		/// Flushes one counted event's stored attributes. Unless force is true, an event with a
		/// limit may be sent only that many times per interval. Events 4, 6–10, 16 and 17 also get
		/// one tag per attribute; event 3 formats values as Goal_N. All named attributes are then
		/// tagged together. After any send, the timestamp is updated, the count increases by one
		/// and the stored attributes are cleared. Returns whether anything was tagged.
		/// </summary>
		private bool SendLocalyticsEventWithID(int eventID, bool force)
		{
			bool result = false;
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(eventID);
			if (localyticsEventInfo != null && localyticsEventInfo.CanLog())
			{
				SCUserEventInfo userEventInfo = SCUserDetailsManager.Instance.GetUserEventInfo(localyticsEventInfo.GetID());
				// With no stored attributes nothing is pending, so no time lookup or send happens
				// and the result stays false.
				if (userEventInfo.GetAttributeValueInfos().Count > 0)
				{
					double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
					double nowLocalTime = SCUtilities.GetLocalTime(currentTime);
					double lastSendLocalTime = SCUtilities.GetLocalTime(userEventInfo.GetTimestamp());
					bool canSend = true;
					// A limit of 0 or less means unlimited sends.
					if (!force && localyticsEventInfo.GetLimit() > 0)
					{
						// With interval 1, limit 3 and the last send yesterday, the day difference
						// is 1, so the count resets to 0 and the send goes ahead. If the last send
						// was earlier today and the count is 3, the send is refused and the
						// attributes stay pending.
						if (localyticsEventInfo.GetInterval() > 0 && SCUtilities.GetDayDifference(lastSendLocalTime, nowLocalTime) >= localyticsEventInfo.GetInterval())
						{
							userEventInfo.SetCount(0);
						}
						if (userEventInfo.GetCount() >= localyticsEventInfo.GetLimit())
						{
							canSend = false;
						}
					}
					if (canSend)
					{
						int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						Dictionary<int, int> attributeValueInfos = userEventInfo.GetAttributeValueInfos();
						if (attributeValueInfos.Count > 0)
						{
							string eventName = localyticsEventInfo.GetName();
							Dictionary<string, string> attributes = new Dictionary<string, string>();
							foreach (KeyValuePair<int, int> current in attributeValueInfos)
							{
								int key = current.Key;
								int value = current.Value;
								string attributeName = localyticsEventInfo.GetAttributeName(key);
								object attributeValue = null;
								// For the per-attribute event IDs, each attribute gets its own
								// tag, e.g. event 8 attribute 11 with value 50 at level 20 tags
								// Type, Level (Level_020) and Amount "50"; event 4 uses Count
								// instead of Amount. The value is then also kept for the combined
								// tag. Attributes without a configured name are skipped in this
								// branch.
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
										Dictionary<string, string> singleAttributes = new Dictionary<string, string>();
										singleAttributes.Add("Type", attributeName);
										singleAttributes.Add("Level", Neuron.CUtilities.CStringWithFormat("Level_%03d", new object[]
										{
											currentLevelNumber
										}));
										if (eventID == 4)
										{
											singleAttributes.Add("Count", value.ToString());
										}
										else
										{
											singleAttributes.Add("Amount", value.ToString());
										}
                                      
										
										this.SendLocalyticsEvent(eventName, singleAttributes);
										attributeValue = value;
										result = true;
									}
									break;
								}
								// Star-up goal values are reported as Goal_ plus the number.
								case 3:
									attributeValue = Neuron.CUtilities.CStringWithFormat("Goal_%d", new object[]
									{
										value
									});
									break;
								default:
									attributeValue = value;
									break;
								}
								// Only attributes that have a configured name and a value reach
								// the combined tag. Two IDs configured with the same name would
								// make Dictionary.Add throw ArgumentException.
								if (attributeName != null && attributeName.Length > 0 && attributeValue != null)
								{
									attributes.Add(attributeName, attributeValue.ToString());
								}
							}
							if (eventName != null && attributes.Count > 0)
							{
                                
								this.SendLocalyticsEvent(eventName, attributes);
								result = true;
							}

							// The bookkeeping runs only after something was actually tagged, so a
							// refused or empty send leaves the count, timestamp and pending values
							// unchanged.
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
		/// Tags only when Localytics is enabled in the game variables config and both arguments are
		/// non-null; otherwise the call is dropped without notice.
		/// </summary>
		public void SendLocalyticsEvent(string eventName, Dictionary<string, string> attributes)
		{
			if (SCGameVariablesConfigManager.Instance().IsLocalyticsEnabled() && eventName != null && attributes != null)
			{
				Prime31.Localytics.tagEventWithAttributes(eventName, attributes);
			}
		}
		/// <summary>
		/// Customer-value variant: it also requires a non-empty name and a positive increase, which
		/// is passed on as a long.
		/// </summary>
		public void SendLocalyticsEvent(string eventName, Dictionary<string, string> attributes, int customerValueIncrease)
		{
			if (SCGameVariablesConfigManager.Instance().IsLocalyticsEnabled() && eventName != string.Empty && attributes != null && customerValueIncrease > 0)
			{
				Prime31.Localytics.tagEventWithAttributesAndCustomerValue(eventName, attributes, (long)customerValueIncrease);
			}
		}
		/// <summary>
		/// Tries every stored user event. The call sits before the ||, so later events are still
		/// attempted after one returns true. Returns true if at least one event was tagged.
		/// </summary>
		public bool SendAllPendingLocalyticsEvents(bool force)
		{
			bool anySent = false;
			Dictionary<int, SCUserEventInfo> userEventInfos = SCUserDetailsManager.Instance.GetUserEventInfos();
			foreach (KeyValuePair<int, SCUserEventInfo> current in userEventInfos)
			{
				// Skips null entries in the user event map.
				if (current.Value != null)
				{
					anySent = (this.SendLocalyticsEventWithID(current.Value.GetID(), force) || anySent);
				}
			}
			return anySent;
		}
		/// <summary>
		/// Sends SegTar a user snapshot of the current level and balances. VIP status and VIP level
		/// are added only above level 5; subscription status is added for every player.
		/// </summary>
		public void SendSegTarVirtualCurrencyData()
		{
			SegTar.STEUserEvent sTEUserEvent = new SegTar.STEUserEvent();
			uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			sTEUserEvent.details = StarChef.SCEventManager.Instance.GetLevelInfoDict(currentLevel);
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5u)
			{
				sTEUserEvent.details.Add("is_vip", SCVIPManager.Instance.IsVIPTimeActive());
				sTEUserEvent.details.Add("vip_level", SCUserDetailsManager.Instance.GetVIPLevel());
			}
			sTEUserEvent.details.Add("subscribed", SCTelraRaManager.Instance().IsActive());

			SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent(sTEUserEvent);
		}
		/// <summary>
		/// The keys are l, Cash, Coin and Goodies; the level is stored as a uint and the balances
		/// as ints in the object dictionary.
		/// </summary>
		public Dictionary<string, object> GetLevelInfoDict(uint currentLevel)
		{
			Dictionary<string, object> levelInfo = new Dictionary<string, object>();
			levelInfo.Add("l", currentLevel);
			int cashCount = SCUserDetailsManager.Instance.GetCashCount();
			levelInfo.Add("Cash", cashCount);
			int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
			levelInfo.Add("Coin", coinsCount);
			int goodiesCount = SCUserDetailsManager.Instance.GetGoodiesCount();
			levelInfo.Add("Goodies", goodiesCount);
			return levelInfo;
		}
		/// <summary>
		/// Wraps the messages under a logs key and posts them as an SCM_EVENT_LOGS request with no
		/// callbacks.
		/// </summary>
		public void SendServerEvent(List<string> msgs)
		{
			Dictionary<string, object> requestData = new Dictionary<string, object>();
			requestData.Add("logs", msgs);
			SCNetworkInterface.Instance().PostRequest(requestData, SC_MESSAGE_TYPE.SCM_EVENT_LOGS, null, null, null, null, true);
		}
		/// <summary>
		/// Builds the event name directly from the level string, e.g. "3" gives Day1Level3Complete.
		/// </summary>
		public void SendDay1LevelCompleteEvents(string levelNo)
		{
			SingularSDK.Event("Day1Level" + levelNo + "Complete");
		}
		/// <summary>
		/// Attribute IDs 1 to 5 pick the attribute tagged on subscription event 18. ID 1 sends the
		/// count as text and the others send packId. An unknown ID or a null packId leaves a null
		/// value, and nothing is sent.
		/// </summary>
		public void SendTelraRaEventWithPackId(int attritudeId, int count = 0, string packId = null)
		{
			string attributeName = null;
			string attributeValue = null;
			switch (attritudeId)
			{
			case 1:
				attributeName = "Luxury_Activate";
				attributeValue = count.ToString();
				break;
			case 2:
				attributeName = "Free_Trial_Details";
				attributeValue = packId;
				break;
			case 3:
				attributeName = "Start_Trial";
				attributeValue = packId;
				break;
			case 4:
				attributeName = "Agree_Terms_And_Conditions";
				attributeValue = packId;
				break;
			case 5:
				attributeName = "PIL_Purchase_Success";
				attributeValue = packId;
				break;
			}
			SCEventInfo localyticsEventInfo = SCEventConfigManager.Instance.GetLocalyticsEventInfo(18);
			if (localyticsEventInfo != null && attributeName != null && attributeValue != null && localyticsEventInfo.CanLog())
			{
				Dictionary<string, string> attributes = new Dictionary<string, string>();
				attributes.Add(attributeName, attributeValue);
				this.SendLocalyticsEvent(localyticsEventInfo.GetName(), attributes);
			}
		}
		/// <summary>
		/// Product-ID form of the subscription report. It looks up the pack through
		/// SCTelraRaConfigManager, parses the pack's cost string into a double with
		/// SCUtilities.GetDoubleValueFromCurrency, and reports a SegTar subscription purchase. An
		/// unknown product or disabled SegTar events send nothing.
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
