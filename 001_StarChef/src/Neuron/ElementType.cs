/*
 * Enumerates element kinds, numbered 0 to 6 from RenderElement to SpriteObject.
 */
namespace Neuron
{
	public enum ElementType
	{
		RenderElement = 0,
		TextElement = 1,
		ListElement = 2,
		ProgressElement = 3,
		ParentObject = 4,
		InitialPool = 5,
		SpriteObject = 6
	}
}
