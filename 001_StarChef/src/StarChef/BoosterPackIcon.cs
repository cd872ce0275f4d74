using UnityEngine;
using UnityEngine.UI;
using Neuron;
using Game.Promotion;

namespace StarChef
{
	/// <summary>
	/// Holds references for the booster pack shop icon. The code that drives them lives elsewhere.
	/// </summary>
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
