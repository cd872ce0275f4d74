/*
 * Defines string constants that name message fields, such as message type, device details, asset
 * and config versions and purchase ids, so other code can refer to each key by a symbol instead of
 * repeating the literal.
 */
namespace StarChef
{
	/// <summary>
	/// The members are const, so their values are copied into the code that uses them at compile
	/// time; changing one requires rebuilding that code.
	/// </summary>
	public class SCJSONKeys
	{
		public const string MESSAGE_TYPE = "message_type";

		public const string MESSAGE_STATUS = "status";

		public const string MESSAGE_COMMON = "common";

		public const string APP_VERSION = "version";

		public const string DEVICE_LANGUAGE = "lan";

		public const string DEVICE_TIMESTAMP = "timestamp";

		public const string DEVICE_UNIQUE_ID = "unique_id";

		public const string GAME_UNIQUE_ID = "game_id";

		public const string APP_NAME = "appname";

		public const string DEVICE_TOKEN = "devicetoken";

		public const string DEVICE_NAME = "device_name";

		public const string DEVICE_MODEL = "device_model";

		public const string DEVICE_SYSTEM_VER = "system_version";

		public const string DEVICE_TYPE = "device_type";

		public const string PLATFORM = "platform";

		public const string MESSAGE_DATA = "message_data";

		public const string NEEDS_PROFILE = "need_profile";

		public const string DATA = "data";

		public const string USER_ID = "user_id";

		public const string NAME = "name";

		public const string BUNDLEIDENTIFIER = "bundleidentifier";

		public const string COMPRESSION = "compression";

		/// <summary>
		/// ASSET_VERSION and ASSETVERSION are distinct keys, one with an underscore and one
		/// without; the same holds for CONFIG_VERSION and CONFIGVERSION.
		/// </summary>
		public const string ASSET_VERSION = "asset_version";

		public const string ASSET_NAME = "asset_name";

		public const string ASSET_PATH = "path";

		public const string CONFIG_VERSION = "config_version";

		public const string ASSETVERSION = "assetversion";

		public const string CONFIGVERSION = "configversion";

		public const string UPGRADE = "upgrade";

		public const string TRANSACTION_ID = "transaction_id";

		public const string PRODUCT_ID = "product_id";

		public const string COUNTRY_CODE = "c_c";
	}
}
