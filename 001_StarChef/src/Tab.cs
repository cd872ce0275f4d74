/*
 * Makes its toggle non-interactable while it is on, so an on tab cannot be clicked off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab : MonoBehaviour
{
  Toggle toggle;

  void Start()
  {
    toggle = GetComponent<Toggle>();
    toggle.onValueChanged.AddListener(OnValueChanged);
  }

  void OnValueChanged(bool isOn)
  {
    toggle.interactable = !toggle.isOn;
  }
}
