/*
 * Stores the settings of one numbered event kind: its id, a logging flag, a limit and an interval.
 * It also maps that id to fixed name strings. LoadFromJson fills the fields from a parsed
 * JSON-style dictionary, or the setters fill them one at a time. GetName and GetAttributeName both
 * switch on the id, so the id must be set before names are asked for; otherwise both return empty
 * strings. GetAttributeName is a two-level table: the event id picks a sub-table and the attribute
 * id picks a name inside it.
 */
using System;
using System.Collections.Generic;
using Neuron;



namespace StarChef
{
    /// <summary>
    /// Holds data without validation: any int is accepted for id, limit and interval, and an id
    /// outside the mapped ranges simply yields empty names. Members are protected and LoadFromJson
    /// is virtual, so a subclass can read extra keys as well as these four.
    /// </summary>
    public class SCEventInfo
    {
        /// <summary>
        /// Event id; 0 until set, and 0 maps to no name in either lookup.
        /// </summary>
        protected int mID;
        /// <summary>
        /// Logging flag; LoadFromJson sets it true only for a positive "lg" value.
        /// </summary>
        protected bool mCanLog;
        /// <summary>
        /// Stored limit, default 0; no method in this class reads it except GetLimit, so its
        /// meaning is left to callers.
        /// </summary>
        protected int mLimit;
        /// <summary>
        /// Stored interval, default 0; like the limit, only GetInterval reads it here.
        /// </summary>
        protected int mInterval;

        /// <summary>
        /// Starts every field at zero or false, so an object that never receives a load or setter
        /// call reports id 0, no logging and empty names.
        /// </summary>
        public SCEventInfo() 
        {
            mID = 0;
            mCanLog = false;
            mLimit = 0;
            mInterval = 0;
        }

        /// <summary>
        /// Overwrites the id without a range check; the new value immediately changes what GetName
        /// and GetAttributeName return.
        /// </summary>
        public void SetID(int inID)
        {
            mID = inID;
        }

        /// <summary>
        /// Both name lookups read the id through this getter rather than the field.
        /// </summary>
        public int GetID()
        {
            return mID;
        }

        /// <summary>
        /// Sets the flag directly, bypassing the "lg" rule used by LoadFromJson.
        /// </summary>
        public void SetLog(bool inVal)
        {
            mCanLog = inVal;
        }

        /// <summary>
        /// Returns the flag as last set by SetLog or LoadFromJson; false by default.
        /// </summary>
        public bool CanLog()
        {
            return mCanLog;
        }

        /// <summary>
        /// Stored as given; negative values are not rejected.
        /// </summary>
        public void SetLimit(int inLimit)
        {
            mLimit = inLimit;
        }

        public int GetLimit()
        {
            return mLimit;
        }

        /// <summary>
        /// Stored as given with no unit conversion.
        /// </summary>
        public void SetInterval(int inInterval)
        {
            mInterval = inInterval;
        }

        public int GetInterval()
        {
            return mInterval;
        }

        /// <summary>
        /// Copies recognised keys into the fields and leaves every other field as it was. A partial
        /// dictionary therefore only updates the keys it carries, and values from the constructor,
        /// setters or an earlier load survive. Each number goes through Convert.ToInt32, which
        /// accepts integer, floating-point or numeric-string values and rounds fractions to the
        /// nearest integer, ties to even. It throws FormatException for non-numeric strings and
        /// OverflowException outside the int range, and turns a stored null into 0.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            // A null dictionary is a no-op, not an error.
            if (inJsonValue != null)
            {
                // Event id
                if (inJsonValue.ContainsKey("id") == true)
                {
                    // For example, a parsed value of 7 (as int, long or "7") sets the id to 7,
                    // which GetName then reports as "Coin_Sources_By_Level".
                    mID = Convert.ToInt32(inJsonValue["id"]);
                }

                // Logging enabled
                if (inJsonValue.ContainsKey("lg") == true)
                {
                    // Any positive number enables logging: 1 or 5 give true, while 0 or a negative
                    // value give false. A boolean true converts to 1 and so also enables it.
                    mCanLog = Convert.ToInt32(inJsonValue["lg"]) > 0;
                }

                // Limit
                if (inJsonValue.ContainsKey("lmt") == true)
                {
                    // A missing "lmt" keeps the previous limit rather than resetting it to 0.
                    mLimit = Convert.ToInt32(inJsonValue["lmt"]);
                }

                // Interval for sending this event 
                if (inJsonValue.ContainsKey("intvl") == true)
                {
                    // Same rule as the limit: an absent "intvl" leaves the interval unchanged.
                    mInterval = Convert.ToInt32(inJsonValue["intvl"]);
                }
            }
        }

        /// <summary>
        /// Maps the current id to a fixed event name. Ids 1 through 19 each have a name; 0,
        /// negatives and anything above 19 fall to the default, so an empty result marks an
        /// unmapped id.
        /// </summary>
        public string GetName()
        {
            // Empty is the fallback result when no case matches.
            string event_name = string.Empty;
            // Convert event id to string
            switch (GetID())
            {
                case 1:         event_name = "Completed_Level";        break;
                case 2:         event_name = "Tutorials";              break;
                case 3:         event_name = "Star_Up";                break;
                case 4:         event_name = "Help";                   break;
                case 5:         event_name = "IAP_Transaction";        break;
                case 6:         event_name = "Coins_Sinks_By_Level";   break;
                case 7:         event_name = "Coin_Sources_By_Level";  break;
                case 8:         event_name = "Cash_Sinks_By_Level";    break;
                case 9:         event_name = "Cash_Sources_By_Level";  break;
                case 10:	    event_name = "Goodie_Sinks_By_Level";  break;
                case 11:        event_name = "In-App_Purchase";        break;
                case 12:        event_name = "Ad_Interactions";        break;
                case 13:        event_name = "FB_Referrals";           break;
                // Cases 15 and 14 are listed out of order; a switch matches by value, so the order
                // has no effect.
                case 15:        event_name = "FB_Deeplink";            break;
                case 14:        event_name = "Game_Referral";          break;
                case 16:        event_name = "Chefhat_Sinks_By_Level";  break;
                case 17:        event_name = "Chefhat_Source_By_Level";  break;
                case 18:        event_name = "TelraRa_Funnel";  break;
                case 19:        event_name = "Apple_Music";  break;
                // Unmapped ids reach here and keep the empty string.
                default: 
                    break;
            }
            return event_name;
        }

        /// <summary>
        /// The outer switch on the event id picks a table, and the inner switch on inAttributeID
        /// picks a name in it. An attribute id only has meaning together with the event id, because
        /// the tables are numbered independently and reuse names. For example, "Source_IAP" is
        /// attribute 10 under event 7 but attribute 12 under event 9. Events 2, 5, 11 and 18 have
        /// explicit empty branches, and event 19 and unknown ids fall to the default. Unmapped
        /// attribute ids inside a table also return an empty string.
        /// </summary>
        public string GetAttributeName(int inAttributeID)
        {
            // Returned unchanged whenever no branch assigns a name.
            string attribute_name = string.Empty;
            switch (GetID())
            {
                case 1:
                    switch(inAttributeID)
                    {
                        // Event 1 maps only attributes 1 and 2; attribute 2 gives
                        // "Days_Since_Install", and attribute 3 gives empty.
                        case 1:         attribute_name = "Completed_Level";     break;
                        case 2:         attribute_name = "Days_Since_Install";  break;
                        default:
                            break;
                    }
                    break;
                // Event 2 has a name in GetName but no attribute names here, so every attribute id
                // returns empty.
                case 2:
                    break;
                // Event 3 is the only table built from the attribute id instead of looked up, so
                // it has no gaps or upper bound. Any attribute id, including 0 or a negative, is
                // passed with the pattern "Star_%d" to CUtilities.CStringWithFormat.
                case 3:
                    attribute_name = CUtilities.CStringWithFormat("Star_%d", inAttributeID);
                    break;
                // Event 4 covers attributes 1 to 6: three request names followed by the three
                // matching helped names.
                case 4:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Watering_Requests";      break;
                        case 2:         attribute_name = "Cooking_Requests";       break;
                        case 3:         attribute_name = "Catering_Requests";      break;
                        case 4:         attribute_name = "Watering_Helped";        break;
                        case 5:         attribute_name = "Cooking_Helped";         break;
                        case 6:         attribute_name = "Catering_Helped";        break;
                        default:
                            break;
                    }
                    break;
                // Event 5 has no attribute table.
                case 5:
                    break;
                // Event 6 maps attributes 1 to 9 and 11 to 45; attribute 10 has no case and
                // returns empty.
                case 6:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Sink_Appliances";                     break;
                        case 2:         attribute_name = "Sink_Decor";                          break;
                        case 3:         attribute_name = "Sink_Tables";                         break;
                        case 4:         attribute_name = "Sink_Staff";                          break;
                        case 5:         attribute_name = "Sink_Terrain_Plot";                   break;
                        case 6:         attribute_name = "Sink_Singer_Stage_Upgrade";           break;    
                        case 7:         attribute_name = "Sink_Paking_Lot_Upgrade";             break;    
                        case 8:         attribute_name = "Sink_Food_Truck";                     break;    
                        case 9:         attribute_name = "Sink_Joe_Delivery";                   break;    
                        // Numbering skips 10 here, so 11 directly follows 9.
                        case 11:        attribute_name = "Sink_Parking_Lot_Dirty";              break;    
                        case 12:        attribute_name = "Sink_Academy_Chef_Level_Up";          break;    
                        case 13:        attribute_name = "Sink_Academy_Junior_Chef_Level_Up";   break;    
                        case 14:        attribute_name = "Sink_Academy_Waiter_Level_Up";        break;    
                        case 15:        attribute_name = "Sink_Academy_Gardener_Level_Up";      break;    
                        case 16:        attribute_name = "Sink_Academy_Joe_Level_Up";           break;    
                        case 17:        attribute_name = "Sink_Academy_Others_Level_Up";        break;    
                        case 18:        attribute_name = "Sink_Academy_Build";                  break;    
                        case 19:        attribute_name = "Sink_Workshop_Build";                 break;    
                        case 20:        attribute_name = "Sink_Workshop_Soup_Station_LevelUp";  break;    
                        case 21:        attribute_name = "Sink_Workshop_Bbq_Grill_LevelUp";     break;    
                        case 22:        attribute_name = "Sink_Workshop_Salad_Bar_LevelUp";     break;    
                        case 23:        attribute_name = "Sink_Workshop_Food_Cutter_LevelUp";   break;    
                        case 24:        attribute_name = "Sink_Workshop_Sauce_Station_LevelUp"; break;    
                        case 25:        attribute_name = "Sink_Workshop_Blender_LevelUp";       break;    
                        case 26:        attribute_name = "Sink_Workshop_Wood_Fired_Oven_LevelUp"; break;
                        case 27:        attribute_name = "Sink_Workshop_Spice_Grinder_LevelUp"; break;
                        case 28:        attribute_name = "Sink_Workshop_Juicer_N_Shaker_LevelUp"; break;
                        case 29:        attribute_name = "Sink_Workshop_Pasta_And_Noodle_Maker_LevelUp"; break;
                        case 30:        attribute_name = "Sink_Workshop_Oven_LevelUp"; break;
                        case 31:        attribute_name = "Sink_Workshop_Sushi_Bar_LevelUp"; break;
                        case 32:        attribute_name = "Sink_Workshop_Fryer_LevelUp"; break;
                        case 33:        attribute_name = "Sink_Workshop_Saute_Station_LevelUp"; break;
                        case 34:        attribute_name = "Sink_Workshop_Indian_Station_LevelUp"; break;
                        case 35:        attribute_name = "Sink_Workshop_Mexican_Station_LevelUp"; break;
                        case 36:        attribute_name = "Sink_Workshop_Tortilla_Press_LevelUp"; break;
                        case 37:        attribute_name = "Sink_Workshop_Dessert_Combi_Station_LevelUp"; break;
                        case 38:        attribute_name = "Sink_Workshop_Beverage_Station_LevelUp"; break;
                        case 39:        attribute_name = "Sink_Workshop_Candy_Press_LevelUp"; break;
                        case 40:        attribute_name = "Sink_Workshop_Soil_Plots_LevelUp"; break;
                        case 41:        attribute_name = "Sink_Workshop_Soil_Layers_LevelUp"; break;
                        case 42:        attribute_name = "Sink_Workshop_Food_Truck_LevelUp"; break;
                        case 43:        attribute_name = "Sink_Workshop_Catering_Truck_LevelUp"; break;
                        case 44:        attribute_name = "Sink_Workshop_Offer_Booth_LevelUp"; break;
                        case 45:        attribute_name = "Sink_Workshop_Outdoor_BBQ_Grill_LevelUp"; break;
                        default:
                            break;
                    }
                    break;
                // Event 16 sits before event 7 in the source but is matched by value. Its table
                // numbers 1 to 13 from scratch and reuses several event 6 names under different
                // ids. For example, "Sink_Workshop_Sushi_Bar_LevelUp" is attribute 1 here but 31
                // under event 6.
                case 16:	// Chefhat Sinks By Level
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Sink_Workshop_Sushi_Bar_LevelUp"; break;
                        case 2:         attribute_name = "Sink_Workshop_Saute_Station_LevelUp"; break;
                        case 3:         attribute_name = "Sink_Workshop_Indian_Station_LevelUp"; break;
                        case 4:         attribute_name = "Sink_Workshop_Tortilla_Press_LevelUp"; break;
                        case 5:         attribute_name = "Sink_Workshop_Hawaii_Station_LevelUp"; break;
                        case 6:         attribute_name = "Sink_Workshop_Dimsum_Station_LevelUp"; break;
                        case 7:         attribute_name = "Sink_Workshop_Dessert_Combi_Station_LevelUp"; break;
                        case 8:         attribute_name = "Sink_Workshop_Beverage_Station_LevelUp"; break;
                        case 9:         attribute_name = "Sink_Workshop_Candy_Press_LevelUp"; break;
                        case 10:         attribute_name = "Sink_Academy_Pablo_LevelUp"; break;
                        case 11:         attribute_name = "Sink_Academy_Nina_LevelUp"; break;
                        case 12:         attribute_name = "Sink_Academy_Alice_LevelUp"; break;
                        case 13:         attribute_name = "Sink_Chef_Challenge_Key_Collection"; break;
                        default:
                            break;
                    }
                    break;
                // Event 7 covers attributes 1 to 18 with no gaps; cases 15 and 16 are written in
                // swapped order, which does not change the mapping.
                case 7:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Source_Dishes_Served";            break;
                        case 2:         attribute_name = "Source_Chefs_Store";              break;
                        case 3:         attribute_name = "Source_Facebook_Offer";           break;
                        case 4:         attribute_name = "Source_Wine_Counter";             break;
                        case 5:         attribute_name = "Source_Gifts_From_Friends";       break;
                        case 6:         attribute_name = "Source_Giftbox";                  break;
                        case 7:         attribute_name = "Source_Daily_Login";              break;
                        case 8:         attribute_name = "Source_Catering_Completed";       break;
                        case 9:         attribute_name = "Source_Catering_Bonus";           break;
                        case 10:        attribute_name = "Source_IAP";                      break;
                        case 11:        attribute_name = "Source_FortuneHut";               break;
                        case 12:        attribute_name = "Source_LevelUp";                  break;
                        case 13:        attribute_name = "Source_ReferFriend";              break;
                        case 14:        attribute_name = "Source_Academy_Chef_Dishes_Served";   break;
                        case 16:        attribute_name = "Source_Academy_Junior_Chef_Dishes_Served";   break;
                        case 15:        attribute_name = "Source_Academy_Chef_Others";   break;
                        case 17:        attribute_name = "Source_Academy_Junior_Chef_Others";   break;
                        case 18:        attribute_name = "Source_Academy_Roy_Dishes_Served";   break;
                        default:
                            break;
                    }
                    break;
                // Event 8 covers attributes 1 to 34 consecutively.
                case 8:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Sink_Goodies";                break;
                        case 2:         attribute_name = "Sink_Goodie_Limit_Increase";  break;
                        case 3:         attribute_name = "Sink_Utility_Upgrade";        break;
                        case 4:         attribute_name = "Sink_Spl_Utility_Upgrade";    break;
                        case 5:         attribute_name = "Sink_Appliance_Slot_Upgrade"; break;
                        case 6:         attribute_name = "Sink_Order_Bypass";           break;
                        case 7:         attribute_name = "Sink_Dish_Bypass";            break;
                        case 8:         attribute_name = "Sink_Staff_Bypass";           break;
                        case 9:         attribute_name = "Sink_Terrain_Bypass";         break;
                        case 10:        attribute_name = "Sink_Appliance_Bypass";       break;
                        case 11:        attribute_name = "Sink_Decor_Bypass";           break;
                        case 12:        attribute_name = "Sink_Tables_Bypass";          break;
                        case 13:        attribute_name = "Sink_Soil_Plots_Bypass";      break;
                        case 14:        attribute_name = "Sink_Store_Item_Bypass";      break;
                        case 15:        attribute_name = "Sink_Instant_Cook";           break;
                        case 16:        attribute_name = "Sink_Instant_Harvest";        break;
                        case 17:        attribute_name = "Sink_Add_ChefStore_Slot";     break;
                        case 18:        attribute_name = "Sink_Clear_ChefStore_Slot";   break;
                        case 19:        attribute_name = "Sink_FoodTruck_SpeedUp";      break;
                        case 20:        attribute_name = "Sink_Serving_Size_Upgrade";   break;
                        case 21:        attribute_name = "Sink_Catering_Time_Extend";   break;
                        case 22:        attribute_name = "Sink_Catering_Cancel";        break;
                        case 23:        attribute_name = "Sink_Call_Joe_Delivery";      break;
                        case 24:        attribute_name = "Sink_Call_Joe_SpeedUp";       break;
                        case 25:        attribute_name = "Sink_Fortune_Hut";            break;
                        case 26:        attribute_name = "Sink_Chef_Hats";              break;
                        case 27:        attribute_name = "Sink_Chef_Circle_Gift";       break;
                        case 28:        attribute_name = "Sink_Mail_Box_Gift";          break;
                        case 29:        attribute_name = "Sink_Storage_Clear";          break;
                        case 30:        attribute_name = "Sink_Parking_Lot_Maintenance";   break;
                        case 31:        attribute_name = "Sink_Joe_Special_Offer";      break;
                        case 32:        attribute_name = "Sink_Mystery_Gift_Box";       break;
                        case 33:        attribute_name = "Sink_Academy";                break;
                        case 34:        attribute_name = "Sink_ Chef_Challenge_Keys_Collection";                break;
                        default:
                            break;
                    }
                    break;
                // Event 9 covers attributes 1 to 15, and several of its names repeat event 7's.
                // For example, "Source_Daily_Login" is attribute 3 here but 7 under event 7.
                case 9:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Source_Gifts_From_Friends";       break;
                        case 2:         attribute_name = "Source_Giftbox";                  break;
                        case 3:         attribute_name = "Source_Daily_Login";              break;
                        case 4:         attribute_name = "Source_Parking_Lot";              break;
                        case 5:         attribute_name = "Source_Facebook_Login";           break;
                        case 6:         attribute_name = "Source_Facebook_Shares";          break;
                        case 7:         attribute_name = "Source_Facebook_Page_Like";       break;
                        case 8:         attribute_name = "Source_Rate_Us";                  break;
                        case 9:         attribute_name = "Source_Force_Update";             break;
                        case 10:        attribute_name = "Source_Server_Down";              break;
                        case 11:        attribute_name = "Source_Facebook_Offers";          break;
                        case 12:        attribute_name = "Source_IAP";                      break;
                        case 13:        attribute_name = "Source_FortuneHut";               break;
                        case 14:        attribute_name = "Source_LevelUp";                  break;
                        case 15:        attribute_name = "Source_ReferFriend";              break;
                        default:
                            break;
                    }
                    break;
                // Event 10 only maps attributes 1 to 3.
                case 10:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Sink_Ingredients";    break;
                        case 2:         attribute_name = "Sink_Seeds";          break;
                        case 3:         attribute_name = "Sink_Watering";       break;
                        default:
                            break;
                    }
                    break;
                // Event 11 has no attribute table.
                case 11:
                    break;
                // Event 12 maps attributes 1 to 9.
                case 12:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "FAN_Impressions";       break;
                        case 2:         attribute_name = "FAN_Clicks";            break;
                        case 3:         attribute_name = "Chartboost_Impressions";        break;
                        case 4:         attribute_name = "Chartboost_Clicks";             break;
                        case 5:         attribute_name = "Supersonic_Views";        break;
                        case 6:         attribute_name = "AdMob_Banner_Impressions";             break;
                        case 7:         attribute_name = "AdMob_Interstitial_Impressions";           break;
                        case 8:         attribute_name = "FB_Rewarded_Video_Impressions";            break;
                        case 9:         attribute_name = "AdMob_Rewarded_Video_Impressions"; break;
                        default:
                            break;
                    }
                    break;
                // Events 13, 15 and 14, in that source order, each map only a few low attribute
                // ids; anything beyond them returns empty.
                case 13:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Invite_Sent";            break;
                        case 2:         attribute_name = "Conversions";            break;
                        default:
                            break;
                    }
                    break;
                case 15:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Claimed";            break;
                        case 2:         attribute_name = "Already_Claimed";            break;
                        case 3:         attribute_name = "Expired";            break;
                        default:
                            break;
                    }
                    break;
                case 14:
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Install_Reward";            break;
                        case 2:         attribute_name = "Refer_Reward";            break;
                        default:
                            break;
                    }
                    break;
                // Event 17 maps attributes 1 to 9, with cases 5/6 and 8/9 written out of order. It
                // has no default label, but an unmatched id simply leaves the switch with the
                // empty name, the same result a default would give.
                case 17:	// Chefhat Source By Level
                    switch(inAttributeID)
                    {
                        case 1:         attribute_name = "Source_Chefhat_Tutorial";            break;
                        case 2:         attribute_name = "Source_Cash_Conversion";            break;
                        case 3:         attribute_name = "Source_Chef_Challenge_Reward";            break;
                        case 4:         attribute_name = "Source_Through_Catering";            break;
                        case 6:         attribute_name = "Source_Pool_Party";            break;
                        case 5:         attribute_name = "Source_Fortune_Hut";            break;
                        case 7:         attribute_name = "Source_ChefCircle_Gifts";            break;
                        case 9:         attribute_name = "Source_Daily_Login";            break;
                        case 8:         attribute_name = "Source_VideoAd_Rewards";            break;
                    }
                    break;
                // Event 18 has a name in GetName but no attributes here.
                case 18:
                    break;
                // Covers event 19 and every unmapped event id.
                default:
                    break;
            }
            // The result is a fixed name or the empty string, except under event 3, where it is
            // whatever CStringWithFormat produced.
            return attribute_name;
        }
    }
}
