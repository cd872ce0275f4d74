// Stand-in for the Prime31 Localytics plugin: Prime31.Localytics, analytics sessions and events. Nothing is sent off
// this machine: the calls are accepted and the events dropped.
using System.Collections.Generic;

namespace Prime31
{
	public class Localytics
	{
		public static void startSession() { }

		public static void setCustomDimension(int dimension, string value) { }

		public static void tagEventWithAttributes(string eventName, Dictionary<string, string> attributes) { }

		public static void tagEventWithAttributesAndCustomerValue(string eventName, Dictionary<string, string> attributes, long customerValueIncrease) { }
	}
}
