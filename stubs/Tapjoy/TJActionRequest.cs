// Stand-in for the Tapjoy SDK for Unity: TapjoyUnity.TJActionRequest, a purchase or reward request of a placement's
// content, which the game acknowledges. No content is ever shown here, so none is made.
namespace TapjoyUnity
{
	public class TJActionRequest
	{
		public void Completed() { }
	}
}
