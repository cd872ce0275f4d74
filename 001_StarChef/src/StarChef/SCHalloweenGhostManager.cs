/*
 * Runs a Spine UI ghost animation in three stages chained by the AnimationState Complete event.
 * Enabling plays "show" once, completion switches to a looping "loop", and the next completion
 * plays "hide" and deactivates the holder 0.75 s later. Each stage looks up the holder again from
 * the current user scene: the neighbour HUD when visiting a friend, otherwise the main interface
 * scene. Two coroutines delay collectible work. One waits until no dialog or tutorial is active
 * before showing the collectible, and the other waits 5 s before storing the collectible state and
 * item and activating the terrain theme.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;
using Spine.Unity;
using Neuron;
using System.Collections;

namespace StarChef
{
    public class SCHalloweenGhostManager
    {
        /// <summary>
        /// Created on the first Instance() call.
        /// </summary>
        private static SCHalloweenGhostManager _instance = null;

        GameObject halloweenGhostAnim;
        GameObject halloweenGhostPrefab;
        GameObject halloweenGhostHolder;

        /// <summary>
        /// Both values stay 0 until EnableHalloweenGhostInTerrainWithDelay runs past its delay.
        /// </summary>
        int mCollectibleTask;
        uint mCollectibleItemToShow;

        public SCHalloweenGhostManager()
        {
            mCollectibleTask = 0;
            mCollectibleItemToShow = 0;
        }

        public static SCHalloweenGhostManager Instance()
        {
            if (_instance == null)
            {
                _instance = new SCHalloweenGhostManager();
            }

            return _instance;
        }

        public void EnableHalloweenGhostInUI()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneFriend)
            {
                UserInterfaceScene ghostScene = SceneHandler.Instance().mUserInterfaceScene;
                halloweenGhostAnim = ghostScene.mHalloweenGhostHolder.ChildWithName("halloweenGhostAnim");
                halloweenGhostPrefab = ghostScene.mHalloweenGhostAnimPrefab;
                halloweenGhostHolder = ghostScene.mHalloweenGhostHolder;
            }
            else
            {
                NeighbourMenuHud ghostScene = SceneHandler.Instance().mNeighbourMenuHud;
                halloweenGhostAnim = ghostScene.mHalloweenGhostHolder.ChildWithName("halloweenGhostAnim");
                halloweenGhostPrefab = ghostScene.mHalloweenGhostAnimPrefab;
                halloweenGhostHolder = ghostScene.mHalloweenGhostHolder;
            }

            // A ghost child already under the holder is reused untouched, so no second copy is
            // made and no handler is added again.
            if (halloweenGhostAnim == null && halloweenGhostPrefab != null && halloweenGhostHolder != null)
            {
                halloweenGhostAnim = GameObject.Instantiate(halloweenGhostPrefab);
                SkeletonGraphic skeletonGraphic = halloweenGhostAnim.GetComponent<SkeletonGraphic>();
                // Tracks and slots are reset before playing "show" on track 0 without looping, so
                // Complete fires once when it ends.
                skeletonGraphic.AnimationState.ClearTracks();
                skeletonGraphic.Skeleton.SetSlotsToSetupPose();
                skeletonGraphic.AnimationState.SetAnimation(0, "show", false);
                skeletonGraphic.AnimationState.Complete += HalloweenGhostAnimationCompleted;
                // The fixed name lets the later stages find this instance with ChildWithName.
                halloweenGhostAnim.name = "halloweenGhostAnim";
                halloweenGhostHolder.AddChild(halloweenGhostAnim);
            }
        }

        public void HalloweenGhostAnimationCompleted(TrackEntry inTrackEntry)
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneFriend)
            {
                UserInterfaceScene ghostScene = SceneHandler.Instance().mUserInterfaceScene;
                halloweenGhostAnim = ghostScene.mHalloweenGhostHolder.ChildWithName("halloweenGhostAnim");
            }
            else
            {
                NeighbourMenuHud ghostScene = SceneHandler.Instance().mNeighbourMenuHud;
                halloweenGhostAnim = ghostScene.mHalloweenGhostHolder.ChildWithName("halloweenGhostAnim");
            }

            if (halloweenGhostAnim != null)
            {
                SkeletonGraphic skeletonGraphic = halloweenGhostAnim.GetComponent<SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    // With looping on, Complete fires at the end of every cycle, so the removal
                    // stage runs after the first loop cycle.
                    skeletonGraphic.AnimationState.SetAnimation(0, "loop", true);
                }

                skeletonGraphic.AnimationState.Complete -= HalloweenGhostAnimationCompleted;
                // Removing before adding leaves the removal handler attached at most once, even if
                // this stage runs again.
                skeletonGraphic.AnimationState.Complete -= RemoveHalloweenGhostAnimation;
                skeletonGraphic.AnimationState.Complete += RemoveHalloweenGhostAnimation;
            }
        }

        public void RemoveHalloweenGhostAnimation(TrackEntry inTrackEntry)
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneFriend)
            {
                UserInterfaceScene ghostScene = SceneHandler.Instance().mUserInterfaceScene;
                halloweenGhostAnim = ghostScene.mHalloweenGhostHolder.ChildWithName("halloweenGhostAnim");
                halloweenGhostHolder = ghostScene.mHalloweenGhostHolder;
            }
            else
            {
                NeighbourMenuHud ghostScene = SceneHandler.Instance().mNeighbourMenuHud;
                halloweenGhostAnim = ghostScene.mHalloweenGhostHolder.ChildWithName("halloweenGhostAnim");
                halloweenGhostHolder = ghostScene.mHalloweenGhostHolder;
            }

            if (halloweenGhostAnim != null)
            {
                SkeletonGraphic skeletonGraphic = halloweenGhostAnim.GetComponent<SkeletonGraphic>();
             
                if (skeletonGraphic != null)
                {
                    // Unsubscribing first stops the end of "hide" from starting removal again.
                    skeletonGraphic.AnimationState.Complete -= RemoveHalloweenGhostAnimation;
                    skeletonGraphic.AnimationState.SetAnimation(0, "hide", false);
                    // The lambda reads the halloweenGhostHolder field when the delay fires, so a
                    // later reassignment changes which holder is deactivated. The ghost object
                    // itself is kept.
                    LeanTween.delayedCall(0.75f, () =>
                    {
                        halloweenGhostHolder.SetActive(false);
                    });
                }
            }
        }

        /// <summary>
        /// Checks at once, then every 10 s until no dialog is showing or queued and no tutorial is
        /// active. The collectible is then shown on the current game scene. It only advances when
        /// driven as a Unity coroutine.
        /// </summary>
        public IEnumerator ExecuteShowCollectibleWithDelay(int inCollectibleType, int inCollectibleState, uint inCollectibleToShow)
        {
            bool isAnyDialogOpen = SCDialogManager.Instance.IsShowingAnyDialog() || SCDialogManager.Instance.IsAnyDialogShowing() || SCDialogManager.Instance.IsShowingOrQueuedAnyDialog() || SCTutorialManager.Instance().GetIsTutorialActive();
            while (isAnyDialogOpen)
            {
                yield return new WaitForSeconds(10f);
                isAnyDialogOpen = SCDialogManager.Instance.IsShowingAnyDialog() || SCDialogManager.Instance.IsAnyDialogShowing() || SCDialogManager.Instance.IsShowingOrQueuedAnyDialog() || SCTutorialManager.Instance().GetIsTutorialActive();
            }

            SCTileMapScene tileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
            tileMapScene.ShowCollectible(inCollectibleType, inCollectibleState, inCollectibleToShow);
        }

        /// <summary>
        /// The state and item are stored only after the 5 s wait, so the getters return the
        /// previous values until then.
        /// </summary>
        public IEnumerator EnableHalloweenGhostInTerrainWithDelay(CPoint position, int inCollectibleState, uint inCollectibleToShow)
        {
            yield return new WaitForSeconds(5f);

            mCollectibleTask = inCollectibleState;
            mCollectibleItemToShow = inCollectibleToShow;
            SCTrafficManager.Instance.ActivateHalloweenThemeInTerrain(position, mCollectibleTask);
        }

        public int GetCollectibleTask()
        {
            return mCollectibleTask;
        }

        public uint GetCollectibleItemToShow()
        {
            return mCollectibleItemToShow;
        }
    }
}
