/*
 * Holds references to an attribute image and its consumed-amount text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ConsumedAttribute : MonoBehaviour
    {
        public Image mAttributeImage = null;
        public Text mConsumedText = null;
    }
}
