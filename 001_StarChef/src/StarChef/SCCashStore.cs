/*
 * Holds purchasable cash pack definitions parsed from JSON and serves them through one shared
 * manager. SCCashStoreConfigManager.InitFromJSON empties its list, then builds one SCCashStore for
 * each dictionary under "cash_packs", and each pack fills itself from its own entry. Lookups by
 * product ID and the ID list then read that list in load order. A pack may also carry a per-level
 * table, which GetCashCount(uint) uses to pick the cash amount for a player level.
 */
using System;
using System.Collections.Generic;

namespace StarChef {
	// Cash entity
	public class SCCashStore {
		//POD
		protected string mCashStoreID;
		protected int mCashCount;
		protected float mCashCost;
		protected string mCashBoxName;
		protected string mCashPackImage;
		protected int mCashPackDiscount;
		protected int mVIPPoints;

		/// <summary>
		/// Per-level cash table in JSON order. InitFromJSON appends to it and never clears it, so
		/// calling InitFromJSON twice on the same object adds the rows again.
		/// </summary>
		protected List<SCCashLvlMap> mCashLvlMapInfo;

		public SCCashStore() {
			mCashStoreID = string.Empty;
			mCashCount = 0;
			mCashCost = 0f;
			mCashBoxName = string.Empty;
			mCashPackImage = string.Empty;
			mCashPackDiscount = 0;
			mVIPPoints = 0;
			mCashLvlMapInfo = new List<SCCashLvlMap>();
		}

		public string GetCashStoreID() {
			return mCashStoreID;
		}

		public int GetCashCount() {
			return mCashCount;
		}

		// Get cash with level bonus
		public int GetCashCount(UInt32 inLvl) {
			// Starts from the base count and takes the cash of the last row whose level is at or
			// below inLvl, stopping at the first higher level, so rows must be in ascending level
			// order. Example: base 100 with rows (1,120), (5,150), (10,200) gives 150 at level 7
			// and 100 at level 0.
			var cash = mCashCount;

			for (int i = 0; i < mCashLvlMapInfo.Count; i++) {
				var cashMap = mCashLvlMapInfo[i];

				if (cashMap.mLevel <= inLvl) {
					cash = cashMap.mCashCnt;
				} else {
					break;
				}
			}

			return cash;
		}
		
		public float GetCashCost() {
			return mCashCost;
		}

		public string GetCashBoxName() {
			return mCashBoxName;
		}

		public string GetCashPackImage() {
			return mCashPackImage;
		}

		public int GetCashPackDiscount() {
			return mCashPackDiscount;
		}

		public int GetVIPPoints() {
			return mVIPPoints;
		}

		/// <summary>
		/// Only keys that are present overwrite fields, and missing keys keep the constructor
		/// defaults. Numbers go through Convert, so a boxed int, long or double from the parser is
		/// accepted.
		/// </summary>
		public void InitFromJSON(Dictionary<string, System.Object> inJsonValue) {
			if (inJsonValue == null) {
				return;
			}

			if (inJsonValue.ContainsKey("product_id")) {
				mCashStoreID = inJsonValue["product_id"] as string;
			}
			if (inJsonValue.ContainsKey("name")) {
				mCashBoxName = inJsonValue["name"] as string;
			}
			if (inJsonValue.ContainsKey("count")) {
				mCashCount = Convert.ToInt32(inJsonValue["count"]);
			}
			if (inJsonValue.ContainsKey("price")) {
				mCashCost = (float)Convert.ToDouble(inJsonValue["price"]);
			}
			if (inJsonValue.ContainsKey("disc")) {
				mCashPackDiscount = Convert.ToInt32(inJsonValue["disc"]);
			}
			if (inJsonValue.ContainsKey("img")) {
				mCashPackImage = inJsonValue["img"] as string;
			}
			if (inJsonValue.ContainsKey("vip_pts")) {
				mVIPPoints = Convert.ToInt32(inJsonValue["vip_pts"]);
			}
			if (inJsonValue.ContainsKey("cash_per_lvl")) {
				var cashPerLvlJsonList = inJsonValue["cash_per_lvl"] as List<System.Object>;

				for (int i = 0; i < cashPerLvlJsonList.Count; i++) {
					Dictionary<string, System.Object> cashPerLvlEntry = cashPerLvlJsonList[i] as Dictionary<string, System.Object>;
					// A row starts at level 0 and 0 cash, so a row without "lvl" matches every
					// level in GetCashCount.
					var cashMap = new SCCashLvlMap {
						mLevel = 0,
						mCashCnt = 0
					};

					if (cashPerLvlEntry.ContainsKey("lvl")) {
						cashMap.mLevel = Convert.ToInt32(cashPerLvlEntry["lvl"]);
					}
					if (cashPerLvlEntry.ContainsKey("cash_cnt")) {
						cashMap.mCashCnt = Convert.ToInt32(cashPerLvlEntry["cash_cnt"]);
					}

					mCashLvlMapInfo.Add(cashMap);
				}
			}
		}
	}

	// Cash Store configuration
	public class SCCashStoreConfigManager {
		protected List<SCCashStore> mCashStoreList;

		public SCCashStoreConfigManager() {
			mCashStoreList = new List<SCCashStore>();
		}
		
		~SCCashStoreConfigManager() {
			mCashStoreList.Clear ();
			mCashStoreList.TrimExcess ();
		}
		
		/// <summary>
		/// Created once at type initialisation, so every caller shares the same pack list.
		/// </summary>
		private static readonly SCCashStoreConfigManager instance = new SCCashStoreConfigManager();
		public static SCCashStoreConfigManager Instance {
			get { return instance; }
		}
		private void DeleteInstance() {
			mCashStoreList.Clear();
		}

		/// <summary>
		/// Clears before the null check, so passing null leaves the store empty. Entries that are
		/// not dictionaries are skipped without error.
		/// </summary>
		public void InitFromJSON(Dictionary<string, System.Object> inJsonValue) {
			// Clean up previous cash
			DeleteInstance ();

			if (inJsonValue == null) {
				return;
			}

			if (inJsonValue.ContainsKey("cash_packs")) {
				var cashPackJsonList = inJsonValue["cash_packs"] as List<System.Object>;
				if (cashPackJsonList != null) {
					for (int i = 0; i < cashPackJsonList.Count; i++) {
						Dictionary<string, System.Object> cashPackEntry = cashPackJsonList[i] as Dictionary<string, System.Object>;

						if (cashPackEntry != null) {
							SCCashStore cashPack = new SCCashStore ();
							cashPack.InitFromJSON (cashPackEntry);
							mCashStoreList.Add (cashPack);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the stored pack object itself for the first exact ID match, or null when nothing
		/// matches.
		/// </summary>
		public SCCashStore GetCashStoreDetailsForID(string inID) {
			SCCashStore cash = null;
			for (int i = 0; i < mCashStoreList.Count; i++) {
				if (mCashStoreList[i].GetCashStoreID() == inID) {
					cash = new SCCashStore();
					cash = mCashStoreList[i];
					break;
				}
			}
			return cash;
		}

		/// <summary>
		/// Returns IDs in load order, duplicates included. The list is empty until InitFromJSON has
		/// loaded packs.
		/// </summary>
		public List<string> GetAvailablePackIds() {
			List<string> packIds = new List<string> ();
			for (int i = 0; i < mCashStoreList.Count; ++i ) {
				packIds.Add( mCashStoreList [i].GetCashStoreID () );
			}

			return packIds;
		}
	}
}
