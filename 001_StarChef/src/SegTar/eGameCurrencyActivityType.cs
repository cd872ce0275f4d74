/*
 * Enumerates whether a currency activity is a source or a sink.
 */
using UnityEngine;

namespace SegTar
{
	public enum eGameCurrencyActivityType
	{
		eCurrencySource = 0,
		eCurrencySink = 1
	}
}
