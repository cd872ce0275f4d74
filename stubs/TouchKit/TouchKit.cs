// Stand-in for TouchKit (prime31): TouchKit, which feeds the screen's touches to the gesture recognizers added to it.
// There is no touch screen here (Input has no touches), so no recognizer ever recognizes a gesture.
public class TouchKit
{
	public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
	}
}
