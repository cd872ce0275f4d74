/*
 * Queues messages for delayed delivery to game objects looked up by receiver id. DispatchMessage
 * only appends to mFreshMsgQ. DispatchDelayedMessages ages mMsgQ by the given delta, delivers
 * whatever has run out, and only then moves fresh messages into mMsgQ, so a message posted during
 * delivery waits for the next call. A gate flag stops non-strict messages from being posted or
 * aged.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCMessageDispatcher
	{
		protected List<SCMessage> mMsgQ;

		protected List<SCMessage> mFreshMsgQ;

		protected bool mCanDispatchMessage;

		private static SCMessageDispatcher _instance;

		public SCMessageDispatcher()
		{
			this.mMsgQ = new List<SCMessage>();
			this.mFreshMsgQ = new List<SCMessage>();
			this.mCanDispatchMessage = true;
		}

		/// <summary>
		/// Created on the first call and reused afterwards.
		/// </summary>
		public static SCMessageDispatcher Instance()
		{
			if (SCMessageDispatcher._instance == null)
			{
				SCMessageDispatcher._instance = new SCMessageDispatcher();
			}
			return SCMessageDispatcher._instance;
		}

		public bool GetCanDispatchMessage()
		{
			return this.mCanDispatchMessage;
		}

		public void SetCanDispatchMessage(bool inState)
		{
			this.mCanDispatchMessage = inState;
		}

		public void Discharge(SCGameObject inReceiver, SCMessage inMsg)
		{
			if (!inReceiver.HandleMessage(inMsg))
			{
				DebugLog.Log(string.Format("Message not handled", new object[0]));
			}
		}

		public void DispatchMessage(SCMessagesID inMsgId, uint inSender, uint inReceiver, double inDelay = 0, Dictionary<string, object> inExtraInfo = null, bool inShouldDispatchStrictly = false)
		{
			// A closed gate logs and drops non-strict messages instead of queuing them.
			if (this.GetCanDispatchMessage() || inShouldDispatchStrictly)
			{
				SCMessage item = new SCMessage(inMsgId, inSender, inReceiver, inDelay, inExtraInfo, inShouldDispatchStrictly);
				this.mFreshMsgQ.Add(item);
			}
			else
			{
				DebugLog.Log(string.Format("\nMessages cannot be dispatched.... \n", new object[0]));
			}
		}

		/// <summary>
		/// A message posted with delay 0 is moved in on the first call after posting and delivered
		/// on the next, because the fresh queue is drained after aging. While the gate is closed,
		/// non-strict messages keep their delay. Delivered messages are removed after the loop,
		/// since removing inside it would shift indices and skip entries. A missing receiver is
		/// logged and its message is still dropped.
		/// </summary>
		public void DispatchDelayedMessages(float inDelta)
		{
			List<SCMessage> list = new List<SCMessage>();
			for (int i = 0; i < this.mMsgQ.Count; i++)
			{
				SCMessage sCMessage = this.mMsgQ[i];
				if (this.GetCanDispatchMessage() || sCMessage.GetShouldDispatchMessage())
				{
					sCMessage.SetDelay(sCMessage.GetDelay() - (double)inDelta);
					if (sCMessage.GetDelay() <= 0.0)
					{
						sCMessage.SetDelay(0.0);
						SCGameObject gameObjectFromId = SCGameObjectManager.Instance.GetGameObjectFromId(sCMessage.GetReceiverId());
						if (gameObjectFromId != null)
						{
							this.Discharge(gameObjectFromId, sCMessage);
						}
						else
						{
							DebugLog.Log(string.Format("\nSCMessageDispatcher:Cannot send message - Receiver with id: {0} no longer in exists. \n", sCMessage.GetReceiverId()));
						}
						list.Add(sCMessage);
					}
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				this.mMsgQ.Remove(list[j]);
			}
			list.Clear();
			list.TrimExcess();
			for (int k = 0; k < this.mFreshMsgQ.Count; k++)
			{
				this.mMsgQ.Add(this.mFreshMsgQ[k]);
			}
			this.mFreshMsgQ.Clear();
			this.mFreshMsgQ.TrimExcess();
		}

		/// <summary>
		/// Only mMsgQ is cleared; messages still in mFreshMsgQ move in on the next
		/// DispatchDelayedMessages.
		/// </summary>
		public void ClearMessageDispatcherQueue()
		{
			DebugLog.Log(string.Format("\nClearing %lu messages {0} \n", this.mMsgQ.Count));
			this.mMsgQ.Clear();
			this.mMsgQ.TrimExcess();
		}
	}
}
