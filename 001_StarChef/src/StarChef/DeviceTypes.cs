/*
 * Two enums classify a device, one by hardware family and one by platform, and each uses 0 for
 * none.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum FamilyType
    {
        eDeviceFamilyTypeNone = 0,
        eDeviceFamilyTypeiPhone,
        eDeviceFamilyTypeiPad
    }
    public enum PlatformType
    {
        ePlatformTypeNone = 0,
        ePlatformTypeiOS,
        ePlatformTypeAndroid,
        ePlatformTypeFacebook
    }
}
