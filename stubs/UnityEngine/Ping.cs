// Stand-in for the Unity engine: Ping. It is answered from this machine; nothing is sent out.
namespace UnityEngine
{
	public sealed class Ping
	{
		public Ping(string address) { ip = address; }

		public string ip { get; }

		public bool isDone { get { return true; } }

		public int time { get { return 0; } }
	}
}
