// Stand-in for the Singular SDK for Unity: SingularSDK, attribution analytics events. Nothing is sent off this
// machine: the events are accepted and dropped.
using System.Collections.Generic;

public class SingularSDK
{
	public static void Event(string name) { }

	public static void Event(string name, params object[] args) { }

	public static void Event(Dictionary<string, object> args, string name) { }
}
