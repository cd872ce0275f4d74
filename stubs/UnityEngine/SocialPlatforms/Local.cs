// Stand-in for the Unity engine's default social platform. There is no sign-in service here: the user stays signed
// out, signing in fails, and there are no friends, players or achievements to load.
using System;

namespace UnityEngine.SocialPlatforms
{
	public sealed class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }

		public string id { get { return "0"; } }

		public string userName { get { return ""; } }

		public bool isFriend { get { return false; } }

		public Texture2D image { get { return null; } }

		public bool authenticated { get { return false; } }

		public IUserProfile[] friends { get { return new IUserProfile[0]; } }

		public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }

		public void LoadFriends(Action<bool> callback) { callback?.Invoke(false); }

		public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { callback?.Invoke(new IUserProfile[0]); }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }

		public void ShowAchievementsUI() { }
	}
}
