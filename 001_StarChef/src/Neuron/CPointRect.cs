/*
 * Serializable quad that stores each of its four corner points separately.
 */
using System;

namespace Neuron
{
	[Serializable]
	public struct CPointRect
	{
		public CPoint topLeft;
		public CPoint topRight;
		public CPoint bottomLeft;
		public CPoint bottomRight;
	}
}
