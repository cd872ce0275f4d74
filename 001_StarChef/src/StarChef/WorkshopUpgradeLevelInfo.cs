using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// The upgrade level bar of a workshop list item, set from the item's prefab.
    /// </summary>
    [System.Serializable]
    public class WorkshopUpgradeLevelInfo
    {
        public GameObject mLevelInfoHolder;
        public Image mProgressImg;
        public Text mUpgradeLeveInfoTxt;
    }
}
