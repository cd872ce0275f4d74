/*
 * A record of five Int32 sale settings, and the two offer types, Starter (0) and General (1).
 */
using System;

namespace StarChef
{
	public struct SCOfferSaleInfo
	{
		public Int32 mSaleSeg;
		public Int32 mSaleFreq;
		public Int32 mSaleDur;
		public Int32 mSaleMinPerc;
		public Int32 mSaleMaxPerc;
	}
	
	public enum SCOfferType
	{
		eSCOfferTypeStarter = 0,
		eSCOfferTypeGeneral = 1,
	}
}
