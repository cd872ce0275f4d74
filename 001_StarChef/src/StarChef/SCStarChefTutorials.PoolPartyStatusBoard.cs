/*
 * Starts a tutorial step that finds the first Pool Party status board, focuses the camera on it,
 * highlights and activates it, and hands its id to the game scene's follow setting.
 */
using UnityEngine;


namespace StarChef {
    public partial class SCStarChefTutorials {
        public void BeginPoolPartyStatusBoardTutorial () {
            System.Collections.Generic.List<SCGameObject> statusBoards = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162u); // 10162 is entity id for the Pool Party status board

            // With no board present the method does nothing, and when several exist only the first
            // one in the returned list is used.
            if (statusBoards.Count > 0) {
                SCGameObject statusBoardGameObject = statusBoards[0];
                uint statusBoardGameObjectId = statusBoardGameObject.GetObjectID();
                this.FocusCameraOnObject(statusBoardGameObjectId);
                this.HighlightObject(statusBoardGameObjectId, true);
                this.ActivateObject(statusBoardGameObjectId);

                SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(statusBoardGameObjectId);
            }
        }
    }
}
