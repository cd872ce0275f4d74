/*
 * Keeps a pool of hidden components of one type, each on its own GameObject. It hands out free
 * components and grows when none is left. Initialize must run first to create the arrays and set
 * the growth policy. Make scans for a free or empty slot and, failing that, calls InflatePool and
 * retries. Each closed type T has its own static arrays, so pools of different types never share
 * slots.
 */
using System;
using UnityEngine;


namespace StarChef
{
    /// <summary>
    /// How the pool grows: eIncrement adds a fixed amount, and eDouble adds the current length.
    /// </summary>
    public enum OptimizedObjectPoolInflationType
    {
        eIncrement,
        eDouble,
    }


	public static class OptimizedObjectPool<T> where T : OptimizedComponent
	{
        private static T[] sObjectPool;
        /// <summary>
        /// Parallel to sObjectPool by index; InflatePool resizes it to the same length.
        /// </summary>
        private static bool[] sInUse;
        private static int sInflationAmount;
        /// <summary>
        /// Defaults to eIncrement, but Initialize overwrites it; sInflationAmount stays 0 until
        /// Initialize runs.
        /// </summary>
        private static OptimizedObjectPoolInflationType sInflationType = OptimizedObjectPoolInflationType.eIncrement;

        //code to populate the pool and call inflate pool when pool gets out
        //of bounds

        public static bool Initialize(int inInitialPoolSize, OptimizedObjectPoolInflationType inInflationType = OptimizedObjectPoolInflationType.eIncrement, int inInflationAmount = 5)
        {
            // Always returns true. Calling it again replaces both arrays and drops the references
            // to earlier pooled components.
            bool wasSuccessful = true;
            sObjectPool = new T[inInitialPoolSize];
            sInUse = new bool[inInitialPoolSize];
            sInflationAmount = inInflationAmount;
            sInflationType = inInflationType;

            return(wasSuccessful);
        }
	 

		/// <summary>
		/// Takes the first slot that is empty or not in use, so the lowest free index wins.
		/// Example: with four slots all in use and eIncrement of 5, the pool grows to 9 and the
		/// recursive call returns slot 4.
		/// </summary>
		public static T Make()
		{
	
			T thisInstance = null;


            for(int i = 0; i < sObjectPool.Length; i++)
            {
                GameObject thisGameObject = null;

                if(sObjectPool[i] == null)
                {
                    //create a new instance and assign activity to false;
                    thisGameObject = new GameObject("temp");
                    // Awake runs during AddComponent only on an active object, so the object is
                    // activated first. It is deactivated afterwards, so a newly made component is
                    // returned with its GameObject inactive.
                    if(thisGameObject.activeSelf == false)
                    {
                        thisGameObject.SetActive(true);
                    }

                    thisInstance = thisGameObject.AddComponent<T>();
                    sObjectPool[i] = thisInstance;
                    //make sure gameobject is active false
                    if(thisGameObject.activeSelf == true)
                    {
                        thisGameObject.SetActive(false);
                    }
                   

                }
                else
                {
                    if(!sInUse[i])
                    {
                        thisInstance = sObjectPool[i];
                    }
                }


                if(thisInstance != null)
                {
                    sInUse[i] = true;
                    break;
                }
               
                

            }


			if(thisInstance == null)
			{
				int previousPoolLength = sObjectPool.Length;
				InflatePool();
				// Make recurses only if the array actually grew. With eDouble on a zero-length
				// pool nothing is added, and Make returns null.
				if(sObjectPool.Length > previousPoolLength)
				{
					thisInstance = Make();
				}
			}

			return(thisInstance);
		}

		/// <summary>
		/// Needs Initialize first; it skips empty slots and calls each filled slot in index order.
		/// </summary>
		public static void RecordActiveObjectStates()
		{

            for(int i = 0; i < sObjectPool.Length; i++)
            {
                if(sObjectPool[i] != null)
                {
                    sObjectPool[i].RecordActiveState();
                }

            }


		}

		public static void RestoreActiveObjectStates()
		{
            for(int i = 0; i < sObjectPool.Length; i++)
            {
                if(sObjectPool[i] != null)
                {
                    sObjectPool[i].RestoreActiveState();
                }

            }

		}

        //private members
        private static void InflatePool()
        {
            int previousPoolLength = sObjectPool.Length;
            //get the new inflateSize value;
            int inflationSize = sInflationAmount;
            if(sInflationType == OptimizedObjectPoolInflationType.eDouble)
            {
                // Doubling uses the old length as the increment, so 8 slots become 16.
                inflationSize = previousPoolLength;

            }

            int thisPoolSize = previousPoolLength + inflationSize;

            T[] newArray = new T[thisPoolSize];

            // Unlike Make, this fills the new slots at once, each with an inactive component.
            for(int i = 0; i < thisPoolSize; i++)
            {

                if(i < previousPoolLength)
                {
                    newArray[i] = sObjectPool[i];
                    continue;
                }
                //make a new GameObject
                GameObject thisGameObject = new GameObject("tempDummy");
                if(thisGameObject.activeSelf == false)
                {
                    thisGameObject.SetActive(true);
                }

                T thisInstance = thisGameObject.AddComponent<T>();

                //make sure gameobject is active false
                if(thisGameObject.activeSelf == true)
                {
                    thisGameObject.SetActive(false);
                }
                newArray[i] = thisInstance;
            }

            sObjectPool = newArray;
            // Array.Resize keeps the existing in-use flags and sets the new ones to false.
            Array.Resize(ref sInUse, thisPoolSize);
        }
    }
}
