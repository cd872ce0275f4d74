// --------------------------------------------------------------------------

namespace StarChef
{
	/// <summary>
	/// Holds string constants; because they are const, each caller's compiled code holds its own
	/// copy of the value.
	/// </summary>
	public class SCConfigKeys
	{
		public const string kiPhoneKey = "ipn";
		public const string kiPadKey = "ipd";
		public const string kiPhone5Key = "ipn5";
	}
}
