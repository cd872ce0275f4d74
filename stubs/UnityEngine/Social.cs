// Stand-in for the Unity engine: UnityEngine.Social, the front of the active social platform (Game Center).
// There is no sign-in service here: the default platform (SocialPlatforms.Local) stays signed out.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform s_Active;

		public static ISocialPlatform Active { get { return s_Active ?? (s_Active = new Local()); } set { s_Active = value; } }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}
