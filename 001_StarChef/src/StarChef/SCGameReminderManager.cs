/*
 * Reminder kinds, numbered from None (0) upward, plus a record of which table, soil and plot
 * reminders have shown. A default SCGameReminderStates has all three flags false.
 */
using System;

namespace StarChef
{
	public enum SCGameReminderTypes
	{
		eSCGameReminderNone = 0,
		eSCGameReminderInstallMoreTables,
		eSCGameReminderUpgradeTables, 
		eSCGameReminderInstallMoreSoilPlots, 
		eSCGameReminderContructTerrainPlots, 
		eSCGameReminderForceContructTerrainPlots,
		eSCGameReminderSpeedupConstructingTerrainPlots,
	}
	
	public struct SCGameReminderStates
	{
		public Boolean mIsTableReminderShown;
		public Boolean mIsSoilReminderShown;
		public Boolean mIsPlotReminderShown;
	}
}
