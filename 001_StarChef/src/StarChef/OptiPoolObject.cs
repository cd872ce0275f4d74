/*
 * Holds the pool name and pooled flag that are stored on a pooled GameObject.
 */
using UnityEngine;

namespace StarChef
{
    public class OptiPoolObject : MonoBehaviour
    {
        public string mPoolName;
        public bool mIsPooled;
    }
}
