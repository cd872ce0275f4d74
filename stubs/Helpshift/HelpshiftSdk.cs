// Stand-in for the Helpshift SDK for Unity: Helpshift.HelpshiftSdk, in-app support (FAQs and conversations). There is
// no Helpshift service here: calls are accepted, nothing is shown, and there are no support messages.
using System.Collections.Generic;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		static readonly HelpshiftSdk instance = new HelpshiftSdk();

		HelpshiftSdk() { }

		public static HelpshiftSdk getInstance() { return instance; }

		public void install(string apiKey, string domainName, string appId, Dictionary<string, object> config) { }

		public void registerDelegates() { }

		public void registerForPush(string deviceToken) { }

		public void requestUnreadMessagesCount(bool isAsync) { }

		public void setSDKLanguage(string locale) { }

		public void showFAQs(Dictionary<string, object> configMap) { }

		public int getNotificationCount(bool isAsync) { return 0; }
	}
}
