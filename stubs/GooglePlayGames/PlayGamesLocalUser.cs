// Stand-in for Google Play Games for Unity: GooglePlayGames.PlayGamesLocalUser, the player of this device. There is no
// Play Games service here: the player is signed out, Authenticate and LoadFriends answer false, and there are no friends.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
	{
		internal PlayGamesLocalUser() : base(string.Empty, string.Empty, string.Empty) { }

		public bool authenticated { get { return false; } }

		public IUserProfile[] friends { get { return new IUserProfile[0]; } }

		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }

		public void LoadFriends(Action<bool> callback) { if (callback != null) callback(false); }
	}
}
