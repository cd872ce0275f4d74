using UnityEngine;

/// <summary>
/// Every method ignores its argument, so these calls produce no output.
/// </summary>
public class DebugLog : MonoBehaviour
{
    public DebugLog()
    {
    }
	
	public static void Log(string str)
	{
	}
	
	public static void LogWarning(string str)
	{
	}
	public static void LogError(string str)
	{
	}
}
