/*
 * Serializable pair of a goal item image and a StorageItemInfoPanel reference.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct RevChefChallengeComingSoonSceneTag
    {
        public Image mGoalItemImage;
        public StorageItemInfoPanel mInfoPanel;
    }
}
