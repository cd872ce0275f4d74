/*
 * Singleton holding the string table for the selected language and the list of localized file
 * paths. LoadLocalizationFile reads "<lang>.lproj/Localization.json", falling back to the bundled
 * English file, plus an optional file_list.json "files" array. It then calls SetBaseDictionary,
 * which loads English as a fallback table whenever another language is selected.
 * GetLocalizedStringForKey tries the selected table, then the base table, then the caller's
 * default or the key itself. File lookups prefix paths with "<lang>.lproj/".
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/*
	 * Localization Manager
	 * 
	 * Responsible for localizing visible string components and files in the scene graph
	 */
	public class CLocalizationManager
	{
		/// <summary>
		/// A stored value equal to this sentinel counts as missing and triggers the default; it is
		/// also what GetLocalizedStringForKey returns when localization is off.
		/// </summary>
		private const string NO_VALUE_STRING = "no_value";

		// Default language is English
		private static string sDefaultLanguage     = "en";
		/// <summary>
		/// Used both as the fallback when the selected language's file is absent and as the source
		/// of the base dictionary.
		/// </summary>
		private static string sDefaultLanguageFile = "en.lproj/Localization.json";

		// The dictionary of localized strings
		private Dictionary<string, object> mLocalizationDict;
		private List<string>               mImageNameList;
		private Dictionary<string, object> mBaseDict;
		private string lprojExt = ".lproj/";

		// The selected language for localization
		private string mSelectedLanguage;
		
		// Flag to turn on / off localization
		private bool   mShouldLocalize;
		/// <summary>
		/// Consulted only when a selected-language table is loaded; with no such table, the base
		/// table is used regardless of this flag.
		/// </summary>
		private bool   mShouldCheckBaseDict;

		// Singleton object
		private static CLocalizationManager _instance;
		
		// Constructor
		public CLocalizationManager()
		{
			mShouldLocalize          = true;
			mShouldCheckBaseDict     = false;
			mSelectedLanguage        = sDefaultLanguage;
			mLocalizationDict        = null;
			mBaseDict 				 = null;
			mImageNameList			 = null;
		}
		
		// Singleton getter
		public static CLocalizationManager Instance()
		{
			if( _instance == null )
				_instance = new CLocalizationManager();
			
			return _instance;
		}

		// Set selected language
		public void SetSelectedLanguage(string inLanguage)
		{
			// Changing the language reloads both tables immediately.
			mSelectedLanguage = inLanguage;
			
			// Reload
			LoadLocalizationFile();
		}
		
		// Set flag to turn on / off localization
		public void ShouldLocalize(bool inDoLocalize)
		{
			mShouldLocalize = inDoLocalize;
		}
		
		// Set whether or not to check the base dictionary
		public void ShouldCheckBaseDictionary(bool inShouldCheck)
		{
			mShouldCheckBaseDict = inShouldCheck;
		}
		
		// Get the selected language
		public string GetSelectedLanguage()
		{
			return mSelectedLanguage;
		}

		public string GetSystemLanguage()
		{
			return LanguageHelper.Get2LetterISOCodeFromSystemLanguage();
		}
		
		// Is currently localized
		public bool IsLocalized()
		{
			return mShouldLocalize;
		}
		
		// Get localized string for key provided
		public string GetLocalizedStringForKey(string inKey, string defStr = "")
		{
			// Stays as the sentinel and is returned unchanged when localization is off.
			string aRetString = NO_VALUE_STRING;
			
			if( mShouldLocalize )
			{
				object aValue = null;
				if(mLocalizationDict != null)
				{
					if(!mLocalizationDict.TryGetValue( inKey, out aValue ))
					{
						if(mBaseDict != null && mShouldCheckBaseDict)
						{
							if(mBaseDict.TryGetValue( inKey, out aValue ) )
							{
								// The as-cast yields null for non-string JSON values, which then
								// falls through to the default.
								aRetString = aValue as string;
							}
						}
					}
					else
					{
						aRetString = aValue as string;
					}
				}
				else if(mBaseDict != null)
				{
					if(mBaseDict.TryGetValue( inKey, out aValue ) )
					{
						aRetString = aValue as string;
					}
				}
				// If "play_btn" is found nowhere, an empty defStr yields "play_btn" and a defStr
				// of "Play" yields "Play".
				if( aRetString == null || aRetString == NO_VALUE_STRING )
				{
					if(string.IsNullOrEmpty(defStr))
						defStr = inKey;
					
					aRetString = defStr;
				}
			}
			
			return aRetString;
		}

		public bool IsFileLocalized(string inFilePath)
		{
			bool bIsLocalized = false;
			// Language "fr" and "ui/logo.png" give "fr.lproj/ui/logo.png", which must appear
			// exactly in the loaded file list.
			string checkPath = mSelectedLanguage + lprojExt + inFilePath;
			if (mShouldLocalize && mImageNameList != null)
			{
				int index = mImageNameList.IndexOf(checkPath);
				bIsLocalized = index != -1;
			}
			return bIsLocalized;
		}

		public string GetFileLocalizedPath(string inFilePath)
		{
			string retPath = mSelectedLanguage + lprojExt + inFilePath;

			return retPath;
		}

		// Load the localization file for the currently selected language
		public void LoadLocalizationFile()
		{
			if( mShouldLocalize )
			{
				if( mLocalizationDict != null )
				{
					mLocalizationDict = null;
				}

				string aLocalFilePath = mSelectedLanguage + ".lproj/Localization.json";
				string aFilePath = CPathUtilities.GetEffectivePathForPath(aLocalFilePath, false);
				if (!CPathUtilities.IsFileExistsAtPath(aFilePath))
				{
					aFilePath = CPathUtilities.GetPathForBundleResource(sDefaultLanguageFile);
				}
				string aContent = CFileManager.GetFileContent(aFilePath, false);

				// Requires GetFileContent to return a string; empty content leaves the table null.
				if( aContent.Length > 0 )
				{
					Dictionary<string, object> aDeserializedObj = SCUtilities.Deserialize( aContent ) as Dictionary<string, object>;

					if( aDeserializedObj != null )
					{
						// The deserialized table is copied into a new dictionary; a non-dictionary
						// result leaves the table null.
						mLocalizationDict = new Dictionary<string, object>( aDeserializedObj );
					}
				}

				if (mImageNameList != null)
				{
					mImageNameList = null;
				}

				aLocalFilePath = mSelectedLanguage + ".lproj/file_list.json";
				aFilePath = CPathUtilities.GetEffectivePathForPath(aLocalFilePath, false);
				if (CPathUtilities.IsFileExistsAtPath(aFilePath))
				{
					aContent = CFileManager.GetFileContent(aFilePath, true);

					if (aContent.Length > 0)
					{
						Dictionary<string, object> aDeserializedObj = SCUtilities.Deserialize(aContent) as Dictionary<string, object>;
						if (aDeserializedObj != null && aDeserializedObj.ContainsKey("files"))
						{
							List<object> aList = aDeserializedObj["files"] as List<object>;
							if (aList != null)
							{
								mImageNameList = aList.ConvertAll<string>(delegate(object obj) { return obj.ToString (); });
							}
						}
					}
				}

				// The base table is refreshed after every load, so it follows the newly selected
				// language.
				SetBaseDictionary();
			}
			else
			{
				// Turning localization off clears the selected table and file list but keeps
				// mBaseDict.
				mLocalizationDict = null;
				mImageNameList = null;
			}
		}
		
		public bool isNoDelimiterLanguage()
		{
			bool aRetValue = false;
			// Only the codes "ja" and "th" return true.
			if( mSelectedLanguage == "ja" || mSelectedLanguage == "th" )
			{
				aRetValue = true;
			}
			return aRetValue;
		}

		// Reloads base dictionary
		public void SetBaseDictionary()
		{
			if( mBaseDict != null )
			{
				mBaseDict = null;
			}
			
			// When English is selected, mBaseDict stays null because the main table is already
			// English.
			if(mSelectedLanguage != sDefaultLanguage)
			{
				string aFilePath = CPathUtilities.GetEffectivePathForPath(sDefaultLanguageFile, false);
				if (!CPathUtilities.IsFileExistsAtPath(aFilePath))
				{
					aFilePath = CPathUtilities.GetPathForBundleResource(sDefaultLanguageFile);
				}
				string aContent  = CFileManager.GetFileContent( aFilePath, false );
				
				if( aContent.Length > 0 )
				{
					Dictionary<string, object> aDeserializedObj = SCUtilities.Deserialize(aContent) as Dictionary<string, object>;
					mBaseDict = new Dictionary<string, object>( aDeserializedObj );
				}
			}
		}

		/// <summary>
		/// Turns localization on, then passes the current language to
		/// SCUtilities.SetSelectedLanguage only if that language has a config entry and a
		/// Localization.json at its effective path. Otherwise it passes English. The base
		/// dictionary is reloaded afterwards.
		/// </summary>
		public void LoadLocalizationForCurrentLanguage()
		{
			string currLang = GetSelectedLanguage();

			ShouldLocalize( true );
			SCLanguageInfo langInfo = SCLanguageConfigManager.Instance().GetLanguageInfo(currLang);

			string path = CPathUtilities.GetEffectivePathForPath(currLang + ".lproj/Localization.json", false);
			if( CPathUtilities.IsFileExistsAtPath(path) && langInfo != null )
			{
				SCUtilities.SetSelectedLanguage( currLang );
			}
			else
			{
				SCUtilities.SetSelectedLanguage( sDefaultLanguage );
			}
			
			SetBaseDictionary();
		}
	}
}
