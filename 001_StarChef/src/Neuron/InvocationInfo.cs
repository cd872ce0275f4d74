/*
 * Describes one delayed call for CTimeManager. It holds either a parameterless or a one-argument
 * selector, the target used when cancelling, an optional argument, the delay in seconds, the time
 * accumulated so far, and a validity flag. The fields are protected internal so CTimeManager reads
 * and writes them directly; the Set and Get methods expose the same fields. A new record starts
 * valid, with zero duration and executed time.
 */
using UnityEngine;

namespace Neuron
{
	public class InvocationInfo
	{
		protected internal CSelector mEmptySelector;
		protected internal CSelectorWithParam mSelectorWithParam;
		
		protected internal object mTarget;
		protected internal object mParamObject;
		
		protected internal float mDuration;
		/// <summary>
		/// Grows by the tick delta each tick and is compared to mDuration with greater-or-equal.
		/// </summary>
		protected internal float mExecutedTime;
		
		/// <summary>
		/// True until the call fires or is cancelled; invalid records are skipped and then removed
		/// by CTimeManager.Update.
		/// </summary>
		protected internal bool mIsValid;
		
		public InvocationInfo()
		{
			mEmptySelector = null;
			mSelectorWithParam = null;
			
			mParamObject = null;
			mTarget = null;
			
			mIsValid = true;
			
			mExecutedTime = 0f;
			mDuration = 0f;
		}
		
		public void SetEmptySelector(CSelector inSelector)
		{
			mEmptySelector = inSelector;
		}
		
		public void SetSelectorWithParam(CSelectorWithParam inSelector)
		{
			mSelectorWithParam = inSelector;
		}
		
		public void SetDuration(float inDuration)
		{
			mDuration = inDuration;
		}
		
		public void SetExecutedTime(float inExecutedTime)
		{
			mExecutedTime = inExecutedTime;
		}
		
		public void SetIsValid(bool inIsValid)
		{
			mIsValid = inIsValid;
		}
		
		public void SetParamObject(object inObject)
		{
			mParamObject = inObject;
		}
		
		public void SetTarget(object inObject)
		{
			mTarget = inObject;
		}
		
		public CSelector GetEmptySelector()
		{
			return mEmptySelector;
		}
		
		public CSelectorWithParam GetSelectorWithParam()
		{
			return mSelectorWithParam;
		}
		
		public float GetDuration()
		{
			return mDuration;
		}
		
		public float GetExecutedTime()
		{
			return mExecutedTime;
		}
		
		public bool IsValid()
		{
			return mIsValid;
		}
		
		public object GetParamObject()
		{
			return mParamObject;
		}
		
		public object GetTarget()
		{
			return mTarget;
		}
	}
}
