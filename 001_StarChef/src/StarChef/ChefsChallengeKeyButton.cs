/*
 * View for a calendar key button. It holds the key, the lock, the chef hat pack, the done button
 * and an amount label.
 */
using StarChef;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ChefsChallengeKeyButton : SelectableView
    {
        public GameObject mKeyButton;
        public GameObject mMysteryUnlockKey;
        public GameObject mKeyLock;
        public GameObject mChefHatPack;
        public GameObject mDoneButton;
        public Text mSncAmtText;

        /// <summary>
        /// When this component is destroyed, it also destroys the GameObject it is attached to.
        /// </summary>
        private void OnDestroy()
        {
            GameObject.DestroyObject(gameObject);
        }
    }
}
