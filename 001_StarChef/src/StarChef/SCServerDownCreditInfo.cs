/*
 * A server down credit record: an id, a type number, a credit value and a message.
 */
using System;

namespace StarChef
{

	public struct SCServerDownCreditInfo
	{
		public Int32 serverDownCreditId;
		public Int32 typeNum;
		public Int32 creditVal;
		public String creditMsgMsg;
	}
}
