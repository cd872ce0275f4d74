/*
 * Enumerates an object's pooling status: not pooled, added to a pool, or pooled.
 */
namespace Neuron
{
	public enum PoolingState
	{
		NotPooled = 0,
		AddedToPool = 1,
		PooledObject = 2
	}
}
