/*
 * Schedules one comeback local notification for the player's level, picked at random from those
 * the config provides, using its localized text, duration and repeat interval.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace StarChef 
{
	public class SCGeneralLocalNotification
	{
		private SCGeneralLocalNotification()
		{}
		
		public static SCGeneralLocalNotification Instance
		{
			get {return instance;}
		}
		
		private static readonly SCGeneralLocalNotification instance = new SCGeneralLocalNotification();
		
		~SCGeneralLocalNotification()
		{

		}

		public void AddAnyGeneralNotifications()
		{
			int userLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			// Get comeback.
			List<SCLocalNotifInfo> comebackInfos = SCLocalNotifConfigManager.Instance.GetComebackLocalNotifInfos(userLevel);
			if (comebackInfos.Count > 0)
			{
				// The integer overload of Random.Range excludes the upper bound, so the index
				// stays within 0 to Count - 1.
				int randIndex = UnityEngine.Random.Range(0, comebackInfos.Count);
				SCLocalNotifInfo comebackInfo = comebackInfos[randIndex];
				string desc = CLocalizationManager.Instance().GetLocalizedStringForKey(comebackInfo.GetDescriptionKey(), string.Empty);
				// Nothing is scheduled when the lookup returns the key unchanged, so a
				// notification never shows a raw key.
				if (desc != comebackInfo.GetDescriptionKey())
				{
					SCLocalNotificationManager.Instance.GenerateLocalNotification(desc,
					                                                              comebackInfo.GetDuration(),
						                                                            (int)comebackInfo.GetRepeatInterval());
				}
			}
			
			// Get other general notifications.
			List<SCLocalNotifInfo> genInfos = SCLocalNotifConfigManager.Instance.GetLocalNotifInfos(2, userLevel);
			for (int i = 0; i < genInfos.Count; ++i)
			{
				SCLocalNotifInfo genInfo = genInfos[i];
				string desc = CLocalizationManager.Instance().GetLocalizedStringForKey(genInfo.GetDescriptionKey(), string.Empty);
			}
		}
	}
}
