/*
 * Keeps the list of languages the game offers, each with a key, display name, Facebook flag, theme
 * and bot profile key, and answers lookups by position or key. A lazily created shared object
 * starts with six built-in languages. InitFromJSON then clears that list and rebuilds it from the
 * "lang_infs" array of a parsed JSON dictionary. Lookups scan the list in order and return the
 * first entry whose key matches, so if a key appears twice the later copy is never returned.
 */
using System;
using System.Collections.Generic;
using StarChef;


namespace StarChef
{
    // * Singleton
    public class SCLanguageConfigManager
    {
        /// <summary>
        /// Ordered language entries; GetLanguageKeyAtIndex indexes into this order and the key
        /// searches walk it from the start.
        /// </summary>
        protected List<SCLanguageInfo> mLanguageInfoList;
        
        private static SCLanguageConfigManager _instance = null;
        /// <summary>
        /// Seeds six languages (en, de, fr, es, it, ru), all with Facebook on, theme 0 and an empty
        /// bot profile key, so lookups work before any server data arrives. A new SCLanguageInfo is
        /// created for each block, so every list entry is a distinct object.
        /// </summary>
        public SCLanguageConfigManager()
        {
            mLanguageInfoList = new List<SCLanguageInfo>();
            
            //Create a english bydefault
            SCLanguageInfo languageInfo = new SCLanguageInfo();
            languageInfo.mLanguageKey = "en";
            languageInfo.mLanguageName = "ENGLISH";            
            languageInfo.mFacebookEnabled = true;
            languageInfo.mThemeID = 0;
            languageInfo.mBotProfileKey = string.Empty;
            mLanguageInfoList.Add(languageInfo);

            languageInfo = new SCLanguageInfo();
            languageInfo.mLanguageKey = "de";
            languageInfo.mLanguageName = "GERMAN";            
            languageInfo.mFacebookEnabled = true;
            languageInfo.mThemeID = 0;
            languageInfo.mBotProfileKey = string.Empty;
            mLanguageInfoList.Add(languageInfo);

            languageInfo = new SCLanguageInfo();
            languageInfo.mLanguageKey = "fr";
            languageInfo.mLanguageName = "FRENCH";            
            languageInfo.mFacebookEnabled = true;
            languageInfo.mThemeID = 0;
            languageInfo.mBotProfileKey = string.Empty;
            mLanguageInfoList.Add(languageInfo);

            languageInfo = new SCLanguageInfo();
            languageInfo.mLanguageKey = "es";
            languageInfo.mLanguageName = "SPANISH";            
            languageInfo.mFacebookEnabled = true;
            languageInfo.mThemeID = 0;
            languageInfo.mBotProfileKey = string.Empty;
            mLanguageInfoList.Add(languageInfo);

            languageInfo = new SCLanguageInfo();
            languageInfo.mLanguageKey = "it";
            languageInfo.mLanguageName = "ITALIAN";            
            languageInfo.mFacebookEnabled = true;
            languageInfo.mThemeID = 0;
            languageInfo.mBotProfileKey = string.Empty;
            mLanguageInfoList.Add(languageInfo);

            languageInfo = new SCLanguageInfo();
            languageInfo.mLanguageKey = "ru";
            languageInfo.mLanguageName = "RUSSIAN";            
            languageInfo.mFacebookEnabled = true;
            languageInfo.mThemeID = 0;
            languageInfo.mBotProfileKey = string.Empty;
            mLanguageInfoList.Add(languageInfo);
        }

        /// <summary>
        /// Creates the shared manager on the first call and returns that same object afterwards;
        /// its built-in languages last only until InitFromJSON runs.
        /// </summary>
        public static SCLanguageConfigManager Instance()
        {
            if (_instance == null)
            {
                _instance = new SCLanguageConfigManager();
            }

            return _instance;
        }

        private void DeleteInstance()
        {
            mLanguageInfoList.Clear();
        }

        /// <summary>
        /// Replaces the language list with entries from inJsonValue["lang_infs"]; a field whose key
        /// is missing keeps the SCLanguageInfo default.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            // The list is cleared before the null check, so a null dictionary, or one without
            // "lang_infs", leaves no languages at all, not even the built-in six.
            DeleteInstance();
            if(inJsonValue != null)
            {
                if(inJsonValue.ContainsKey("lang_infs"))
                {
                    List<object> languageInfoList =  inJsonValue["lang_infs"] as List<object>;
                    for(int languageInfoCount = 0;languageInfoCount < languageInfoList.Count; languageInfoCount++)
                    {
                         Dictionary<string, object> inLanguageInfo = languageInfoList[languageInfoCount] as Dictionary<string, object>;
                         SCLanguageInfo newLanguageInfo = new SCLanguageInfo();

                         // The key is read first because the Facebook rule and the "fa" filter
                         // below both test mLanguageKey.
                         if(inLanguageInfo.ContainsKey("key"))
                         {
                             newLanguageInfo.mLanguageKey = (((object)inLanguageInfo["key"]) as string);
                         }
                         if(inLanguageInfo.ContainsKey("nme_k"))
                         {
                             newLanguageInfo.mLanguageName = (((object)inLanguageInfo["nme_k"]) as string);
                         }
                         if (inLanguageInfo.ContainsKey("theme"))
                         {
                             newLanguageInfo.mThemeID = Convert.ToInt32(inLanguageInfo["theme"]);
                         }
                         // A true value is stored as is, but a false value survives only for key
                         // "zh-Hans". For example, {key:"ja", fb_enabld:false} ends with
                         // mFacebookEnabled true, while {key:"zh-Hans", fb_enabld:false} ends
                         // false.
                         if (inLanguageInfo.ContainsKey("fb_enabld"))
                         {
                             newLanguageInfo.mFacebookEnabled = Convert.ToBoolean(inLanguageInfo["fb_enabld"]);
                             // If the data isn't true, ensure that only zh-Hans is false.
                             if (!Convert.ToBoolean(inLanguageInfo["fb_enabld"]))
                             {
                                 newLanguageInfo.mFacebookEnabled = (newLanguageInfo.mLanguageKey == "zh-Hans") ? false : true;
                             }
                         }
                         if (inLanguageInfo.ContainsKey("bot_p_key"))
                         {
                             newLanguageInfo.mBotProfileKey = (((object)inLanguageInfo["bot_p_key"]) as string);
                         }

                        // Entries keyed "fa" are parsed but never added, so no lookup finds them
                        // and they are not counted.
                        if (newLanguageInfo.mLanguageKey != "fa")
                        {
                            mLanguageInfoList.Add(newLanguageInfo);
                        }  
                    }
                }            
            }
        }

        public int GetCountOfLanguage()
        {
            return mLanguageInfoList.Count;
        }

        /// <summary>
        /// Returns the key at list position inIndex, or an empty string when inIndex is at or past
        /// the count, e.g. index 6 with six entries.
        /// </summary>
        public string GetLanguageKeyAtIndex(int inIndex)
        {
            string dataString = string.Empty;	
		    int totalEntries = mLanguageInfoList.Count;
		    if (inIndex < totalEntries)
		    {
			    SCLanguageInfo languageInfo  =  mLanguageInfoList[inIndex];
			    dataString = languageInfo.mLanguageKey;
		   }
        
            return dataString;
        }

        /// <summary>
        /// Only keys present in the list get a name; an unknown key returns an empty string without
        /// consulting CultureInfo.
        /// </summary>
        public string GetLanguageNameForKey(string inKey)
        {
            string dataString = string.Empty;
            
            int totalEntries = mLanguageInfoList.Count;
            for (int index = 0; index < totalEntries; index++)
            {
                SCLanguageInfo languageInfo  =  mLanguageInfoList[index];
			    if (languageInfo.mLanguageKey == inKey)
			    {
                    // The name is the .NET culture's NativeName for the IETF tag, not the stored
                    // mLanguageName; the two Chinese variants get an extra fixed label so they can
                    // be told apart.
                    dataString = System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag(inKey).NativeName;
                    switch(inKey)
                    {
                        case "zh-Hant": dataString += " (繁体中文)"; break;
                        case "zh-Hans": dataString += " (简体中文)"; break;
                        default: break;
                    }    

                    break;
                }
            }
            return dataString;
        }

        /// <summary>
        /// Returns the stored entry object itself, so the caller's changes alter the shared list;
        /// returns null when no key matches.
        /// </summary>
        public SCLanguageInfo GetLanguageInfo(string inKey)
        {
            SCLanguageInfo langInfo = null;
            int totalEntries = mLanguageInfoList.Count;
            for (int index = 0; index < totalEntries; index++)
            {
                SCLanguageInfo languageInfo  =  mLanguageInfoList[index];
			    if (languageInfo.mLanguageKey == inKey)
			    {
                    langInfo = languageInfo;
                    break;
                }
            }
            return langInfo;
        }

    }
}
