using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Neuron
{
	/// <summary>
	/// Shared MonoBehaviour host for coroutines started by plain classes. It is created on demand
	/// and kept across scene loads.
	/// </summary>
	public class CCoroutineCreator : MonoBehaviour
	{
		private static CCoroutineCreator _instance;

		/// <summary>
		/// Creates the host object under the interface utility parent on first call.
		/// </summary>
		public static CCoroutineCreator Instance()
		{
			if (_instance == null)
			{
				GameObject sharedMonobehaviourObj = new GameObject("CCoroutineCreator");

				GameObject iu = InterfaceUtility.GetInterfaceUtilityParent();
				sharedMonobehaviourObj.transform.SetParent(iu.transform);

				_instance = sharedMonobehaviourObj.AddComponent<CCoroutineCreator>();

				// DontDestroyOnLoad is meant for root objects; the object is parented under the
				// interface utility parent above.
				GameObject.DontDestroyOnLoad(sharedMonobehaviourObj);
			}
			return _instance; 
		}

		/// <summary>
		/// Takes over the instance when the component was placed in a scene instead of being
		/// created by Instance().
		/// </summary>
		private void Start()
		{
			_instance = this;
		}

		public  void MakeCoroutine( IEnumerator coroutine)
		{
			// Might not need this but leaving it in for now.
			if (!_instance)return;

			_instance.StartCoroutine(coroutine);
			return;
		}

		public void StopMyCoroutine( IEnumerator coroutine)
		{
			// Might not need this but leaving it in for now.
			if (!_instance)return;

			_instance.StopCoroutine(coroutine);
			return;
		}
	}
}
