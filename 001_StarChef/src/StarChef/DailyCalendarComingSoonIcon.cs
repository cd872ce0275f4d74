/*
 * Holds editor-assigned references to a coming-soon daily calendar icon's star glow, sparkle
 * animations, icon objects and remaining-time text.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class DailyCalendarComingSoonIcon : MonoBehaviour
	{
		public 	GameObject 		mDailyCalendarCmngSoonStarGlow;
		public  GameObject[]	mDailyCalCmngSoonSparleAnim;
		public  GameObject 		mDailyCalCmngSoonIcon;
		
		public	GameObject 		mDilyCalComngSoonCntrlIcon;
		
		public 	Text			mDailyCalCmngSoonRemTimetext;

	}

}
