/*
 * View for a single date cell in the calendar grid. It holds the cell's outline, highlight, date
 * text, decorations, state markers (completed, failed, locked) and animation anchors, so that
 * other code can toggle them.
 */
using StarChef;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ChefsChallengeDateBlockCell : SelectableView
    {
        public GameObject mDateBlockControl;
        public GameObject mDateBlockOutline;
        public GameObject mDateBlockHighlight;
        public Text mDateBlockDateText;
        public GameObject mDateBlockPatch;
        public GameObject mDateBlockHook1;
        public GameObject mDateBlockHook2;
        public GameObject mDateBlockCompleted;
        public GameObject mDateBlockFailed;
        public GameObject mDateBlockLockedAnim;
        public GameObject mDateBlockFriendView;
        public GameObject mDateBlockFriendViewPanel;
        public GameObject mDateBlockSparkleAnim;
        public GameObject mDateBlockFlipAnim;
        public GameObject mDateBlockSplKey;

        /// <summary>
        /// When Unity destroys this component, it also asks Unity to destroy the GameObject it is
        /// attached to.
        /// </summary>
        private void OnDestroy()
        {
            GameObject.DestroyObject(gameObject);
        }
    }
}
