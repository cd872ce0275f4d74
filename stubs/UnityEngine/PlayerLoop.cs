// Stand-in for the Unity engine's player loop (no Unity on this machine). The start (Player/) and the tests call it to
// run frames in Unity's order: Start, Update, Invoke, coroutines, LateUpdate, end of frame, then the destroys.
// Game time advances by FrameStep each frame; with Application.targetFrameRate set, frames are paced to real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static float FrameStep = 1f / 30f;

		static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		static readonly List<Coroutine> s_Routines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float time, float repeat)> s_Invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(float time, Action action)> s_Scheduled = new List<(float, Action)>();
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly MainThreadContext s_Context = new MainThreadContext();
		static bool s_Stop;

		internal static void Register(Behaviour b) { s_Behaviours.Add(b); }

		internal static void Unregister(Behaviour b) { s_Behaviours.Remove(b); }

		internal static void Schedule(float time, Action action) { s_Scheduled.Add((time, action)); }

		// A stand-in SDK answers a call at the next frame, as the SDK does; what the answer throws is logged.
		internal static void Later(Action answer)
		{
			Schedule(Time.time, () =>
			{
				try { answer(); }
				catch (Exception e) { Debug.LogException(e); }
			});
		}

		internal static void StartRoutine(Coroutine co)
		{
			if (co.Step()) s_Routines.Add(co);
		}

		internal static void StopRoutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var co in s_Routines)
				if (co.m_Owner == owner && (routine == null || co.m_Root == routine)) co.Stop();
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) { s_Invokes.Add((owner, method, Time.time + delay, repeat)); }

		internal static void CancelInvokes(MonoBehaviour owner, string method) { s_Invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method)); }

		internal static bool IsInvoking(MonoBehaviour owner, string method) { return s_Invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method)); }

		// Stops Run after the current frame (Application.Quit does the same).
		public static void Stop() { s_Stop = true; }

		// The device sends the application to the background (true) or brings it back (false): OnApplicationPause to every script.
		public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }

		// The device's key goes down (Android's back key is Escape): Input.GetKeyDown answers true for it during the next frame.
		public static void KeyDown(KeyCode key) { Input.s_KeysDown.Add(key); }

		internal static void SendToAll(string message, object argument)
		{
			foreach (var b in s_Behaviours.ToArray())
				if (b.m_Awoken && !b.m_Destroyed) b.CallMessage(message, argument);
		}

		// Runs frames until Stop or Application.Quit is called, or for the given number of frames (a negative number: no limit).
		public static int Run(int frames) { return RunUntil(null, frames); }

		// Runs frames until the condition holds, Stop is called or the frames are spent; returns the frames run.
		public static int RunUntil(Func<bool> done, int maxFrames)
		{
			s_Stop = false;
			var clock = Stopwatch.StartNew();
			int n = 0;
			while (!s_Stop && (maxFrames < 0 || n < maxFrames) && (done == null || !done()))
			{
				RunFrame();
				n++;
				if (Application.targetFrameRate > 0)
				{
					var due = TimeSpan.FromSeconds(n / (double)Application.targetFrameRate) - clock.Elapsed;
					if (due > TimeSpan.Zero) Thread.Sleep(due);
				}
			}
			PlayerPrefs.Save();
			return n;
		}

		public static void RunFrame()
		{
			var previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(s_Context);
			try
			{
				Time.s_DeltaTime = FrameStep * Time.timeScale;
				Time.s_Time += Time.s_DeltaTime;
				Time.s_FrameCount++;
				s_Context.RunPosted();
				foreach (var b in s_Behaviours.ToArray())
					if (!b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed) { b.m_Started = true; b.CallMessage("Start"); }
				foreach (var b in s_Behaviours.ToArray())
					if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed) b.CallMessage("Update");
				RunScheduled();
				RunRoutines(false);
				foreach (var b in s_Behaviours.ToArray())
					if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed) b.CallMessage("LateUpdate");
				RunRoutines(true);
				foreach (var o in s_PendingDestroy.ToArray()) o.DestroyNow();
				s_PendingDestroy.Clear();
				Input.s_KeysDown.Clear();
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		static void RunScheduled()
		{
			foreach (var s in s_Scheduled.Where(s => s.time <= Time.time).ToArray())
			{
				s_Scheduled.Remove(s);
				s.action();
			}
			foreach (var inv in s_Invokes.Where(i => i.time <= Time.time).ToArray())
			{
				if (!s_Invokes.Remove(inv)) continue;
				if (inv.owner.m_Destroyed) continue;
				if (inv.repeat >= 0) s_Invokes.Add((inv.owner, inv.method, inv.time + Math.Max(inv.repeat, FrameStep), inv.repeat));
				inv.owner.CallMessage(inv.method);
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (var co in s_Routines.ToArray())
			{
				if (co.m_Done || co.m_Owner.m_Destroyed) { co.m_Done = true; continue; }
				if (co.Ready(endOfFrame) && !co.Step()) co.m_Done = true;
			}
			s_Routines.RemoveAll(co => co.m_Done);
		}

		// Destroys every object and forgets all scheduled work: a fresh engine, as at the start of a run.
		public static void Reset()
		{
			foreach (var go in GameObject.s_All.ToArray()) if (go.transform.m_Parent == null) go.DestroyNow();
			GameObject.s_All.Clear();
			s_Behaviours.Clear(); s_Routines.Clear(); s_Invokes.Clear(); s_Scheduled.Clear(); s_PendingDestroy.Clear();
			Time.s_Time = 0f; Time.s_DeltaTime = 0f; Time.s_FrameCount = 0; Time.timeScale = 1f;
		}

		// Callbacks posted from other threads (a download that completes, say) run on the loop's thread, at the next frame.
		sealed class MainThreadContext : SynchronizationContext
		{
			readonly Queue<(SendOrPostCallback, object)> m_Queue = new Queue<(SendOrPostCallback, object)>();

			public override void Post(SendOrPostCallback d, object state) { lock (m_Queue) m_Queue.Enqueue((d, state)); }

			public override void Send(SendOrPostCallback d, object state) { Post(d, state); }

			public override SynchronizationContext CreateCopy() { return this; }

			internal void RunPosted()
			{
				while (true)
				{
					(SendOrPostCallback d, object state) item;
					lock (m_Queue) { if (m_Queue.Count == 0) return; item = m_Queue.Dequeue(); }
					try { item.d(item.state); } catch (Exception e) { Debug.LogException(e); }
				}
			}
		}
	}
}
