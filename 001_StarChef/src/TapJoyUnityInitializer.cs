/*
 * A MonoBehaviour whose Start callback, run once by Unity, does nothing.
 */
using UnityEngine;

public class TapJoyUnityInitializer : MonoBehaviour
{
	void Start()
	{
	}
}
