/*
 * Device schema kinds; IPhon5 and IPhonX are both 2, so they are one value under two names.
 */
using System.Xml.Serialization;

using UnityEngine;

namespace StarChef
{
	public enum SCSchemaType
	{
		eSCSchemaTypeNone = 0,
		eSCSchemaTypeIPhone = 1,
		eSCSchemaTypeIPhon5 = 2,
		eSCSchemaTypeIPhonX = 2,
		eSCSchemaTypeIPad = 4,
	}
}
