/*
 * Names the wine counter's UI animations with fixed integer codes, from None at 0 through
 * CollectEnd at 4.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef 
{
public enum SCWineCounterUIAnimType
{
    eSCWineCounterUIAnimTypeNone            	= 0,
    eSCWineCounterUIAnimTypeAddSupply      	= 1,
    eSCWineCounterUIAnimTypeComplete       	= 2,
    eSCWineCounterUIAnimTypeCollectStart   	= 3,
    eSCWineCounterUIAnimTypeCollectEnd     	= 4,
	
};

}
