/*
 * Declares an empty store-scene header class with only a no-op constructor.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
	public class SCStoreSceneHeader
	{
		public SCStoreSceneHeader ()
		{
		}
	}
}
