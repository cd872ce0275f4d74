// Stand-in for the Unity engine: UnityEngine.UI.ContentSizeFitter; its settings are kept.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }

		public FitMode horizontalFit { get; set; }
	}
}
