// Stand-in for the Unity engine: AndroidJavaObject, a Java object over JNI. There is no Android here: calls return defaults.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }

		public T Call<T>(string methodName, params object[] args) { return default(T); }

		public void Dispose() { }
	}
}
