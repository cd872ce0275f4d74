/*
 * Pointer event kinds numbered 0 to 4: down, up, click, exit and end of drag.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum ItemPointerType
    {
        eItemPointerTypeDown = 0,
        eItemPointerTypeUp,
        eItemPointerTypeClick,
        eItemPointerTypeExit,
        eItemPointerTypeEndDrag
    }
}
