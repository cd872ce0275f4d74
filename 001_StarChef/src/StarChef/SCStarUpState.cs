/*
 * Plain public counters for installed tables, decorations by area, hired chefs, unlocked terrain
 * plots and added friends, all starting at zero.
 */
using UnityEngine;
using Neuron;

namespace StarChef
{
	public class SCStarUpState
	{
		public int mInstalledTableCount;
		public int mInstalledRestDecoCount;
		public int mInstalledKitcDecoCount;
		public int mInstalledFarmDecoCount;
		public int mInstalledGardenDecoCount;
		public int mHiredCheffCount;
		public int mUnlockedTerrainPlotsCount;
		public int mAddedFriendCount;

		public SCStarUpState()
		{
		}
	}
}
