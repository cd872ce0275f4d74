using UnityEngine;

/// <summary>
/// Parent of the game's long-lived helper objects (controllers, audio, coroutine host): one root
/// object, made on first use and kept across scene loads.
/// </summary>
public class InterfaceUtility
{
	private static GameObject mInterfaceUtilityParent = null;

	public static GameObject GetInterfaceUtilityParent()
	{
		if (mInterfaceUtilityParent == null)
		{
			mInterfaceUtilityParent = new GameObject("InterfaceUtility");
			Object.DontDestroyOnLoad(mInterfaceUtilityParent);
		}
		return mInterfaceUtilityParent;
	}
}
