/*
 * Loads text configuration from parsed JSON into a shared manager reached through Instance(), then
 * applies it to text elements on request. InitFromJSON sorts entries by ID. IDs named in the fixed
 * terrain list get full styling records: font, size, color, lines, alignment, outline and optional
 * 3D effects. Every other ID with non-empty text is stored only as a mapping from ID to a text
 * key. ApplyConfigToTextElement reads the styling records and ApplyTextToTextComponent reads the
 * ID-to-key mapping, and both resolve the final string through CLocalizationManager, so
 * InitFromJSON must run before either finds data. InitLocalizationTextFromJSON writes per-language
 * localization files to disk and leaves the in-memory maps alone.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// All Texts are now managed in the config file
    /// Language specific configuration is done in the Font Manager.
    /// </summary>
    public class SCTextConfigManager
    {
        /// <summary>
        /// Styling records for terrain-list IDs, keyed by text ID; only the first record seen for
        /// an ID is kept.
        /// </summary>
        private Dictionary<string, SCTextDetails> mTextMap;
        /// <summary>
        /// 3D effect settings, keyed by the same IDs as mTextMap, present only for records whose
        /// is_3d_text value was positive.
        /// </summary>
        private Dictionary<string, SC3DTextDetails> m3DTextMap;
        /// <summary>
        /// IDs whose config entries are parsed into full styling records; any other ID goes to
        /// m_TextDetailsUsedInUI instead. InitFromJSON reads this list but never changes it, so an
        /// ID must be added here for its text to get styling support.
        /// </summary>
        private List<string> m_TextDetailsUsedInTerrain;
        /// <summary>
        /// Maps a UI text ID to the text value from the config, which ApplyTextToTextComponent then
        /// uses as the localization key.
        /// </summary>
        private Dictionary<string, string> m_TextDetailsUsedInUI;

        /// <summary>
        /// The terrain ID list is filled before the maps are created, and it must be complete
        /// before InitFromJSON runs, because every entry is routed by membership in it.
        /// </summary>
        public SCTextConfigManager()
        {
            m_TextDetailsUsedInTerrain = new List<string>();
            m_TextDetailsUsedInTerrain.Add("pp_rcp_rq_ned");
            m_TextDetailsUsedInTerrain.Add("help_callout_name");
            m_TextDetailsUsedInTerrain.Add("pp_rcp_rq_btn");
            m_TextDetailsUsedInTerrain.Add("pp_rcp_rq_hve");
            m_TextDetailsUsedInTerrain.Add("chef_store_hdr");
            m_TextDetailsUsedInTerrain.Add("dairy_store_hdr");
            m_TextDetailsUsedInTerrain.Add("acdmy_hdr_txt");
            m_TextDetailsUsedInTerrain.Add("wrkshp_hdr_txt");
            m_TextDetailsUsedInTerrain.Add("chf_chall_bldg_txt");
            m_TextDetailsUsedInTerrain.Add("chf_chall_brd_text_1");
            m_TextDetailsUsedInTerrain.Add("chf_chall_brd_text_2");
            m_TextDetailsUsedInTerrain.Add("meat_store_hdr");
            m_TextDetailsUsedInTerrain.Add("super_market_hdr");
            m_TextDetailsUsedInTerrain.Add("catering_terrain_hdr");
            m_TextDetailsUsedInTerrain.Add("loading");
            m_TextDetailsUsedInTerrain.Add("name_board_00");
            m_TextDetailsUsedInTerrain.Add("name_board_01");
            m_TextDetailsUsedInTerrain.Add("name_board_02");
            m_TextDetailsUsedInTerrain.Add("rest_lke_cnt");
            m_TextDetailsUsedInTerrain.Add("pp_rcp_rq_hve_red");

            m_TextDetailsUsedInTerrain.Add("fnad_bll_brd_spnsd");
            m_TextDetailsUsedInTerrain.Add("fnad_bldn_spnsd");
            m_TextDetailsUsedInTerrain.Add("fnad_sml_brd_spnsd");

            m_TextDetailsUsedInTerrain.Add("ftn_deduction_score");
            m_TextDetailsUsedInTerrain.Add("name_board_txt");
            m_TextDetailsUsedInTerrain.Add("xp_fall_count_txt");
            m_TextDetailsUsedInTerrain.Add("text_scn_01_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_02_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_03_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_04_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_05_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_06_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_07_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_08_header_01");
            m_TextDetailsUsedInTerrain.Add("text_scn_09_header_01");

            mTextMap = new Dictionary<string, SCTextDetails>();
            m3DTextMap = new Dictionary<string, SC3DTextDetails>();
            m_TextDetailsUsedInUI = new Dictionary<string, string>();
        }

        private static SCTextConfigManager _instance;
        /// <summary>
        /// Creates the shared manager on the first call and returns that same object afterwards;
        /// the constructor is public, so separate instances with their own maps can still be made.
        /// </summary>
        public static SCTextConfigManager Instance()
        {
            if(_instance == null)
            {
                _instance = new SCTextConfigManager();
            }
            return _instance;
        }
        /// <summary>
        /// Empties the three maps but keeps the terrain ID list, so the next load starts empty with
        /// the same routing.
        /// </summary>
        private void DeleteInstance()
        {
            mTextMap.Clear();
            m3DTextMap.Clear();
            m_TextDetailsUsedInUI.Clear();
        }

        /// <summary>
        /// Replaces all loaded text data with the entries in inJsonValue; a null list leaves the
        /// maps empty, and entries that are not dictionaries are skipped.
        /// </summary>
        public void InitFromJSON(List<object> inJsonValue)
        {
            // Clearing first means a second call replaces the data from the first rather than
            // merging with it.
            DeleteInstance();

            if(inJsonValue != null)
            {
                for(int iter = 0; iter < inJsonValue.Count; ++iter)
                {
                    Dictionary<string, object> valueObj = inJsonValue[iter] as Dictionary<string, object>;
                    if(valueObj != null)
                    {
                        // An entry without text_id is handled under the empty-string ID.
                        string textID = string.Empty;
                        if(valueObj.ContainsKey("text_id"))
                        {
                            textID = valueObj["text_id"] as string;
                        }

                        // Routing step: non-terrain IDs keep only their text, while terrain IDs
                        // get a full styling record in the else branch.
                        if(!m_TextDetailsUsedInTerrain.Contains(textID))
                        {
                            string text = string.Empty;
                            if(valueObj.ContainsKey("text"))
                            {
                                text = valueObj["text"] as string;
                                // Empty or missing text stores no UI mapping, so
                                // ApplyTextToTextComponent later falls back to localizing the ID
                                // itself.
                                if(!string.IsNullOrEmpty(text))
                                {
                                    if(!m_TextDetailsUsedInUI.ContainsKey(textID))
                                    {
                                        m_TextDetailsUsedInUI.Add(textID, text);
                                    }
                                    else
                                    {
                                        // The first text for a repeated UI ID is kept; later ones
                                        // are only logged.
                                        Debug.LogError("Duplicate Key : " + textID);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Defaults for any key the entry omits: empty strings, zero size, line
                            // count and alignment, a zero color, no outline and no 3D.
                            SCTextDetails details = new SCTextDetails();
                            details.mId = textID;
                            details.mText = string.Empty;
                            details.mFontName = string.Empty;
                            details.mFontSize = 0;
                            details.mFontColor = new CRect(0, 0, 0, 0);
                            details.mNumOfLines = 0;
                            details.mAlignment = 0;
                            details.mNeedOutLine = false;
                            details.mIs3dText = false;

                            if(valueObj.ContainsKey("text"))
                            {
                                details.mText = valueObj["text"] as string;
                            }
                            if(valueObj.ContainsKey("font_name"))
                            {
                                details.mFontName = valueObj["font_name"] as string;
                            }
                            if(valueObj.ContainsKey("font_size"))
                            {
                                // Convert.ToUInt32 throws on negative or non-numeric input, so
                                // font_size, num_lines and alignment must be non-negative numbers.
                                details.mFontSize = Convert.ToUInt32(valueObj["font_size"]);
                            }
                            if(valueObj.ContainsKey("font_color"))
                            {
                                string colorString = valueObj["font_color"] as string;
                                details.mFontColor = CGeometry.CRectFromString(colorString);
                            }
                            if(valueObj.ContainsKey("num_lines"))
                            {
                                details.mNumOfLines = Convert.ToUInt32(valueObj["num_lines"]);
                            }
                            if(valueObj.ContainsKey("alignment"))
                            {
                                details.mAlignment = Convert.ToUInt32(valueObj["alignment"]);
                            }
                            if(valueObj.ContainsKey("need_outline"))
                            {
                                details.mNeedOutLine = Convert.ToBoolean(valueObj["need_outline"]);
                            }
                            if(valueObj.ContainsKey("is_3d_text"))
                            {
                                // Any positive integer turns 3D on; 0 or a negative value leaves
                                // it off.
                                details.mIs3dText = Convert.ToInt32(valueObj["is_3d_text"]) > 0 ? true : false;
                            }

                            // A repeated terrain ID keeps its first styling record, and the
                            // repeat's fields are dropped without a log.
                            if(!mTextMap.ContainsKey(details.mId))
                            {
                                mTextMap.Add(details.mId, details);
                            }

                            // 3D settings are parsed only for records flagged as 3D; fields
                            // missing from the entry keep whatever a new SC3DTextDetails holds.
                            if(details.mIs3dText)
                            {
                                SC3DTextDetails text3DDetails = new SC3DTextDetails();
                                if(valueObj.ContainsKey("shadow_clr"))
                                {
                                    text3DDetails.mShadowColor = CGeometry.CRectFromString(valueObj["shadow_clr"] as string);
                                }
                                if(valueObj.ContainsKey("dept_clr"))
                                {
                                    text3DDetails.mDepthColor = CGeometry.CRectFromString(valueObj["dept_clr"] as string);
                                }
                                if(valueObj.ContainsKey("outline_clr"))
                                {
                                    text3DDetails.mOutlineColor = CGeometry.CRectFromString(valueObj["outline_clr"] as string);
                                }
                                if(valueObj.ContainsKey("depth_mult"))
                                {
                                    text3DDetails.mDepthMultplier = CGeometry.CPointFromString(valueObj["depth_mult"] as string);
                                }
                                if(valueObj.ContainsKey("shadow_off"))
                                {
                                    text3DDetails.mShadowOffset = CGeometry.CSizeFromString(valueObj["shadow_off"] as string);
                                }
                                if(valueObj.ContainsKey("deep_shadow_off"))
                                {
                                    text3DDetails.mDeepShaowOffset = CGeometry.CSizeFromString(valueObj["deep_shadow_off"] as string);
                                }
                                if(valueObj.ContainsKey("text_shift"))
                                {
                                    text3DDetails.mTextShift = CGeometry.CSizeFromString(valueObj["text_shift"] as string);
                                }
                                if(valueObj.ContainsKey("outline_width"))
                                {
                                    text3DDetails.mOutlineWidth = Convert.ToInt32(valueObj["outline_width"]);
                                }
                                if(valueObj.ContainsKey("text_depth"))
                                {
                                    text3DDetails.m3DTextDepth = Convert.ToInt32(valueObj["text_depth"]);
                                }
                                if(valueObj.ContainsKey("radius"))
                                {
                                    text3DDetails.mRadius = (float)Convert.ToDouble(valueObj["radius"]);
                                }
                                if(valueObj.ContainsKey("arc_size"))
                                {
                                    text3DDetails.mArcSize = (float)Convert.ToDouble(valueObj["arc_size"]);
                                }
                                if(valueObj.ContainsKey("shadow_blur"))
                                {
                                    text3DDetails.mShadowBlur = (float)Convert.ToDouble(valueObj["shadow_blur"]);
                                }
                                if(valueObj.ContainsKey("deep_shadow_blur"))
                                {
                                    text3DDetails.mDeepShadowBlur = (float)Convert.ToDouble(valueObj["deep_shadow_blur"]);
                                }

                                // Only the first 3D settings for an ID are kept, matching the rule
                                // for the styling map.
                                if(!m3DTextMap.ContainsKey(details.mId))
                                {
                                    m3DTextMap.Add(details.mId, text3DDetails);
                                }
                                else
                                {
                                    DebugLog.Log("Duplicate Key" + details.mId);
                                }
                            }
                        }
                    }
                }
            }

            //Changing font size for iPhone 
            if(!SCDeviceManager.Instance.IsIpad())
            {
                //changing cut_scene_header text
                SCTextDetails details = GetTextDetails("cut_scene_header");
                // Each size cut applies only if the ID has a styling record. For example, a config
                // font size of 24 becomes 21 on a non-iPad device. The maps are rebuilt on every
                // call, so the cut happens once per load and does not accumulate.
                if(details != null)
                {
                    details.mFontSize = details.mFontSize - 3;
                }

                //Lvl_up_congrats
                details = GetTextDetails("lvl_up_congrats");
                if(details != null)
                {
                    details.mFontSize = details.mFontSize - 3;
                }
            }
        }

        /// <summary>
        /// For each language entry, decodes its localization texts and writes them as one
        /// serialized dictionary to &lt;Documents&gt;/&lt;lan&gt;.lproj/Localization.json,
        /// replacing any existing file. A null list does nothing.
        /// </summary>
        public void InitLocalizationTextFromJSON(List<object> inJsonValue)
        {
            if(inJsonValue != null)
            {
                for(int iter = 0; iter < inJsonValue.Count; ++iter)
                {
                    Dictionary<string, object> valueObj = inJsonValue[iter] as Dictionary<string, object>;
                    if(valueObj != null)
                    {
                        string langString = string.Empty;
                        // A missing lan leaves an empty language segment in the path.
                        if(valueObj.ContainsKey("lan"))
                        {
                            langString = valueObj["lan"] as string;
                        }

                        if(valueObj.ContainsKey("localization_texts"))
                        {
                            string fileName = CPathUtilities.GetApplicationDocumentsDirectory() + "/" + langString + ".lproj/Localization.json";
                            // The .lproj directory is created whenever the file is absent, so the
                            // FileStream below has a folder to write into.
                            if(!CPathUtilities.IsFileExistsAtPath(fileName))
                            {
                                CPathUtilities.CreateDirectory(CPathUtilities.GetApplicationDocumentsDirectory() + "/" + langString + ".lproj");
                            }
                            List<object> lThemeTexts = valueObj["localization_texts"] as List<object>;
                            if(lThemeTexts != null)
                            {
                                // FileMode.Create truncates an existing file, so the previous
                                // contents for this language are replaced entirely.
                                System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                System.IO.StreamWriter sw = new System.IO.StreamWriter(file);
                                String key = null;
                                String value = null;
                                String encoded = null;

                                Dictionary<string, string> localizationList = new Dictionary<string, string>();

                                for(int j = 0; j < lThemeTexts.Count; ++j)
                                {
                                    Dictionary<string, object> lThemeTextObj = lThemeTexts[j] as Dictionary<string, object>;
                                    if(lThemeTextObj != null)
                                    {
                                        // Each object in the list can hold several key/value
                                        // pairs. The cast below requires every value to be a
                                        // string, and each value is decoded from Base64.
                                        foreach(KeyValuePair<string, object> pair in lThemeTextObj)
                                        {
                                            encoded = (String)pair.Value;
                                            key = pair.Key;
                                            value = SCUtilities.Base64Decode(encoded);
                                            // Across all objects a repeated key ends up with the
                                            // last decoded value, because the earlier one is
                                            // removed before the new one is added.
                                            if(!localizationList.ContainsKey(key))
                                            {
                                                localizationList.Add(key, value);
                                            }
                                            else
                                            {
                                                DebugLog.Log("Duplicate key" + key);
                                                localizationList.Remove(key);
                                                localizationList.Add(key, value);
                                            }
                                        }
                                    }
                                }
                                // Serialization happens once, after every object is decoded, and
                                // the result goes out in a single Write call.
                                string outPut = SCUtilities.Serialize(localizationList);

                                sw.Write(outPut);
                                sw.Close();
                                file.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the styling record for a terrain-list ID, or null when the ID was not loaded.
        /// Callers get the stored object itself, so changes to it affect later lookups;
        /// InitFromJSON's size cut relies on this.
        /// </summary>
        public SCTextDetails GetTextDetails(string inId)
        {
            SCTextDetails details = null;
            if(mTextMap.ContainsKey(inId))
            {
                details = mTextMap[inId];
            }
            return details;
        }

        /// <summary>
        /// Returns the 3D settings for an ID, or null when none were loaded.
        /// </summary>
        public SC3DTextDetails Get3DTextDetails(string inId)
        {
            SC3DTextDetails details = null;
            if(m3DTextMap.ContainsKey(inId))
            {
                details = m3DTextMap[inId];
            }
            return details;
        }

        /// <summary>
        /// Copies a styling record onto a text element and does nothing if the ID has no record or
        /// the element is null. The stored text is a localization key resolved through
        /// CLocalizationManager, and an empty key leaves the element's text as it is.
        /// </summary>
        public void ApplyConfigToTextElement(CTextImageElement outTextEle, string inId)
        {
            SCTextDetails details = GetTextDetails(inId);
            if(details != null && outTextEle != null)
            {
                outTextEle.SetFontWithSize(details.mFontName, details.mFontSize, details.mNeedOutLine);
                outTextEle.SetFgColor(details.mFontColor);
                outTextEle.SetNumberOfLines(details.mNumOfLines);
                // The stored number is cast straight to the alignment enum, so config values must
                // match that enum's numeric values.
                outTextEle.SetTextAlignment((TextAlignment)details.mAlignment);
                if(!string.IsNullOrEmpty(details.mText))
                {
                    outTextEle.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(details.mText, string.Empty));
                }

                outTextEle.SetShouldDisplay3DText(details.mIs3dText);

                // The 3D flag is set on the element before this check, and the 3D values are
                // applied only for records flagged as 3D.
                if(details.mIs3dText)
                {
                    SC3DTextDetails details3D = Get3DTextDetails(inId);
                    outTextEle.SetDepthColor(details3D.mDepthColor);
                    outTextEle.SetShadowColor(details3D.mShadowColor);
                    outTextEle.SetOutlineColor(details3D.mOutlineColor);
                    outTextEle.Set3DTextRadius(details3D.mRadius);
                    outTextEle.Set3DTextDepth(details3D.m3DTextDepth);
                    outTextEle.Set3DTextDeepShadowBlur(details3D.mDeepShadowBlur);
                    outTextEle.Set3DTextOutlineWidth(details3D.mOutlineWidth);
                    outTextEle.Set3DTextShadowBlur(details3D.mShadowBlur);
                    outTextEle.SetDeepShadowOffset(details3D.mDeepShaowOffset);
                    outTextEle.SetShadowOffset(details3D.mShadowOffset);
                    outTextEle.SetDepthMultiplier(details3D.mDepthMultplier);
                    outTextEle.SetTextShift(details3D.mTextShift);
                }
            }
        }

        /// <summary>
        /// Sets up best-fit sizing on a Unity UI Text and fills in its localized string. The
        /// component's current fontSize becomes the largest allowed size, and by default half of it
        /// becomes the smallest.
        /// </summary>
        public void ApplyTextToTextComponent(UnityEngine.UI.Text outText, string inId, bool canIgnoreMinSizeSetting = false
                                             , bool shouldReduceFontSize = false, bool needsBottomAlignment = false)
        {
            if(outText != null)
            {
                outText.resizeTextForBestFit = true;
                int maxTextSize = outText.fontSize;
                int minTextSize = maxTextSize / 2;

                string languageString = CLocalizationManager.Instance().GetSelectedLanguage();
                // When the selected language string contains zh, ja or th anywhere, the game
                // config allows the override and the caller has not opted out, the minimum rises
                // to four fifths of the maximum. A fontSize of 30 gives a range of 24 to 30
                // instead of 15 to 30, and with integer division 32 gives 32 - 6 = 26.
                if( (languageString.IndexOf("zh") != -1) || (languageString.IndexOf("ja") != -1) || (languageString.IndexOf("th") != -1))
                {
                    if(SCGameVariablesConfigManager.Instance().ShouldAllowToOverrideMinFontSize() && !canIgnoreMinSizeSetting)
                    {
                        minTextSize = maxTextSize - (maxTextSize / 5);
                    }
                }
                outText.resizeTextMinSize = minTextSize;
                outText.resizeTextMaxSize = maxTextSize;

                // IDs loaded as UI texts are localized through their mapped text key, and the
                // GameObject is renamed to the ID.
                if(m_TextDetailsUsedInUI.ContainsKey(inId))
                {
                    outText.gameObject.name = inId;
                    string actualTextID = m_TextDetailsUsedInUI[inId];
                    if(string.IsNullOrEmpty(actualTextID))
                    {
                        actualTextID = inId;
                    }
                    string textStr = CLocalizationManager.Instance().GetLocalizedStringForKey(actualTextID, string.Empty);

                    outText.SetText(textStr);
                }
                else
                {
                    string textStr = CLocalizationManager.Instance().GetLocalizedStringForKey(inId, string.Empty);
                    // For IDs not loaded as UI texts the ID itself is the key; if the lookup
                    // returns the ID unchanged, the component keeps the text it already has.
                    if(textStr != inId)
                    {
                        outText.SetText(textStr);
                    }
                }

            }
        }

        /// <summary>
        /// Assigns a font by name and a size to a Unity UI Text, optionally adds a Shadow effect,
        /// and enables best fit with a cap of inSize; the minimum best-fit size is left unchanged.
        /// </summary>
        public void SetFontWithSize(UnityEngine.UI.Text inTextElem, string inFontName, uint inSize, bool requiresOutline = true)
        {
            if(inTextElem != null)
            {
                inTextElem.font = SCFontManager.getFontByName(inFontName);
                inTextElem.fontSize = (int)inSize;

                if(requiresOutline)
                {
                    // An existing Shadow is kept as is, so its color is computed only once, from
                    // the text color at the time the Shadow is first added.
                    Shadow shadow = inTextElem.gameObject.GetComponent<Shadow>();
                    if(shadow == null)
                    {

                        shadow = inTextElem.gameObject.AddComponent<Shadow>();
                        shadow.effectColor = Color.clear;

                        //This logic is based on Formula to get equivalent Grey color in Gimp
                        float intensity = ((255.0f - inTextElem.color.r * 255) * 77 + (255.0f - inTextElem.color.g * 255) * 151 + (255.0f - inTextElem.color.b * 255) * 28) / 256.0f;
                        // The weights 77, 151 and 28 sum to 256 and are applied to the inverted
                        // color, so the shadow contrasts with the text. White text gives intensity
                        // 0 and a shadow of about 0.002, near black. Black text gives intensity
                        // 255 and a shadow of about 1.0, white.
                        float greyFGColorValue = (intensity + 0.5f) / 255.0f;
                        // This reduces to the text's own alpha, so half-transparent text gets a
                        // half-transparent shadow.
                        float alphaValue = (inTextElem.color.a * 255.0f) / 255.0f;
                        shadow.effectColor = new Color(greyFGColorValue, greyFGColorValue, greyFGColorValue, alphaValue);

                        // Offsets the shadow one unit straight down, with a negligible horizontal
                        // shift.
                        shadow.effectDistance = new Vector2(0.01f, -1f);
                    }

                }
                inTextElem.resizeTextForBestFit = true;
                inTextElem.resizeTextMaxSize = ((int)inSize);
            }
        }

    }
}
