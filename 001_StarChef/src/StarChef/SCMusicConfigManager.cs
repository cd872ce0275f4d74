/*
 * Reads Apple Music settings and recommended resources from parsed server JSON and passes them on
 * to AppleMusicManager. SCMusicResource holds a resource's href, id and type strings.
 * SCMusicConfigManager is one eagerly created shared object; its flags, levels, player type and
 * tokens keep their constructor defaults until LoadFromJson runs, and its getters only return the
 * stored fields. LoadFromJson does nothing unless "music_infos" is present. When it is, the method
 * parses settings, forwards recommendations, and then pushes the three tokens to
 * AppleMusicManager, in that order.
 */
using System;
using System.Collections.Generic;
using AppleMusic;

namespace StarChef
{
    public class SCMusicResource
    {
        private string mHref;
        private string mId;
        private string mType;

        public SCMusicResource()
        {
        }
        /// <summary>
        /// Fields start null and are overwritten only for keys that are present; a value that is
        /// not a string stores null.
        /// </summary>
        public void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("href"))
                {
                    mHref = inJsonValue["href"] as string;
                }
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = inJsonValue["id"] as string;
                }
                if (inJsonValue.ContainsKey("type"))
                {
                    mType = inJsonValue["type"] as string;
                }
            }
        }

        // Property variables
        public string href {
            get { return mHref; }
            set { mHref = value; }
        }

        public string id {
            get { return mId; }
            set { mId = value; }
        }

        public string type {
            get { return mType; }
            set { mType = value; }
        }
    }

	public class SCMusicConfigManager
	{
		/// <summary>
		/// Built once when the class is first used; the constructor is private, so this is the only
		/// instance and Instance refers to the same object as this.
		/// </summary>
		private static readonly SCMusicConfigManager instance = new SCMusicConfigManager();

        protected bool mAppleMusicEnabled;
        protected bool mAppleMusicDailyRecommendationsEnabled;
        protected bool mAppleMusicDailyRecommendationsOnLaunch;
        protected bool mAppleMusicRestorePlayback;
        protected int mAppleMusicLevel;
        protected int mAppleMusicDailyRecommendationsLevel;
        protected int mAppleMusicPlayerType;
        protected string mAppleMusicDeveloperToken;
        protected string mAppleMusicAffiliateToken;
        protected string mAppleMusicCampaignToken;

		private SCMusicConfigManager()
		{
            mAppleMusicEnabled = false;
            mAppleMusicDailyRecommendationsEnabled = false;
            mAppleMusicDailyRecommendationsOnLaunch = false;
            mAppleMusicRestorePlayback = false;
            mAppleMusicLevel = 0;
            mAppleMusicDailyRecommendationsLevel = 0;
            mAppleMusicPlayerType = 0;
            mAppleMusicDeveloperToken = string.Empty;
            mAppleMusicAffiliateToken = string.Empty;
            mAppleMusicCampaignToken = string.Empty;
		}

        ~SCMusicConfigManager()
        {
        }
        public static SCMusicConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if(inJsonValue != null)
            {

                // Without "music_infos" the whole call does nothing, even if "misc_infos" is
                // present, so settings and tokens keep their previous values.
                if(inJsonValue.ContainsKey("music_infos"))
                {
                    // The settings come from "misc_infos"; without it they keep their values.
                    Dictionary<string, object> configInfo = inJsonValue.ContainsKey("misc_infos") ? inJsonValue["misc_infos"] as Dictionary<string, object> : null;
                    // Each setting is assigned only when its own key exists, so a partial
                    // "misc_infos" updates just those fields.
                    if (configInfo != null)
                    {
                        if (configInfo.ContainsKey("apl_msc_enbld"))
                        {
                            mAppleMusicEnabled = Convert.ToBoolean(configInfo["apl_msc_enbld"]);
                        }
                        if (configInfo.ContainsKey("apl_msc_dly_rec_enbld"))
                        {
                            mAppleMusicDailyRecommendationsEnabled = Convert.ToBoolean(configInfo["apl_msc_dly_rec_enbld"]);
                        }
                        if (configInfo.ContainsKey("apl_msc_dly_rec_on_launch"))
                        {
                            mAppleMusicDailyRecommendationsOnLaunch = Convert.ToBoolean(configInfo["apl_msc_dly_rec_on_launch"]);
                        }
                        if (configInfo.ContainsKey("apl_msc_rstr_ply_bck"))
                        {
                            mAppleMusicRestorePlayback = Convert.ToBoolean(configInfo["apl_msc_rstr_ply_bck"]);
                        }
                        if (configInfo.ContainsKey("apl_msc_lvl"))
                        {
                            mAppleMusicLevel = Convert.ToInt32(configInfo["apl_msc_lvl"]);
                        }
                        if (configInfo.ContainsKey("apl_msc_dly_rec_lvl"))
                        {
                            mAppleMusicDailyRecommendationsLevel = Convert.ToInt32(configInfo["apl_msc_dly_rec_lvl"]);
                        }
                        if (configInfo.ContainsKey("apl_msc_plyr_typ"))
                        {
                            mAppleMusicPlayerType = Convert.ToInt32(configInfo["apl_msc_plyr_typ"]);
                        }
                        // The as cast gives null for a value that is not a string, and that null
                        // is what the token setters below receive.
                        if (configInfo.ContainsKey("apl_msc_dev_tkn"))
                        {
                            mAppleMusicDeveloperToken = configInfo["apl_msc_dev_tkn"] as string;
                        }
                        if (configInfo.ContainsKey("apl_msc_aff_tkn"))
                        {
                            mAppleMusicAffiliateToken = configInfo["apl_msc_aff_tkn"] as string;
                        }
                        if (configInfo.ContainsKey("apl_msc_camp_tkn"))
                        {
                            mAppleMusicCampaignToken = configInfo["apl_msc_camp_tkn"] as string;
                        }
                    }

                    // If "music_infos" is not a dictionary, the recommendations are skipped but
                    // the token pushes below still run.
                    Dictionary<string, object> musicInfos = inJsonValue["music_infos"] as Dictionary<string, object>;
                    if (musicInfos != null)
                    {
                        if (musicInfos.ContainsKey("rec_res"))
                        {
                            // The "rec_res" value is turned back into JSON text because
                            // LoadRecommendedResources takes a string; an empty result is not
                            // forwarded.
                            string recommendationJsonString = SCUtilities.Serialize(musicInfos["rec_res"]);
                            if (!String.IsNullOrEmpty(recommendationJsonString))
                            {
                                AppleMusicManager.Instance.LoadRecommendedResources(recommendationJsonString);
                            }
                        }
                    }
                    // These run after "misc_infos" is parsed, so AppleMusicManager gets the
                    // freshly loaded tokens, or the earlier ones when "misc_infos" was absent.
                    AppleMusicManager.Instance.SetDeveloperToken(SCMusicConfigManager.Instance.GetAppleMusicDeveloperToken());
                    AppleMusicManager.Instance.SetAppleMusicAffiliateToken(SCMusicConfigManager.Instance.GetAppleMusicAffiliateToken());
                    AppleMusicManager.Instance.SetAppleMusicCampaignToken(SCMusicConfigManager.Instance.GetAppleMusicCampaignToken());
                }

            }
        }

        /// <summary>
        /// Getters return the last loaded values, or false, 0 and empty strings before any load.
        /// </summary>
        public bool IsAppleMusicEnabled()
        {
            return mAppleMusicEnabled;
        }

        public bool IsAppleMusicDailyRecommendationsEnabled()
        {
            return mAppleMusicDailyRecommendationsEnabled;
        }

        public bool NeedsToShowAppleMusicDailyRecommendationsOnLaunch()
        {
            return mAppleMusicDailyRecommendationsOnLaunch;
        }

        public bool CanAppleMusicRestorePlayback()
        {
            return mAppleMusicRestorePlayback;
        }

        public int GetAppleMusicLevel()
        {
            return mAppleMusicLevel;
        }

        public int GetAppleMusicDailyRecommendationsLevel()
        {
            return mAppleMusicDailyRecommendationsLevel;
        }

        public int GetAppleMusicPlayerType()
        {
            return mAppleMusicPlayerType;
        }

        public string GetAppleMusicDeveloperToken()
        {
            return mAppleMusicDeveloperToken;
        }

        public string GetAppleMusicAffiliateToken()
        {
            return mAppleMusicAffiliateToken;
        }

        public string GetAppleMusicCampaignToken()
        {
            return mAppleMusicCampaignToken;
        }
	}
}
