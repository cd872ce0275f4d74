/*
 * Enumerates result codes for SDK calls. Success is zero, and each nonzero value names a separate
 * failure kind.
 */
using UnityEngine;

namespace SegTar
{
    public enum STEResult
    {
        Success = 0,
        Failure = 1,
        SDKNotInitialized = 2,
        InvalidParameters = 3,
        InternalError = 4,
        InvalidEvent = 5,
        NoNetwork = 6
    }
}
