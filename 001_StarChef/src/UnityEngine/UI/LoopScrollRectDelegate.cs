/*
 * Callbacks a looping scroll list calls to fill an item object for an index and to reset it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public interface LoopScrollRectDelegate
    {
        void FillScrollListItemAtIndex(GameObject inScrollViewObject, GameObject inGameObject, int inIndex);

        void ResetScrollListItemAtIndex(GameObject inScrollViewObject, GameObject inGameObject);
    }
}
