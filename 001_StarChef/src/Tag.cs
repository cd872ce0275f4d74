/*
 * Stores an integer tag on the object and returns it.
 */
using UnityEngine;

public class Tag : MonoBehaviour
{
    protected int mTag;

    public void SetTag(int inTag)
    {
        this.mTag = inTag;
    }

    public int GetTag(int inTag)
    {
        return this.mTag;
    }
}
