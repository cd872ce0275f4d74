using UnityEngine;
using P31;
using StarChef;
using SmartLocalization;
using Server;

namespace StarChef
{
    /// <summary>
    /// Tag values are fixed numbers used to find the controls; do not renumber.
    /// </summary>
    public enum NeighbourMenuHudTags
    {
        eSCNeighbourMenuHudHomeControl = 2077,
        eSCNeighbourMenuHudChefCircleControl = 10530,
        eSCNeighbourMenuHudMailBoxControl = 10630
    }
}
