/*
 * Public-field record pairing an entity id with position, rotation and added flags.
 */
using Neuron;

namespace StarChef
{
    public class SCLockedObject
    {
        public uint mEntityId;
        public CPoint mObjectPos;
        public bool mIsRotated;
        public bool mIsAdded;
    }
}
