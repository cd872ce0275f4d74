/*
 * Fades the object to half alpha while its toggle is off and restores full alpha when it is on.
 * This only happens if the object has an Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class TabIcon : MonoBehaviour
    {
        public Toggle toggle;

        void Start()
        {
            toggle.onValueChanged.AddListener(OnValueChanged);
            // Applies the toggle's starting state, because the listener only sees later changes.
            OnValueChanged(toggle.isOn);
        }

        void OnValueChanged(bool isOn)
        {
            Image image = this.gameObject.GetComponent<Image>();

            if (image != null)
            {
                if (!isOn)
                {
                    this.gameObject.SetAlpha(0.5f);
                }
                else
                {
                    this.gameObject.SetAlpha(1.0f);
                }
            }
        }
    }
}
