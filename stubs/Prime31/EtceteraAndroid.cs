// Stand-in for the Prime31 Etcetera plugin for Android: Prime31.EtceteraAndroid, native views. There is no screen or
// browser here: showWebView opens nothing.
namespace Prime31
{
	public class EtceteraAndroid
	{
		public static void showWebView(string url) { }
	}
}
