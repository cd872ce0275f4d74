// Stand-in for the Unity engine: the attribute [SerializeField].
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public sealed class SerializeField : Attribute
	{
	}
}
