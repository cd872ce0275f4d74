// Stand-in for the AWS SDK for Unity: Amazon.UnityInitializer, which ties the SDK to the game's main loop. The calls
// themselves go to the AWSSDK packages (see AmazonS3CallbackExtensions); a callback asked for on the main thread runs
// on the engine's frame loop.
using UnityEngine;

namespace Amazon
{
	public class UnityInitializer
	{
		public static void AttachToGameObject(GameObject gameObject) { }
	}
}
