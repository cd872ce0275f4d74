/*
 * Holds editor-assigned references to a starter offer pack icon's panel, animations, background,
 * prefab, sparkle objects and time text.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class StarterPackIcon : MonoBehaviour 
	{
		public 	GameObject 		mOfferPackPanel;
		public 	GameObject 		mOfferPackAnim;
		public 	Text			mOfferPackTextTime;
		public	GameObject		mOfferPackIconAnimBg;
		public	GameObject		mOfferPackIconAnimPrefab;
		public  GameObject[]	mSCStarterPackControlSparkleAnim;
	}
}
