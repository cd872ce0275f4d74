// Stand-in for the Unity engine: ISocialPlatform, a sign-in and achievements service.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void LoadAchievements(Action<IAchievement[]> callback);

		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ShowAchievementsUI();
	}
}
