// Stand-in for the Unity engine: IAchievement, an achievement and the player's progress in it.
namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }

		double percentCompleted { get; }

		bool completed { get; }
	}
}
