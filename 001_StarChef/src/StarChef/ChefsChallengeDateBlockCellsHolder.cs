/*
 * Gives ordered access to a group of calendar date cells.
 */
using StarChef;
using UnityEngine;

namespace StarChef
{
    public class ChefsChallengeDateBlockCellsHolder : MonoBehaviour
    {
        public ChefsChallengeDateBlockCell[] mDateBlockCells;
    }
}
