/*
 * Declares the position, spacing and rotation mode options used by path constraints.
 */
namespace Spine
{
	public enum PositionMode { Fixed, Percent };
	public enum SpacingMode { Length, Fixed, Percent };
	public enum RotateMode { Tangent, Chain, ChainScale };
}
