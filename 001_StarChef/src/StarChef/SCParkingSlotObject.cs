/*
 * Holds one parking slot's id and the id of the vehicle in it, and reads and writes both as a
 * JSON-style dictionary. A vehicle id of 0 means no vehicle. IsFree combines that with the unlock
 * state held by the first special object in terrain group 18.
 */
using System;
using System.Collections.Generic;
using Neuron;
namespace StarChef{
    public class SCParkingSlotObject{
        private int mID;
        private int mVehicleID;
        public SCParkingSlotObject(){
            mID = 0;
            mVehicleID = 0;
        }
        ~SCParkingSlotObject(){
        }
        
        /// <summary>
        /// Keys that are missing leave the current values, and a null dictionary changes nothing.
        /// Convert.ToInt32 throws on values it cannot convert.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue){
            if(inJsonValue != null){
                if(inJsonValue.ContainsKey("id")){
                    mID = System.Convert.ToInt32(inJsonValue["id"]);
                }
                if(inJsonValue.ContainsKey("vehicle_id")){
                    mVehicleID = System.Convert.ToInt32(inJsonValue["vehicle_id"]);
                }
            }
        }
        
        /// <summary>
        /// Dictionary.Add throws if "id" or "vehicle_id" is already present, so pass a dictionary
        /// without those keys.
        /// </summary>
        public virtual void SaveToJson(Dictionary<string, object> inJsonValue){
            // Save information in json file format.
            inJsonValue.Add("id", ((object)GetID()));
            inJsonValue.Add("vehicle_id", ((object)GetVehicleID()));
        }
        
        public int GetID(){
            return mID;
        }
        
        public void SetID(int inID){
            mID = inID;
        }

        public int GetVehicleID(){
            return mVehicleID;
        }
        
        public void SetVehicleID(int inID){
            mVehicleID = inID;
        }

        /// <summary>
        /// A slot is free only when it holds no vehicle and the lot reports its id as unlocked. It
        /// is false when no lot exists, and the cast throws if the first match is not an
        /// SCParkingLotObject.
        /// </summary>
        public bool IsFree(){
            bool result = false;
            SCParkingLotObject lotObj = null;
            List<SCGameObject> parkingLots = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeSpecial,
                                                                                                                      (uint)18);
            
            if(parkingLots.Count > 0){
                lotObj = (SCParkingLotObject)parkingLots[0];
            }
            if(lotObj != null){
                result = ((GetVehicleID() == 0)  && lotObj.IsSlotUnlocked(GetID()));
            }
            return result;
        }
    }
}
