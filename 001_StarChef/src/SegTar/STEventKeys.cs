/*
 * Collects the string keys used in event payloads: API credentials, event name, type and values,
 * in-app purchase details, campaign, session and A/B test data, user identifiers, push token,
 * logs, game-sync old ID and churn details. The class holds only constants. Changing a value
 * changes the key written wherever that constant is used.
 */
using UnityEngine;

namespace SegTar
{
    public class STEventKeys
    {
        // Event constants
        public const string kEVENT_API_KEY = "api_key";
        public const string kEVENT_SECRET_KEY = "api_secret";

        public const string kEVENTKEY_TOKEN = "token";
        public const string kEVENTKEY_EVENTS = "events";
        public const string kEVENTKEY_EVENT_NAME = "name";
        public const string kEVENTKEY_EVENT_TYPE = "type";
        /// <summary>
        /// Key suffixes separate the numeric value from the text value of an event.
        /// </summary>
        public const string kEVENTKEY_EVENT_NUMERIC_VALUE = "val_i";
        public const string kEVENTKEY_EVENT_TEXT_VALUE = "val_s";
        public const string kEVENTKEY_EVENT_ATTRIBUTES = "attr";

        /// <summary>
        /// Keys for the purchase list and for each purchase's product ID, name, currency, cost and
        /// quantity.
        /// </summary>
        public const string kEVENTKEY_IAP_PURCHASES = "purchases";
        public const string kEVENTKEY_IAP_PRODUCT_ID = "pack_id";
        public const string kEVENTKEY_IAP_PRODUCT_NAME = "pack_name";
        public const string kEVENTKEY_IAP_PRODUCT_CURRENCYCODE = "cur";
        public const string kEVENTKEY_IAP_PRODUCT_COST = "cost";
        public const string kEVENTKEY_IAP_PRODUCT_QUANTITY = "quant";

        /// <summary>
        /// Two different keys exist for a campaign identifier, c_id and campaign_id, so the same
        /// value can appear under either one.
        /// </summary>
        public const string kEVENTKEY_CAMPAIN_ID = "c_id";
        public const string kEVENTKEY_CAMPAIN_EVENT_CID = "campaign_id";
        public const string kEVENTKEY_SESSION = "session";
        public const string kEVENTKEY_SESSION_LENGTH = "length";

        public const string kEVENTKEY_USERDETAILS = "details";
        public const string kEVENTKEY_GCID = "gcid";
        public const string kEVENTKEY_FBID = "fbid";
        public const string kEVENTKEY_IDFA = "idfa";
        public const string kEVENTKEY_MONGOID = "mid";
        public const string kEVENTKEY_IDFV = "idfv";

        public const string kEVENTKEY_CAMPAIN = "campaign";
        public const string kEVENTKEY_ID = "id";
        public const string kEVENT_CAMPAIN_WHAT = "what";
		public const string kEVENT_CAMPAIN_ABTEST_ID = "ab_test";


        
        public const string kEVENTKEY_PUSHTOKEN = "push_token"; 

        public  const string kEVENTKEY_LOGS = "logs"; 
            
        public const string kEVENTKEY_GAMESYNC_OLDID = "old_id";
            
        public const string kEVENTKEY_CHURN_DETAILS = "churn_details";
    }
}
