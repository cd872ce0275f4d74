/*
 * Serializable line segment defined by an origin point and an end point.
 */
using System;

namespace Neuron
{
	[Serializable]
	public struct CLine
	{
		public CPoint origin;
		public CPoint end;
	}
}
