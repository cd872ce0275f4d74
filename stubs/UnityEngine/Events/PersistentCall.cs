// Stand-in for the Unity engine: PersistentCall, a listener set in the editor (a prefab's "m_PersistentCalls"): the
// public method of that name on the target object (the GameObject itself or, in order, its components; or the
// component given), called with no argument (Void), the event's own (EventDefined) or the one of m_Arguments.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	[Serializable]
	public class PersistentCall
	{
		[SerializeField] internal Object m_Target;
		[SerializeField] internal string m_MethodName;
		[SerializeField] internal PersistentListenerMode m_Mode = PersistentListenerMode.Void;
		[SerializeField] internal ArgumentCache m_Arguments = new ArgumentCache();

		internal void Invoke(object[] eventArgs)
		{
			object[] args;
			switch (m_Mode)
			{
				case PersistentListenerMode.Void: args = new object[0]; break;
				case PersistentListenerMode.EventDefined: args = eventArgs; break;
				case PersistentListenerMode.Object: args = new object[] { m_Arguments.m_ObjectArgument }; break;
				case PersistentListenerMode.Int: args = new object[] { m_Arguments.m_IntArgument }; break;
				case PersistentListenerMode.Float: args = new object[] { m_Arguments.m_FloatArgument }; break;
				case PersistentListenerMode.String: args = new object[] { m_Arguments.m_StringArgument }; break;
				default: args = new object[] { m_Arguments.m_BoolArgument }; break;
			}
			var go = m_Target as GameObject;
			var targets = go != null ? new object[] { go }.Concat(go.GetComponents(typeof(Component))) : new object[] { m_Target };
			foreach (var target in targets)
			{
				var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
					.FirstOrDefault(m => m.Name == m_MethodName && m.GetParameters().Length == args.Length);
				if (method == null) continue;
				var parameters = method.GetParameters();
				for (int i = 0; i < args.Length; i++)
					if (args[i] is GameObject g && typeof(Component).IsAssignableFrom(parameters[i].ParameterType)) args[i] = g.GetComponent(parameters[i].ParameterType);
				try { method.Invoke(target, args); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
			throw new MissingMethodException(m_Target + "." + m_MethodName);
		}
	}
}
