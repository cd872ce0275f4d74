/*
 * Enumerates event categories: custom, internal, one-time, and in-app.
 */
using UnityEngine;

namespace SegTar
{
    public enum STEventType
    {
        STEventType_custom = 0,
        STEventType_internal = 1,
        STEventType_onetime = 2,
        STEventType_inapp = 3
    }
}
