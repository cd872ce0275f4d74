/*
 * Plain data holder for 3D text styling: colors, depth, shadow and text offsets, outline width,
 * arc and blur values, all public fields left at their defaults.
 */
using Neuron;

namespace StarChef
{
	public class SC3DTextDetails
	{	
		public CRect mShadowColor;
		public CRect mDepthColor;
		public CRect mOutlineColor;
		
		public CPoint mDepthMultplier;
		public CSize mShadowOffset;
		public CSize mDeepShaowOffset;
		public CSize mTextShift;
		public int mOutlineWidth;
		public int m3DTextDepth;
		
		public float mRadius;
		public float mArcSize;
		public float mShadowBlur;
		public float mDeepShadowBlur;

		public SC3DTextDetails ()
		{
		}
	}
}
