/*
 * Delegate type for a cell click handler, given the cell's index.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public delegate void OrderDeliverdSceneOnCellClicked(int inIndex);
}
