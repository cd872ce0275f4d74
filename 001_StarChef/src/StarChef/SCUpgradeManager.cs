using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Holds the upgrade states by id; SCRevChefChallengeConfigManager.ResetLevelUpValues walks them
	/// to re-arm the level-up flag of every upgrade that is still locked.
	/// </summary>
	public class SCUpgradeManager
	{
		private static readonly SCUpgradeManager instance = new SCUpgradeManager();

		private Dictionary<int, SCUpgradeState> mUpgrades = new Dictionary<int, SCUpgradeState>();

		public static SCUpgradeManager Instance
		{
			get { return instance; }
		}

		public Dictionary<int, SCUpgradeState> GetUpgrades()
		{
			return mUpgrades;
		}
	}

	/// <summary>
	/// One upgrade: whether it is unlocked, and whether its level-up is still to be shown.
	/// </summary>
	public class SCUpgradeState
	{
		public bool mIsUnlocked;
		public bool mIsLevelUp;

		public void SetLevelUp(bool inIsLevelUp)
		{
			mIsLevelUp = inIsLevelUp;
		}
	}
}
