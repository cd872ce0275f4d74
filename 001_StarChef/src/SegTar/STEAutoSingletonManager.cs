/*
 * Provides a lazily created, scene-wide singleton for MonoBehaviour managers. Reading Instance
 * looks for an existing component of type T in the loaded scenes and, when none is found, creates
 * a new GameObject named after the type and adds T to it. Only that path through Instance calls
 * InitManager. Awake only re-resolves the instance without initializing it. Null checks use
 * Unity's object equality, so a destroyed component counts as missing and is replaced on the next
 * access.
 */
using UnityEngine;

namespace SegTar
{
    public abstract class STEAutoSingletonManager : MonoBehaviour {}

	public abstract class STEAutoSingletonManager<T> : STEAutoSingletonManager where T : STEAutoSingletonManager
	{
		static T _instance 				= null;

		#region Getters And Setters ------------------------------------------------
		
		public static T Instance
		{
			get
			{
				if(Compare<T>( null , _instance ))
				{
					InitInstance(true);
				}
				return _instance;
			}
		}
		#region Awake
		public void Awake()
		{
            InitInstance(false);
		}
		#endregion
		#endregion

		#region Private Methods ----------------------------------------------------
        /// <summary>
        /// Comparing through UnityEngine.Object's overloaded equality, so a destroyed but still
        /// referenced component compares equal to null here.
        /// </summary>
        private static bool Compare<T>(T x, T y) where T : class
        {
            return (x as UnityEngine.Object) == (y as UnityEngine.Object);
        }
		/// <summary>
		/// Called with true from Instance and with false from Awake, so InitManager runs only when
		/// the instance is resolved through the getter.
		/// </summary>
		public static void InitInstance(bool shouldInitManager)
		{
			System.Type type = typeof(T);
			_instance		 = FindObjectOfType<T>();
			if(Compare<T>( null , _instance ))
			{
				_instance 	 = new GameObject(type.Name).AddComponent<T>();
			}
            if (shouldInitManager == true)
            {
                (_instance as STEAutoSingletonManager<T>).InitManager();
            }
		}
		#endregion

		#region Public Methods -----------------------------------------------------
		
		public virtual void InitManager()
		{

		}
		#endregion

	}


}
