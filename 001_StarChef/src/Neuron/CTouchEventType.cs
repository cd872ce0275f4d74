/*
 * Enumerates touch event kinds, with CEventNone at zero meaning no event.
 */
namespace Neuron
{
	public enum CTouchEventType
	{
		CEventNone = 0,
		CTouchBegin = 1,
		CTouchDrag = 2,
		CTouchEnd = 3,
		CTouchDoubleTap = 4,
		CTouchCancelled = 5
	}
}
