/*
 * Holds two food-truck timing values in one shared instance; InitFromJSON sets them and the
 * getters return them. Both values are 0 until the first load with a non-null dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCFoodTruckConfigManager
	{


		protected int mFoodTruckDisplayTime;
		protected int mFoodTruckReloadTime;

		
		private static readonly	SCFoodTruckConfigManager instance = new SCFoodTruckConfigManager();

		
		public SCFoodTruckConfigManager ()
		{
			mFoodTruckDisplayTime = 0;
			mFoodTruckReloadTime = 0;
		}
		~SCFoodTruckConfigManager()
		{

		}

		public static SCFoodTruckConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		public int GetFoodTruckDisplayTime()
		{
			return mFoodTruckDisplayTime;
		}

		public int GetFoodTruckRelaodTime()
		{
			return mFoodTruckReloadTime;
		}

		#region JSON loaders
		public void InitFromJSON (Dictionary<string, System.Object> inJsonValue)
		{
			if (null != inJsonValue) {
				// These defaults are reapplied on every load, so a key that is missing from later
				// input falls back to 60 or 5 instead of keeping the previous value.
				mFoodTruckDisplayTime = 60;
				mFoodTruckReloadTime = 5;
				if (inJsonValue.ContainsKey ("food_truck_shop_time")) {
					mFoodTruckDisplayTime = Convert.ToInt32(inJsonValue [ "food_truck_shop_time" ]);
				}
				if (inJsonValue.ContainsKey ("food_truck_reload_time")) {
					mFoodTruckReloadTime = Convert.ToInt32(inJsonValue [ "food_truck_reload_time" ]);
				}
			}
		}
		#endregion JSON loaders
	}
}
