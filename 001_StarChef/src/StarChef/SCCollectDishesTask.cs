/*
 * Runs the waiter's dish-collecting step at a table. On activation it sets the waiter to
 * "standing1" and sends WaiterDoneCleaningTable, using the table ID and the waiter ID. It then
 * hides the table's plates and tray and shows its menus. The task completes only when that message
 * comes back through HandleMessage.
 */
using Neuron;

namespace StarChef
{
	public class SCCollectDishesTask : SCTask
	{
		/// <summary>
		/// Object ID of the waiter running this task; PauseTask and ResumeTask act on its render
		/// element.
		/// </summary>
		private uint mOwnerID;
		/// <summary>
		/// Object ID of the table being cleared; it is the first ID passed with the dispatched
		/// message.
		/// </summary>
		private uint mTableID;

		public SCCollectDishesTask (uint inOwnerID, uint inTableID)
		{
			mOwnerID = inOwnerID;
			mTableID = inTableID;
		}

		public override void Activate()
		{
			SetStatus (SCTaskStatus.eTaskActive);
			((SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID)).SetCurrentExpression("standing1");
			// The waiter state's OnMessage hands messages to the head task first, so this same
			// message can return here and end the task.
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageWaiterDoneCleaningTable,
			                                               mTableID,
			                                               mOwnerID,
			                                               1,null, false);

			SCGameObjectManager.Instance.GetGameObjectFromId(mTableID).ShowPlatesOnTable(false);
			SCGameObjectManager.Instance.GetGameObjectFromId(mTableID).ShowTrayOnTable(false);
			SCGameObjectManager.Instance.GetGameObjectFromId(mTableID).ShowMenusOnTable(true);
		}
		
		public override SCTaskStatus Execute( float inDelta)
		{
			ActivateIfInactive ();
			return GetStatus ();
		}
		
		public override void Terminate()
		{
			base.Terminate ();
		}
		
		public override bool HandleMessage( SCMessage inMsg )
		{
			if(inMsg.GetId() == SCMessagesID.eSCMessagePause){
				PauseTask();
				return  true;
			}else if(inMsg.GetId() == SCMessagesID.eSCMessageResume){
				ResumeTask();
				return true;
			}else if(inMsg.GetId() == SCMessagesID.eSCMessageWaiterDoneCleaningTable) {
				// Returns false after completing so the waiter state's own WaiterDoneCleaningTable
				// branch still runs and starts the walk to the dishes position.
				SetStatus(SCTaskStatus.eTaskCompleted);
			}
			return false;
		}
		
		public override void PauseTask()
		{
			CRenderElement waiRe = SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID).GetRenderElementRef();
			waiRe.PauseAnimations();
		}
		
		public override void ResumeTask()
		{
			CRenderElement waiRe = SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID).GetRenderElementRef();
			waiRe.ResumeAnimations();
		}
		
		public override void AbortTask()
		{

		}
	}
}
