// Stand-in for the Unity engine: Coroutine, a routine that PlayerLoop steps through its yields frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal readonly IEnumerator m_Root;
		internal object m_Waiting;
		internal float m_ResumeTime;
		internal bool m_Done;
		internal int m_StepFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Root = routine;
			m_Stack.Push(routine);
		}

		internal void Stop() { m_Done = true; }

		// Runs the routine up to its next yield; returns false when it has finished.
		internal bool Step()
		{
			m_StepFrame = Time.s_FrameCount;
			while (!m_Done && m_Stack.Count > 0)
			{
				var top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); m_Done = true; return false; }
				if (m_Done) return false;
				if (!more) { m_Stack.Pop(); continue; }
				var current = top.Current;
				if (current is IEnumerator nested) { m_Stack.Push(nested); continue; }
				m_Waiting = current;
				if (current is WaitForSeconds w) m_ResumeTime = Time.time + w.m_Seconds;
				return true;
			}
			m_Done = true;
			return false;
		}

		// Whether what the routine waits for has come.
		internal bool Ready(bool endOfFrame)
		{
			if (!endOfFrame && m_StepFrame == Time.s_FrameCount) return false;
			switch (m_Waiting)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= m_ResumeTime;
				case Coroutine c: return !endOfFrame && c.m_Done;
				default: return !endOfFrame;
			}
		}
	}
}
