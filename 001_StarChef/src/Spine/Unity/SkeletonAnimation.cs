/*
 * Delegate signature for callbacks that receive a MeshGenerator.
 */
using UnityEngine;

namespace Spine.Unity {
	public delegate void MeshGeneratorDelegate (MeshGenerator meshGenerator);
}
