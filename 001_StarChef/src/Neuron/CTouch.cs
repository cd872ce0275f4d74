/*
 * Snapshot of one touch: its phase, tap count, time value, and current and previous positions.
 */
namespace Neuron
{
	public struct CTouch
	{
		public CTouchPhase touchPhase;
		public uint tapCount;
		public double timeInterval;
		public CPoint currentPoint;
		public CPoint previousPoint;
	}
}
