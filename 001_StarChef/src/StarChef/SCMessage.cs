/*
 * Carries one message: its id, sender and receiver ids, a delay, an optional info dictionary and a
 * flag that lets it pass the dispatcher's closed gate. SCMessageDispatcher lowers the delay each
 * tick and delivers the message once it reaches zero.
 */
using System.Collections.Generic;

namespace StarChef
{
	public class SCMessage
	{
		protected SCMessagesID mId;

		protected uint mSender;

		protected uint mReceiver;

		protected double mDelay;

		protected Dictionary<string, object> mInfo;

		protected bool mShouldDispatchStrictly;

		public SCMessage(SCMessagesID inId, uint inSender, uint inRecv, double inDelay, Dictionary<string, object> inInfo, bool inShouldDispatchStrictly)
		{
			this.mId = inId;
			this.mSender = inSender;
			this.mReceiver = inRecv;
			this.mDelay = inDelay;
			this.mShouldDispatchStrictly = inShouldDispatchStrictly;
			this.mInfo = inInfo;
		}

		/// <summary>
		/// The copy shares the source's info dictionary rather than cloning it, so changes made
		/// through either message show in both.
		/// </summary>
		public SCMessage(SCMessage inMesg)
		{
			this.mId = inMesg.GetId();
			this.mSender = inMesg.GetSenderId();
			this.mReceiver = inMesg.GetReceiverId();
			this.mDelay = inMesg.GetDelay();
			this.mInfo = inMesg.GetInfo();
			this.mShouldDispatchStrictly = inMesg.GetShouldDispatchMessage();
		}

		~SCMessage()
		{
		}

		public SCMessagesID GetId()
		{
			return this.mId;
		}

		public uint GetSenderId()
		{
			return this.mSender;
		}

		public double GetDelay()
		{
			return this.mDelay;
		}

		public void SetDelay(double inDelay)
		{
			this.mDelay = inDelay;
		}

		public uint GetReceiverId()
		{
			return this.mReceiver;
		}

		public Dictionary<string, object> GetInfo()
		{
			return this.mInfo;
		}

		public bool GetShouldDispatchMessage()
		{
			return this.mShouldDispatchStrictly;
		}

		/// <summary>
		/// Only mDelay is compared, and a null operand throws.
		/// </summary>
		public static bool operator <(SCMessage inMsg1, SCMessage inMsg2)
		{
			return inMsg1.mDelay < inMsg2.mDelay;
		}

		public static bool operator >(SCMessage inMsg1, SCMessage inMsg2)
		{
			return inMsg1.mDelay > inMsg2.mDelay;
		}
	}
}
