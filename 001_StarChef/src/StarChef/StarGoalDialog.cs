/*
 * Two plain data holders with identical fields describing one star goal: a completion flag, target
 * and achieved counts, a decor flag, display strings, an icon path and an index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class StarGoalInfo
	{
		public bool mIsGoalComplete 	= false;
		public int mGoalTarget 			= 0;
		public int mGoalAchieved 		= 0;
		public bool mGoalIsDecor 		= false;
		public string mGoalString 		;
		public string mGoalSpecialString ;
		public string mGoalIconPath ;
		public int mGoalIndex 			= 0;
	}

	public class SCStarGoalInfo
	{
		public bool mIsGoalComplete 	= false;
		public int mGoalTarget 			= 0;
		public int mGoalAchieved 		= 0;
		public bool mGoalIsDecor 		= false;
		public string mGoalString 		;
		public string mGoalSpecialString ;
		public string mGoalIconPath ;
		public int mGoalIndex 			= 0;
	}
}
