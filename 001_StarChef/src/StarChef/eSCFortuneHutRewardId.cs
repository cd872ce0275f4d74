namespace StarChef
{
	/// <summary>
	/// The Fortune Hut reward id held while no reward is drawn; no reward of the config has it, so
	/// SCFortuneHutManager draws a new one.
	/// </summary>
	public enum eSCFortuneHutRewardId
	{
		kSC_InVALID = -1
	}
}
