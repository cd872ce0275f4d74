/*
 * Fixed integer IDs for three controls of the neighbour menu HUD.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum NeighbourMenuHudTags
    {
        eSCNeighbourMenuHudHomeControl = 2077,
        eSCNeighbourMenuHudChefCircleControl = 10530,
        eSCNeighbourMenuHudMailBoxControl = 10630
    }
}
