// Stand-in for TouchKit (prime31): TKAbstractGestureRecognizer, the base of the gesture recognizers.
public abstract class TKAbstractGestureRecognizer
{
}
