// Stand-in for the Unity engine: the attribute [AddComponentMenu].
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }

		public AddComponentMenu(string menuName, int order) { }
	}
}
