/*
 * Enumerates list layout direction: vertical (0) or horizontal (1).
 */
namespace Neuron
{
	public enum LISTDIR
	{
		eLIST_VERTICAL = 0,
		eLIST_HORIZONTAL = 1
	}
}
