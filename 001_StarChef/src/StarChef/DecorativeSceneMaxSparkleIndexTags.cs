using UnityEngine;
using P31;
using StarChef;
using SmartLocalization;
using Server;

namespace StarChef
{
    /// <summary>
    /// Upper sparkle index for the decorative scene, so indexes 0 to 2 are valid.
    /// </summary>
    public enum DecorativeSceneMaxSparkleIndexTags
    {
        eSCDecorativeSceneMaxSparkleIndex = 2
    }
}
