/*
 * Enumerates response statuses: 301 for success, 302 for failure, and 320 for a failed connection.
 */
using UnityEngine;

namespace SegTar
{
	public enum eSTEResponseStatus
	{
		Success = 301,
		Failure = 302,
		FailedToConnect = 320
	}
}
