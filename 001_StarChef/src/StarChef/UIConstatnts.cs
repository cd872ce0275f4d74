/*
 * Shared color values, each given as RGBA components from 0 to 1. The first color is white with
 * zero alpha.
 */
using UnityEngine;
namespace StarChef
{
    public class UIConstants : MonoBehaviour
    {
            public static Color kWhiteColorWithAlpha0       = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            public static Color kAcademyOfferSlotAddColor   = new Color(1.0f, 0.922f, 0.267f, 1.0f);
            public static Color kPILSlotAddColor            = new Color(0.498f, 0.458f, 1.0f, 1.0f);
    }
}
