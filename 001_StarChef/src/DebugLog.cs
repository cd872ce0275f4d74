using UnityEngine;

/// <summary>
/// The game's log: each message goes to the engine's console.
/// </summary>
public class DebugLog : MonoBehaviour
{
    public DebugLog()
    {
    }
	
	public static void Log(string str)
	{
		Debug.Log(str);
	}
	
	public static void LogWarning(string str)
	{
		Debug.LogWarning(str);
	}
	public static void LogError(string str)
	{
		Debug.LogError(str);
	}
}
