/*
 * Enumerates whether mixing is applied in or out.
 */
namespace Spine {
	public enum MixDirection { In, Out };
}
