/*
 * Holds a single constant, a maximum sparkle index of 2.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum DecorativeSceneMaxSparkleIndexTags
    {
        eSCDecorativeSceneMaxSparkleIndex = 2
    }
}
