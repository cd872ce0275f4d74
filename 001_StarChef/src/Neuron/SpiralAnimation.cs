/*
 * Plain data holders with public fields and empty constructors. AnimationInfo groups values for
 * drawing one element, and Layer ties together a name, a render element, a z-order and visibility.
 */
namespace Neuron
{
using UnityEngine;
using Neuron;

public class AnimationInfo
{
	public string	mGraphics;
	public CRect	mCurrentRect; 
	public uint 	mElementTag;
	public int 		mZOrder;
	public int 		mIsVisible;
	public int 		mRotationAxis;
	public float 	mAngle;
	public float 	mSkew0;
	public float 	mSkew1;
	public float 	mAlpha;
	public float 	mScaleX;
	public float 	mScaleY;
	
	public AnimationInfo ()
	{

	}
}

public class	Layer
{
		public string		mName;
		public CRenderElement		mElement; 
		public int 			mZorder;
		public bool 		mIsVisible;
	public Layer ()
	{
		
	}
}

}
