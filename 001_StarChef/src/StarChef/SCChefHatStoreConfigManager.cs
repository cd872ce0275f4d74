/*
 * Defines chef hat store packs parsed from JSON and a shared manager that holds them.
 * SCChefHatStoreConfigManager.InitFromJSON empties its list, then builds one SCChefHatStore for
 * each dictionary under "trade_packs". Each pack reads its product ID, name, count, price,
 * discount and image from its own entry. Lookups by product ID and the pack ID list then read that
 * list in load order.
 */
using System;
using System.Collections.Generic;

namespace StarChef {
	// Chef Hats Store entity
	public class SCChefHatStore {
		//POD
		protected string mChefHatStoreID;
		protected uint mChefHatCount;
		protected float mChefHatCost;
		protected string mChefHatBoxName;
		protected uint mChefHatDiscountPercent;
		protected string mChefHatPackImage;
		
		public SCChefHatStore () {
			mChefHatStoreID = string.Empty;
			mChefHatCount = 0;
			mChefHatCost = 0;
			mChefHatBoxName = string.Empty;
			mChefHatDiscountPercent = 0;
			mChefHatPackImage = string.Empty;
		}
		~SCChefHatStore() {
		}
		
		public string GetChefHatStoreID() {
			return mChefHatStoreID;
		}
		public uint GetChefHatCount() {
			return mChefHatCount;
		}
		public float GetChefHatCost() {
			return mChefHatCost;
		}
		public string GetChefHatBoxName(){
			return mChefHatBoxName;
		}
		public uint GetChefHatDiscount(){
			return mChefHatDiscountPercent;
		}
		public string GetChefHatPackImage(){
			return mChefHatPackImage;
		}
		
		/// <summary>
		/// Only keys that are present overwrite the defaults. Count and discount go through
		/// Convert.ToUInt32, which throws OverflowException for a negative value.
		/// </summary>
		public void InitFromJSON(Dictionary<string, System.Object> inJsonValue) {

			if (inJsonValue == null) {
				return;
			}

			if (inJsonValue.ContainsKey("product_id")) {
				mChefHatStoreID = inJsonValue["product_id"] as string;
			}
			if (inJsonValue.ContainsKey("name")) {
				mChefHatBoxName = inJsonValue["name"] as string;
			}
			if (inJsonValue.ContainsKey("count")) {
				mChefHatCount = Convert.ToUInt32(inJsonValue["count"]);
			}
			if (inJsonValue.ContainsKey("price")) {
				mChefHatCost = (float)Convert.ToDouble(inJsonValue["price"]);
			}
			if (inJsonValue.ContainsKey("disc")) {
				mChefHatDiscountPercent = Convert.ToUInt32(inJsonValue["disc"]);
			}
			if (inJsonValue.ContainsKey("img")) {
				mChefHatPackImage = inJsonValue["img"] as string;
			}
		}
	}
	
	// Chef Hats Store configuration
	public class SCChefHatStoreConfigManager {
		protected List<SCChefHatStore> mChefHatStoreList;
		
		public SCChefHatStoreConfigManager() {
			mChefHatStoreList = new List<SCChefHatStore>();
		}
		
		private static readonly SCChefHatStoreConfigManager instance = new SCChefHatStoreConfigManager();
		public static SCChefHatStoreConfigManager Instance {
			get { return instance; }
		}
		
		~SCChefHatStoreConfigManager() {
			mChefHatStoreList.Clear ();
			mChefHatStoreList.TrimExcess ();
		}
		
		private void DeleteInstance() {
			mChefHatStoreList.Clear();
		}

		/// <summary>
		/// Clears before the null check, so passing null leaves the store empty. Entries that are
		/// not dictionaries are skipped.
		/// </summary>
		public void InitFromJSON(Dictionary<string, System.Object> inJsonValue) {
			// Clean up previous Chef Hats
			DeleteInstance ();

			if (inJsonValue == null) {
				return;
			}

			if (inJsonValue.ContainsKey("trade_packs")) {
				var chefHatsPackJsonList = inJsonValue["trade_packs"] as List<System.Object>;
				if (chefHatsPackJsonList != null) {
					for (int i = 0; i < chefHatsPackJsonList.Count; i++) {
						Dictionary<string, System.Object> chefHatsPackEntry = chefHatsPackJsonList[i] as Dictionary<string, System.Object>;

						if (chefHatsPackEntry != null) {
							SCChefHatStore chefHatsPack = new SCChefHatStore ();
							chefHatsPack.InitFromJSON (chefHatsPackEntry);
							mChefHatStoreList.Add (chefHatsPack);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the stored pack itself rather than a copy, so a caller reinitialising it changes
		/// what later lookups see. Returns null when no product ID matches exactly.
		/// </summary>
		public SCChefHatStore GetChefHatStoreDetailsForID(string inID) {
			SCChefHatStore chefHat = null;
			for (int i = 0; i < mChefHatStoreList.Count; i++) {
				if (mChefHatStoreList[i].GetChefHatStoreID() == inID) {
					chefHat = new SCChefHatStore();
					chefHat = mChefHatStoreList[i];
					break;
				}
			}
			return chefHat;
		}

		// Return list of pack IDs which are enabled
		public List<string> GetAvailablePackIds() {
			// Look into the store catalogue and find config matches
			List<string> packIds = new List<string> ();
			// Lists every loaded pack's ID in load order, duplicates included.
			for (int i = 0; i < mChefHatStoreList.Count; ++i ) {
				packIds.Add( mChefHatStoreList [i].GetChefHatStoreID () );
			}
			
			return packIds;
		}
	}
}
