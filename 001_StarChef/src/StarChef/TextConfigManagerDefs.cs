namespace StarChef
{
    /// <summary>
    /// Ids of texts: the lower-case ones are SCTextConfigManager text ids, the upper-case ones
    /// localization keys.
    /// </summary>
    public static class TextConfigManagerDefs
    {
        public const string SPL_RWD_HEAD = "spl_rwd_head";
        public const string SPL_RWD_DESC = "spl_rwd_desc";
        public const string SPL_RWD_AMT = "spl_rwd_amt";
        public const string SPL_RWD_CLCT = "spl_rwd_clct";
        public const string GIFT_FOR_YOU_HDR = "gift_for_you_hdr";
        public const string LANG_SEL_HEAD = "lang_sel_head";
        public const string ADV_SETTINGS = "ADV_SETTINGS";
        public const string DBL_TAP_CONFM_DESC = "DBL_TAP_CONFM_DESC";
        public const string HINT_SYS_DESC = "HINT_SYS_DESC";
    }
}
