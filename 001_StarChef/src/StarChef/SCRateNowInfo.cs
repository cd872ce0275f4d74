/*
 * Plain data holder for a rating prompt's level, interval and goodies.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace StarChef
{
	public class SCRateNowInfo
    {
		public int mLevelNumber;
		public int mLevelInterval;
		public int mGoodiesCredited;
    }
}
