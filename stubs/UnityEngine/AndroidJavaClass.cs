// Stand-in for the Unity engine: AndroidJavaClass, a Java class over JNI. There is no Android here: calls return defaults.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public void CallStatic(string methodName, params object[] args) { }

		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }

		public T GetStatic<T>(string fieldName) { return default(T); }
	}
}
