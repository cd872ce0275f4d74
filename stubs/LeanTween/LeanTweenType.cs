// Stand-in for LeanTween (the tweening library of Dented Pixel): LeanTweenType, the easing curves a tween can take.
public enum LeanTweenType
{
	linear,
	easeOutQuad,
	easeInQuad,
	easeInOutQuad,
	easeInCubic,
	easeOutCubic,
	easeInOutCubic,
	easeInQuint,
	easeOutQuint,
	easeInSine,
	easeOutSine,
	easeInOutSine,
	easeInExpo,
	easeOutExpo,
	easeOutBounce,
	easeOutBack
}
