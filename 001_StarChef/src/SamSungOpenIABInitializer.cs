/*
 * Destroys its own GameObject in Start, leaving nothing in the scene.
 */
using UnityEngine;

public class SamSungOpenIABInitializer : MonoBehaviour
{
    void Start()
    {
        Destroy(this.gameObject);        
    }
}
