/*
 * Easing curves that remap a progress value, normally 0..1, to an eased value. CEaseBase returns
 * its input unchanged, and each subclass overrides GetTime with one formula. In variants start
 * slow and Out variants end slow. InOut variants double the input, run the In shape on the first
 * half and the Out shape on the second, then halve the result. Bounce In and InOut reuse
 * CEaseBounceOut instead of repeating its math.
 */
using System;

namespace Neuron
{	
public class CEaseBase : IDisposable
{
	public CEaseBase ()
	{
	}
	public virtual float GetTime (float inTime)
	{
		return inTime;	
	}
		
	public void Dispose ()
	{
		
	}
}//CEaseBase



/// BOUNCE

public class CEaseBounceIn : CEaseBase
{
	protected CEaseBounceOut mOutObj;
	
	public CEaseBounceIn ()
	{
		mOutObj = new CEaseBounceOut();
	}
	
	public override float GetTime (float inTime)
	{
		// Mirrors the out curve in both time and value: BounceIn(t) = 1 - BounceOut(1 - t).
		return 1.0f - mOutObj.GetTime(1.0f-inTime);
	}
}//CEaseBounceIn

public class CEaseBounceOut:CEaseBase
{
	public CEaseBounceOut ()
	{
	}
	
	public override float GetTime (float inTime)
	{
		
		// Four parabolas: the first rises to 1, and each later piece dips less far below 1, to
		// 0.75, 0.9375 and 0.984375. 7.5625 is 2.75 squared, so the first piece reaches exactly 1
		// at t = 1/2.75. At t = 1 the last piece gives 0.015625 + 0.984375 = 1.
		if(inTime < 1/2.75f)
		{
			return 7.5625f * inTime * inTime;
		}
		else if(inTime < 2/2.75f)
		{
			inTime = inTime - 1.5f/2.75f;
			return 7.5625f * inTime * inTime + 0.75f;
		}
		else if(inTime < 2.5/2.75)
		{
			inTime = inTime - 2.25f/2.75f;
			return 7.5625f * inTime * inTime + 0.9375f;
		}
		else
		{
			inTime = inTime - 2.625f/2.75f;
			return 7.5625f * inTime * inTime + 0.984375f;
		}
	}
	
}//CEaseBounceOut 

public class CEaseBounceInOut:CEaseBase
{	
	protected CEaseBounceIn mInObj;
	protected CEaseBounceOut mOutObj;
	public CEaseBounceInOut()
	{
		 mInObj = new CEaseBounceIn();
		 mOutObj = new CEaseBounceOut();
	}
	
	public override float GetTime (float inTime)
	{
		// Example: t = 0.25 returns half of BounceIn(0.5), and t = 0.75 returns 0.5 plus half of
		// BounceOut(0.5).
		if (inTime < 0.5f)
			return mInObj.GetTime(inTime * 2.0f)*0.5f;
		else 
			return 0.5f * (mOutObj.GetTime(inTime*2.0f-1.0f) + 1.0f);
	}
}//CEaseBounceInOut


/// CIRC
public class CEaseCircIn:CEaseBase
{
	public CEaseCircIn ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		// Math.Sqrt of a negative number is NaN, so inputs outside -1..1 return NaN.
		return (float)-(Math.Sqrt(1.0f - inTime * inTime) - 1.0f);
	}
	
}//CEaseCircIn

public class CEaseCircOut:CEaseBase
{
	public CEaseCircOut ()
	{		
	}

	public override float GetTime (float inTime)
	{
		// Shifting to t - 1 makes the circular arc end flat at t = 1.
		inTime = inTime - 1.0f;
		return (float)Math.Sqrt(1.0f - inTime * inTime);
	}
	
}//CEaseCircOut

public class CEaseCircInOut:CEaseBase
{
	public CEaseCircInOut ()
	{
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime * 2.0f;
		if (inTime < 1)
		{
			return (float)-(Math.Sqrt(1.0f - inTime * inTime) - 1.0f)/2.0f;
		}
		inTime = inTime - 2.0f; 
		return (float)(Math.Sqrt(1.0f - inTime * inTime) + 1.0f)/2.0f;
	}
		
}//CEaseCircInOut


/// CUBIC

public class CEaseCubicIn:CEaseBase
{
	public CEaseCubicIn ()
	{
	}
	
	public override float GetTime (float inTime)
	{
		return inTime*inTime*inTime;
	}
	
}//CEaseCubicIn

public class CEaseCubicOut:CEaseBase
{
	public CEaseCubicOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime - 1.0f;
		return inTime*inTime*inTime + 1.0f;
	}
	
}//CEaseCubicOut

public class CEaseCubicInOut:CEaseBase
{
	public CEaseCubicInOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		// Example: t = 0.25 doubles to 0.5, giving 0.125 / 2 = 0.0625.
		inTime = inTime * 2;
		if (inTime < 1)
			return inTime* inTime * inTime / 2.0f;
		inTime = inTime - 2.0f; 
		return (inTime * inTime * inTime + 2.0f) / 2.0f;
	}
	
}//CEaseCubicInOut


/// CEaseElastic

public class CEaseElasticIn:CEaseBase
{
	public CEaseElasticIn ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		// Exact 0 and 1 are returned as they are, so t = 0 yields exactly 0 rather than a tiny
		// value scaled by 2^-10.
		if (inTime == 0 || inTime == 1) 
			return inTime;
		
		// p is the oscillation period in input units.
		float p = 0.3f;
		
		inTime = inTime - 1.0f;
		return (float)-(Math.Pow(2,10 * inTime) * Math.Sin((inTime - p / 4.0f) * (Math.PI * 2) / p));
	}
	
}//CEaseElasticIn

public class CEaseElasticOut:CEaseBase
{
	public CEaseElasticOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		float p = 0.3f;
		
		// No endpoint check here; at t = 0 the sine term is sin(-π/2) = -1, so the result is still
		// 0.
		return (float)(Math.Pow(2,-10 * inTime) * Math.Sin((inTime - p / 4.0f) * (Math.PI * 2) / p) + 1);
	}
	
}//CEaseElasticOut

public class CEaseElasticInOut:CEaseBase
{
	public CEaseElasticInOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		if (inTime == 0 || inTime == 1) 
			return inTime;
		
		inTime = inTime * 2;
		// The period is stretched by 1.5 for the two-sided version.
		float p = 0.3f * 1.5f;
		if (inTime < 1)
		{
			inTime = inTime - 1.0f;
			return (float)( -0.5 * Math.Pow(2,10 * inTime) * Math.Sin((inTime - p / 4.0f) * (Math.PI * 2.0) / p));
		}
		
		inTime = inTime - 1.0f;
		return  (float)(Math.Pow(2,-10 * inTime) * Math.Sin((inTime - p / 4.0f) * (Math.PI * 2.0) / p)*0.5 + 1);
	}
	
}//CEaseElasticInOut


/// CEaseExpo

public class CEaseExpoIn:CEaseBase
{
	public CEaseExpoIn ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		// At t = 0 this gives 2^-10, about 0.001, not 0. ExpoOut likewise stops at 1 - 2^-10 at t
		// = 1.
		return (float) Math.Pow(2, 10 * (inTime-1.0));
	}
	
}//CEaseExpoIn

public class CEaseExpoOut:CEaseBase
{
	public CEaseExpoOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		return (float)-Math.Pow(2, -10 * inTime) + 1.0f;
	}
	
}//CEaseExpoOut

public class CEaseExpoInOut:CEaseBase
{
	public CEaseExpoInOut ()
	{
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime*2;
		if (inTime < 1.0) 
			return (float)Math.Pow(2,10 * (inTime - 1.0)) / 2.0f;
		
		inTime = inTime - 1.0f;
		return (float)(-Math.Pow(2, -10 * inTime) + 2.0) / 2.0f;
	}
	
}//CEaseExpoInOut


/// CEaseQuad

public class CEaseQuadIn:CEaseBase
{
	public CEaseQuadIn ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		return inTime*inTime;
	}
	
}//CEaseQuadIn

public class CEaseQuadOut:CEaseBase
{
	public CEaseQuadOut ()
	{
	}
	
	public override float GetTime (float inTime)
	{
		// Equal to 2t - t²: slope 2 at the start and flat at t = 1.
		return -inTime*(inTime-2.0f);
	}
	
}//CEaseQuadOut

public class CEaseQuadInOut:CEaseBase
{
	public CEaseQuadInOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime * 2;
		if(inTime < 1.0f)
		  return inTime * inTime / 2.0f;
		inTime = inTime - 1.0f;
		// Here t has been shifted into 0..1, which maps to the output range 0.5..1.
		return -(inTime*(inTime-2.0f) - 1.0f)/2.0f;
	}
	
}//CEaseQuadInOut

public class CEaseQuartIn:CEaseBase
{
	public CEaseQuartIn ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		return inTime * inTime * inTime * inTime;
	}
	
}//CEaseQuartIn

public class CEaseQuartOut:CEaseBase
{
	public CEaseQuartOut ()
	{
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime - 1.0f;
		return -(inTime * inTime * inTime * inTime - 1.0f);
	}
	
}//CEaseQuartOut

/// <summary>
/// Declared internal, unlike the other curves, so it can be reached only inside its assembly.
/// </summary>
internal class CEaseQuartInOut:CEaseBase
{
	public CEaseQuartInOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime * 2;		
		if (inTime < 1.0f)
			return inTime * inTime * inTime * inTime / 2.0f;
		inTime = inTime - 2.0f;
		return - (inTime * inTime * inTime * inTime - 2.0f) / 2.0f;
	}
	
}//CEaseQuartInOut

public class CEaseQuintIn:CEaseBase
{
	public CEaseQuintIn ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		return inTime * inTime * inTime * inTime * inTime;
	}
	
}//CEaseQuintIn

public class CEaseQuintOut:CEaseBase
{
	public CEaseQuintOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime - 1.0f;
		return inTime * inTime * inTime * inTime * inTime  +  1.0f;
	}
	
}//CEaseQuintOut

public class CEaseQuintInOut:CEaseBase
{
	public CEaseQuintInOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		inTime = inTime * 2;
		if (inTime < 1.0f)
			return inTime * inTime * inTime * inTime * inTime / 2.0f;
		inTime = inTime - 2.0f;
		return (inTime * inTime * inTime * inTime * inTime + 2.0f) / 2.0f; 
	}
	
}//CEaseQuintInOut

public class CEaseSineIn:CEaseBase
{
	public CEaseSineIn ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		// Quarter cosine: 0 at t = 0 and 1 at t = 1.
		return (float)(-Math.Cos(inTime * (Math.PI / 2.0f)) + 1.0);
	}
	
}//CEaseSineIn

public class CEaseSineOut:CEaseBase
{
	public CEaseSineOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		return (float)(Math.Sin(inTime * Math.PI / 2.0f));
	}
	
}//CEaseSineOut

public class CEaseSineInOut:CEaseBase
{
	public CEaseSineInOut ()
	{	
	}
	
	public override float GetTime (float inTime)
	{
		// Half a cosine wave from 0 to 1 across the whole input, symmetric about t = 0.5.
		return (float)(-(Math.Cos(Math.PI * inTime) - 1.0) / 2.0);
	}
	
}//CEaseSineInOut
}//Neuron
