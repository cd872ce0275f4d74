// Stand-in for the Unity engine: UnityEngine.SceneManagement.SceneManager. There are no scene files here: loading one
// only logs it, and the operation is done at once.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Debug.Log("LoadSceneAsync " + sceneName);
			return new AsyncOperation();
		}
	}
}
