/*
 * Enumerates the target server environments: live, stage, or development.
 */
using UnityEngine;

namespace SegTar
{
	public enum eSTEServerType
	{
		live_server,
		stage_server,
		development_server
	}
}
