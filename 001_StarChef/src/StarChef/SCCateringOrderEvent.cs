/*
 * Catering event definition; its two string-keyed dictionaries, one of ints and one of int lists,
 * are null until assigned, as is every string field.
 */
using System.Collections.Generic;

namespace StarChef
{
    public struct SCCateringOrderEvent
    {
        public string mEventName;
        public Dictionary<string, int> mEventCategoryList;
        public int mUnlockLevel;
        public Dictionary<string, List<int>> mEventRecipeList;
        public double mEventDuration;
        public string mBannerImageLeft;
        public string mBannerImageRight;
    }
}
