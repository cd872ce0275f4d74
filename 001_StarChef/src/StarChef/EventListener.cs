/*
 * Delegate type for callbacks that receive an SCFTUEPlayScene instance.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public delegate void EventListener(SCFTUEPlayScene inAnimation);
}
