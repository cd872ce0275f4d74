/*
 * Holds editor-assigned references to a daily calendar icon's glow, sparkle animations, icon, time
 * text, day texts and day-goal-done marker.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class DailyCalendarPackIcon : MonoBehaviour 
	{
		public 	GameObject 		mDailyCalendarIcon;
		public 	GameObject 		mDailyCalendarStarGlow;
		
		public  Text			mDailyCalendarTimeText;

		public  GameObject[]	mDailyCalendarSparkleAnim;

		public 	Text			mDailyCalendarDayText;
		public 	Text			mDailyCalendarDayNumberText;
		public 	GameObject 		mDailyCalendarDayGoalDone;
	}
}
