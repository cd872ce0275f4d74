using UnityEngine;

namespace StarChef
{
    /// <summary>
    /// Marks a gift slot of the fortune hut reveal animation and holds the entity id shown in it.
    /// </summary>
    public class RevealRewardInfo : MonoBehaviour
    {
        public int m_EntityID;
    }
}
