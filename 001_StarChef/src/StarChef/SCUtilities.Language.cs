using System;
using System.Globalization;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// The rest of SCUtilities: the player's language, texts in that language, and the player's
	/// tutorial schema.
	/// </summary>
	public static partial class SCUtilities
	{
		// PlayerPrefs key of the language the player chose (or that was chosen for the player).
		private const string kSelectedLanguageKey = "sc_selected_language";
		private const string kDefaultLanguage = "en";

		private const string kLanguageImagePath = "assets/images/ui_graphics/language/";
		private const string kPolicyURLFormat = "http://www.studio.example/privacy_policy_{0}.html";
		private const string kTermsOfUseURLFormat = "http://www.studio.example/terms_of_use_{0}.html";

		private const int kTutorialSchemaType2 = 2;

		#region Language

		/// <summary>
		/// True once a language has been chosen and kept.
		/// </summary>
		public static bool IsSelectedLanguage()
		{
			return PlayerPrefs.HasKey(kSelectedLanguageKey);
		}

		/// <summary>
		/// The kept language key ("en", "de", ...), English before one is chosen.
		/// </summary>
		public static string GetSelectedLanguage()
		{
			return PlayerPrefs.GetString(kSelectedLanguageKey, kDefaultLanguage);
		}

		/// <summary>
		/// Keeps the language and makes it the one the texts are read in.
		/// </summary>
		public static void SetSelectedLanguage(string inLanguage)
		{
			if (string.IsNullOrEmpty(inLanguage))
			{
				return;
			}
			PlayerPrefs.SetString(kSelectedLanguageKey, inLanguage);
			PlayerPrefs.Save();
			// Reloads the texts even for the same language: LoadLocalizationForCurrentLanguage calls this
			// after a new language file was extracted.
			CLocalizationManager.Instance().SetSelectedLanguage(inLanguage);
		}

		/// <summary>
		/// The language of the device.
		/// </summary>
		public static string GetPreferedLanguage()
		{
			return CLocalizationManager.Instance().GetSystemLanguage();
		}

		public static string GetNormalImagePathForLanguageKey(string inLanguageKey)
		{
			return kLanguageImagePath + inLanguageKey + "_n.png";
		}

		public static string GetSelectedImagePathForLanguageKey(string inLanguageKey)
		{
			return kLanguageImagePath + inLanguageKey + "_s.png";
		}

		public static string GetLocalizedPolicyURL()
		{
			return string.Format(CultureInfo.InvariantCulture, kPolicyURLFormat, GetSelectedLanguage());
		}

		public static string GetLocalizedTermsOfUseURL()
		{
			return string.Format(CultureInfo.InvariantCulture, kTermsOfUseURLFormat, GetSelectedLanguage());
		}

		#endregion

		#region Localized time strings

		private static string GetLocalizedUnit(long inCount, string inSingularKey, string inSingular, string inPluralKey, string inPlural)
		{
			if (inCount == 1)
			{
				return CLocalizationManager.Instance().GetLocalizedStringForKey(inSingularKey, inSingular);
			}
			return CLocalizationManager.Instance().GetLocalizedStringForKey(inPluralKey, inPlural);
		}

		/// <summary>
		/// A duration in words, in the player's language: the largest unit and the one after it,
		/// as in "1 day 2 hours", "1 hour 30 minutes" or "5 minutes 10 seconds"; a second unit
		/// that is zero is left out ("30 minutes"). A negative time reads as "0 seconds".
		/// </summary>
		public static string GetStringForTime(double inSeconds)
		{
			long totalSeconds = (inSeconds > 0.0) ? (long)Math.Floor(inSeconds) : 0;
			long[] counts = new long[]
			{
				totalSeconds / SC_SECONDS_PER_DAY,
				(totalSeconds % SC_SECONDS_PER_DAY) / SC_SECONDS_PER_HOUR,
				(totalSeconds % SC_SECONDS_PER_HOUR) / SC_SECONDS_PER_MINUTE,
				totalSeconds % SC_SECONDS_PER_MINUTE
			};
			string[] singularKeys = new string[] { "SC_STRING_DAY", "SC_STRING_HOUR", "SC_STRING_MINUTE", "SC_STRING_SECONDS" };
			string[] singulars = new string[] { "day", "hour", "minute", "seconds" };
			string[] pluralKeys = new string[] { "SC_STRING_DAYS", "SC_STRING_HOURS", "SC_STRING_MINUTES", "SC_STRING_SECONDS" };
			string[] plurals = new string[] { "days", "hours", "minutes", "seconds" };

			int first = 0;
			while (first < counts.Length - 1 && counts[first] == 0)
			{
				first++;
			}
			string result = string.Format(CultureInfo.InvariantCulture, "{0} {1}", counts[first], GetLocalizedUnit(counts[first], singularKeys[first], singulars[first], pluralKeys[first], plurals[first]));
			int second = first + 1;
			if (second < counts.Length && counts[second] > 0)
			{
				result += string.Format(CultureInfo.InvariantCulture, " {0} {1}", counts[second], GetLocalizedUnit(counts[second], singularKeys[second], singulars[second], pluralKeys[second], plurals[second]));
			}
			return result;
		}

		/// <summary>
		/// A subscription period in the player's language: whole months from SC_DAYS_PER_MONTH
		/// days on ("1 month" for 30 to 59 days, as renewals step by calendar months), days below
		/// that ("7 days").
		/// </summary>
		public static string GetTimeStringForSubscription(int inDays)
		{
			if (inDays >= SC_DAYS_PER_MONTH)
			{
				int months = inDays / SC_DAYS_PER_MONTH;
				return string.Format(CultureInfo.InvariantCulture, "{0} {1}", months, GetLocalizedUnit(months, "SC_STRING_MONTH", "month", "SC_STRING_MONTHS", "months"));
			}
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", inDays, GetLocalizedUnit(inDays, "SC_STRING_DAY", "day", "SC_STRING_DAYS", "days"));
		}

		#endregion

		#region Tutorial

		/// <summary>
		/// True when the player was given tutorial schema 2.
		/// </summary>
		public static bool IsTutorialSchemaType2()
		{
			return SCUserDetailsManager.Instance.GetTutorialSchemaType() == kTutorialSchemaType2;
		}

		#endregion
	}
}
