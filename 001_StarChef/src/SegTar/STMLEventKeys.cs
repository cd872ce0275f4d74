/*
 * Holds the string keys for outgoing messages, for entries in the counter dictionary, and for the
 * short field names in the payloads sent to the server.
 */
namespace SegTar
{
	public class STMLEventKeys
	{
		public const string kEVENTKEY_MLDETAILS       	= "details";
		/// <summary>
		/// It has the same value as kEVENTKEY_MLDETAILS, so both resolve to "details".
		/// </summary>
		public const string kEVENTKEY_GALDETAILS      	= "details";
		public const string kEVENTKEY_CURRENCYDETAILS 	= "curr_details";
	}
	
	public class STMLDataKeys
	{
		/// <summary>
		/// Top-level keys in the counter dictionary that hold nested dictionaries rather than
		/// counts.
		/// </summary>
		public const string kCurrencyActivity			= "currencyactivity";
		public const string kIAPHrs						= "iaphrs";

		/// <summary>
		/// These two keys hold DateTime values that mark the current sample window.
		/// </summary>
		public const string kGLISampleStartDate			= "entrystartdate";
		public const string kGLISampleEndDate			= "entryenddate";
	}

	public class STMLDetailKeys
	{
		/// <summary>
		/// Short field names used in the dictionaries posted to the server.
		/// </summary>
		public const string kMLDKEY_LEAST_ACTIVE_HOUR   = "l_a_h";
		public const string kMLDKEY_MOST_ACTIVE_HOUR    = "m_a_h";
		public const string kMLDKEY_LEAST_ACTIVE_DOW    = "l_a_d";
		public const string kMLDKEY_MOST_ACTIVE_DOW     = "m_a_d";
		public const string kMLDKEY_IS_JAIL_BROKEN      = "j_b";
		public const string kMLDKEY_CORELOOP_FACTOR     = "c_f";
		public const string kMLDKEY_TRADING_FACTOR      = "t_f";
		public const string kMLDKEY_AD_FACTOR           = "a_f";
		public const string kMLDKEY_SOCIAL_FACTOR       = "s_f";
		public const string kMLDKEY_PAYER_FACTOR        = "p_f";
		public const string kMLDKEY_IAP_BEST_HOUR		= "b_i_h";
	}
}
