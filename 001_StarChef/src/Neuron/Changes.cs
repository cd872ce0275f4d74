/*
 * Bit flags naming which properties changed. Each member is a distinct power of two, so members
 * combine; for example, Frame | Alpha = 5.
 */
using System;

namespace Neuron
{
	[Flags]
	public enum Changes
	{
		Frame = 1,
		Color = 2,
		Alpha = 4,
		Visibility = 8,
		Scale = 16,
		Skew = 32,
		Graphics = 64,
		Shader = 128,
		ZOrder = 256
	}
}
