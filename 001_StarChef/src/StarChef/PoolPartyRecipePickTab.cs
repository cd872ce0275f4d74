using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Holds references for one recipe pick tab; the fields are wired in the inspector and nothing
	/// is driven from code here.
	/// </summary>
	public class PoolPartyRecipePickTab : MonoBehaviour
	{
		public Image				m_BG					= null;
		public Image 				m_Icon 					= null;
		public Image				m_PlusIcon				= null;
		public Image				m_BigIcon				= null;
		public Image				m_TypeIcon				= null;
		public Text 				m_QuantityText 			= null;

		// Use this for initialization
		void Start () 
		{
		
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
	}
}
