// Stand-in for the Facebook SDK for Unity: Facebook.Unity.AccessToken, the signed-in user's token. The player is signed
// out here, so there is no current token.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public IEnumerable<string> Permissions { get; private set; }

		public string UserId { get; private set; }
	}
}
