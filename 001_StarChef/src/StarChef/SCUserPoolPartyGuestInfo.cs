/*
 * Records which entity a pool party guest is and which casual/party outfit pair it wears. Only the
 * entity id and the outfit pair index are saved and loaded; the object id is set and read at
 * runtime only. GetCasualOutfitIndex and GetPartyOutfitIdnex look up the guest's configuration
 * through SCPoolPartyConfigManager by entity id and pick the pair at the stored index. When the
 * stored index is out of range, they choose a random index and store it, so whichever call runs
 * first fixes the pair both use afterwards, and that choice is saved with the guest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StarChef
{
    public class SCUserPoolPartyGuestInfo
    {
        private int mObjectId;
        private int mEntityId;
        private int mOutfitPairIndex;   //casual - party outfit

        public SCUserPoolPartyGuestInfo()
        {
            mObjectId = 0;
            mEntityId = 0;
            mOutfitPairIndex = 0;
        }

        public void SetObjectId(int inId)
        {
            mObjectId = inId;
        }
        public int GetObjectId()
        {
            return mObjectId;
        }

        public void SetEntityId(int inId)
        {
            mEntityId = inId;
        }

        public int GetEntityId()
        {
            return mEntityId;
        }


        public void SetOutfitPairIndex(int inIdx)
        {
            mOutfitPairIndex = inIdx;
        }

        public int GetOutfitPairIndex()
        {
            return mOutfitPairIndex;
        }


        /// <summary>
        /// A null dictionary, or an absent key, leaves the current values in place.
        /// </summary>
        public void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("e_id"))
                {
                    mEntityId = System.Convert.ToInt32(inJsonValue["e_id"]);
                }

                if (inJsonValue.ContainsKey("opi"))
                {
                    mOutfitPairIndex = System.Convert.ToInt32(inJsonValue["opi"]);
                }
            }
        }

        public void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            inWriter.Add("e_id", mEntityId);
            inWriter.Add("opi", mOutfitPairIndex);
        }

        /// <summary>
        /// Returns the Key of the selected pair, which is the casual outfit. It returns 0 when no
        /// guest configuration matches the entity id, and also when the configuration has no outfit
        /// pairs, because the default KeyValuePair is then used.
        /// </summary>
        public int GetCasualOutfitIndex()
        {
            int casualIndex = 0;

            SCPoolPartyGuestInfo guestInfo = SCPoolPartyConfigManager.Instance.GetGuestInfoWithEntityId(GetEntityId());

            if (guestInfo != null)
            {
                KeyValuePair<int, int> selectedOutfitPair = new KeyValuePair<int, int>();
                // determine if already set outfit pair
                if (GetOutfitPairIndex() >= 0 && GetOutfitPairIndex() < guestInfo.GetOutfitsPairs().Count)
                {
                    //_outfitPairIndex is < number of out fits pair in guestInfo
                    selectedOutfitPair = guestInfo.GetOutfitsPairs().ElementAt(GetOutfitPairIndex());
                }
                else if (guestInfo.GetOutfitsPairs().Count > 0) // user information does not contain user outfit pair
                {
                    //randomly select index of out fit pairs
                    SetOutfitPairIndex(UnityEngine.Random.Range(0, guestInfo.GetOutfitsPairs().Count));
                    //select the outfit pair at the index n set
                    selectedOutfitPair = guestInfo.GetOutfitsPairs().ElementAt(GetOutfitPairIndex());
                }

                casualIndex = selectedOutfitPair.Key;
            }

            return casualIndex;
        }

        /// <summary>
        /// Uses the same selection as GetCasualOutfitIndex but returns the Value of the pair, the
        /// party outfit; either method may be the one that picks and stores the random index.
        /// </summary>
        public int GetPartyOutfitIdnex()
        {
            int partyIndex = 0;

            SCPoolPartyGuestInfo guestInfo = SCPoolPartyConfigManager.Instance.GetGuestInfoWithEntityId(GetEntityId());

            if (guestInfo != null)
            {
                KeyValuePair<int, int> selectedOutfitPair = new KeyValuePair<int, int>();
                if (GetOutfitPairIndex() >= 0 && GetOutfitPairIndex() < guestInfo.GetOutfitsPairs().Count)
                {
                    selectedOutfitPair = guestInfo.GetOutfitsPairs().ElementAt(GetOutfitPairIndex());
                }
                else if (guestInfo.GetOutfitsPairs().Count > 0)
                {
                    // Unity's integer Random.Range excludes its upper bound, so with 3 pairs a
                    // stored index of 5 is replaced by 0, 1 or 2 and written back to
                    // mOutfitPairIndex.
                    SetOutfitPairIndex(UnityEngine.Random.Range(0, guestInfo.GetOutfitsPairs().Count));
                    selectedOutfitPair = guestInfo.GetOutfitsPairs().ElementAt(GetOutfitPairIndex());
                }

                partyIndex = selectedOutfitPair.Value;
            }

            return partyIndex;
        }
    }
}
