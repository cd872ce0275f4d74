// Stand-in for the Unity engine: AsyncOperation, an operation that a coroutine can wait for; here they finish at once.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }

		public float progress { get { return 1f; } }
	}
}
