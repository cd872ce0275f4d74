/*
 * Enumerates the three kinds of input event: touches, motion and remote control.
 */
namespace Neuron
{
	public enum CEventType
	{
		CEventTypeTouches = 0,
		CEventTypeMotion = 1,
		CEventTypeRemoteControl = 2
	}
}
