/*
 * Puts this object's renderer on the GroundBase sorting layer at start, then, whenever asked,
 * tints its emissive color for night or day.
 */
using UnityEngine;

using StarChef;

public class SCGroundbaseSetup : MonoBehaviour
{
    void Start()
    {
        Renderer mRenderer = GetComponent<Renderer>();
        mRenderer.sortingLayerName = "GroundBase";
    }

    /// <summary>
    /// Toggles the ground base light color.
    /// </summary>
    public void SwitchMode()
    {
        Renderer mRenderer = GetComponent<Renderer>();
        // CanSwitchToNightMode picks the tint: true gives the dimmed color, false restores full
        // white.
        if(SCGameObjectManager.Instance.CanSwitchToNightMode())
        {
            mRenderer.material.SetColor("_EmisColor", new Color(0.39f, 0.39f, 0.44f));
        }
        else
        {
            mRenderer.material.SetColor("_EmisColor", new Color(1.0f, 1.0f, 1.0f));
        }
    }
}
