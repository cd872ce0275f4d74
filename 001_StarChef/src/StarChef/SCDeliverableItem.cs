/*
 * Holds a recipe ID, a count and an int-to-int hint table, starting at zero and empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class SCDeliverableItem
	{
		public uint mRecipeID;
		public uint mCount;
		public Dictionary <int, int> mItemHintInfos;

		public SCDeliverableItem()
		{
			this.mRecipeID = 0;
			this.mCount = 0;
			this.mItemHintInfos = new Dictionary <int, int>();
		}
	}
}
