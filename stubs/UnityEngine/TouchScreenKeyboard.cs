// Stand-in for the Unity engine: TouchScreenKeyboard. There is no on-screen keyboard: it opens with its text and is done.
namespace UnityEngine
{
	public sealed class TouchScreenKeyboard
	{
		public string text { get; set; }

		public bool active { get; set; }

		public bool done { get { return true; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			return new TouchScreenKeyboard { text = text };
		}
	}
}
