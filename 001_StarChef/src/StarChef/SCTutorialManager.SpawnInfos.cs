/*
 * Field-only holders grouping chair, customer and chef spawn data, with no behaviour or defaults
 * beyond the language's own.
 */
using UnityEngine;


namespace StarChef {
	public class SCChairInfo {

		public int mChairId;
		public uint mGameObjectID;

		public Neuron.CPoint mChiarPosition;
	}

	public class SCCustomerInfo {

		public int mChairId;
		public int mCustEntityId;
		public int mCustOutfitId;
		public int mCustState;

		public Neuron.CPoint mCustPosition;
	}

	public class SCChefSpawnInfo {

		public uint mApplianceId;
		public uint mChefEntityId;
		public bool mIsFromStore;
	}
}
