/*
 * One event goal: its type, target item id, and required and added counts.
 */
namespace StarChef
{
	public class SCSpecialEventGoalItem 
	{
		// Variables
		public int mGoalType = 0;
		public int mGoalItemId = 0;
		public int mGoalItemReqCount = 0;
		public int mGoalItemAddCount = 0;
	}
}
