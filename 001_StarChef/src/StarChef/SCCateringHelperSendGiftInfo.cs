/*
 * Carries the truck, recipe and container IDs of a catering gift and moves them to and from a
 * JSON-style dictionary under "trk_id", "rec_id" and "cont_id", so a dictionary written by
 * SaveToJsonWriter loads back through LoadFromJson.
 */
using System;
using System.Collections.Generic;

namespace StarChef {
	public class SCCateringHelperSendGiftInfo {
		protected int mTruckId;
		protected int mRecipeId;
		protected int mContainerId;

		public SCCateringHelperSendGiftInfo() {
			mTruckId = 0;
			mRecipeId = 0;
			mContainerId = 0;
		}

		public SCCateringHelperSendGiftInfo(int inTruckId, int inRecipeId, int inContainerId) {
			mTruckId = inTruckId;
			mRecipeId = inRecipeId;
			mContainerId = inContainerId;
		}
		~SCCateringHelperSendGiftInfo() {
		}

		public int GetTruckId() {
			return mTruckId;
		}
		public void SetTruckId(int inTruckId) {
			mTruckId = inTruckId;
		}
		public int GetRecipeId() {
			return mRecipeId;
		}
		public void SetRecipeId(int inRecipeId) {
			mRecipeId = inRecipeId;
		}
		public int GetContainerId() {
			return mContainerId;
		}
		public void SetContainerId(int inContainerId) {
			mContainerId = inContainerId;
		}

		/// <summary>
		/// Missing keys leave the current values in place, so a partial dictionary updates only
		/// some IDs. Null input changes nothing.
		/// </summary>
		public void LoadFromJson(Dictionary<string, System.Object> inJsonValue) {
			if (inJsonValue == null) {
				return;
			}

			if (inJsonValue.ContainsKey("trk_id")) {
				mTruckId = Convert.ToInt32(inJsonValue["trk_id"]);
			}
			if (inJsonValue.ContainsKey("rec_id")) {
				mRecipeId = Convert.ToInt32(inJsonValue["rec_id"]);
			}
			if (inJsonValue.ContainsKey("cont_id")) {
				mContainerId = Convert.ToInt32(inJsonValue["cont_id"]);
			}
		}

		/// <summary>
		/// Uses Dictionary.Add, so the writer must not already hold any of the three keys;
		/// otherwise an ArgumentException is thrown partway through.
		/// </summary>
		public void SaveToJsonWriter(Dictionary<string, System.Object> inWriter) {
			inWriter.Add("trk_id", mTruckId);
			inWriter.Add("rec_id", mRecipeId);
			inWriter.Add("cont_id", mContainerId);
		}
	}

}
