/*
 * Gives each localization key as a compile-time string constant, so callers look texts up through
 * a field name the compiler checks rather than a typed string, and a misspelt key fails to build.
 */
namespace StarChef
{
    /// <summary>
    /// Localization keys used by name; each key is its own name.
    /// </summary>
    public static class LocalizationKeyConstants
    {
        public const string ON = "ON";
        public const string OFF = "OFF";
        public const string OK = "OK";
        public const string SETTINGS = "SETTINGS";
        public const string ABOUT = "ABOUT";
        public const string ADV_SETTINGS = "ADV_SETTINGS";
        public const string SETNG_NOTIF = "SETNG_NOTIF";
        public const string LANGUAGE = "LANGUAGE";
        public const string APPLE_MUSIC = "APPLE_MUSIC";
        public const string LOGIN_TO_FB = "LOGIN_TO_FB";
        public const string LOGOUT_OF_FB = "LOGOUT_OF_FB";
        public const string RESTORE_PURCHASES = "RESTORE_PURCHASES";
        public const string MANAGE_SUBSCR = "MANAGE_SUBSCR";
        /// <summary>
        /// The speedy dialog has separate keys for its header and its description, each looked up
        /// on its own.
        /// </summary>
        public const string SPEEDY_DLG_HDR = "SPEEDY_DLG_HDR";
        public const string SPEEDY_DLG_DESC = "SPEEDY_DLG_DESC";
        /// <summary>
        /// The three STR_FIV_STAT keys are independent lookups: one for COM_SON and two numbered
        /// description lines, DESC_1 and DESC_2.
        /// </summary>
        public const string STR_FIV_STAT_COM_SON = "STR_FIV_STAT_COM_SON";
        public const string STR_FIV_STAT_DESC_1 = "STR_FIV_STAT_DESC_1";
        public const string STR_FIV_STAT_DESC_2 = "STR_FIV_STAT_DESC_2";
    }
}
