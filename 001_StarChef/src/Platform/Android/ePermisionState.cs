/*
 * Enumerates Android permission outcomes: granted, denied, or denied with don't-ask-again.
 */
using UnityEngine;

namespace Platform.Android
{
	public enum ePermisionState
	{
		ePermisionState_granted,
		ePermisionState_denied,
		ePermisionState_deniedDontAskAgain
	}
}
