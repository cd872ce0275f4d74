/*
 * Holds editor-assigned references to a booster pack icon's glow, booster and sparkle animation
 * objects, active panel, icon and time text.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class BoosterPackIcon : MonoBehaviour 
	{
		public 	GameObject 		mBoosterPackPanelGlowAnim;

		public 	GameObject 		mBoosterPackPanelBoosterAnim;
		public 	GameObject 		mBoosterPackPanelActivePanel;
		public 	GameObject 		mBoosterPackPanelIcon;
		
		public 	Text			mBoosterPackPanelTimeText;
		
		public  GameObject[]	mBoosterPackPanelSparkleAnim;
	}
}
