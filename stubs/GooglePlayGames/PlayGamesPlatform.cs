// Stand-in for Google Play Games for Unity: GooglePlayGames.PlayGamesPlatform, the Play Games social platform. Activate
// makes it UnityEngine.Social.Active. There is no Play Games service here: the player stays signed out, signing in
// fails, and there are no friends, players or achievements to load.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform sInstance;

		readonly PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();

		PlayGamesPlatform() { }

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance { get { return sInstance ?? (sInstance = new PlayGamesPlatform()); } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			sInstance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return mLocalUser; } }

		public void SignOut() { }

		public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }

		public void ShowAchievementsUI() { }
	}
}
