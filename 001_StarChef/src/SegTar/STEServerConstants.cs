/*
 * Gathers the server endpoints and the JSON and query keys used to talk to them. The live URL is
 * computed on each read, while the stage and development URLs are fixed constants. The request
 * keys name the fields of the common-data block and the envelope built by the server interface.
 * The response and setting keys and the two integer status values name the remaining fields
 * exchanged with the server.
 */
using UnityEngine;

namespace SegTar
{
    public class STEServerConstants
    {
        // Production server: the setting SEGTAR_SERVER_URL where it is set (the start points it at this machine)
        public static string kSTEServerLiveServer
        {
            get
            {
                // Read every time the property is accessed, so a change to the environment
                // variable is seen by the next read. A field that stored an earlier read keeps its
                // old value.
                string url = System.Environment.GetEnvironmentVariable("SEGTAR_SERVER_URL");
                return string.IsNullOrEmpty(url) ? "https://events-live.example/clientside_php/common.php" : url;
            }
        }
        // Stage server for temp stuff
        public const string kSTEServerStageServer = "http://events-stage.example/clientside_php/common.php";
        // Dev Server for testing
        public const string kSTEDevelopmentServer = "http://events-dev.example/clientside_php/common.php";
        
         
       
        /// <summary>
        /// Used as the query-string parameter that carries the numeric message type, for example
        /// "?message_type=3".
        /// </summary>
        public const string kSTEServerMessgeType   = "message_type";
        public const string kSTEServerData         = "data";
        // Request keys
        public const string kREQUESTKEY_MESSAGE_TYPE       = kSTEServerMessgeType;
        public const string kREQUESTKEY_MESSAGE_STATUS     = "status";
        /// <summary>
        /// Key of the envelope entry that holds the device and app dictionary built for every
        /// request.
        /// </summary>
        public const string kREQUESTKEY_MESSAGE_COMMON     = "common";
        public const string kREQUESTKEY_APP_VERSION        = "version";
        public const string kREQUESTKEY_DEVICE_LANGUAGE    = "lan";
        public const string kREQUESTKEY_DEVICE_TIMESTAMP   = "timestamp";
        public const string kREQUESTKEY_DEVICE_UNIQUE_ID   = "device_id";
        public const string kREQUESTKEY_GAME_UNIQUE_ID     = "game_id";
        public const string kREQUESTKEY_APP_NAME           = "appname";
        public const string kREQUESTKEY_DEVICE_TOKEN       = "devicetoken";
        public const string kREQUESTKEY_DEVICE_NAME        = "device_name";
        public const string kREQUESTKEY_DEVICE_MODEL       = "device_model";
        public const string kREQUESTKEY_DEVICE_SYSTEM_VER  = "system_version";
        public const string kREQUESTKEY_DEVICE_TYPE        = "device_type";
        public const string kREQUESTKEY_PLATFORM           = "platform";
        public const string kREQUESTKEY_SDK_VER            = "sdk_ver";
        public const string kREQUESTKEY_GAMELANGUAGE       = "g_lan";
        public const string kREQUESTKEY_STORE_ID           = "store_id";


        /// <summary>
        /// Key of the envelope entry for the caller's payload. It is left out entirely when the
        /// payload is null.
        /// </summary>
        public const string kREQUESTKEY_MESSAGE_DATA       = "message_data";

        /// <summary>
        /// Name of the form field whose value is the URL-escaped JSON, or the Base64 of its gzip
        /// when the payload is sent compressed.
        /// </summary>
        public const string kREQUESTKEY_DATA               = "data";
        public const string kREQUESTKEY_USER_ID            = "user_id";
        /// <summary>
        /// Added to the common data with the value "gz" when the reply is expected to be
        /// gzip-compressed.
        /// </summary>
        public const string kREQUESTKEY_COMPRESSION        = "compression";
        public const string kREQUESTKEY_TOKEN              = "token";


        // Respose keys
        public const string kREQUESTKEY_FINGERPRINT         = "fingerprint";
        public const string kREQUESTKEY_REQUIRED_CONFIGS    = "required_configs";
        public const string kREQUESTKEY_NEED_FINGER_PRINTS  = "need_fingerprint";
        public const string kREQUESTKEY_SHOULD_LOG          = "should_log";
        public const string kREQUESTKEY_GAMECONFIGS         = "game_config";
        public const string kREQUESTKEY_CONFIG_EVENTS       = "events";
        public const string kREQUESTKEY_BLOCKED_EVENTS      = "blocked";
        public const string kREQUESTKEY_TRIGGERED_EVENTS    = "triggers";
        public const string kREQUESTKEY_CONFIG_SETTINGS     = "settings";
        
        // Setting Values
        public const string kREQUESTKEY_SETTINGS_CACHE_COUNT = "cache_count";
        public const string kREQUESTKEY_SERVERLOGS_COUNT = "log_count";

        public const int kREQUESTKEY_STATUS_SUCCESS          = 301;
        public const int kREQUESTKEY_STATUS_FAILUE           = 302;
      
        
    };
    

}
