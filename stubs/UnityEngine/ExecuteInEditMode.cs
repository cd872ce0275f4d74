// Stand-in for the Unity engine: the attribute [ExecuteInEditMode].
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
