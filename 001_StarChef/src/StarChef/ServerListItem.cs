/*
 * Holds the UI references and change flag of one server list row, with a callback slot for state
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef 
{
    public class ServerListItem : MonoBehaviour
    {
        public delegate void ApplyStateChange();

        public Text m_DescriptionText;
        public GameObject m_CheckBoxTick;
        public bool m_HasChangeState;
        public ApplyStateChange OnStateChanged;
		public Text mIndexValue;
    }
}
