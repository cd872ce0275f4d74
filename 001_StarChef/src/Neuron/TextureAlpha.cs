/*
 * Enumerates texture alpha levels, from high at 0 down to low at 2.
 */
namespace Neuron
{
	public enum TextureAlpha
	{
		TextureAlphaHigh = 0,
		TextureAlphaMedium = 1,
		TextureAlphaLow = 2
	}
}
