using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Holds references for one row of the recipe pick list; no behaviour beyond the serialized
	/// fields assigned in the inspector.
	/// </summary>
	public class PoolPartyRecipePickListItem : MonoBehaviour
	{
		public SCUserPoolPartyRecipeInfo	m_RecipeInfo			= null;

		public Image 						m_Bg					= null;
		public Image 						m_Icon 					= null;
		public Text 						m_NameText 				= null;
		public Text 						m_NeedText 				= null;
		public Text 						m_HaveText 				= null;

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
