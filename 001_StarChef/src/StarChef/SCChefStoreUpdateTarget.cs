#pragma warning disable 0108
using Neuron;

namespace StarChef
{
	/*
	 * This is used to take care of storeUpdate calls coming from the Server.
	 * It is used to call the updateStore api from the client after receiving
	 * certain server responses that indicate that the user chef information
	 * needs to be updated.
	 */
	public class SCChefStoreUpdateTarget
	{
		/// <summary>
		/// Callback run when the server signals that the user's chef store data must be refreshed.
		/// </summary>
		public CSelectorWithParam mSelector;
		
		public SCChefStoreUpdateTarget()
		{
			
		}
	}
}
