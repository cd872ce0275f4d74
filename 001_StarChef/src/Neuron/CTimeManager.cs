/*
 * Lazily created singleton that runs delayed callbacks and per-tick update delegates at a coarse
 * 0.04 s period. The caller drives it by passing frame deltas to Update. Once enough time has
 * built up (or shouldForce is set), and unless the manager is paused, queued invocations move into
 * the running list. Each running invocation adds the whole accumulated delta to its executed time
 * and fires once when it reaches its duration. Fired or cancelled entries are then removed, and
 * every update delegate receives the same accumulated delta. Cancellation only marks entries
 * invalid; removal happens in the next unpaused tick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Neuron
{
	public class CTimeManager
	{
		/// <summary>
		/// At 60 fps (about 0.0167 s per frame) the third frame reaches 0.05 s, and that whole 0.05
		/// is handed to invocations and delegates.
		/// </summary>
		private const float COMPLETE_UPDATE_PERIOD = 0.04f;

		/// <summary>
		/// When true, Instance returns null instead of creating or returning the singleton.
		/// </summary>
		private static bool applicationIsQuitting = false;

		/// <summary>
		/// Scheduling always goes to this list, so calls made from inside a callback wait for the
		/// next tick instead of changing the running list.
		/// </summary>
		protected List<InvocationInfo> mNewInvocations;
		protected List<InvocationInfo> mRunningInvocations;
		protected List<UpdateDelegate> mUpdateDelegates;
		protected bool mIsPaused;
		private float mUpdateTimeDelta;
		
		private static CTimeManager _instance = null;
		
		public CTimeManager()
		{
			mNewInvocations     = new List<InvocationInfo>();
			mRunningInvocations = new List<InvocationInfo>();
			
			mUpdateDelegates = new List<UpdateDelegate>();
			
			mIsPaused = false;
			
			mUpdateTimeDelta = 0;
		}
		
		/// <summary>
		/// Clears all queued work and timing but keeps the same singleton object.
		/// </summary>
		public void DeleteInstance()
		{
			mNewInvocations.Clear();
			mRunningInvocations.Clear();
			
			mUpdateDelegates.Clear();

			mIsPaused = false;
			
			mUpdateTimeDelta = 0;
		}
		
		public static CTimeManager Instance()
		{
			if(applicationIsQuitting) {
				return null;
			}

			if(_instance == null)
			{
				_instance = new CTimeManager();
			}
			
			return _instance;
		}

		public bool IsPaused()
		{
			return mIsPaused;
		}

		public void SetIsPaused(bool value)
		{
			mIsPaused = value;
		}
		
		public double GetCurrentTime()
		{
			// Wall-clock seconds since the Unix epoch in UTC, unrelated to the accumulated tick
			// time.
			double time = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
			return time;
		}
		
		public void PerformSelectorOnObjectAfterDelay(CSelector inSelector, object inTarget, float inDelay)
		{
			InvocationInfo inInvocationInfo = new InvocationInfo();
			inInvocationInfo.mDuration      = inDelay;
			inInvocationInfo.mEmptySelector = inSelector;
			inInvocationInfo.mTarget        = inTarget;
			
			mNewInvocations.Add(inInvocationInfo);
		}
		
		public void PerformSelectorOnObjectAfterDelay(CSelectorWithParam inSelector, object inTarget, float inDelay)
		{
			InvocationInfo inInvocationInfo    = new InvocationInfo();
			inInvocationInfo.mDuration         = inDelay;
			inInvocationInfo.mSelectorWithParam = inSelector;
			inInvocationInfo.mTarget           = inTarget;
			
			mNewInvocations.Add(inInvocationInfo);
		}
		
		public void PerformSelectorOnObjectAfterDelayWithObject(CSelector inSelector, object inTarget, float inDelay, object inObject)
		{
			InvocationInfo inInvocationInfo = new InvocationInfo();
			inInvocationInfo.mDuration      = inDelay;
			inInvocationInfo.mEmptySelector = inSelector;
			inInvocationInfo.mTarget        = inTarget;
			
			mNewInvocations.Add(inInvocationInfo);
		}
		
		public void PerformSelectorOnObjectAfterDelayWithObject(CSelectorWithParam inSelector, object inTarget, float inDelay, object inObject)
		{
			InvocationInfo inInvocationInfo    = new InvocationInfo();
			inInvocationInfo.mDuration         = inDelay;
			inInvocationInfo.mSelectorWithParam = inSelector;
			inInvocationInfo.mTarget           = inTarget;
			// Storing the argument lets the selector receive it and lets
			// RemoveAllSelectorsForObject match on it.
			inInvocationInfo.mParamObject      = inObject;
			
			mNewInvocations.Add(inInvocationInfo);
		}
		
		public void SetUpdateDelegate(UpdateDelegate inDelegate)
		{
			// Null and duplicate delegates are ignored; delegate equality compares target and
			// method.
			if(inDelegate != null && !mUpdateDelegates.Contains(inDelegate))
			{
				mUpdateDelegates.Add(inDelegate);
			}
		}
		
		public void RemoveUpdateDelegate(UpdateDelegate inDelegate)
		{
			if(inDelegate != null && mUpdateDelegates.Contains(inDelegate))
			{
				mUpdateDelegates.Remove(inDelegate);
			}
		}
		
		public void Update(float inDelta, bool shouldForce)
		{
			mUpdateTimeDelta += inDelta;
			
			// shouldForce runs a tick even below the period, using the smaller accumulated delta.
			if( mUpdateTimeDelta >= COMPLETE_UPDATE_PERIOD || shouldForce )
			{
				if(!mIsPaused)
				{
					for(int i = 0; i < mNewInvocations.Count; i++)
						mRunningInvocations.Add(mNewInvocations[i]);

					mNewInvocations.Clear();
					
					// Handle all running invocations
					int aRunningInvocationsCount = mRunningInvocations.Count;
					for(int i = 0; i < aRunningInvocationsCount; i++)
					{
						InvocationInfo anInvocation = (InvocationInfo)mRunningInvocations[i];
						if(anInvocation.mIsValid)
						{
							// A 0.1 s delay with ticks of 0.06 s reaches 0.06, then 0.12, and
							// fires on the second tick; a delay of 0 fires on the first tick after
							// scheduling.
							anInvocation.mExecutedTime += mUpdateTimeDelta;
							if(anInvocation.mExecutedTime >= anInvocation.mDuration)
							{
								// If both selectors are set, only the parameterless one is called.
								if(anInvocation.mEmptySelector != null)
								{
									anInvocation.mEmptySelector();
								}
								else if(anInvocation.mSelectorWithParam != null)
								{
									anInvocation.mSelectorWithParam(anInvocation.mParamObject);
								}
								
								// Marking the invocation invalid makes it fire only once and
								// queues it for the cleanup pass below.
								anInvocation.mIsValid   = false;
							}
						}
					}
					
					// Cleanup all invocations
					aRunningInvocationsCount = mRunningInvocations.Count - 1;
					// Walks backwards so removing an entry does not shift the indices still to be
					// visited.
					for(int i = aRunningInvocationsCount; i >= 0; i--)
					{
						InvocationInfo anInvocation = (InvocationInfo)mRunningInvocations[i];
						if(!anInvocation.mIsValid)
						{
							mRunningInvocations.Remove(mRunningInvocations[i]);
	
							aRunningInvocationsCount = mRunningInvocations.Count - 1;
						}
					}
					
					// Handle updates
					for(int i = 0; i < mUpdateDelegates.Count; i++)
					{
						// Delegates get the accumulated tick delta, not a single frame's delta.
						UpdateDelegate aDelegate = (UpdateDelegate) mUpdateDelegates[i];
						if(aDelegate != null)
							aDelegate(mUpdateTimeDelta);
					}
				}
				
				// Reset even while paused, so paused time is dropped rather than caught up after
				// resuming.
				mUpdateTimeDelta = 0;
			}
		}
		
		/// <summary>
		/// Cancels every queued or running invocation whose target or parameter object is inObject,
		/// by reference comparison.
		/// </summary>
		public void RemoveAllSelectorsForObject(object inObject)
		{
			for(int i = 0; i < mRunningInvocations.Count; i++)
			{
				InvocationInfo anInvocation = (InvocationInfo)mRunningInvocations[i];
				if(anInvocation.mIsValid)
				{
					if(anInvocation.mTarget == inObject || anInvocation.mParamObject == inObject)
						anInvocation.mIsValid = false;
				}
			}

			for(int i = 0; i < mNewInvocations.Count; i++)
			{
				InvocationInfo anInvocation = (InvocationInfo)mNewInvocations[i];
				if(anInvocation.mIsValid)
				{
					if(anInvocation.mTarget == inObject || anInvocation.mParamObject == inObject)
						anInvocation.mIsValid = false;
				}
			}
		}
		
		/// <summary>
		/// Matches on both the target and the selector; the selector comparison uses delegate
		/// equality, that is, the same method on the same instance.
		/// </summary>
		public void RemoveSelectorWithObject(CSelector inSelector, object inObject)
		{
			for(int i = 0; i < mRunningInvocations.Count; i++)
			{
				InvocationInfo anInvocation = (InvocationInfo)mRunningInvocations[i];
				if(	anInvocation.mIsValid   &&
					anInvocation.mTarget    == inObject &&
					anInvocation.mEmptySelector == inSelector )
				{
					anInvocation.mIsValid = false;
				}
			}
			
			for(int i = 0; i < mNewInvocations.Count; i++)
			{
				InvocationInfo anInvocation = (InvocationInfo)mNewInvocations[i];
				if(	anInvocation.mIsValid &&
					anInvocation.mTarget == inObject &&
					anInvocation.mEmptySelector == inSelector )
				{
					anInvocation.mIsValid = false;
				}
			}
		}
		
		public void RemoveSelectorWithObject(CSelectorWithParam inSelector, object inObject)
		{
			for(int i = 0; i < mRunningInvocations.Count; i++)
			{
				InvocationInfo anInvocation = (InvocationInfo)mRunningInvocations[i];
				if(	anInvocation.mIsValid   &&
					anInvocation.mTarget    == inObject &&
					anInvocation.mSelectorWithParam == inSelector )
				{
					anInvocation.mIsValid = false;
				}
			}
			
			for(int i = 0; i < mNewInvocations.Count; i++)
			{
				InvocationInfo anInvocation = (InvocationInfo)mNewInvocations[i];
				if(	anInvocation.mIsValid &&
					anInvocation.mTarget == inObject &&
					anInvocation.mSelectorWithParam == inSelector )
				{
					anInvocation.mIsValid = false;
				}
			}
		}
	}
}
