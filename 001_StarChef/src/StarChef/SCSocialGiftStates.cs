namespace StarChef
{
	/// <summary>
	/// The post state ("item_state") and post type ("type") numbers of a friend gift, as the
	/// server and SCFriendInfoManager keep them: a gift is posted to the other player in state 2,
	/// which the receiver sees as a received gift still to collect; collecting turns it to 4. Post
	/// type 2 is the thank-you gift sent back to a helper.
	/// </summary>
	public enum SCSocialGiftStates
	{
		PostStateToOther = 2,
		Receive = 2,
		Collect = 2,
		Invalid_Collect = 4,
		BotNotify = 2,
	}
}
