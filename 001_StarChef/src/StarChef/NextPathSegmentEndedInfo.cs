/*
 * Value record pairing an unsigned render element tag with the next point.
 */
using UnityEngine;
using StarChef;
using Neuron; 

namespace StarChef
{
	public struct NextPathSegmentEndedInfo
	{
		public uint 		mRenderElementTag;
		public CPoint       mNextPoint;
	}
}
