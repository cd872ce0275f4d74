/*
 * Holds the text and graph settings of one numbered story post and builds localized display text
 * for it. LoadFromJson reads short keys from a parsed JSON-style dictionary. From them it derives
 * the action graph path, the full action and object type names and the action property, adding a
 * fixed namespace prefix unless custom "c_a_t" or "c_o_t" values are given. The three text getters
 * each look up a stored localization key through CLocalizationManager and, when a name is passed,
 * insert it with CUtilities.CStringWithFormat. The keys must therefore be loaded or set before the
 * text is requested.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class SCFBStoryInfo
    {
        protected int mID;
        protected string mActionType;
        protected string mActionGraphPath;
        protected string mActionProperty;
        protected string mObjectType;
        protected string mHeaderKey;
        protected string mSubHeaderKey;
        protected string mDescriptionKey;

        /// <summary>
        /// Every string starts empty rather than null, so the getters return "" on an object that
        /// was never loaded.
        /// </summary>
        public SCFBStoryInfo()
        {
            mID = 0;
            mActionType = string.Empty;
            mActionGraphPath = string.Empty;
            mActionProperty = string.Empty;
            mObjectType = string.Empty;
            mHeaderKey = string.Empty;
            mSubHeaderKey = string.Empty;
            mDescriptionKey = string.Empty;
        }

        ~SCFBStoryInfo()
        {
        }

        public void SetID(int inID)
        {
            mID = inID;
        }

        public int GetID()
        {
            return mID;
        }

        public void SetActionType(string inType)
        {
            mActionType = inType;
        }

        public string GetActionType()
        {
            return mActionType;
        }

        public void SetActionGraphPath(string inPath)
        {
            mActionGraphPath = inPath;
        }

        public string GetActionGraphPath()
        {
            return mActionGraphPath;
        }

        public void SetActionProperty(string inProperty)
        {
            mActionProperty = inProperty;
        }

        public string GetActionProperty()
        {
            return mActionProperty;
        }

        public void SetObjectType(string inType)
        {
            mObjectType = inType;
        }

        public string GetObjectType()
        {
            return mObjectType;
        }

        public void SetHeaderKey(string inKey)
        {
            mHeaderKey = inKey;
        }

        public string GetHeaderKey()
        {
            return mHeaderKey;
        }

        public void SetSubHeaderKey(string inKey)
        {
            mSubHeaderKey = inKey;
        }

        public string GetSubHeaderKey()
        {
            return mSubHeaderKey;
        }

        public void SetDescriptionKey(string inKey)
        {
            mDescriptionKey = inKey;
        }

        public string GetDescriptionKey()
        {
            return mDescriptionKey;
        }

        /// <summary>
        /// Absent keys leave fields unchanged, and a null dictionary does nothing. String values
        /// are read with as, so a non-string value becomes null.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                // Event id
                if (inJsonValue.ContainsKey("id") == true)
                {
                    mID = Convert.ToInt32(inJsonValue["id"]);
                }

                // Custom Action Type
                if (inJsonValue.ContainsKey("c_a_t") == true)
                {
                    // A custom action type is used verbatim, with no prefix, in both the type and
                    // the path; for example, "c_a_t" = "share" gives type "share" and path
                    // "/me/share".
                    mActionType = inJsonValue["c_a_t"] as string;
                    mActionGraphPath = "/me/" + mActionType;
                }
                else
                {
                    // Action Type
                    if (inJsonValue.ContainsKey("a_t") == true)
                    {
                        mActionType = inJsonValue["a_t"] as string;
                    }

                    // The path is built before the prefix is added to the type, so "a_t" = "cook"
                    // gives path "/me/starchefgame:cook" and type "starchefgame:cook". Without
                    // "a_t", the prefix is added to whatever type is already held. On a fresh
                    // object that is empty, giving "/me/starchefgame:" and "starchefgame:".
                    mActionGraphPath = "/me/starchefgame:" + mActionType;
                    mActionType = "starchefgame:" + mActionType;
                }

                // Custom Object Type
                if (inJsonValue.ContainsKey("c_o_t") == true)
                {
                    mObjectType = inJsonValue["c_o_t"] as string;

                    // Custom Action property
                    if (inJsonValue.ContainsKey("c_a_p") == true)
                    {
                        mActionProperty = inJsonValue["c_a_p"] as string;
                    }
                    else
                    {
                        mActionProperty = mObjectType;
                    }
                }
                else
                {
                    // Object Type
                    if (inJsonValue.ContainsKey("o_t") == true)
                    {
                        mObjectType = inJsonValue["o_t"] as string;
                    }

                    // The property takes the bare object type before the prefix is applied: "o_t"
                    // = "dish" gives property "dish" and object type "starchefgame:dish".
                    mActionProperty = mObjectType;

                    mObjectType = "starchefgame:" + mObjectType;
                }

                // Header Key
                if (inJsonValue.ContainsKey("h_k") == true)
                {
                    mHeaderKey = inJsonValue["h_k"] as string;
                }

                // Sub Header Key
                if (inJsonValue.ContainsKey("sh_k") == true)
                {
                    mSubHeaderKey = inJsonValue["sh_k"] as string;
                }

                // Description Key
                if (inJsonValue.ContainsKey("d_k") == true)
                {
                    mDescriptionKey = inJsonValue["d_k"] as string;
                }
            }
        }

        /// <summary>
        /// Looks up the text for the header key, passing string.Empty as the second argument of
        /// GetLocalizedStringForKey. A non-empty name is passed as the single format argument to
        /// CStringWithFormat, while an empty name returns the localized text unformatted. A null
        /// name throws NullReferenceException at the Length check.
        /// </summary>
        public string GetHeader(string inName)
        {
            string header_text = CLocalizationManager.Instance().GetLocalizedStringForKey(GetHeaderKey(), string.Empty);
            if (inName.Length > 0)
            {
                string value = inName;
                header_text = CUtilities.CStringWithFormat(header_text, value);
            }
            return header_text;
        }

        /// <summary>
        /// Follows the same steps as GetHeader, using the sub-header key.
        /// </summary>
        public string GetSubHeader(string inName)
        {
            string sub_header_text = CLocalizationManager.Instance().GetLocalizedStringForKey(GetSubHeaderKey(), string.Empty);
            if (inName.Length > 0)
            {
                string value = inName;
                sub_header_text = CUtilities.CStringWithFormat(sub_header_text, value);
            }
            return sub_header_text;
        }

        /// <summary>
        /// Follows the same steps as GetHeader, using the description key.
        /// </summary>
        public string GetDescription(string inName)
        {
            string desc_text = CLocalizationManager.Instance().GetLocalizedStringForKey(GetDescriptionKey(), string.Empty);
            if (inName.Length > 0)
            {
                string value = inName;
                desc_text = CUtilities.CStringWithFormat(desc_text, value);
            }
            return desc_text;
        }
    }
}
