using System.Collections.Generic;

namespace StarChef
{
	public class SCLocalNotifConfigManager
	{
		/// <summary>
		/// Created eagerly when the type is first used, so Instance never returns null.
		/// </summary>
		private static readonly SCLocalNotifConfigManager instance = new SCLocalNotifConfigManager();

        protected List<SCLocalNotifInfo> mLocalNotifInfos;

		private SCLocalNotifConfigManager()
		{
            mLocalNotifInfos = new List<SCLocalNotifInfo>();
		}
		
        ~SCLocalNotifConfigManager()
        {
        }

        public static SCLocalNotifConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        // * load data from json
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            // Cleared before the null check, so a null argument empties all notifications.
            mLocalNotifInfos.Clear();
            if(inJsonValue != null)
            {
                if(inJsonValue.ContainsKey("lcl_notif_infs"))
                {
                    // Each entry is parsed by SCLocalNotifInfo; a non-dictionary entry becomes
                    // null there and is still added with default values.
                    List<object> notifInfoList = inJsonValue["lcl_notif_infs"] as List<object>;
                    for(int index=0; index<notifInfoList.Count; index++)
                    {
                        Dictionary<string, object> notifInfo = notifInfoList[index] as Dictionary<string, object>;
                        SCLocalNotifInfo newInfo = new SCLocalNotifInfo();
                        newInfo.LoadFromJson(notifInfo);

                        mLocalNotifInfos.Add(newInfo);
                    }
                }
            }
        }

        // * get local notification list for comeback notification
        public List<SCLocalNotifInfo> GetComebackLocalNotifInfos(int inLevel)
        {
            List<SCLocalNotifInfo> localNotifInfoList = new List<SCLocalNotifInfo>();

            for(int index=0; index<mLocalNotifInfos.Count; index++)
            {
                SCLocalNotifInfo notifInfo = mLocalNotifInfos[index];
                if(notifInfo.GetNotifType() == (int)SCLocalNotificationType.eLocalNotificationComeback
                    && notifInfo.GetLevel() <= inLevel)
                {
                    // if we've found a higher level than our user's, we should discard lesser levelled ones.
                    if (localNotifInfoList.Count > 0 && localNotifInfoList[0].GetLevel() < notifInfo.GetLevel())
                    {
                        localNotifInfoList.Clear();
                    }
                    // Only add a result if we haven't found anything yet, or it's the correct level for what we've already got.
                    if(localNotifInfoList.Count == 0 || localNotifInfoList[0].GetLevel() == notifInfo.GetLevel())
                    {
                        localNotifInfoList.Add(notifInfo);
                    }
                }
            }

            return localNotifInfoList;
        }

        /// <summary>
        /// Same highest-level-not-above rule as the comeback lookup, for any notification type.
        /// </summary>
        public List<SCLocalNotifInfo> GetLocalNotifInfos(int inType, int inLevel)
        {
            List<SCLocalNotifInfo> notifInfos = new List<SCLocalNotifInfo>();
            for (int index = 0; index < mLocalNotifInfos.Count; index++)
            {
                SCLocalNotifInfo notifInfo = mLocalNotifInfos[index];
                if (notifInfo.GetNotifType() == inType
                    && notifInfo.GetLevel() <= inLevel)
                {
                    // if we've found a higher level than our user's, we should discard lesser levelled ones.
                    if (notifInfos.Count > 0 && notifInfos[0].GetLevel() < notifInfo.GetLevel())
                    {
                        notifInfos.Clear();
                    }
                    // Only add a result if we haven't found anything yet, or it's the correct level for what we've already got.
                    if (notifInfos.Count == 0 || notifInfos[0].GetLevel() == notifInfo.GetLevel())
                    {
                        notifInfos.Add(notifInfo);
                    }
                }
            }

            return notifInfos;
        }
	}
}
