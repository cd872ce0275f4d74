// Stand-in for Google Play Games for Unity: GooglePlayGames.PlayGamesUserProfile, a Play Games player.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesUserProfile : IUserProfile
	{
		internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
		{
			userName = displayName;
			id = playerId;
			AvatarURL = avatarUrl;
		}

		public string userName { get; private set; }

		public string id { get; private set; }

		public bool isFriend { get { return false; } }

		public Texture2D image { get { return null; } }

		public string AvatarURL { get; private set; }
	}
}
