/*
 * Callback through which a view reports a selected object along with its sender.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
	public interface SelectableViewDelegate
	{
		void SelectedObject(object sendingObj, object selectedObj);
	}
}
