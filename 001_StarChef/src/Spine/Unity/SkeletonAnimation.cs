using UnityEngine;
using Spine.Unity.MeshGeneration;

namespace Spine.Unity {
	public delegate void MeshGeneratorDelegate (MeshGenerator meshGenerator);
}
