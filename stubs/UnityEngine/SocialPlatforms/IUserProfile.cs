// Stand-in for the Unity engine: IUserProfile, a player of the social platform.
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }

		string userName { get; }

		bool isFriend { get; }

		Texture2D image { get; }
	}
}
