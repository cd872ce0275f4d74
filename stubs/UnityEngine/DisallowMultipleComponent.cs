// Stand-in for the Unity engine: the attribute [DisallowMultipleComponent].
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DisallowMultipleComponent : Attribute
	{
	}
}
