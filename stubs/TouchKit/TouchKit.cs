// Stand-in for TouchKit (prime31): TouchKit, which feeds the screen's touches to the gesture recognizers added to it.
// There is no touch screen here (Input has no touches), so no recognizer ever recognizes a gesture.
using System.Collections.Generic;

public class TouchKit
{
	static readonly List<TKAbstractGestureRecognizer> s_Recognizers = new List<TKAbstractGestureRecognizer>();

	public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		s_Recognizers.Add(recognizer);
	}
}
