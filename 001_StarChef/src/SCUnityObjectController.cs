/*
 * Keeps five lists of reusable GameObjects, one per Neuron.ElementType, on a singleton created
 * lazily under the interface utility parent. Instance adds the component and calls Init to build
 * the lists. AddAnItemToPool and Update add inactive empty objects to the ParentObject pool. Spawn
 * takes the oldest pooled object of a type and resets its transform, and ReleasePool destroys
 * everything pooled. Pooled objects wait inactive under the singleton's transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SCUnityObjectController : MonoBehaviour
{
    /// <summary>
    /// Each list is a first-in, first-out pool selected through the ElementType switches in Spawn,
    /// AddToPoolAfterDelay and ReleasePool.
    /// </summary>
    private List<GameObject> mGameObjectsPool;
    private List<GameObject> mRenderElementPool;
    private List<GameObject> mTextElementPool;
    private List<GameObject> mListElementPool;
    private List<GameObject> mSpriteObjectPool;

    /// <summary>
    /// mInitialPoolSize is the item count for GenerateAndAddToPool, mMaxPoolSize caps Update's
    /// top-up of the ParentObject pool, and mCapacity is each list's starting capacity.
    /// </summary>
    private int mInitialPoolSize = 10;
    private int mMaxPoolSize = 10;
    private int mCapacity = 10;

    private float mNextSpawn;
    private bool mCanSpawnNewObjectInUpdate;
    private bool mIsJustAwaked;
    private bool mCanAddToPool;
    private static SCUnityObjectController s_globalRef = null;

    /// <summary>
    /// Instance calls this right after AddComponent. Lists are created only if still null, so a
    /// repeat call keeps their contents.
    /// </summary>
    void Init()
    {
        if (mGameObjectsPool == null)
            mGameObjectsPool = new List<GameObject>(mCapacity);

        if (mRenderElementPool == null)
            mRenderElementPool = new List<GameObject>(mCapacity);

        if (mTextElementPool == null)
            mTextElementPool = new List<GameObject>(mCapacity);

        if (mListElementPool == null)
            mListElementPool = new List<GameObject>(mCapacity);

        if (mSpriteObjectPool == null)
            mSpriteObjectPool = new List<GameObject>(mCapacity);

        mIsJustAwaked = true;
    }

    /// <summary>
    /// Coroutine body that adds mInitialPoolSize items and yields only after every 100th; with a
    /// size of 10 it finishes without yielding. Clearing mCanAddToPool stops it at the next
    /// 100-item boundary, and it ends by clearing both flags.
    /// </summary>
    IEnumerator GenerateAndAddToPool()
    {
        for (int i = 0; i < mInitialPoolSize; i++)
        {
            AddAnItemToPool();
            if ((i + 1) % 100 == 0)
            {
                yield return new WaitForSeconds(0.0001f);
                if (!mCanAddToPool)
                    break;
            }
                
        }
        mCanAddToPool = false;
        mIsJustAwaked = false;
    }

    /// <summary>
    /// Acts only while mIsJustAwaked is set, copying shouldAddToPool into mCanAddToPool.
    /// </summary>
    public void GenerateInitialGameObjects(bool shouldAddToPool = true)
    {
        if (mIsJustAwaked)
        {
            mCanAddToPool = shouldAddToPool;
            if (shouldAddToPool)
            {
            }
                
        }
    }

    public SCUnityObjectController() {}

    /// <summary>
    /// On first use it builds a new "SCUnityObjectController" object rather than searching the
    /// scene for one.
    /// </summary>
    public static SCUnityObjectController Instance()
    {
        if (s_globalRef == null)
        {
            GameObject interfaceUtilityParent = InterfaceUtility.GetInterfaceUtilityParent();

            GameObject go = new GameObject("SCUnityObjectController");
            go.transform.SetParent(interfaceUtilityParent.transform);
            s_globalRef = go.AddComponent<SCUnityObjectController>();
            s_globalRef.Init();
        }

        return s_globalRef;
    }

    /// <summary>
    /// Parents under s_globalRef rather than this, so Instance must have run first.
    /// </summary>
    public void AddAnItemToPool()
    {
        GameObject go = new GameObject("ParamGo");
        go.SetActive(false);
        go.transform.SetParent(s_globalRef.transform);
        mGameObjectsPool.Add(go);
    }

    /// <summary>
    /// Adds one ParentObject item every 0.075 s while mCanSpawnNewObjectInUpdate is set and the
    /// pool holds fewer than mMaxPoolSize (10) items.
    /// </summary>
    void Update()
    {
        if (mCanSpawnNewObjectInUpdate && Time.time > mNextSpawn && mGameObjectsPool.Count < mMaxPoolSize)
        {
            AddAnItemToPool();
            mNextSpawn = Time.time + 0.075f;
        }
    }

    /// <summary>
    /// Returns null when the chosen pool is empty; it never creates an object.
    /// </summary>
    public GameObject Spawn(Neuron.ElementType inType = Neuron.ElementType.ParentObject)
    {
        GameObject go = null;

        switch (inType)
        {
            case Neuron.ElementType.ParentObject:
                if (mGameObjectsPool.Count > 0)
                {
                    go = mGameObjectsPool[0];
                    mGameObjectsPool.RemoveAt(0);
                }
                break;
            case Neuron.ElementType.RenderElement:
                if (mRenderElementPool.Count > 0)
                {
                    go = mRenderElementPool[0];
                    mRenderElementPool.RemoveAt(0);
                }
                break;
            case Neuron.ElementType.TextElement:
                if (mTextElementPool.Count > 0)
                {
                    go = mTextElementPool[0];
                    mTextElementPool.RemoveAt(0);
                }
                break;
            case Neuron.ElementType.ListElement:
                if (mListElementPool.Count > 0)
                {
                    go = mListElementPool[0];
                    mListElementPool.RemoveAt(0);
                }
                break;
            case Neuron.ElementType.SpriteObject:
                if (mSpriteObjectPool.Count > 0)
                {
                    go = mSpriteObjectPool[0];
                    mSpriteObjectPool.RemoveAt(0);
                }
                break;
            default:
                break;
        }

        // An object that gained children while pooled is destroyed and the next one is tried. It
        // is already out of the list, so the recursion ends once the pool empties.
        if (go != null && go.transform.childCount > 0)
        {
            UnityEngine.Object.Destroy(go);
            return Spawn(inType);
        }

        // Unity's bool conversion treats destroyed objects as false. The object is reset to world
        // origin, layer 0, unit scale and no rotation. SetActive is not called, so objects pooled
        // inactive come back inactive.
        if (go)
        {
            go.transform.parent = null;
            Transform tr = go.transform;
            tr.position = Vector3.zero;
            tr.gameObject.layer = 0;
            tr.localScale = Vector3.one;
            tr.rotation = Quaternion.identity;
        }

        return go;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, but the lists are cleared at once, so Spawn
    /// cannot return an object scheduled for destruction.
    /// </summary>
    public void ReleasePool()
    {
        foreach (GameObject item in mGameObjectsPool)
        {
            UnityEngine.Object.Destroy(item);
        }

        mGameObjectsPool.Clear();

        foreach (GameObject item in mRenderElementPool)
        {
            UnityEngine.Object.Destroy(item);
        }

        mRenderElementPool.Clear();

        foreach (GameObject item in mTextElementPool)
        {
            UnityEngine.Object.Destroy(item);
        }

        mTextElementPool.Clear();

        foreach (GameObject item in mListElementPool)
        {
            UnityEngine.Object.Destroy(item);
        }

        mListElementPool.Clear();

        foreach (GameObject item in mSpriteObjectPool)
        {
            UnityEngine.Object.Destroy(item);
        }

        mSpriteObjectPool.Clear();

    }

    public bool AddToPool(GameObject inObject, Neuron.ElementType inType = Neuron.ElementType.ParentObject)
    {
        bool flag = true;
        switch (inType)
        {
            case Neuron.ElementType.ParentObject:
                flag = false;
                break;
            case Neuron.ElementType.RenderElement:
                flag = false;
                break;
            case Neuron.ElementType.TextElement:
                flag = false;
                break;
            case Neuron.ElementType.ListElement:
                flag = false;
                break;
            case Neuron.ElementType.SpriteObject:
                flag = false;
                break;
            default:
                break;
        }

        if (flag)
        {
            // Stored objects are hidden and moved under the singleton while they wait in a pool.
            inObject.SetActive(false);
            inObject.transform.SetParent(s_globalRef.transform);
            AddToPoolAfterDelay(inObject, inType);
        }

        return flag;
    } 

    /// <summary>
    /// Appends at once to the list for inType. A type outside the five cases is not stored.
    /// </summary>
    void AddToPoolAfterDelay(GameObject inObject, Neuron.ElementType inType)
    {
        switch (inType)
        {
            case Neuron.ElementType.ParentObject:
                mGameObjectsPool.Add(inObject);
                break;
            case Neuron.ElementType.RenderElement:
                mRenderElementPool.Add(inObject);
                break;
            case Neuron.ElementType.TextElement:
                mTextElementPool.Add(inObject);
                break;
            case Neuron.ElementType.ListElement:
                mListElementPool.Add(inObject);
                break;
            case Neuron.ElementType.SpriteObject:
                mSpriteObjectPool.Add(inObject);
                break;
            default:
                break;
        }
    } 
}
