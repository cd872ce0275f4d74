namespace StarChef
{
	/// <summary>
	/// Per-language display and login settings.
	/// </summary>
	public class SCLanguageInfo
	{	
		public bool mFacebookEnabled = false;			// Is this language enable for FB login ?
		public string mLanguageKey;
		public string mLanguageName;					// Display Text for Settings.
		public int mThemeID;
		public string mBotProfileKey;
	}
}
