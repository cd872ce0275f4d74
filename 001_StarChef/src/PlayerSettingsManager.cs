/*
 * Holds per-platform identifier strings and define symbols as inspector data, and its Awake
 * destroys the owning GameObject, so nothing remains of it once the scene runs.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]

public class PlayerSettingsManager : MonoBehaviour 
{
   
    public string PWD = string.Empty; 
    public string Android_BundleIdentifier = string.Empty; 
    public string iOS_BundleIdentifier = string.Empty; 
    public string Samsung_BundleIdentifier = string.Empty; 
    public string Connect2Media_BundleIdentifier = string.Empty;
    public string FacebookGameroom_BundleIdentifier = string.Empty;

    public List<string> ScriptDefineSymbols;
    public GameObject[] mIphListeners;

    void Awake()
    {
        Destroy(this.gameObject);
    }

    private bool mCheckedSceneObjs;

}
