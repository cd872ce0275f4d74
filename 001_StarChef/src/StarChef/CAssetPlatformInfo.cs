/*
 * Holds a platform number along with minimum and maximum app version strings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public struct CAssetPlatformInfo
    {
        public int mPlatform ;
        public string mMinAppVersion ;
        public string mMaxAppVersion ;
    }
}
