/*
 * A placement rule record; in a default instance mObjectList is null until a dictionary is
 * assigned.
 */
using System.Collections.Generic;
using System;

namespace StarChef
{
	public struct SCPlacementRule
	{
		public Dictionary<Int32,Int32> mObjectList;
		public Int32 mLimitCount;
		public Int32 mLimitPoint;
		public Int32 mListIndex;
	}
}
