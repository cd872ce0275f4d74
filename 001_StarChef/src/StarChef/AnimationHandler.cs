/*
 * Declares flags for what an animation load applies, and the callback signatures for animation
 * start, end, custom events and general handlers.
 */
using System;
using UnityEngine;


namespace StarChef
{
	/// <summary>
	/// Members combine with |; for example, eAnimLoadParamScale | eAnimLoadParamAlpha = 5, and None
	/// (0) means that no parameter is set.
	/// </summary>
	public enum AnimLoadParam
	{
		eAnimLoadParamNone		= 0,
		eAnimLoadParamScale		= 0x001,
		eAnimLoadParamFrame		= 0x002,
		eAnimLoadParamAlpha		= 0x004,
		//Add in power of two
	}
   
	public delegate void AnimationHandler();
	public delegate void AnimationDidEndSelector(UnityEngine.Object inObj);
	public delegate void AnimationDidStartSelector(UnityEngine.Object inObj);
	public delegate void AnimationCustomEventSelector(UnityEngine.Object inObj);
	public delegate void AnimEventHandler(object inReciever);

}
