/*
 * Log takes a string and discards it, so calls produce no output.
 */
using UnityEngine;

public class DebugUtility : MonoBehaviour 
{
	public static void Log(string str)
	{
	}
}
