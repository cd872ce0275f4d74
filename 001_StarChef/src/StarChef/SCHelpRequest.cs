using Neuron;
using UnityEngine;

namespace StarChef
{
	public class SCHelpRequest
	{
		public string						mMongoId;
		public uint							mGameObjectId;
		public SCHelpRequestState			mRequestState;
		/// <summary>
		/// Time unit and reference point are fixed by whoever fills the field.
		/// </summary>
		public double						mRequestedTime;

		//Friend Service Table(FST) entry item.
		//This gets populated only if the helpRequestState is specifically SCHelpRequestStateFriendGiveServing
		public int 		mSlotId;
		public int		mRecipeId;
		public string	mServedFriendId;
		public string	mServedFriendName;
		public int		mLvl;
		public int		mStar;

		// Distinguising a General Help Request from a help request meant for a specific Service Request.
		// Default to SCHelpRequestTypeNone.
		public SCHelpRequestType mRequestType;
	
		/// <summary>
		/// A new request starts empty and of no particular type until the server data fills it.
		/// </summary>
		public SCHelpRequest()
		{
			mRequestState = SCHelpRequestState.eSCHelpRequestStateEmpty;
			mRequestType = SCHelpRequestType.eSCHelpRequestTypeNone;
		}
	}
}
