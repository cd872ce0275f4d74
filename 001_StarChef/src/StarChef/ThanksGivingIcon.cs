/*
 * Holds editor-assigned references to a special event goal icon's star glow, icon, sparkles and
 * time text.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class ThanksGivingIcon : MonoBehaviour 
	{
		public 	GameObject 		mSplEventGoalStarGlow;

		public 	GameObject 		mSplEventGoalIcon;
		
		public  Text			mSplEventGoalTimeText;

		public  GameObject[]	mSplEventGoalSparkleAnim;
	}

}
