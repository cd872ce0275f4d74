/*
 * Keeps event descriptions parsed from the "lcl_evnt_infs" array in a map keyed by each entry's
 * GetID, behind an eagerly created singleton. LoadFromJson fills the map and
 * GetLocalyticsEventInfo reads from it.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCEventConfigManager
    {
        private static readonly SCEventConfigManager instance = new SCEventConfigManager();

        public static SCEventConfigManager Instance
        {
            get
            {
                return instance;
            }
        }
        protected Dictionary<int, SCEventInfo> mLocalyticsEvents;

        public SCEventConfigManager()
        {
            mLocalyticsEvents = new Dictionary<int, SCEventInfo>();
        }

        ~SCEventConfigManager()
        {
        }

        /// <summary>
        /// Clears the map first, so a null input leaves it empty. The key must hold an array, and
        /// Add throws on a repeated id.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            mLocalyticsEvents.Clear();
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("lcl_evnt_infs"))
                {
                    var lJsonEvents = inJsonValue["lcl_evnt_infs"] as List<object>;
                    for (int i = 0; i < lJsonEvents.Count; i++)
                    {
                        SCEventInfo lEvent = new SCEventInfo();

                        lEvent.LoadFromJson(lJsonEvents[i] as Dictionary<string, object>);
                        mLocalyticsEvents.Add(lEvent.GetID(), lEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Never returns null: an unknown id gets a fresh default SCEventInfo, which is not stored
        /// in the map.
        /// </summary>
        public SCEventInfo GetLocalyticsEventInfo(int inID)
        {
            SCEventInfo lResult = new SCEventInfo();
            if (mLocalyticsEvents.ContainsKey(inID))
            {
                lResult = mLocalyticsEvents[inID];
            }
            return lResult;
        }
    }
}
