// Stand-in for the Unity engine: ILocalUser, the player signed in on this device.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }

		IUserProfile[] friends { get; }

		void Authenticate(Action<bool> callback);

		void LoadFriends(Action<bool> callback);
	}
}
