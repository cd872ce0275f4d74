/*
 * Describes one downloadable asset read from a parsed JSON dictionary and decides whether the
 * current device may fetch it. InitFromJSON fills the fields from short keys and adds one
 * CAssetPlatformInfo per platform entry. When no name is given, it takes the name from the URL.
 * The access key, secret key and region getters prefer the values stored for this asset and
 * otherwise ask the SCGameVariablesConfigManager singleton. CanDownload combines the download
 * flag, the platform entries, the running app version and the retina check into one answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
    public class CAssetInfo
    {
        public string mAssetName;
        public string mAssetURL;
        public string mAssetMD5;
        /// <summary>
        /// These credential and region fields are private and are read only through the getters
        /// below, which supply config defaults when a field is empty.
        /// </summary>
        private string mAWSAccessKey;
        private string mAWSSecretKey;
        private string mAWSRegionName;
        public string mAWSBucketName;
        public string mContentMD5;
        public string mContentName;

        public bool mCanDownload;
        public bool mIsOnDemand;
        public int mAssetVersion;
        public int mRequiredGameLevel;
        public int mForceGameLevel;

        public List<CAssetPlatformInfo> mPlatformInfos;

        /// <summary>
        /// Every string starts empty rather than null, and the platform list starts empty, so
        /// CanDownload returns false before InitFromJSON runs.
        /// </summary>
        public CAssetInfo()
        {
            mAssetName = string.Empty;
            mAssetURL = string.Empty;
            mAssetMD5 = string.Empty;
            mAWSAccessKey = string.Empty;
            mAWSSecretKey = string.Empty;
            mAWSRegionName = string.Empty;
            mAWSBucketName = string.Empty;
            mContentMD5 = string.Empty;
            mContentName = string.Empty;

            mCanDownload = false;
            mIsOnDemand = false;
            mAssetVersion = 0;
            mRequiredGameLevel = 0;
            mForceGameLevel = 0;
            mPlatformInfos = new List<CAssetPlatformInfo>();
        }

        /// <summary>
        /// Only keys present in the dictionary overwrite fields, and a null dictionary leaves the
        /// object unchanged. Platform entries are appended to mPlatformInfos, so calling this twice
        /// keeps the entries from both calls.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("can_dwnld"))
                {
                    // Convert.ToBoolean accepts bools, numbers (non-zero is true) and the strings
                    // "true" or "false" in any case; other strings throw FormatException.
                    mCanDownload = Convert.ToBoolean(inJsonValue["can_dwnld"]);
                }
                if (inJsonValue.ContainsKey("on_dmd"))
                {
                    mIsOnDemand = Convert.ToBoolean(inJsonValue["on_dmd"]);
                }
                if (inJsonValue.ContainsKey("asset_version"))
                {
                    mAssetVersion = Convert.ToInt32(inJsonValue["asset_version"]);
                }

                if (inJsonValue.ContainsKey("asset_name"))
                {
                    // The as cast yields null when the value is not a string, and that null is
                    // what gets stored.
                    mAssetName = inJsonValue["asset_name"] as string;
                }
                if (inJsonValue.ContainsKey("asset_url"))
                {
                    mAssetURL = inJsonValue["asset_url"] as string;
                }
                if (inJsonValue.ContainsKey("md5"))
                {
                    mAssetMD5 = inJsonValue["md5"] as string;
                }
                if (inJsonValue.ContainsKey("aws_acc_key"))
                {
                    mAWSAccessKey = inJsonValue["aws_acc_key"] as string;
                }
                if (inJsonValue.ContainsKey("aws_sec_key"))
                {
                    mAWSSecretKey = inJsonValue["aws_sec_key"] as string;
                }
                if (inJsonValue.ContainsKey("aws_reg_name"))
                {
                    mAWSRegionName = inJsonValue["aws_reg_name"] as string;
                }
                if (inJsonValue.ContainsKey("aws_bucket"))
                {
                    mAWSBucketName = inJsonValue["aws_bucket"] as string;
                }
                if (inJsonValue.ContainsKey("cnt_md5"))
                {
                    mContentMD5 = inJsonValue["cnt_md5"] as string;
                }
                if (inJsonValue.ContainsKey("cnt_nme"))
                {
                    mContentName = inJsonValue["cnt_nme"] as string;
                }
                // Unlike the other numeric fields, a missing level becomes 1, not the
                // constructor's 0.
                if (inJsonValue.ContainsKey("required_for_lvl"))
                {
                    // If the value is a double, Convert.ToInt32 rounds ties to the even integer,
                    // so 2.5 gives 2 and 3.5 gives 4.
                    mRequiredGameLevel = Convert.ToInt32(inJsonValue["required_for_lvl"]);
                }
                else
                {
                    mRequiredGameLevel = 1;
                }
                if (inJsonValue.ContainsKey("force_for_lvl"))
                {
                    mForceGameLevel = Convert.ToInt32(inJsonValue["force_for_lvl"]);
                }
                else
                {
                    mForceGameLevel = 1;
                }

                if (inJsonValue.ContainsKey("platforms_infs"))
                {
                    // A value that is not a list, or list entries that are not dictionaries, are
                    // skipped without error. A missing platform or version key leaves that
                    // CAssetPlatformInfo field at its default.
                    List<object> infoValues = inJsonValue["platforms_infs"] as List<object>;
                    if (infoValues != null)
                    {
                        for (int i = 0; i < infoValues.Count; i++)
                        {
                            Dictionary<string, object> infoValue = infoValues[i] as Dictionary<string, object>;
                            if (infoValue != null)
                            {
                                CAssetPlatformInfo info = new CAssetPlatformInfo();
                                if (infoValue.ContainsKey("platform"))
                                {
                                    info.mPlatform = Convert.ToInt32(infoValue["platform"]);
                                }
                                if (infoValue.ContainsKey("min_app_ver"))
                                {
                                    info.mMinAppVersion = infoValue["min_app_ver"] as string;
                                }
                                if (infoValue.ContainsKey("max_app_ver"))
                                {
                                    info.mMaxAppVersion = infoValue["max_app_ver"] as string;
                                }

                                mPlatformInfos.Add(info);
                            }
                        }
                    }

                }

                // With no asset_name, the name becomes whatever CUtilities.LastPathComponent
                // returns for the URL.
                if (mAssetName.Length == 0)
                {
                    mAssetName = CUtilities.LastPathComponent(mAssetURL);
                }
            }
        }

        /// <summary>
        /// Returns the key from the JSON when it is non-empty and the config manager's value
        /// otherwise; the next two getters follow the same rule.
        /// </summary>
        public string GetAWSAccessKey()
        {
            if (string.IsNullOrEmpty(mAWSAccessKey))
            {
                return SCGameVariablesConfigManager.Instance().GetAWSS3GusteauBucketAccessKey();
            }
            return mAWSAccessKey;
        }
        public string GetAWSSecretKey()
        {
            if (string.IsNullOrEmpty(mAWSSecretKey))
            {
                return SCGameVariablesConfigManager.Instance().GetAWSS3GusteauBucketSecretKey();
            }
            return mAWSSecretKey;
        }
        public string GetAWSRegionName()
        {
            if (string.IsNullOrEmpty(mAWSRegionName))
            {
                return SCGameVariablesConfigManager.Instance().GetAWSS3GusteauBucketRegionName();
            }
            return mAWSRegionName;
        }

        /// <summary>
        /// Returns true only if mCanDownload is set and some platform entry matches the current
        /// platform type with the app version inside its range. With no entries, or none for this
        /// platform, the result is false.
        /// </summary>
        public bool CanDownload()
        {
            bool bResult = false;

            if (mCanDownload)
            {
                int platformType = (int)SCUtilities.GetPlatformType();

                // The loop stops at the first matching entry that accepts the version, so later
                // entries for the same platform are checked only while the earlier ones fail.
                for (int i = 0; i < mPlatformInfos.Count && !bResult; i++)
                {
                    if (mPlatformInfos[i].mPlatform == platformType)
                    {
                        // The Version constructor throws if the app version or a bound string is
                        // not in dotted numeric form.
                        Version appVersion = new Version(SCUtilities.GetAppVersion());
                        Version minAppVersion = null;
                        Version maxAppVersion = null;
                        if (!string.IsNullOrEmpty(mPlatformInfos[i].mMinAppVersion))
                        {
                            minAppVersion = new Version(mPlatformInfos[i].mMinAppVersion);
                        }

                        if (!string.IsNullOrEmpty(mPlatformInfos[i].mMaxAppVersion))
                        {
                            maxAppVersion = new Version(mPlatformInfos[i].mMaxAppVersion);
                        }

                        if (minAppVersion != null && maxAppVersion != null)
                        {
                            // Both bounds are inclusive, but Version ranks a missing component
                            // below zero. With app version 1.2.0 and max 1.2, CompareTo returns 1
                            // and the asset is rejected.
                            if (appVersion.CompareTo(minAppVersion) >= 0 && appVersion.CompareTo(maxAppVersion) <= 0)
                            {
                                bResult = true;
                            }
                        }
                        else if (minAppVersion != null)
                        {
                            if (appVersion.CompareTo(minAppVersion) >= 0)
                            {
                                bResult = true;
                            }
                        }
                        else if (maxAppVersion != null)
                        {
                            if (appVersion.CompareTo(maxAppVersion) <= 0)
                            {
                                bResult = true;
                            }
                        }
                        else
                        {
                            // An entry with neither bound accepts any app version.
                            bResult = true;
                        }
                    }
                }

                if (bResult)
                {
                    // Non-retina devices are refused any asset whose name contains the lowercase
                    // text "retina", because Contains is case-sensitive.
                    if (SCUtilities.IsRetina() == false && mAssetName.Contains("retina"))
                    {
                        bResult = false;
                    }
                }
            }

            return bResult;
        }
    }
}
