/*
 * Manual reference counting: the count starts at 1, Retain adds one, and Release subtracts one and
 * calls the overridable Dispose whenever the count reaches zero or below.
 */
using System;

using UnityEngine;

namespace Neuron
{
	public class CRoot : IDisposable
	{

		[SerializeField]
		private short mRetainCount;

		public CRoot()
		{
			mRetainCount = 1;
		}

		public void Retain()
		{
			mRetainCount++;
		}
		
		public void Release()
		{
			mRetainCount--;
			if(mRetainCount <= 0)
			{
				Dispose ();
			}
		}
		
		public int GetRetainCount()
		{
			return mRetainCount;
		}

		public virtual void Dispose()
		{

		}
	}
}
