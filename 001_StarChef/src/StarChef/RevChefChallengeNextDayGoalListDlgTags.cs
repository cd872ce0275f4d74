/*
 * Same two fields as RevChefChallengeComingSoonSceneTag, but a distinct type, so one cannot be
 * assigned to the other.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct RevChefChallengeNextDayGoalListDlgTags
    {
        public Image mGoalItemImage;
        public StorageItemInfoPanel mInfoPanel;
    }
}
