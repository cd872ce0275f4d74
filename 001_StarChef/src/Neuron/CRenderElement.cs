/*
 * Wraps a Unity GameObject as one node in a tree of 2D render elements, filled from a binary
 * reader by Init and drawn either by a SpriteRenderer on a child object or by a generated quad
 * mesh. Setters store new values, add bits to mAnyChanges and call SetIsDirty, which enables the
 * component so Unity's Update, or UpdateElement called directly, runs UpdateLoop. UpdateLoop
 * applies renderer state, scale, position, rotation and sorting, clears the bits it handled and
 * lets the component disable itself once clean. Children live in mSubElements, or in m_Container's
 * list when a container is set, and retain counts decide when Dispose destroys an element. Touches
 * travel down the tree from the last child to the first, and z order plus a shared time stamp
 * decide sibling order.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using StarChef;
using UnityEngine;

namespace Neuron
{

[Serializable]
[ExecuteInEditMode]
public class CRenderElement : MonoBehaviour
{

#region Member Variables

    // Used for time stamp sorting.
    private static float s_TimeStamp = .000f;
    
    /// <summary>
    /// Names of the graphics this element can show; m_CurrentGraphicsIndex picks one, and
    /// CreateTextures rebuilds mSprites or mTextures from these names.
    /// </summary>
    [SerializeField] protected internal List<string> m_Graphics = new List<string>(1);
    /// <summary>
    /// Position and size of the element; UpdatePosition derives transform positions from it, and
    /// the sprite or quad is scaled so its drawn size equals the frame's width and height.
    /// </summary>
    [SerializeField] protected internal CRect m_Frame;
    [SerializeField] protected internal uint m_Tag;
    /// <summary>
    /// Sibling ordering key read by Compare; AddChild replaces a zero value with one above the
    /// parent's current maximum.
    /// </summary>
    [SerializeField] protected internal int m_ZOrder = 1;
    [SerializeField] protected internal float m_RotationAngle;
    [SerializeField] protected internal float m_Alpha = 1.0f;
    [SerializeField] protected internal bool m_UsesLocalizedTexture;
    [SerializeField] protected internal bool m_IsVisible = true;
    /// <summary>
    /// Child object carrying the SpriteRenderer in sprite mode; Start creates it under this
    /// GameObject when none is assigned, and AddUnityGameObjectToPool hands it back to the object
    /// pool.
    /// </summary>
    [SerializeField] protected internal GameObject mSpriteGameObject;
    /// <summary>
    /// Animation-driven elements are skipped by UpdateElement, keep their GameObject name, are not
    /// hidden at low alpha and run the short dirty path in Update instead of UpdateLoop.
    /// </summary>
    [SerializeField] protected internal bool m_IsAnimElement;
    /// <summary>
    /// Color packed into a rectangle: origin.x, origin.y, size.width and size.height are read as
    /// red, green, blue and alpha, and that alpha is multiplied by m_Alpha when applied to a
    /// renderer.
    /// </summary>
    [SerializeField] protected internal CRect m_Color = CGeometry.CRectMake (1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Children in draw order; UpdateLoop sorts this list with Compare when m_NeedsSorting is set,
    /// so the last entry is the topmost and is offered touches first.
    /// </summary>
    [SerializeField] protected internal List<CRenderElement> mSubElements = new List<CRenderElement>(10);
    /// <summary>
    /// Pivot object placed between this GameObject and its parent transform; when mParGONeeded is
    /// set, position, anchor rotation and scale go on the pivot while this object holds an offset
    /// from it.
    /// </summary>
    [SerializeField] protected internal GameObject mParGameObject;
    [SerializeField] protected internal int m_CurrentGraphicsIndex;
    public static readonly String k_LayerNameDefault = "Default";
    public static readonly String k_LayerNameUnTagged = "Untagged";
    /// <summary>
    /// Sorting layer name pushed to the active renderer during the update pass while
    /// m_SortingLayerChanged is set.
    /// </summary>
    protected internal String m_SortingLayer = CRenderElement.k_LayerNameDefault;
    /// <summary>
    /// When set, the container's mSubElements takes the place of this element's own list for child
    /// lookup, removal, alpha, sorting layer and touch routing.
    /// </summary>
    protected internal CRenderElement m_Container;
    /// <summary>
    /// Loaded textures in mesh mode, parallel to m_Graphics; mSprites below plays the same role in
    /// sprite mode, and entry m_CurrentGraphicsIndex is the one drawn.
    /// </summary>
    protected internal List<Texture> mTextures = new List<Texture>(1);
    protected internal List<UnityEngine.Sprite> mSprites = new List<UnityEngine.Sprite>(1);
    /// <summary>
    /// Renderer used outside sprite mode: a Renderer already on this object found in Start, or the
    /// MeshRenderer Start adds for the quad.
    /// </summary>
    protected internal Renderer mActiveRenderer;
    protected internal CPoint m_ScaleValue = new CPoint(1.0f, 1.0f);
    protected internal CRenderElement m_ParentElement;
    /// <summary>
    /// Frame captured by the first SetFrame or SetAnimFrame that sees an empty original frame, or
    /// when a sub-element frame update asks for a reset; SetFrame compares incoming sizes against
    /// it.
    /// </summary>
    protected internal CRect m_OriginalFrame;
    /// <summary>
    /// Pixel rectangle inside the current texture that the quad samples; an all-zero rectangle is
    /// replaced by the whole texture when UpdateMesh next runs.
    /// </summary>
    protected internal CRect m_TexCoord;
    /// <summary>
    /// Offset from the frame origin of the point the element rotates about, used once m_IsAnchorSet
    /// is true.
    /// </summary>
    protected internal CPoint m_AnchorPoint;
    protected internal bool m_IsAnchorSet;

    /// <summary>
    /// World scale read back at the end of UpdateScale; UpdatePosition multiplies container
    /// positions by it, so UpdateScale must run first.
    /// </summary>
    protected internal CPoint m_FinalScaleValue;
    protected internal CPoint m_SkewValue;
    /// <summary>
    /// Z order saved by BringToFront so ResetZOrder can restore it; held as a 16-bit value.
    /// </summary>
    protected internal Int16 mOldZOrder;
    /// <summary>
    /// Tie-breaker for Compare when two siblings share a z order; the smaller stamp sorts first.
    /// </summary>
    protected internal float m_TimeStamp;
    /// <summary>
    /// Set by the state-changing setters; while true the component stays enabled and the next
    /// update pass rebuilds transforms and renderer state.
    /// </summary>
    protected internal bool m_IsDirty;
    protected internal bool m_IsTouchBeginHandled;
    protected internal bool m_IsRhombus;
    /// <summary>
    /// Deferred request made by Sort; the sort itself runs at most once per update pass in
    /// UpdateLoop.
    /// </summary>
    protected internal bool m_NeedsSorting;
    private object mUserInfo;
    protected internal bool m_SortingLayerChanged;
    protected internal Int16 m_SortingOrder;
    protected internal bool m_SortingOrderChanged;
    /// <summary>
    /// Extra depth added in GetUpdatedZvalue; SetIsObjectBaseElement sets it to 1 or 0, and
    /// UpdateZOrderLevels copies the parent's value into each child.
    /// </summary>
    protected internal Int16 m_SubZorderLevel;
    protected internal CPoint m_SegAnimPivot;
    /// <summary>
    /// Nesting depth computed by UpdateZOrderLevels; it sets how far each step of m_ZOrder moves
    /// the element along the z axis.
    /// </summary>
    protected internal Int16 m_ZorderLevel;
    /// <summary>
    /// When no anchor is set, a true value makes UpdatePosition use m_SegAnimPivot instead of half
    /// the frame as the offset between pivot and object.
    /// </summary>
    protected internal bool mIsSegAnimPivotSet;
    protected internal bool mParGONeeded;
    protected internal ElementType mElementType;
    /// <summary>
    /// Shader choice: 1 selects the grayscale sprite shader and 0 the default one, while Awake sets
    /// 255, which is neither, so the first SetGrayScale call counts as a change whichever value it
    /// passes.
    /// </summary>
    private Byte mIsGreyScale;
    protected internal bool mIsSprite = true;
    protected internal bool mIsConExist;
    protected internal bool mResetOriginalFrame;
    /// <summary>
    /// Bit set of pending changes; setters add bits and the update pass clears each one after
    /// applying it, so a bit left set is reapplied on the next dirty pass.
    /// </summary>
    protected internal Changes mAnyChanges;
    /// <summary>
    /// Transform whose first child receives container children in AddChild and whose scale replaces
    /// this element's own when mIsConExist is set.
    /// </summary>
    protected internal Transform mContainerTransform;
    internal bool mShouldCheckVisibility;
    private bool mIsInVisibility;
    protected internal SpriteRenderer mSpriteRenderer;
    private static string s_WhiteTexture = "white_texture";
    /// <summary>
    /// Reference count starting at one; Release calls Dispose when it falls to zero or below.
    /// </summary>
    private Int16 mRetainCount = 1;
    protected internal bool mIsStarted;
    /// <summary>
    /// Camera used by GetTouchRect; it is replaced by Camera.main when unset or on a different
    /// layer from this element.
    /// </summary>
    protected internal Camera mRenderingCamera;

#endregion


#region Delegates

    /// <summary>
    /// Entry points a parent uses to route touches to this element; Awake points each one at this
    /// element's own handler, so assigning a different delegate changes how parents reach it
    /// without overriding a method.
    /// </summary>
    protected internal TouchHandlerOverride m_CanHandleTouchBegninOverride;

    protected internal TouchHandlerOverride m_TouchesBeganOverride;
    protected internal TouchHandlerOverride m_TouchesEndedOverride;
    protected internal TouchHandlerOverride m_TouchesMovedOverride;
    protected internal TouchHandlerOverride m_TouchesCancelledOverride;

    protected internal PinchGestureOverride m_PinchGestureOverride;

    protected internal ScrollWheelRotated m_ScrollWheelRotated;

    /// <summary>
    /// Hooks fired at the start of UpdateGameObejctComponentsBegin and
    /// UpdateGameObejctComponentsEnd on every call, including passes where nothing is dirty.
    /// </summary>
    protected internal event ElementUpdateDelegate m_UpdateComponentBegin;
    protected internal event ElementUpdateDelegate m_UpdateComponentEnd;

    /// <summary>
    /// Callback run by AnimationDidEnd after the Animator is frozen; while null, the end of an
    /// animation does nothing.
    /// </summary>
    internal AniamtionSelector m_OnAnimationDidEnd;
    internal AniamtionSelectorWithIntParam m_OnAnimationDidEndWithIntParam;

    internal RuntimeAnimatorController m_BaseController;
    internal RuntimeAnimatorController m_OverrideLoopController;
#endregion

#region Properties

    public AniamtionSelector AnimationDidEndSelector
    { 
        get{ return m_OnAnimationDidEnd;}
        set{ m_OnAnimationDidEnd = value;}
    }

    public AniamtionSelectorWithIntParam AnimationDidEndSelectorWithIntParam
    {
        get{ return m_OnAnimationDidEndWithIntParam;}
        set{ m_OnAnimationDidEndWithIntParam = value;}
    }

    public RuntimeAnimatorController BaseController
    {
        get { return m_BaseController; }
        set{ m_BaseController = value; }
    }

    public RuntimeAnimatorController OverrideLoopController
    {
        get { return m_OverrideLoopController; }
        set{ m_OverrideLoopController = value; }
    }

/// <summary>
/// Puts the runtime fields into their starting state and raises every change bit, so the first
/// update pass applies frame, color, alpha, visibility, scale, skew, graphics, shader and z order
/// from scratch. It then wires the touch delegates to this element's own handlers, decides whether
/// a pivot object is needed and creates it through SetupPivotObject.
/// </summary>
private void Awake()
{
    mRetainCount = 1;
    mElementType = ElementType.RenderElement;
    mParGONeeded = true;
    m_NeedsSorting = false;
    m_SortingLayerChanged = true;
    m_SortingOrder = 0;
    m_SortingOrderChanged = true;
    
    mTextures = new List<Texture>(1);
    mSprites = new List<UnityEngine.Sprite>(1);
    m_ParentElement = null;
    
    m_ScaleValue = CGeometry.CPointMake(1.0f, 1.0f);
    m_SkewValue = CGeometry.CPointMake(0.0f, 0.0f);
    m_FinalScaleValue = CGeometry.CPointMake(1.0f, 1.0f);
    
    m_AnchorPoint.x = 0.0f;
    m_AnchorPoint.y = 0.0f;
    
    m_IsAnchorSet = false;
    
    // Each new element takes the next stamp, so among siblings with equal z order it sorts after
    // those created before it.
    m_TimeStamp = GetCurrentTimeStamp();
    
    m_CurrentGraphicsIndex = 0;
    m_IsDirty = true;
    m_IsTouchBeginHandled = false;
    mUserInfo = null;
    mIsGreyScale = 255;
    
    m_TexCoord = CGeometry.CRectZero;

    m_ZorderLevel = 0;

    mAnyChanges = Changes.Frame |
                  Changes.Color |
                  Changes.Alpha |
                  Changes.Visibility |
                  Changes.Scale |
                  Changes.Skew |
                  Changes.Graphics |
                  Changes.Shader | Changes.ZOrder;
    
    mShouldCheckVisibility = true;
    mIsInVisibility = true;
    SetName("CRenderElement");

    gameObject.SetActive(true);
    
    m_CanHandleTouchBegninOverride = new TouchHandlerOverride(this.CanHandleTouchesBegan);
    m_TouchesBeganOverride = new TouchHandlerOverride(this.touchesBegan);
    m_TouchesEndedOverride = new TouchHandlerOverride(this.touchesEnded);
    m_TouchesMovedOverride = new TouchHandlerOverride(this.touchesMoved);
    m_TouchesCancelledOverride = new TouchHandlerOverride(this.touchesCancelled);
    m_PinchGestureOverride = new PinchGestureOverride(this.PinchGestureDetected);
    m_ScrollWheelRotated = new ScrollWheelRotated(this.ScrollWheelRotated);
    
    m_OnAnimationDidEnd = null;
    m_OnAnimationDidEndWithIntParam = null;

    // An assigned pivot keeps mParGONeeded true and an animation element turns it off; the later
    // check wins, so an animation element with an assigned pivot ends up false, and
    // SetupPivotObject leaves that pivot in place because of its m_IsAnimElement guard.
    bool parGO = (mParGameObject != null);
    if(parGO)
    {
        mParGONeeded = true;
    }
    if(m_IsAnimElement)
    {
        mParGONeeded = false;
    }

    // The serialized frame becomes the baseline that SetFrame compares sizes against.
    m_OriginalFrame = m_Frame;
    SetupPivotObject();
}

/// <summary>
/// Hands the sprite child and the pivot object to the shared object pool for reuse. Before pooling,
/// the sprite is cleared and a grayscale shader is swapped back to the default, so a reused sprite
/// object starts with the normal look. When the pool refuses the sprite object only its
/// SpriteRenderer component is destroyed, while a refused pivot object is destroyed whole.
/// </summary>
public void AddUnityGameObjectToPool()
{
    if (mSpriteGameObject != null)
    {
        if (SCUnityObjectController.Instance().AddToPool(mSpriteGameObject, ElementType.SpriteObject))
        {
            if (mSpriteRenderer != null)
            {
                mSpriteRenderer.sprite = null;
            }

            if (mIsGreyScale == 1)
            {
                Shader shader = Shader.Find("Sprites/Default");
                if (mSpriteRenderer != null)
                {
                    mSpriteRenderer.material.shader = shader;
                }
            }
        }
        else
        {
            if (mSpriteRenderer != null)
            {
                GameObject.Destroy(mSpriteRenderer);
            }
        }
    }

    if (mParGONeeded && mParGameObject != null)
    {
        // Detaching and deactivating first takes the pivot out of this hierarchy and stops it
        // rendering while it waits in the pool.
        mParGameObject.transform.parent = null;
        mParGameObject.SetActive(false);
        if (!SCUnityObjectController.Instance().AddToPool(mParGameObject, ElementType.ParentObject))
        {
            GameObject.Destroy(mParGameObject);
        }
    }
}

    /// <summary>
    /// Tears the element down once its retain count reaches zero. Timers and animations aimed at it
    /// are removed, each child and the container lose one reference, sprite names are released to
    /// the texture manager, the lists are cleared, and the pivot and this GameObject are destroyed.
    /// An exception in any step skips the remaining steps without reaching the caller.
    /// </summary>
    public void Dispose()
    {
        try
        {
            RemoveAllAnimations();
            RemoveAllSelectors();
            
            if(this.mSubElements!=null)
            {
                for(int i=0;i<mSubElements.Count;i++)
                {
                    if (null != mSubElements[i])
                    {
                        // Clearing the back link before Release means a child that survives no
                        // longer points at this element.
                        mSubElements[i].m_ParentElement = null;
                        mSubElements[i].Release();
                    }
                }
            }
            
            if (m_Container != null)
            {
                m_Container.Release();
            }

            if(this.mSprites!=null)
            {
                for (int i = 0;i < mSprites.Count; ++i)
                {
                    if ((null != mSprites[i])
                        && (!string.IsNullOrEmpty(mSprites[i].name)))
                    {

                        // Releasing by name lets the texture manager lower its own count for the
                        // shared sprite; sprites without a name have no key and are skipped.
                        CTextureManager.Instance().Release(mSprites[i].name);
                    }
                }

                mSprites.Clear();
            }

            if (m_Graphics != null)
            {
                m_Graphics.Clear();
            }

            if (mTextures != null)
            {
                mTextures.Clear();
            }
            
            if (mSubElements != null)
            {
                mSubElements.Clear();
            }
            
            // Only the pivot this element manages is destroyed here; a pivot is not destroyed
            // while mParGONeeded is false.
            if (mParGONeeded && mParGameObject!=null)
            {
                mParGameObject.transform.parent = null;
                mParGameObject.SetActive(false);
                GameObject.Destroy(mParGameObject);
            }

            if(gameObject!=null)
            {
                GameObject.Destroy(gameObject);
            }
        }
        catch (Exception)
        {
        }
    }

#endregion

#region Getter / Setter Properties

    public List<string> Graphics
    {
        get
        {
            return m_Graphics;
        }
        // Replaces the list reference without raising Graphics or marking the element dirty, so
        // the new names show only after another call dirties the element.
        set{m_Graphics = value;}
    }

    public CRect Frame
    {
        get { return m_Frame; }
        // Assigns directly, without raising Frame, marking dirty or updating m_OriginalFrame as
        // SetFrame does.
        set { m_Frame = value; }
    }

    public uint Tag
    {
        get { return m_Tag; }
        set { m_Tag = value; }
    }

    public int ZOrder
    {
        get { return m_ZOrder; }
        // Assigns directly; unlike SetZOrder it neither marks the element dirty nor raises the
        // ZOrder bit.
        set { m_ZOrder = value; }
    }

    public float Alpha
    {
        get { return m_Alpha; }
        set { m_Alpha = value; }
    }

    public String SortingLayer
    {
        get { return m_SortingLayer; }
        // Flags the change so the next dirty update pass pushes the name to the renderer.
        set 
        {
            m_SortingLayer = value;
            m_SortingLayerChanged = true;
        }
    }

    public bool ParGONeeded
    {
        get { return mParGONeeded; }
        set { mParGONeeded = value; }
    }

    public int CurrentGraphicsIndex
    {
        get { return m_CurrentGraphicsIndex; }
        // Goes through SetCurrentGraphicsIndex so the tex rectangle and change bits follow the new
        // index.
        set {this.SetCurrentGraphicsIndex(value);}
    }

#endregion

public static float GetCurrentTimeStamp()
{
	return (s_TimeStamp += 0.0000001f);
}

/// <summary>
/// Pairs with Release; AddChild calls it so the parent's list holds its own reference.
/// </summary>
public void Retain()
{
	mRetainCount++;
}

/// <summary>
/// Drops one reference and disposes at zero. A new element starts at 1 and AddChild raises it to 2,
/// so RemoveChild alone leaves it alive at 1 until its other owner releases it.
/// </summary>
public void Release()
{
	mRetainCount--;

	if (mRetainCount <= 0)
	{
		Dispose();
	}
}

public int GetRetainCount()
{
	return mRetainCount;
}

#region Region - Initialization

    /// <summary>
    /// Inits the specified inReader.
    /// inReader contains data to init from cnuspb file 
    /// </summary>
    /// <param name='inReader'>
    /// In reader.
    /// </param>
    /// <param name='inScene'>
    /// In scene.
    /// </param>
    /// <param name='elementType'>
    /// Render element type
    /// </param>
    /// <param name='shouldReadClass'>
    /// Should class name be read
    /// </param>
    public virtual void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType=ElementType.RenderElement, bool shouldReadClass=true)
    {
        if (mElementType == elementType)
        {
            mElementType = elementType;
        }
        // Reads the element's record in a fixed order: optional class name, child records, a
        // flag-prefixed frame, visibility, a flag-prefixed color, tag, rotation, localized flag,
        // alpha, graphic names, z order and a click-status string. Each field is read even when
        // its value is not kept, so the reader ends at the start of the next record; the order
        // must match the data being read.
        string elementTypeName = String.Empty;
        if (shouldReadClass)
        {
            elementTypeName = reader.ReadString();
        }
        
        // Children are created from their class names by the scene manager and initialised
        // recursively with shouldReadClass false, because this loop has already read their class
        // name.
        int count = reader.ReadInt32();
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                elementTypeName = reader.ReadString();
                object child = CSceneManager.Instance().GetObjectForClassName(elementTypeName);
                if (child != null)
                {
                    CRenderElement childElement = (CRenderElement)child;
                    childElement.Init(reader, inScene, ElementType.RenderElement, false);
                    this.AddChild(childElement);
                }
            }
        }

        // A count above zero means four integers for x, y, width and height follow; with zero the
        // frame keeps its current value.
        count = reader.ReadInt32();
        if (count > 0)
        {
            SetFrame(CGeometry.CRectMake(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32()));
        }
        SetIsVisible(reader.ReadBoolean());

        count = reader.ReadInt32();
        if (count > 0)
        {
            SetColor(CGeometry.CRectMake(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32()));
        }

        // Only positive tags are stored, so zero or negative values leave the existing tag in
        // place.
        int tag = reader.ReadInt32();
        if (tag > 0)
        {
            m_Tag = (uint)tag;
        }

        m_RotationAngle = (float)reader.ReadDouble();
        bool usesLocalTexture = reader.ReadBoolean();
        m_Alpha = (float)reader.ReadDouble();

        count = reader.ReadInt32();
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                string name = reader.ReadString();
                m_Graphics.Add(name);
            }
        }

        // A value of -1000 leaves the current z order alone. Positive values are halved and
        // rounded up, so 5 becomes 3 and 4 becomes 2, while zero and negative values are kept as
        // read.
        int zorder = reader.ReadInt32();
        if (zorder != -1000)
        {
            m_ZOrder = zorder;
            if (m_ZOrder > 0)
            {
                m_ZOrder = Mathf.CeilToInt(m_ZOrder * 0.5f);
            }
        }

        // Read only to move past the field; the value is not used afterwards.
        string clickStatus = reader.ReadString();

        // Resetting the angle to zero first makes SetRotationAngle see a change and raise the
        // Scale bit that applies rotation in UpdateLoop; a stored angle of 0 raises nothing.
        float local_RotationAngle = m_RotationAngle;
        m_RotationAngle = 0;
        SetRotationAngle(local_RotationAngle);

        UseLocalizedTexture(usesLocalTexture);

        // An element whose original frame is still empty takes the loaded frame as its baseline.
        if (CGeometry.CRectEqualToRect(m_OriginalFrame, CGeometry.CRectZero))
        {
            m_OriginalFrame = m_Frame;
        }
        m_IsDirty = true;
    }

#endregion

#region Region - Rendering

/// <summary>
/// Setup game object components
/// </summary>
public void Start()
{
    // Runs once, from Unity or lazily from UpdateElement, to build the drawing components. Any
    // Renderer already on this object is disabled and kept in mActiveRenderer; sprite-mode render
    // elements then get a SpriteRenderer on a child object, and other non-text elements get a
    // MeshFilter holding a four-vertex quad plus a MeshRenderer.
    if (mIsStarted == false)
    {
        gameObject.hideFlags = HideFlags.None;
        Renderer activeRenderer = gameObject.GetComponent<Renderer>();
        if (null != activeRenderer)
        {
            activeRenderer.sortingLayerName = m_SortingLayer;
            activeRenderer.sortingOrder = m_SortingOrder;
            activeRenderer.sharedMaterial = null;
            activeRenderer.enabled = false;
            mActiveRenderer = activeRenderer;
        }
    
        // Create sprite rendering component only if mIsSprite is true
        if (mElementType == ElementType.RenderElement && mIsSprite)
        {
            if (null != mSpriteGameObject)
            {
                mSpriteRenderer = mSpriteGameObject.GetComponent<SpriteRenderer>();
                // The sprite starts fully transparent and, for non-animation elements, disabled;
                // the Color step of the next update pass sets the real color and enables it above
                // alpha 0.05.
                mSpriteRenderer.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                mSpriteGameObject.SetActive(true);
                if (!m_IsAnimElement)
                {
                    mSpriteRenderer.enabled = false;
                    // Sprites are flipped vertically, matching the quad path, whose UVs give the
                    // lower vertices the larger v.
                    mSpriteRenderer.flipY = true;
                }
                mSpriteGameObject.layer = gameObject.layer;
            }
            else
            {
                mSpriteGameObject = null;

                if (null == mSpriteGameObject)
                {
                    // A new SpriteGO child sits at zero offset and unit scale under this object,
                    // so the scale set in UpdateGameObejctComponentsBegin sizes the sprite
                    // relative to this element alone.
                    mSpriteGameObject = new GameObject("SpriteGO");
                    mSpriteRenderer = mSpriteGameObject.AddComponent<SpriteRenderer>();
                }
                else
                {
                    mSpriteRenderer = mSpriteGameObject.GetComponent<SpriteRenderer>();
                    mSpriteRenderer.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                    mSpriteGameObject.SetActive(true);
                    mSpriteRenderer.enabled = false;
                }

                mSpriteGameObject.transform.SetParent(gameObject.transform);
                mSpriteGameObject.transform.localPosition = Vector3.zero;
                mSpriteGameObject.transform.localScale = Vector3.one;
                mSpriteRenderer.flipY = true;
                mSpriteGameObject.layer = gameObject.layer;
            }
        }
        else if(this.mElementType!=ElementType.TextElement)
        {
            // Add mesh filter
            MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
            mActiveRenderer = gameObject.AddComponent<MeshRenderer>();
            // Vertices start at zero and are filled from the frame by UpdateMesh on the first
            // pass, since Awake raises Frame and Graphics.
            Mesh mesh = new Mesh();
            mesh.name = "ScriptedMesh";
            
            // Quad for Rect and RhombusRect
            mesh.vertices = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
            mesh.uv = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };
            // Two triangles, 3-2-1 and 1-0-3, share the 1-3 diagonal and cover the quad.
            mesh.triangles = new int[] { 3, 2, 1, 1, 0, 3 };
            if (meshFilter != null)
            {
                meshFilter.mesh = mesh;
            }
        }       
    }

    mIsStarted = true;
}

/// <summary>
/// Inserts or removes the pivot object. When one is needed and missing, a PivotGO object takes this
/// object's place under its parent and this object becomes its child, on the same layer. When none
/// is needed, an existing pivot of a non-animation element has its children detached, leaving them
/// at the scene root, and is destroyed at once.
/// </summary>
public void SetupPivotObject()
{
    if (mParGONeeded && mParGameObject == null)
    {
        mParGameObject = new GameObject();
        mParGameObject.name = "PivotGO";
        mParGameObject.SetActive(true);
        
        Transform parTrnsfm = gameObject.transform.parent;
        if (parTrnsfm != null)
        {
            mParGameObject.transform.SetParent(parTrnsfm);
        }
        
        gameObject.transform.SetParent(mParGameObject.transform);
        mParGameObject.layer = gameObject.layer;
    }
    else if(!mParGONeeded && mParGameObject!=null && !m_IsAnimElement)
    {
        if (mParGameObject.transform.childCount > 0)
        {
            mParGameObject.transform.DetachChildren();
        }
        DestroyImmediate(mParGameObject);
        mParGameObject = null;
    }
}

/// <summary>
/// Updates the game objects components.
/// </summary>
protected internal void UpdateGameObejctComponentsBegin()
{
    // Applies renderer-level changes from mAnyChanges while the element is dirty. In sprite mode
    // it chooses the sprite (loaded list, then sprite-sheet lookup, then a white fallback), names
    // the object after it and sets shader, color and scale; in mesh mode it rebuilds vertices and
    // UVs, then shader, texture and color. Text elements are left alone, and each handled bit is
    // cleared.
    if (m_UpdateComponentBegin != null)
    {
        m_UpdateComponentBegin();
    }

    if (m_IsDirty)
    {
        if (mIsSprite && mElementType==ElementType.RenderElement)
        {
            if (null != mSpriteRenderer)
            {
                UnityEngine.Sprite sprite = null;
                if ((null != m_Graphics) && (m_Graphics.Count > 0))
                {
                    // CreateTextures refreshes mSprites when its count no longer matches
                    // m_Graphics; when the index is past the loaded list, the sprite sheets are
                    // asked directly.
                    CreateTextures();
                    if (mSprites.Count > m_CurrentGraphicsIndex)
                    {
                        sprite = mSprites[m_CurrentGraphicsIndex];
                    }
                    else if(m_CurrentGraphicsIndex < m_Graphics.Count)
                    {
                        sprite = SCSpriteSheetController.SharedInstance().GetSprite(m_Graphics[m_CurrentGraphicsIndex], true, m_IsRhombus);
                    }
                }
                else if (null != mActiveRenderer && null != mSpriteRenderer)
                {
                    // With no graphic names, the sprite shown by mActiveRenderer is copied onto
                    // the sprite child.
                    sprite = ((SpriteRenderer)mActiveRenderer).sprite;
                    mSpriteRenderer.sprite = sprite;
                    mSpriteRenderer.flipY = true;
                }

                if ((mAnyChanges & Changes.Graphics) == Changes.Graphics)
                {
                    if (null != sprite)
                    {
                        mSpriteRenderer.sprite = sprite;
                    }
                    else
                    {
                        // When no sprite is found, one already loaded for the index is preferred;
                        // otherwise a 1x1 sprite is made from the white texture, or from a
                        // generated white pixel when that texture cannot be loaded, so the element
                        // still draws as a tinted rectangle.
                        if (m_Graphics.Count > 0)
                        {
                            DebugLog.Log("Sprite not found :: " + m_Graphics[m_CurrentGraphicsIndex]);
                        }
                        else
                        {
                            DebugLog.Log("No graphics set :: sprite not found :: ");
                        }

                        if (mSprites != null && mSprites.Count > 0 
                            && m_CurrentGraphicsIndex < mSprites.Count 
                            && mSprites[m_CurrentGraphicsIndex] != null)
                        {
                            sprite = mSprites[m_CurrentGraphicsIndex];
                        }
                        else
                        {
                            Texture2D tempTexture = CTextureManager.Instance().LoadTextureWithFile(CRenderElement.s_WhiteTexture, TextureAlpha.TextureAlphaLow);
                            if (tempTexture == null)
                            {
                                tempTexture = new Texture2D(1, 1);
                                tempTexture.SetPixel(0, 0, Color.white);
                                tempTexture.Apply();
                            }
                            sprite = UnityEngine.Sprite.Create(tempTexture, new Rect(0.0f, 0.0f, 1.0f, 1.0f), Vector2.one * 0.5f);
                        }
                        mSpriteRenderer.sprite = sprite;
                    }
                }

                if (((mAnyChanges & Changes.Frame) == Changes.Frame) ||
                    ((mAnyChanges & Changes.Graphics) == Changes.Graphics))
                {
                    // The object is named after whatever sprite ended up on the renderer, a
                    // fallback included.
                    sprite = mSpriteRenderer.sprite;
                    
                    SetName(sprite.name);
                }

                if(((mAnyChanges & Changes.Shader) == Changes.Shader) ||
                    ((mAnyChanges & Changes.Graphics) == Changes.Graphics))
                {
                    if (null != sprite)
                    {
                        // With the value 255 neither branch runs, so the material keeps its shader
                        // until SetGrayScale picks one; the Shader bit is cleared either way.
                        if (mIsGreyScale == 1)
                        {
                            Shader shader = Shader.Find("Sprites/GrayScale");
                            mSpriteRenderer.material.shader = shader;
                        }
                        else if (mIsGreyScale == 0)
                        {
                            Shader shader = Shader.Find("Sprites/Default");
                            mSpriteRenderer.material.shader = shader;
                        }
                    }
                    
                    mAnyChanges = mAnyChanges & ~Changes.Shader;
                }               
                if ((mAnyChanges & Changes.Color) == Changes.Color)
                {
                    // Example: m_Color 1, 0.5, 0.2, 0.8 with m_Alpha 0.5 gives RGBA 1, 0.5, 0.2,
                    // 0.4. At or below 0.05 a non-animation element's renderer is turned off,
                    // above it the renderer is turned on, and an animation element at low alpha
                    // keeps its current state.
                    Color color = new Color(m_Color.origin.x, m_Color.origin.y, m_Color.size.width, m_Color.size.height *m_Alpha);
                    mSpriteRenderer.color = color;
                    if (color.a <= 0.05f && !m_IsAnimElement)
                    {
                        mSpriteRenderer.enabled = false;
                    }
                    else if (color.a > 0.05f)
                    {
                        mSpriteRenderer.enabled = true;
                    }
                    
                    mAnyChanges = mAnyChanges & ~Changes.Color;
                }
                if (((mAnyChanges & Changes.Frame) == Changes.Frame)
                    || ((mAnyChanges & Changes.Graphics) == Changes.Graphics))
                {
                    if (null != sprite)
                    {
                        // The target size is the sprite sheet's recorded size for the file, but
                        // the sprite's pixel rect is used when that is unknown or smaller in
                        // either dimension. A 100x50 frame showing a 200x100 sprite at 100 pixels
                        // per unit gets local scale 0.5 times 100, that is 50 by 50, so the sprite
                        // spans 100x50 units.
                        Vector2 spriteSize = Vector2.zero;
                        if ((m_Graphics != null) && (m_CurrentGraphicsIndex < m_Graphics.Count))
                        {
                            spriteSize = SCSpriteSheetController.SharedInstance().GetSpriteSizeForFileName(m_Graphics[m_CurrentGraphicsIndex]);
                        }
                        if ((spriteSize == Vector2.zero)
                            || ((spriteSize.x < sprite.rect.width) ||
                             (spriteSize.y < sprite.rect.height)))
                        {
                            spriteSize.x = sprite.rect.width;
                            spriteSize.y = sprite.rect.height;
                        }
                        
                        Vector2 localScale = Vector2.one;
                        localScale.x = m_Frame.size.width/spriteSize.x;
                        localScale.y = m_Frame.size.height/spriteSize.y;
                        mSpriteGameObject.transform.localScale = localScale * sprite.pixelsPerUnit;
                        // Graphics and Frame are cleared only when a sprite exists, so without one
                        // both bits stay pending for the next dirty pass.
                        mAnyChanges = mAnyChanges & ~Changes.Graphics;
                        mAnyChanges = mAnyChanges & ~Changes.Frame;
                    }
                }
            }
        }
        else if(this.mElementType!=ElementType.TextElement)
        {
            // Mesh render will be used
            Renderer renderer = gameObject.GetComponent<Renderer>();
            
            // Frame and Graphics changes rebuild the quad through UpdateMesh; shadows and
            // reflection probes are switched off for the flat quad.
            if (null != renderer )
            {
                if (((mAnyChanges & Changes.Frame) == Changes.Frame) ||
                    ((mAnyChanges & Changes.Graphics) == Changes.Graphics))
                {
                    MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
                    if (null != meshFilter)
                    {
                        UpdateMesh(meshFilter.mesh);
                        
                        renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                        renderer.receiveShadows = false;
                        renderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
                        
                        // Only Frame is cleared here; Graphics stays set so the shader and texture
                        // steps below still run in this pass.
                        mAnyChanges = mAnyChanges & ~Changes.Frame;
                    }
                }
                
                if( ( (mAnyChanges & Changes.Shader) == Changes.Shader) ||
                    ( (mAnyChanges & Changes.Graphics) == Changes.Graphics) )
                {
                    Shader shader;
                    if (mIsGreyScale == 1)
                    {
                        shader = Shader.Find("Sprites/GrayScale");
                    }
                    else
                    {
                        shader = Shader.Find ("Sprites/Default");
                    }
                    renderer.material.shader = shader;
                    mAnyChanges = mAnyChanges & ~Changes.Shader;
                }
                
                if((mAnyChanges & Changes.Graphics) == Changes.Graphics)
                {
                    // A missing texture falls back to the white texture, or to a generated white
                    // pixel, so the color tint still shows.
                    Texture goTexture = CurrentTexture ();
                    if (null == goTexture)
                    {
                        Texture2D tempTexture = CTextureManager.Instance().LoadTextureWithFile(CRenderElement.s_WhiteTexture, TextureAlpha.TextureAlphaLow);
                        if(tempTexture==null)
                        {
                            tempTexture = new Texture2D(1, 1); 
                            tempTexture.SetPixel(0, 0, Color.white);
                            tempTexture.Apply();
                        }
                        renderer.material.mainTexture = tempTexture;
                    }
                    else
                    {
                        renderer.material.mainTexture = goTexture;
                        SetName(goTexture.name);
                    }
                    mAnyChanges = mAnyChanges & ~Changes.Graphics;
                }
                
                if((mAnyChanges & Changes.Color) == Changes.Color)
                {
                    // The shared material is tinted when present, which changes it for every
                    // renderer using it; otherwise the renderer's own material instance is tinted.
                    if(renderer.sharedMaterial != null)
                    {
                        renderer.sharedMaterial.color = new Color(m_Color.origin.x, m_Color.origin.y, m_Color.size.width, m_Color.size.height * m_Alpha);
                    }
                    else
                    {
                        renderer.material.color = new Color(m_Color.origin.x, m_Color.origin.y, m_Color.size.width, m_Color.size.height * m_Alpha);
                    }
                    mAnyChanges = mAnyChanges & ~Changes.Color;
                }
            }
        }
    }
}

/// <summary>
/// Updates the game objects components.
/// </summary>
protected internal void UpdateGameObejctComponentsEnd()
{
    // Runs after the transforms are applied: fires the end hook, hides non-animation elements
    // whose alpha is at or below 0.0001, and clears the Alpha, Scale and Skew bits. Clearing Scale
    // here rather than earlier lets UpdateScale, UpdatePosition and the rotation step in
    // UpdateLoop all see it in the same pass.
    if (m_UpdateComponentEnd != null)
    {
        m_UpdateComponentEnd();
    }

    // Handle alpha
    if ((mAnyChanges & Changes.Alpha) == Changes.Alpha)
    {
        if (m_Alpha <= 0.0001f && !m_IsAnimElement)
        {
            // SetActive deactivates the pivot when one is used; SetAlpha reactivates the element
            // once alpha rises above 0.01.
            SetActive(false);
        }
        
        mAnyChanges = mAnyChanges & ~Changes.Alpha;
    }

    if ((mAnyChanges & Changes.Scale) == Changes.Scale || 
        (mAnyChanges & Changes.Skew) == Changes.Skew)
    {
        mAnyChanges = mAnyChanges & ~Changes.Scale;
        mAnyChanges = mAnyChanges & ~Changes.Skew;
    }
}

/// <summary>
/// Updates the mesh.
/// </summary>
/// <param name='inMesh'>
/// In mesh.
/// </param>
private void UpdateMesh(Mesh inMesh)
{
    // Writes quad corners from the frame when Frame is pending and UVs from m_TexCoord when
    // Graphics is pending. Corners are centred on the object: a 100x50 frame gives corners at plus
    // or minus 50 and 25 with z 1, while rhombus mode puts the four vertices at the edge
    // midpoints, forming a diamond.
    if ((mAnyChanges & Changes.Frame) == Changes.Frame)
    {
        Vector3[] vertices = inMesh.vertices;
        float width = m_Frame.size.width * 0.5f;
        float height = m_Frame.size.height * 0.5f;
        if (m_IsRhombus)
        {
            vertices[0] = new Vector3(0, -height, 1);
            vertices[1] = new Vector3(width, 0, 1);
            vertices[2] = new Vector3(0, height, 1);
            vertices[3] = new Vector3(-width, 0, 1);
        }
        else 
        {
            vertices[0] = new Vector3(-width, -height, 1);
            vertices[1] = new Vector3(width, -height, 1);
            vertices[2] = new Vector3(width, height, 1);
            vertices[3] = new Vector3(-width, height, 1);   
        }
        inMesh.vertices = vertices;

    }
    
    if ((mAnyChanges & Changes.Graphics) == Changes.Graphics)
    {
        Vector2[] uv = inMesh.uv;
        // Textures are loaded if needed so the current one and its pixel size are known.
        CreateTextures();
        Texture texture = CurrentTexture();
        if (null != texture)
        {   
            float textureWidth = texture.width;
            float textureHeight = texture.height;
            // An empty tex rectangle means the whole texture, so it becomes 0, 0, width, height.
            if (CGeometry.CRectEqualToRect(m_TexCoord , CGeometry.CRectZero))
            {
                m_TexCoord = CGeometry.CRectMake(0, 0, textureWidth, textureHeight);
            }
            
            CRect uvRect = CGeometry.CRectMake(0, 0, 1, 1);
            float modTexCoordWidth = Mathf.Abs( m_TexCoord.size.width);
            float modTexcoordHeight = Mathf.Abs( m_TexCoord.size.height);
            // A tex rectangle larger than the texture in either dimension is clamped to the
            // texture size with its sign kept; rhombus elements take half the texture width as
            // height. An origin that equalled the old absolute size moves to the matching texture
            // edge.
            if (modTexCoordWidth > textureWidth || modTexcoordHeight > textureHeight)
            {
                float temp = m_TexCoord.size.width/modTexCoordWidth;
                m_TexCoord.size.width = textureWidth * temp;
                
                temp = m_TexCoord.size.height/modTexcoordHeight;
                if (m_IsRhombus)
                {
                    m_TexCoord.size.height = (textureWidth/2) * temp;
                }
                else 
                {
                    m_TexCoord.size.height = textureHeight * temp;
                }
                
                if (m_TexCoord.origin.x == modTexCoordWidth)
                {
                    m_TexCoord.origin.x = textureWidth;
                }
                if (m_TexCoord.origin.y == modTexcoordHeight)
                {
                    m_TexCoord.origin.y = textureHeight;
                }
            }     
            // The size fields of uvRect hold the far corner rather than a width: a 256x128 texture
            // with tex rect 64, 32, 64, 32 gives 0.25, 0.25, 0.5, 0.5 as left, bottom, right and
            // top.
            uvRect = CGeometry.CRectMake (m_TexCoord.origin.x/textureWidth,
                                          m_TexCoord.origin.y/textureHeight,
                                          (m_TexCoord.origin.x + m_TexCoord.size.width)/textureWidth,
                                          (m_TexCoord.origin.y + m_TexCoord.size.height)/textureHeight);
            
            // Bottom left, Bottom Right, Top Right and Top Left
            if (m_IsRhombus)
            {
                // Rhombus UVs move the band to the top of the texture and take points near the
                // middle of each edge, inset by 0.001.
                uvRect.origin.y += (1.0f - uvRect.size.height);
                float rhWidth  = uvRect.size.width  / 2.0f - 0.001f;
                float rhHeight = uvRect.size.height / 2.0f - 0.001f;

                uv[0] = new Vector2(uvRect.origin.x + rhWidth, uvRect.origin.y + uvRect.size.height);
                uv[1] = new Vector2(uvRect.size.width, uvRect.origin.y + rhHeight);
                uv[2] = new Vector2(uvRect.origin.x + rhWidth, uvRect.origin.y);
                uv[3] = new Vector2(uvRect.origin.x, uvRect.origin.y + rhHeight);               
            }    
            else
            {
                // Vertex 0, at the bottom left, takes the larger v, so the image is flipped
                // against vertex y; in the example above vertex 0 gets 0.25, 0.5 and vertex 2 gets
                // 0.5, 0.25.
                uv[0] = new Vector2(uvRect.origin.x, uvRect.size.height);
                uv[1] = new Vector2(uvRect.size.width, uvRect.size.height);
                uv[2] = new Vector2(uvRect.size.width, uvRect.origin.y);
                uv[3] = new Vector2(uvRect.origin.x, uvRect.origin.y);
            }
        }
        inMesh.uv = uv;
    }
    // Bounds are recalculated so culling follows the new vertices.
    inMesh.RecalculateBounds();
    inMesh.RecalculateNormals();
}

#endregion

#region Handle Sprite

/// <summary>
/// Switches between sprite and mesh drawing; turning sprite mode on disables the MeshRenderer and
/// activates the sprite child. Every change bit except ZOrder is raised and UpdateElement runs at
/// once, so the new mode is built in this call rather than on the next frame.
/// </summary>
public void SetSprite(bool IsSprite)
{
    if (mIsSprite != IsSprite)
    {
        mIsSprite = IsSprite;
        if (mIsSprite)
        {
            MeshRenderer  meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (null != meshRenderer)
            {
                meshRenderer.enabled = false;
            }
            
            mSpriteGameObject.SetActive(true);
        }
        mAnyChanges = Changes.Frame |
                        Changes.Color |
                        Changes.Alpha |
                        Changes.Visibility |
                        Changes.Scale |
                        Changes.Skew |
                        Changes.Graphics |
                        Changes.Shader;

        SetIsDirty(true);
        UpdateElement(this);
    }
}

#endregion

#region Data Accessors
/// <summary>
/// Sets the info.
/// </summary>
/// <param name='inInfo'>
/// In info.
/// </param>
public void SetInfo(object inInfo)
{
    mUserInfo = inInfo;
}

/// <summary>
/// Gets the info.
/// </summary>
/// <returns>
/// The info.
/// </returns>
public object GetInfo()
{
    return mUserInfo;
}

/// <summary>
/// Gets the sub elements.
/// Important for CContainer, who have their own list of elements, separate from render element
/// </summary>
/// <returns>
/// The sub elements.
/// </returns>
public List<CRenderElement> GetSubElements()
{
    List<CRenderElement> subElements = mSubElements;
    if (m_Container != null)
    {
        subElements = m_Container.mSubElements;
    }
    return subElements;
}

/// <summary>
/// Gets the index of the current graphic.
/// </summary>
/// <returns>
/// The current graphic index which is mCurrentGraphicsIndex.
/// </returns>
public int GetCurrentGraphicsIndex()
{
    return m_CurrentGraphicsIndex;
}

/// <summary>
/// Sets the index of the graphic to be displayed. 
/// </summary>
/// <param name='val'>
/// Index of graphic to be displayed.
/// </param>
public void SetCurrentGraphicsIndex(int val)
{
 
    // Only a different index does work. It raises Graphics and looks the name up in the sprite
    // sheets; when found, the sprite's pixel rect becomes m_TexCoord and the object is renamed,
    // otherwise the tex rect is cleared to mean the whole texture, except on rhombus elements,
    // which keep theirs. An index past the end of m_Graphics skips the lookup.
    if (m_CurrentGraphicsIndex != val)
    {
        m_CurrentGraphicsIndex = val;
        mAnyChanges |= Changes.Graphics;
        SetIsDirty(true);


        Rect spriteRect = new Rect(0,0,0,0);
        String name = "Sprite";
        if ((m_CurrentGraphicsIndex < m_Graphics.Count) &&
            StarChef.SCSpriteSheetController.SharedInstance().GetSpriteNameAndUVForTextureName(
                m_Graphics[m_CurrentGraphicsIndex], out name, out spriteRect))
        {
            m_TexCoord.origin.x = spriteRect.position.x;
            m_TexCoord.origin.y = spriteRect.position.y;
            m_TexCoord.size.width = spriteRect.size.x;
            m_TexCoord.size.height = spriteRect.size.y;
            
            SetName(name);
        }
        else if (!m_IsRhombus)
        {
            m_TexCoord = CGeometry.CRectZero;
        }
    }
}

/// <summary>
/// Sets the index of the Z order.
/// </summary>
/// <param name='val'>
/// Index of Z order.
/// </param>
public void SetZOrder(float inVal)
{
    // The float is truncated toward zero, so 2.9 becomes 2 and -0.5 becomes 0; an unchanged value
    // leaves the element clean.
    int intVal = (int) inVal;
    if (m_ZOrder == intVal)
    {}
    else
    {
        m_ZOrder = intVal;
        SetIsDirty(true);
        mAnyChanges |= Changes.ZOrder;
    }
}
/// <summary>
/// Gets the Z order.
/// </summary>
/// <returns>The Z order.</returns>
public int GetZorder()
{
    return m_ZOrder;
}

public bool IsRhombus()
{
    return m_IsRhombus;
}

public void SetTag(int inTag)
{
    m_Tag = (uint) inTag;
}

public void SetTag(uint inTag)
{
    m_Tag = inTag;
}

public int GetTag()
{
    return (int) m_Tag;
}

/// <summary>
/// Sets the parent element.
/// </summary>
/// <param name='inEle'>
/// In ele the parent element.
/// </param>
public void SetParentElement(CRenderElement inEle)
{
    // Records the parent and moves the pivot, or this object when no pivot is used, under the
    // parent's transform after taking the parent's layer; a null parent moves it to the scene
    // root. The ReferenceEquals tests check for a plain null reference rather than Unity's
    // destroyed-object equality.
    m_ParentElement = inEle;
    
    GameObject parGameObject = gameObject;
    if (mParGONeeded)
    {
        parGameObject = mParGameObject;
    }
    if (null != inEle && (!object.ReferenceEquals(parGameObject, null)) && (!object.ReferenceEquals(inEle.gameObject, null)))
    {
        // Keeps the element on the parent's layer so it is rendered by the same camera
        SetLayer(this, LayerMask.LayerToName(inEle.gameObject.layer));

        parGameObject.transform.SetParent(inEle.gameObject.transform);
    }
    else if(!object.ReferenceEquals(parGameObject, null))
    {
        parGameObject.transform.parent = null;
    }
    
    SetIsDirty(true);
}

public CRenderElement GetParentElement()
{
    return m_ParentElement;
}

public void SetScaleValue(CPoint inScaleValue)
{
    // UpdateScale later puts the value on the pivot, the container transform or this object,
    // depending on children, anchor and container.
    if(!CGeometry.CPointEqualToPoint(m_ScaleValue, inScaleValue))
    {
        m_ScaleValue = inScaleValue;
        SetIsDirty(true);
        mAnyChanges |= Changes.Scale;
    }
}

public void SetSkewValue(CPoint inSkewValue)
{
    if (!CGeometry.CPointEqualToPoint(m_SkewValue, inSkewValue))
    {
        m_SkewValue = inSkewValue;
        SetIsDirty(true);
        
        mAnyChanges |= Changes.Skew;
        mAnyChanges |= Changes.Scale; //make sure skew checks for scale
    }
}

public CPoint GetSkewValue()
{
    return m_SkewValue;
}

public void SetIsRhombus(bool inVal)
{
    // Marks dirty without raising a change bit, so the new shape reaches the quad only when a
    // Frame or Graphics change next runs UpdateMesh.
    m_IsRhombus = inVal;
    SetIsDirty(true);
}

public void SetIsVisible(bool val)
{
    // Visibility is the GameObject's active state; becoming visible also reactivates a pivot that
    // SetActive had turned off.
    if (val != m_IsVisible && gameObject != null)
    {
        m_IsVisible = val;
        SetIsDirty(true);

        gameObject.SetActive(m_IsVisible);
        if (m_IsVisible && mParGONeeded && mParGameObject != null && !mParGameObject.activeSelf)
        {
            mParGameObject.SetActive(true);
        }
    }      
}

public bool IsVisible()
{
    return m_IsVisible;
}

public void SetColor(CRect inColor)
{
    if (!CGeometry.CRectEqualToRect(m_Color , inColor))
    {
        m_Color = inColor;
        mAnyChanges |= Changes.Color;
        SetIsDirty(true);
    }
}

public void SetGrayScale(bool greyScale)
{
    // The flag is rewritten only when it differs, but the call still goes to every child and to
    // the container, so a whole subtree is brought into line even when this element already
    // matched.
    if ((greyScale && (mIsGreyScale != 1)) || (!greyScale && (mIsGreyScale != 0)))
    {
        mIsGreyScale = (greyScale)? (Byte)0x1 : (Byte)0x0;
        mAnyChanges |= Changes.Shader;
        SetIsDirty(true);
    }
    for (int i = 0; i < mSubElements.Count; ++i)
    {
        mSubElements[i].SetGrayScale(greyScale);
    }
    if (m_Container != null)
        m_Container.SetGrayScale(greyScale);
}

public CRect GetColor()
{
    return m_Color;
}

public void SetRotationAngle(float inAngle)
{
    // Rotation rides on the Scale bit, because UpdateLoop resets and reapplies rotation only while
    // Scale is pending.
    if(!CGeometry.FloatEquals (inAngle , m_RotationAngle))
    {
        m_RotationAngle = inAngle;
        mAnyChanges |= Changes.Scale;
        SetIsDirty(true);
    }
}

public void SetAnchorPoint(CPoint inPt)
{
    // Anchors need the pivot object, so the first anchor creates it and raises Frame so the
    // element is placed around it.
    if (!mParGONeeded)
    {
        mParGONeeded = true;
        SetupPivotObject();
        mAnyChanges |= Changes.Frame;
    }

    m_AnchorPoint = inPt;
    m_IsAnchorSet = true;
    SetIsDirty(true);
}

public void SetTextureSizeToTex(bool inVal)
{
    SetIsDirty(true);
}

public void SetTex(CRect inTex)
{
    // A new pixel rectangle raises Graphics so UpdateMesh recomputes the UVs.
    if (!CGeometry.CRectEqualToRect(inTex , m_TexCoord))
    {
        m_TexCoord = inTex;
        mAnyChanges |= Changes.Graphics;
        SetIsDirty(true);
    }
}

/// <summary>
/// Sets the frame for animation, no setup of original frame only basic frame settings, no click status update.
/// </summary>
/// <param name="inFrame">New frame</param>
/// <param name="updateSubelements">To update position/size of children with new size or not</param>
public void SetAnimFrame(CRect inFrame, bool updateSubelements = false)
{
    // FloatPrecisionEquals lets tiny animation steps pass without dirtying the element; the
    // original frame is taken only when still empty or after a sub-element update asks for a
    // reset.
    if (!CGeometry.FloatPrecisionEquals(inFrame.size.width,m_Frame.size.width) ||
        !CGeometry.FloatPrecisionEquals(inFrame.size.height,m_Frame.size.height) ||
        !CGeometry.FloatPrecisionEquals(inFrame.origin.x, m_Frame.origin.x) ||
        !CGeometry.FloatPrecisionEquals(inFrame.origin.y, m_Frame.origin.y))
    {
        m_Frame = inFrame;
        
        mAnyChanges |= Changes.Frame;
        SetIsDirty(true);
        if (updateSubelements)
        {
            UpdateSubElementsFrame();
            mResetOriginalFrame = true;
        }

        if (CGeometry.CRectEqualToRect(m_OriginalFrame , CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f)) || mResetOriginalFrame)
        {
            m_OriginalFrame = new CRect(m_Frame.origin.x, m_Frame.origin.y, m_Frame.size.width, m_Frame.size.height);
            mResetOriginalFrame = false;
        }
    }
}

public void SetFrame(CRect inFrame, bool updateSubelements = false)
{
    // Sizes are compared with m_OriginalFrame and origins with both frames. When the new frame has
    // the original size and the current origin, the else branch stores it without raising Frame or
    // marking the element dirty.
    if(inFrame.size.width != m_OriginalFrame.size.width ||
       inFrame.size.height != m_OriginalFrame.size.height ||
       inFrame.origin.x != m_OriginalFrame.origin.x ||
       inFrame.origin.y != m_OriginalFrame.origin.y ||
       inFrame.origin.x != m_Frame.origin.x ||
       inFrame.origin.y != m_Frame.origin.y)
    {
        m_Frame = new CRect(inFrame.origin.x, inFrame.origin.y, inFrame.size.width, inFrame.size.height);
        
        mAnyChanges |= Changes.Frame;
        SetIsDirty(true);
        if (updateSubelements)
        {
            UpdateSubElementsFrame();
            mResetOriginalFrame = true;
        }
        
        if (CGeometry.CRectEqualToRect(m_OriginalFrame , CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f)) || mResetOriginalFrame)
        {
            m_OriginalFrame = new CRect(m_Frame.origin.x, m_Frame.origin.y, m_Frame.size.width, m_Frame.size.height);
            mResetOriginalFrame = false;
        }
    }
    else
    {
        m_Frame = new CRect(inFrame.origin.x, inFrame.origin.y, inFrame.size.width, inFrame.size.height);
    }
}

/// <summary>
/// Moves each child by half this element's frame so child origins count from its centre: with a
/// 200x100 frame a child at 30, 40 moves to -70, -10, and each child retakes its original frame
/// from the new value.
/// </summary>
public void UpdateSubElementsFrame()
{
    List<CRenderElement> subElements = mSubElements;
    if (null != m_Container)
    {
        subElements = m_Container.mSubElements;
    }
    for (int i=0;i<subElements.Count;i++)
    {
        CRect subRect = subElements[i].GetFrame();
        subRect.origin.x -= (m_Frame.size.width * 0.5f);
        subRect.origin.y -= (m_Frame.size.height * 0.5f);
        subElements[i].mResetOriginalFrame = true;
        subElements[i].SetFrame(subRect);
    }
}

public void SetTimeStamp(float val)
{
    m_TimeStamp = val;
}

public float GetTimeStamp()
{
    return m_TimeStamp;
}

public void SetSortingOrder(int inOrder)
{
    m_SortingOrder = (Int16) inOrder;
    m_SortingOrderChanged = true;
}

public int GetSortingOrder()
{
    return m_SortingOrder;
}

#endregion

/// <summary>
/// Dirtiness drives the component's enabled flag, so Unity calls Update only while there is work;
/// UpdateLoop clears m_IsDirty directly, and the next pass that finds nothing new disables the
/// component.
/// </summary>
public void SetIsDirty(bool dirty)
{
    if (dirty != m_IsDirty)
    {
        m_IsDirty = dirty;
        enabled = m_IsDirty;
    }
}

    /// <summary>
    /// Returns smallest Z order in subelements
    /// </summary>
    /// <returns>The Z order.</returns>
    public int MinZOrder()
{
    // Starts from zero, so the result is at most 0: children at 3 and 5 give 0, and children at -2
    // and 4 give -2.
    int minZ = 0;
    List<CRenderElement> subElements = mSubElements;
    if (null != m_Container)
    {
        subElements = m_Container.mSubElements;
    }
    for(int i=0; i< subElements.Count; i++)
    {
        CRenderElement ele = subElements[i];
        minZ = (minZ > ele.GetZorder()) ? ele.GetZorder() : minZ;
    }
    return minZ;
}

    /// <summary>
    /// Returns largest Z order in subelements
    /// </summary>
    /// <returns>The Z order.</returns>
    public int MaxZOrder()
{
    // Starts from zero, so the result is at least 0: children at 3 and 5 give 5, and an empty list
    // gives 0.
    int maxZ = 0;
    List<CRenderElement> subElements = mSubElements;
    if (null != m_Container)
    {
        subElements = m_Container.mSubElements;
    }
    for(int i=0; i< subElements.Count; i++)
    {
        CRenderElement ele = subElements[i];
        maxZ = (maxZ < ele.GetZorder()) ? ele.GetZorder() : maxZ;
    }
    return maxZ;
}

/// <summary>
/// Orders by z order, then by time stamp, for List.Sort: z 2 sorts before z 3, and two elements at
/// z 2 keep the order of their stamps.
/// </summary>
public int Compare(CRenderElement element1, CRenderElement element2)
{
    int zorder1 = element1.m_ZOrder;
    int zorder2 = element2.m_ZOrder;
    int cmp = zorder1.CompareTo(zorder2);
    if (cmp == 0)
    {
        cmp = element1.GetTimeStamp().CompareTo(element2.GetTimeStamp());
    }
    return cmp;
}



/// <summary>
/// Only flags the request, so several calls in one frame cost a single sort in UpdateLoop.
/// </summary>
public void Sort()
{
    this.m_NeedsSorting = true;
}

// Sets the alpha 
public void SetAlpha(float inAlpha)
{
    // Alpha reaches every child, or the container's children, before this element stores it, and
    // Color is raised so the renderer's color is recomputed. Raising alpha above 0.01 from 0.01 or
    // below reactivates a visible element that UpdateGameObejctComponentsEnd had hidden at 0.0001
    // or below.
    if(!CGeometry.FloatEquals(this.m_Alpha, inAlpha))
    {
        mAnyChanges |= Changes.Alpha;
        mAnyChanges |= Changes.Color;

        List<CRenderElement> subElements = mSubElements;
        if (null != m_Container)
        {
            subElements = m_Container.mSubElements;
        }
        for(int i=0;i < subElements.Count;i++)
        {
            CRenderElement subEle = subElements[i];
            if(subEle != null)
            {
                subEle.SetAlpha(inAlpha);
            }
        }
        // The comparison uses the old m_Alpha, which is why the new value is stored only after
        // this test.
        if (m_IsVisible && inAlpha > 0.01f && inAlpha != m_Alpha && m_Alpha <= 0.01f)
        {
            SetActive(true);
        }
        SetIsDirty(true);
        m_Alpha = inAlpha;
    }
}

public float GetAlpha()
{
    return m_Alpha;
}

public CPoint GetScaleValue()
{
    return m_ScaleValue;
}

public CRect GetFrame()
{
    return m_Frame;
}

public CRect GetOriginalFrame()
{
    return m_OriginalFrame;
}

/// <summary>
/// Attaches a child. Both sides get pivots where needed, the child is retained, its pivot or object
/// goes under this transform (or under the container's first child when isContainer is set), and it
/// takes this layer. The list entry goes to the container when one exists, and a zero z order
/// becomes one above the current maximum, so with siblings at 3 and 5 it gets 6.
/// </summary>
public void AddChild(CRenderElement inElement, bool isContainer = false)
{
    if (inElement!=null && gameObject!=null)
    {
        SetupPivotObject();
        inElement.SetupPivotObject();
        inElement.Retain();
        // Levels are computed before the parent link is set and again after it, when the new
        // parent's depth is known.
        inElement.UpdateZOrderLevels();
        
        Transform transform = gameObject.transform;

        if (isContainer)
        {
            // In container mode children go under the first child of mContainerTransform, and this
            // element's pivot and object return to zero local position, because UpdatePosition
            // then places the container through the scene camera.
            transform = mContainerTransform.GetChild(0);
            mIsConExist = isContainer;
            mAnyChanges |= Changes.Scale;

            if (mParGONeeded)
            {
                mParGameObject.transform.localPosition = Vector3.zero;
            }
            gameObject.transform.localPosition = Vector3.zero;
        }

        if (inElement.mParGONeeded)
        {
            inElement.mParGameObject.transform.SetParent(transform);
        }
        else
        {
            inElement.gameObject.transform.SetParent(transform);
        }

        mAnyChanges |= Changes.Scale;
        String name = LayerMask.LayerToName(transform.gameObject.layer);
        this.SetLayer(inElement, name);
        if (null != m_Container)
        {
            m_Container.mSubElements.Add(inElement);
            inElement.m_ParentElement = m_Container;
            m_Container.Sort();
            m_Container.SetIsDirty(true);
        }
        else
        {
            mSubElements.Add(inElement);
            inElement.m_ParentElement = this;
        }

        if (inElement.GetZorder() == 0)
        {
            inElement.SetZOrder(MaxZOrder() + 1);
        }

        if (inElement.GetZorder() == 0)
        {
            inElement.SetZOrder( MaxZOrder() + 1);
        }

        inElement.UpdateZOrderLevels();
        if (inElement.m_SortingLayer.Equals(CRenderElement.k_LayerNameDefault, 
         StringComparison.Ordinal) ||
         inElement.m_SortingLayer.Equals(CRenderElement.k_LayerNameUnTagged, 
         StringComparison.Ordinal))
        {
            // A child on Default or Untagged inherits this element's sorting layer; a child with
            // its own layer keeps it.
            inElement.SortingLayer = this.m_SortingLayer;
        }

        Sort();
        SetIsDirty(true);
    }
}

/// <summary>
/// Sets this element's depth to one more than its parent's, to the parent's own depth when this
/// element is the parent's container, or to 2 under a list element; copies the parent's sub level
/// and repeats down the subtree. An element without a parent keeps its values and is not marked
/// dirty.
/// </summary>
private void UpdateZOrderLevels()
{
    if (m_ParentElement != null)
    {
        Int16 level = (Int16)(m_ParentElement.m_ZorderLevel + 1);
        if (m_ParentElement.m_Container != null && m_ParentElement.m_Container == this)
        {
            level = m_ParentElement.m_ZorderLevel;
        }

        if (m_ParentElement.mElementType == ElementType.ListElement)
        {
            level = 2;
        }
        m_ZorderLevel = level;
        m_SubZorderLevel = m_ParentElement.m_SubZorderLevel;

        List<CRenderElement> subElements = mSubElements;
        if (null != m_Container)
        {
            subElements = m_Container.mSubElements;
        }
        for (int i = 0; i < subElements.Count; ++i)
        {
            subElements[i].UpdateZOrderLevels();
        }

        SetIsDirty(true);
    }
}

/// <summary>
/// Maps z order to a transform z that shrinks with depth, using the factor 50 to the power -(level
/// + subLevel - 3)/2. For z order 2, level 1 gives -100, level 3 gives -2 and level 5 gives -0.04,
/// while level 0 gives 0; a higher z order gives a more negative z.
/// </summary>
private float GetUpdatedZvalue()
{
    float zValueUpdated = 0.0f;
    if (m_ZorderLevel > 0)
    {
        zValueUpdated = -m_ZOrder * Mathf.Pow(50,-(m_ZorderLevel + m_SubZorderLevel - 3) * 0.5f);
    }
    
    return zValueUpdated;
}

public void ReduceSubZorderLevel()
{
    // Lowers the sub level and restores the z order saved by BringToFront, which also asks the
    // parent to sort.
    m_SubZorderLevel--;
    ResetZOrder();
}

public void RemoveChild(CRenderElement inElement)
{
    // Removes the entry from the active list and releases the reference AddChild took; the
    // GameObject is not reparented, and Release disposes the child if that was its last reference.
    if(inElement != null)
    {
        if (m_Container != null)
        {
            m_Container.mSubElements.Remove(inElement);
        }
        else
        {
            mSubElements.Remove(inElement);
        }
        inElement.Release();
    }
}

public void RemoveFromParent()
{
    if(m_ParentElement != null)
    {
        m_ParentElement.RemoveChild(this);
    }
}

/// <summary>
/// Iterates backwards so each removal leaves the entries still to visit in place. Afterwards the
/// own list and the container's list are cleared, and the container is released and dropped.
/// </summary>
public void RemoveAllChilds(bool shouldDisable = false)
{
    List<CRenderElement> subElements = mSubElements;
    //  Handle container case
    if (null != m_Container)
        subElements = m_Container.mSubElements;
    for (int i=subElements.Count-1; i>=0;--i)
    {
        if (shouldDisable)
        {
            subElements[i].SetIsVisible(false);
        }
        RemoveChild(subElements[i]);
    }
    mSubElements.Clear();
    if (m_Container != null)
    {
        m_Container.mSubElements.Clear();
        m_Container.Release();
        m_Container = null;
    }
}

public CRenderElement ChildWithTag(uint inTag)
{
    return ChildWithTag(inTag, true);
}

public CRenderElement ChildWithTag(int inTag)
{
    return ChildWithTag((uint) inTag);
}

public CRenderElement ChildWithTag(int inTag, bool shouldSearchDepth)
{
    return ChildWithTag((UInt32) inTag, shouldSearchDepth);
}

/// <summary>
/// Depth-first search: each child is tested, then its subtree is searched before the next sibling,
/// so the first match in that order wins. The search starts in the container's list when one
/// exists.
/// </summary>
public CRenderElement ChildWithTag(uint inTag, bool shouldSearchDepth)
{
    CRenderElement  child = null;
    
    CRenderElement elem = this;
    if(null != m_Container)
    {
        elem = m_Container;
    }
    
    
    for(int i=0; i< elem.mSubElements.Count; i++)
    {
        CRenderElement element = elem.mSubElements[i];
        
        if(element.GetTag() == inTag)
        {
            child = element;
            break;
        }
        else if (shouldSearchDepth)
        {
            child = element.ChildWithTag( inTag, shouldSearchDepth);
            if (child != null)
            {
                break;
            }
        }
    }
    return child;
}

/// <summary>
/// Direct children only; matches deeper in the tree are not collected.
/// </summary>
public List<CRenderElement> ChildsWithTag(uint inTag)
{
    List<CRenderElement> array = new List<CRenderElement>(4);
    
    List<CRenderElement> subElements = mSubElements;
    
    if (null != m_Container)
    {
        subElements = m_Container.mSubElements;
    }
    
    for(int i=0; i< subElements.Count; i++)
    {
        CRenderElement element = subElements[i];
        if(element.GetTag() == inTag)
        {
            array.Add(element);
        }
    }
    return array;
}

#region Animations

/// <summary>
/// The animation manager keys animations by receiver, which is how Dispose can remove all of them
/// for this element.
/// </summary>
public void AddAnimation(CAnimation inAnimation)
{
    CAnimationManager.Instance().AddAnimation(inAnimation, this);
}

public List<CAnimation> Animations()
{
    return CAnimationManager.Instance().GetAnimationsForReceiver(this);
}

public void RemoveAllAnimations()
{
    CAnimationManager.Instance().RemoveAllAnimationsForReceiver(this);
}

public void RemoveAnimation(CAnimation inAnimation)
{
    CAnimationManager.Instance().RemoveAnimation(inAnimation, this);
}
#endregion

#region Texture Methods

public void RemoveAllTextures()
{
    if (mTextures.Count > 0)
    {
        mTextures.Clear();
    }
    if (mSprites.Count > 0)
    {
        mSprites.Clear();
    }
}
#endregion

/// <summary>
/// Moves the child to the end of the list and gives it a fresh time stamp, so it draws after
/// equal-z siblings now and after the next sort. The Retain and Release around the move leave its
/// count where it was.
/// </summary>
public void BringChildToTop(CRenderElement subElement)
{
    if(null != subElement)
    {
        subElement.Retain();
        List<CRenderElement> subElements = mSubElements;
        //  Handle the container case
        if (null != m_Container)
        {
            subElements = m_Container.mSubElements;
        }
        subElements.Remove(subElement);
        subElements.Add(subElement);
        subElement.SetTimeStamp(GetCurrentTimeStamp()); 
        subElement.Release();
    }
}

/// <summary>
/// Saves the current z order for ResetZOrder and sets it one above the parent's maximum: with
/// siblings at 1 and 4 and this element at 2, the maximum is 4 and its z becomes 5.
/// </summary>
public void BringToFront()
{
    mOldZOrder = (Int16) m_ZOrder;
    if (null != m_ParentElement)
    {
        int maxZOrder = m_ParentElement.MaxZOrder() + 1;
        if (maxZOrder != m_ZOrder)
        {
            m_ZOrder = maxZOrder;
            m_ParentElement.Sort();
        }
        else
        {
            m_ParentElement.BringChildToTop(this);
        }
    }
    SetIsDirty(true);
    mAnyChanges |= Changes.ZOrder;
}

/// <summary>
/// Takes the parent's minimum, which is 0 or below; the element then ties with that sibling and
/// time stamps decide between them.
/// </summary>
public void SendToBack()
{
    if (m_ParentElement!=null)
    {
        m_ZOrder = m_ParentElement.MinZOrder();
        m_ParentElement.Sort();
        SetIsDirty(true);
        mAnyChanges |= Changes.ZOrder;
    }
}

public void ResetZOrder()
{
    if (null != m_ParentElement)
    {
        m_ZOrder = mOldZOrder;
        m_ParentElement.Sort();
        SetIsDirty(true);
        mAnyChanges |= Changes.ZOrder;
    }
}

/// <summary>
/// Pausing goes through each animation the manager holds for this element; ResumeAnimations
/// reverses it the same way.
/// </summary>
public void PauseAnimations()
{
    List<CAnimation> allAnimations = Animations();
    for (int i = 0; i < allAnimations.Count; ++i)
    {
        CAnimation anim = allAnimations[i];
        anim.SetIsPaused(true);
    }
}

public void ResumeAnimations()
{
    List<CAnimation> allAnimations = Animations();
    for (int i = 0; i < allAnimations.Count; ++i)
    {
        CAnimation anim = allAnimations[i];
        anim.SetIsPaused(false);
    }
}

/// <summary>
/// Sets texture.
/// </summary>
/// <param name='inTexture'>
/// In texture.
/// </param>
public void UseTexture(Texture inTexture)
{
    bool useSprite = true;
    
    if(!useSprite)
    {
        m_Graphics.Clear();
        m_Graphics.Add(inTexture.name);
        
        mTextures.Clear();
        mSprites.Clear();
        mTextures.Add(inTexture);
        mAnyChanges |= Changes.Graphics;
        
        SetIsDirty(true);
	}
    else
    {
        // Makes the texture the only graphic, shown as a sprite: a sprite of the same name is
        // reused from the texture manager, otherwise one covering the full texture with a centred
        // pivot is created, named after it and registered.
        m_Graphics.Clear();
        m_Graphics.Add(inTexture.name);
        
        mTextures.Clear();
        mSprites.Clear();
        UnityEngine.Sprite sprite = CTextureManager.Instance().GetSpriteByName(inTexture.name);
        if(null == sprite)
        {
            sprite = UnityEngine.Sprite.Create( inTexture as Texture2D, new Rect(0.0f, 0.0f, inTexture.width , inTexture.height)
                                                , Vector2.one * 0.5f);
            sprite.name = inTexture.name;
            CTextureManager.Instance().AddSprite(sprite);
        }
        mSprites.Add(sprite);
        
        mAnyChanges |= Changes.Graphics;
        
        SetIsDirty(true);
    }
}

public void UseSprite(UnityEngine.Sprite inSprite)
{
    // A null sprite is ignored; otherwise it becomes the only graphic and is registered with the
    // texture manager.
    if (!object.ReferenceEquals(null, inSprite)) 
    {
        m_Graphics.Clear();
        m_Graphics.Add(inSprite.name);

        mTextures.Clear();
        mSprites.Clear();
        CTextureManager.Instance().AddSprite (inSprite);
        mSprites.Add(inSprite);   
        
        mAnyChanges |= Changes.Graphics;
        SetIsDirty(true);
    }
}

/// <summary>
/// The index goes back to 0 and the tex rect to the whole-texture marker, so the next dirty pass
/// takes the no-graphics path.
/// </summary>
public void ClearGraphics()
{
    m_Graphics.Clear();
    mTextures.Clear();
    mSprites.Clear();
    m_CurrentGraphicsIndex = 0;
    mAnyChanges |= Changes.Graphics;
    m_TexCoord = CGeometry.CRectZero;
    SetIsDirty(true);
}

/// <summary>
/// Returns a copy, so callers can change it without touching the element.
/// </summary>
public List<String> GetGraphics()
{
    List<String> graphics = new List<String>(m_Graphics.Count);
    graphics.AddRange(m_Graphics.ToArray());
    return graphics;
}

public void SetGraphics(List<String> inGraphics)
{
    // An empty list leaves the current graphics in place and only marks dirty.
    if(inGraphics.Count > 0)
    {
        ClearGraphics();
        m_Graphics.AddRange(inGraphics);
        mAnyChanges |= Changes.Graphics;
    }
    
    SetIsDirty(true);
}

private String lprojExt = ".lproj/";
/// <summary>
/// Uses the localized texture.
/// </summary>
/// <param name='inVal'>
/// In value.
/// </param>
public void UseLocalizedTexture(bool inVal)
{
    // Prefixes each localized graphic name with the selected language and .lproj/: language fr and
    // file btn.png give fr.lproj/btn.png. m_UsesLocalizedTexture turns true only if at least one
    // file was localized.
    if(inVal && CLocalizationManager.Instance().IsLocalized())
    {
        String localiztaionString = CLocalizationManager.Instance().GetSelectedLanguage();
        localiztaionString += lprojExt;
        for (int i = 0; i < m_Graphics.Count; ++i)
        {
            if (CLocalizationManager.Instance().IsFileLocalized(m_Graphics [i]))
            {
                m_UsesLocalizedTexture = inVal;
                m_Graphics[i] = localiztaionString + m_Graphics [i];
            }
        }
    }
    else
    {
        m_UsesLocalizedTexture = false;
    }
}

public GameObject GetPivotGameObject()
{
    return mParGameObject;
}

/// <summary>
/// Sub level 1 shifts GetUpdatedZvalue as if the element were one level deeper; children pick the
/// value up through UpdateZOrderLevels.
/// </summary>
public void SetIsObjectBaseElement(bool enable)
{
    if (enable)
    {
        m_SubZorderLevel = 1;
    }
    else
    {
        m_SubZorderLevel = 0;
    }
    SetIsDirty(true);
}

/// <summary>
/// Determines if render element received touch.
/// </summary>
/// <returns>
/// The touch rect.
/// </returns>
public CRect GetTouchRect()
{
    // Builds the element's hit rectangle in logical screen units: the world position is projected
    // by the rendering camera, y is flipped to count from the top, the result is scaled from
    // pixels to the game's screen size and offset by the main camera. The size is the frame size
    // times the absolute world scale.
    CRect touchRect = CGeometry.CRectMake(0,0,0,0);
    
    if(null != gameObject)
    {
        int gameObjLayer = gameObject.layer;
        if(null != mRenderingCamera && mRenderingCamera.gameObject.layer != gameObject.layer || null == mRenderingCamera)
        {
          mRenderingCamera = Camera.main;
        }
        bool isIdentical = ((mRenderingCamera.gameObject.layer == gameObject.layer));

        Vector3 position = mRenderingCamera.WorldToScreenPoint(gameObject.transform.position);
        
        
        if(!isIdentical)
        {
            // When the camera is on another layer, this object's layer is copied onto every
            // descendant.
            UpdateLayerMask(gameObject.transform, gameObjLayer);
        }
        
        CSize screenSize = CGameManagerWrapper.GetScreenSize();
        // Example: on a 2048x1536 display with a 1024x768 screen size, a projected point 1024,
        // 1000 becomes 1024, 536 after the flip and 512, 268 after scaling, before the camera
        // offset.
        position.y = Screen.height - position.y;
        Vector3 pos = Vector3.zero;
        pos.x = position.x * (screenSize.width/Screen.width);
        pos.y = position.y * (screenSize.height/Screen.height);
        pos.x += Camera.main.transform.localPosition.x;
        pos.y += Camera.main.transform.localPosition.y;
        
        Vector3 scale = gameObject.transform.lossyScale;
        touchRect.size.width = m_Frame.size.width * Mathf.Abs(scale.x);
        touchRect.size.height = m_Frame.size.height * Mathf.Abs(scale.y);
        // Negative world scale mirrors the element, so the position shifts back by the size on
        // that axis.
        if (scale.x < 0)
        {
            pos.x -= touchRect.size.width;
        }
        if (scale.y < 0)
        {
            pos.y -= touchRect.size.height;
        }
        
        Renderer rendererComp = null;
        if (mIsSprite && mElementType == ElementType.RenderElement)
        {
            rendererComp = mSpriteRenderer;
        }
        else
        {
            rendererComp = mActiveRenderer;
        }
        
        // An enabled renderer, or an alpha of exactly 0, centres the rectangle on the position, so
        // a 100x60 rectangle at 512, 268 starts at 462, 238; otherwise the position itself is the
        // corner.
        if ((null != rendererComp && rendererComp.enabled) || m_Alpha == 0.0f)
        {
            if (scale.x < 0)
            {
                touchRect.origin.x = pos.x + (touchRect.size.width) * 0.5f;
            }
            else
            {
                touchRect.origin.x = pos.x - (touchRect.size.width) * 0.5f;
            }
            if (scale.y < 0) 
            {
                touchRect.origin.y = pos.y + (touchRect.size.height) * 0.5f; 
            }
            else
            {
                touchRect.origin.y = pos.y - (touchRect.size.height) * 0.5f;                  
            }
        } 
        else 
        {
            touchRect.origin.x = pos.x;
            touchRect.origin.y = pos.y;
        }
    }
    return touchRect;
}

#region Handle Textures
/// <summary>
/// Loads textures for a visible element and then its own children; hidden subtrees are skipped.
/// </summary>
public void LoadTextures()
{
    if (m_IsVisible)
    {
        CreateTextures();

        for(int i=0;i<mSubElements.Count;i++)
        {
            CRenderElement ele = mSubElements[i];
            ele.LoadTextures();
        }
    }
}

/// <summary>
/// Rebuilds the loaded list only while dirty and when its length differs from m_Graphics. Names
/// that cannot be found are skipped, so the lengths can stay unequal and the rebuild repeats on
/// later dirty passes.
/// </summary>
public void CreateTextures()
{
    if (m_IsDirty)
    {
        if ((!mIsSprite && m_Graphics.Count != mTextures.Count) ||
            (mIsSprite && m_Graphics.Count != mSprites.Count))
        {
            if (mIsSprite)
            {
                mSprites.Clear();
                for (int i=0;i<m_Graphics.Count;i++)
                {
                    UnityEngine.Sprite sprite = null;

                    sprite = StarChef.SCSpriteSheetController.SharedInstance().GetSprite(m_Graphics[i], true, m_IsRhombus);

                    if ((bool) sprite)
                    {
                        mSprites.Add(sprite);
                    }
                }
            }
            else
            {
                mTextures.Clear();
                for (int i=0;i<m_Graphics.Count;i++ )
                {
                    Texture2D tempTexture = null;
                    
                    //  If sprite can be found, add it instead, to avoid extra draws
                    if ((m_Graphics != null)
                      && (m_Graphics.Count > 0)
                      && (null != StarChef.SCSpriteSheetController.SharedInstance().GetSprite(m_Graphics[m_CurrentGraphicsIndex], false, false)))
                    {
                        // SetSprite switches modes and runs a full update at once; no texture is
                        // added for this name.
                        SetSprite(true);
                    }
                    else
                    {
                        tempTexture = CTextureManager.Instance().LoadTextureWithFile(m_Graphics[i], 
                                                                                     TextureAlpha.TextureAlphaHigh);
                    }
                    
                    if (tempTexture != null)
                    {
                        mTextures.Add(tempTexture);
                    }
                }
            }

            // Setting the index to -1 first makes SetCurrentGraphicsIndex see a change, so it
            // refreshes the tex rect and raises Graphics for the rebuilt list.
            int prevInd = m_CurrentGraphicsIndex;
            m_CurrentGraphicsIndex = -1;
            this.SetCurrentGraphicsIndex(prevInd);
        }
    }
}

/// <summary>
/// Drops loaded textures and sprites down the tree through each element's own list; the names stay
/// in m_Graphics so CreateTextures can load them again.
/// </summary>
public void ReleaseTextures()
{
    for(int i=0;i<mSubElements.Count;i++)
    {
        CRenderElement ele = mSubElements[i];
        ele.ReleaseTextures();
    }
    mTextures.Clear();
    mSprites.Clear();
}

/// <summary>
/// Returns null when the index is past the loaded list.
/// </summary>
public Texture CurrentTexture()
{
    Texture tx = null;
    if (mTextures.Count > 0 && mTextures.Count > m_CurrentGraphicsIndex)
    {
        tx = mTextures[m_CurrentGraphicsIndex];
    }
    
    return tx;
}

public UnityEngine.Sprite CurrentSprite()
{
    UnityEngine.Sprite tx = null;
    if (mSprites.Count > 0 && mSprites.Count > m_CurrentGraphicsIndex)
    {
        tx = mSprites[m_CurrentGraphicsIndex];
    }
    
    return tx;
}

#endregion

#region Touch Handler
/// <summary>
/// Touches began.
/// </summary>
/// <param name='inTouches'>
/// In touches.
/// </param>
/// <param name='inEvent'>
/// In event.
/// </param>
public bool touchesBegan(List<CTouch> inTouches, CEvent inEvent)
{
    // Offers the touch to children from last to first, the reverse of draw order, so the topmost
    // child is asked first; a child must accept the point through its CanHandle delegate, and the
    // first that reports handled ends the search. The result is kept so moves, ends and cancels
    // are forwarded only after a handled begin.
    m_IsTouchBeginHandled = false;
    
    if(this.m_IsVisible)
    {
        List<CRenderElement> subElements = GetSubElements();
        for(int i=(subElements.Count-1); i>= 0;i--)
        {
            CRenderElement ele = subElements[i];
            if(null != ele && null != ele.m_CanHandleTouchBegninOverride)
            {
                if(ele.m_CanHandleTouchBegninOverride(inTouches, inEvent))
                {
                    m_IsTouchBeginHandled = ele.m_TouchesBeganOverride(inTouches, inEvent);
                    if(m_IsTouchBeginHandled)
                    {
                        break;
                    }
                }
            }
        }
    }
    return m_IsTouchBeginHandled;
}

public bool touchesMoved(List <CTouch> inTouches, CEvent inEvent)
{
    bool  isMoveHandled = false;
    
    // Unlike touchesBegan there is no hit test: each child from the top is offered the move until
    // one handles it, so each child's handler decides from its own state.
    if(this.m_IsVisible && m_IsTouchBeginHandled)
    {
        List<CRenderElement> subElements = GetSubElements();
        for(int i=(subElements.Count-1); i>= 0;i--)
        {
            CRenderElement ele = subElements[i];
            isMoveHandled = ele.m_TouchesMovedOverride(inTouches, inEvent);
            if(isMoveHandled)
            {
                break;
            }
        }
    }
    return isMoveHandled;
}


public bool touchesEnded(List<CTouch> inTouches, CEvent inEvent)
{
    bool isEndHandled = false;
    
    // Same routing as touchesMoved; m_IsTouchBeginHandled is not reset here but by the next
    // touchesBegan.
    if(this.m_IsVisible && true == m_IsTouchBeginHandled)
    {
        List<CRenderElement> subElements = GetSubElements();
        for(int i=(subElements.Count-1); i>= 0;i--)
        {
            CRenderElement ele = subElements[i];
            isEndHandled = ele.m_TouchesEndedOverride(inTouches, inEvent);
            if(isEndHandled)
            {
                break;
            }
        }
    }
    return isEndHandled;
}

public bool touchesCancelled(List<CTouch> inTouches, CEvent inEvent)
{
    bool  isCancelHandled = false;
    
    if(m_IsVisible && m_IsTouchBeginHandled)
    {
        List<CRenderElement> subElements = GetSubElements();
        for(int i=(subElements.Count-1); i>= 0;i--)
        {
            CRenderElement ele = subElements[i];
            // Children without a cancel delegate are skipped.
            if (null != ele && null != ele.m_TouchesCancelledOverride)
	        {
                isCancelHandled = ele.m_TouchesCancelledOverride(inTouches, inEvent);
            }
            if(isCancelHandled)
            {
                break;
            }
        }
    }
    return isCancelHandled;
}

/// <summary>
/// Pinches the gesture detected.
/// </summary>
/// <param name='inState'>
/// In state.
/// </param>
/// <param name='inTouchPoint'>
/// In touch point.
/// </param>
/// <param name='inScale'>
/// In scale.
/// </param>
/// <param name='inVelocity'>
/// In velocity.
/// </param>
public bool PinchGestureDetected(CGestureState inState, CPoint inTouchPoint, float inScale, float inVelocity)
{
    // Returns false whatever the input.
    bool handled = false;
    return handled;
}

public void ScrollWheelRotated (float inDelta)
{
    // Every child with a delegate receives the delta, top first; there is no handled result, so
    // none is skipped.
    if (m_IsVisible)
    {
        List<CRenderElement> subElements = GetSubElements();
        for(int i=(subElements.Count-1); i>= 0;i--)
        {
            CRenderElement ele = subElements[i];
            
            if (null != ele && null != ele.m_ScrollWheelRotated)
                ele.m_ScrollWheelRotated(inDelta);
        }
    }
}

/// <summary>
/// Returns whether the first touch lies inside the element's touch rect,
/// which decides whether the element's TouchesBegan method will be fired.
/// </summary>
/// <returns>
/// The handle touches began.
/// </returns>
/// <param name='inTouches'>
/// In touches.
/// </param>
/// <param name='inEvent'>
/// In event.
/// </param>
public bool CanHandleTouchesBegan(List<CTouch> inTouches, CEvent inEvent)
{
    bool touchesBeganHandled = false;
    
    // Only the first touch is tested; an empty list or a hidden element gives false.
    if (inTouches.Count > 0 && m_IsVisible)
    {
        CRect touchedRect = GetTouchRect();
        touchesBeganHandled = CGeometry.CRectContainsPoint(touchedRect, inTouches[0].currentPoint ); 
    }
    
    return touchesBeganHandled;
}

#endregion

#region Selector
/// <summary>
/// Performs the selector after delay.
/// </summary>
/// <param name='inSelector'>
/// In selector.
/// </param>
/// <param name='inTime'>
/// In time.
/// </param>
public void PerformSelectorAfterDelay(CSelector inSelector, float inTime)
{
    // The time manager runs the selector with this element as target, which lets Dispose cancel it
    // through RemoveAllSelectors.
    CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(inSelector, this, inTime);
}

public void PerformSelectorAfterDelay(CSelectorWithParam inSelector, float inTime)
{
    CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(inSelector, this, inTime);
}

    public void PerformSelectorWithObjectAfterDelay(CSelector inSelector,
	object inObject, float inTime)
    {
	    CTimeManager.Instance().PerformSelectorOnObjectAfterDelayWithObject(inSelector,
		    this, inTime, inObject);
    }

    public void PerformSelectorWithObjectAfterDelay(CSelectorWithParam inSelector,
	    object inObject, float inTime)
    {
	    CTimeManager.Instance().PerformSelectorOnObjectAfterDelayWithObject(inSelector,
		    this, inTime, inObject);
    }


public void RemoveSelector(CSelector inSelector)
{
    CTimeManager.Instance().RemoveSelectorWithObject(inSelector, this);
}

public void RemoveSelector(CSelectorWithParam inSelector)
{
    CTimeManager.Instance().RemoveSelectorWithObject(inSelector, this);
}

public void RemoveAllSelectors()
{
    CTimeManager.Instance().RemoveAllSelectorsForObject(this);
}

public void RemoveAllSelectorsForTarget(object inTarget)
{
    CTimeManager.Instance().RemoveAllSelectorsForObject(inTarget);
}
#endregion

/// <summary>
/// Gets the transformed point.
/// </summary>
/// <returns>
/// The transformed point.
/// </returns>
/// <param name='inPoint'>
/// In point.
/// </param>
public CPoint GetTransformedPoint(CPoint inPoint, bool noCamOffset = false)
{
    // Converts a screen point into this element's local frame: the camera offset is removed, the
    // offset from the visible rectangle's centre is divided by the element's scale and added to
    // the centre minus the frame origin. Example: visible rect 1024x768, point 612, 484, scale 2
    // and frame origin 100, 100 give 462, 334.
    if (!noCamOffset)
    {
        inPoint.x -= Camera.main.transform.localPosition.x;
        inPoint.y -= Camera.main.transform.localPosition.y;
    }

    float a, b, tx, ty, r, g;        
    CRect innerFrame = GetFrame();
    CPoint innerScale = GetScaleValue();
    CPoint retValue = CGeometry.CPointMake(0, 0);
    
    CRect visRect = CSceneManager.Instance().GetVisibleRect();
    g = innerScale.x;
    r = innerScale.y;
    
    a   = visRect.size.width * 0.5f;
    b   = visRect.size.height * 0.5f;
    
    tx           = inPoint.x - a;
    ty           = inPoint.y - b;
    
    tx   = tx * ((1.0f/g));
    ty   = ty * ((1.0f/r));
    a    = a - innerFrame.origin.x;
    b    = b - innerFrame.origin.y;
    retValue.x = tx + a ;
    retValue.y = ty + b;
    
    return retValue;       
}

/// <summary>
/// Animation elements keep their names, and an empty or null name is ignored.
/// </summary>
public void SetName(String name)
{
    if(!m_IsAnimElement && !String.IsNullOrEmpty(name))
    {
        this.gameObject.name = name;
    }
}

/// <summary>
/// Setting Active of the object referencing the active boolean
/// </summary>
/// <param name="active"></param>
public void SetActive(bool active)
{
    // Acts on the pivot when one is used, so the subtree under it toggles as well; the component
    // is re-enabled so the next update runs.
    if (mParGONeeded && null != mParGameObject)
    {
        mParGameObject.SetActive (active);
    }
    else if(null != gameObject)
    {
        gameObject.SetActive (active);
    }
    this.enabled = true;
}

/// <summary>
/// Draws the rectangle's outline for one frame; the first two edges are green and the others use
/// the default color.
/// </summary>
public void DebugDrawRectangle(CRect inTouchRect)
{
    float x = inTouchRect.origin.x;
    float y = inTouchRect.origin.y;
    float w = inTouchRect.size.width;
    float h = inTouchRect.size.height;
    
    Debug.DrawLine(new Vector3(x, y, 0), new Vector3(x+w, y, 0), Color.green);
    Debug.DrawLine(new Vector3(x+w, y, 0), new Vector3(x + w, y + h, 0), Color.green);
    Debug.DrawLine(new Vector3(x+w, y+h, 0), new Vector3(x, y + h, 0));
    Debug.DrawLine(new Vector3(x, y+h, 0), new Vector3(x, y, 0));
}

/// <summary>
/// Updates the sorting layer.
/// </summary>
/// <param name='inLayerName'>
/// In layer name.
/// </param>
/// <param name='canChildUpdate'>
/// Can child update.
/// </param>
public void UpdateSortingLayer(String inLayerName, bool canChildUpdate = false)
{
    // With canChildUpdate the layer is pushed through the whole subtree, using the container's
    // list where one exists.
    this.SortingLayer = inLayerName;
    SetIsDirty(true);
    if (canChildUpdate)
    {
        List<CRenderElement> childElements = mSubElements;
        //  Handle Container case
        if (null != m_Container)
        {
            childElements = m_Container.mSubElements;
        }
        
        for (int i=0;i<childElements.Count;i++)
        {
            childElements[i].UpdateSortingLayer(inLayerName, canChildUpdate);
        }
    }
}

/// <summary>
/// Updates the sorting order recursively
/// </summary>
/// <param name='inOrder'>
/// In order.
/// </param>
/// <param name='canChildUpdate'>
/// Can child update.
/// </param>
public void UpdateSortingOrder(int inOrder, bool canChildUpdate = false)
{
    // With canChildUpdate the same order value is pushed through the subtree, so descendants tie
    // with this element and their sorting layers decide.
    this.SetSortingOrder(inOrder);
    SetIsDirty(true);
    if (canChildUpdate)
    {
        List<CRenderElement> childElements = mSubElements;
        //  Handle Container case
        if (null != m_Container)
        {
            childElements = m_Container.mSubElements;
        }
        
        for (int i=0;i<childElements.Count;i++)
        {
            childElements[i].UpdateSortingOrder(inOrder, canChildUpdate);
        }
    }
}

/// <summary>
/// Adopts the children already in the list: each gets this layer and parent link, a z order above
/// the maximum when it had 0, updated depth levels and an inherited sorting layer, and any
/// CControlElement on it is wired to the given begin and end handlers.
/// </summary>
public void UpdateChildList(CControlElement.TouchHandler inTouchBeginHandler, CControlElement.TouchHandler inTouchEndedHandler)
{
    UpdateZOrderLevels();
    List<CRenderElement> elements = GetSubElements();
    for(int i=0; i< elements.Count; i++)
    {
        CRenderElement  element = elements[i];
        SetLayer(element, LayerMask.LayerToName(this.gameObject.layer));
        element.m_ParentElement = this;
        
        if (element.GetZorder() == 0)
        {
            element.SetZOrder(MaxZOrder() + 1);
        }
        
        if (element.GetZorder() == 0)
        {
            element.SetZOrder(MaxZOrder() + 1);
        }
        
        element.UpdateZOrderLevels();
        if (element.m_SortingLayer.Equals(CRenderElement.k_LayerNameDefault) ||
            element.m_SortingLayer.Equals(CRenderElement.k_LayerNameUnTagged))
        {
            element.SortingLayer = this.m_SortingLayer;
        }
        
        CControlElement button = element.gameObject.GetComponent<CControlElement>();
        if (null != button)
        {
            button.AddTarget(inTouchBeginHandler, CTouchEventType.CTouchBegin);
            button.AddTarget(inTouchEndedHandler, CTouchEventType.CTouchEnd);
        }
    }
    Sort();
    SetIsDirty(true);    
}

/// <summary>
/// Gets the texture element.
/// </summary>
/// <returns>
/// The texture element.
/// </returns>
/// <param name='inElement'>
/// In element.
/// </param>
/// <param name='inCameraRect'>
/// In camera rect.
/// </param>
/// <param name='inName'>
/// In name.
/// </param>
/// <param name='inScale'>
/// In scale.
/// </param>
/// <param name='inNeedGrayScale'>
/// In need gray scale.
/// </param>
/// <param textureScale>
/// Texture scale overriding the device scale
/// </param>
public static Texture2D GetTextureForRenderElement(CRenderElement inElement, CRect inCameraRect, String inName, float inScale, bool inNeedGrayScale, float textureScale = 0.0f)
{
    // Renders an element into a texture. It moves the element's subtree to the RenderTexture
    // layer, turns off renderers of elements without graphics, forces the element visible, resets
    // the parent's scale and captures the parent's frame, or the element's own, scaled by inScale.
    // The texture is named after inName without its extension and registered, and the subtree is
    // then put on layer 0.
    Texture2D texture2d = null;
    GameObject inGameObj = inElement.gameObject;
    
    Transform inGameObjTransform = inGameObj.transform;       
    inElement.UpdateLayerMask(inGameObjTransform, LayerMask.NameToLayer("RenderTexture"));

    CRect rect = inCameraRect;

    DisableRenderer(inElement);    

    inElement. SetIsVisible(true);
    
    if (null != inElement.m_ParentElement)
    {
        DisableRenderer(inElement.m_ParentElement);
        if (inElement.m_ParentElement.mParGONeeded)
        {
            inElement.m_ParentElement.mParGameObject.transform.localScale = Vector3.one;
        }
        else
        {
            inElement.m_ParentElement.gameObject.transform.localScale = Vector3.one;
        }
        rect = inElement.m_ParentElement.GetFrame();
    }
    else
    {
        rect = inElement.GetFrame();
    }
    
    
    Rect cameraRect = new Rect(rect.origin.x,
                               rect.origin.y,
                               rect.size.width * inScale,
                               rect.size.height * inScale);
    
    UpdateElement(inElement); 
 
    bool isRetina = SCDeviceManager.Instance.IsRetina();

    float scale = textureScale;
    // A zero textureScale lets the device decide: 1 normally, or the native scale on retina
    // screens.
    if (textureScale == 0.0f)
    {
        scale = 1.0f;
        if (isRetina)
            scale = SCDeviceManager.Instance.GetNativeScale();    
    }

    texture2d = RenderTextureHelper.Instance.GetTexture(cameraRect, scale); 

    // icon.png becomes icon; a name whose only dot is the first character, such as .png, is kept
    // whole.
    int lastIndex = inName.LastIndexOf('.');
    if (lastIndex > 0)
    {
        inName = inName.Substring( 0, lastIndex);
    }
    texture2d.name = inName;
    CTextureManager.Instance().AddTexture(texture2d);
    

    inElement.UpdateLayerMask(inGameObjTransform, 0);
    
    return texture2d;
}

/// <summary>
/// Only elements with an empty graphics list are turned off, so elements that only hold children
/// add no image of their own to the capture.
/// </summary>
private static void DisableRenderer(CRenderElement inElement)
{
    Renderer renderer = inElement.gameObject.GetComponent<Renderer>();
    if(null != renderer && null != inElement.m_Graphics && inElement.m_Graphics.Count == 0)
    {
        renderer.enabled = false;
    }
}

/// <summary>
/// A layer named Default is ignored and the current layer kept; otherwise the layer goes on the
/// pivot, or on the object when no pivot is used, and on every descendant through UpdateLayerMask.
/// </summary>
public void SetLayer(CRenderElement inElement, String layer, bool allChilds = true)
{
    if(layer.Equals(CRenderElement.k_LayerNameDefault))
    {
        return;
    }
    
    GameObject gameObj = inElement.gameObject;
    if(inElement.mParGONeeded)
    {
        gameObj = inElement.mParGameObject;
    }
    gameObj.layer = LayerMask.NameToLayer(layer);
    
    Transform gameObjTransform = gameObj.transform;

    int goLayerIndex = LayerMask.NameToLayer(layer);
    UpdateLayerMask(gameObjTransform, goLayerIndex);
}

/// <summary>
/// Sets the layer on the transform's object and recursively on every descendant.
/// </summary>
public void UpdateLayerMask(Transform transfrm, int layer)
{
    transfrm.gameObject.layer = layer;
    for (int i = 0; i < transfrm.childCount; ++i)
    {
        Transform child = transfrm.GetChild(i);
        UpdateLayerMask(child, layer);
    }
}

/// <summary>
/// Raises Graphics so the next dirty pass chooses a sprite again.
/// </summary>
public void ClearSprite()
{
    if (null != this.mSpriteRenderer)
    {
        this.mSpriteRenderer.sprite = null;
    }
    mAnyChanges |= Changes.Graphics;
}

/// <summary>
/// Runs a full update pass at once for an element and its subtree, starting any that Unity has not
/// started yet: the element first, then its children in list order, then the container. Animation
/// elements and everything below them are skipped.
/// </summary>
public static void UpdateElement(CRenderElement ele)
{
    if (null != ele && !ele.m_IsAnimElement)
    {
        if (false == ele.mIsStarted)
        {
            ele.Start();
        }
        ele.UpdateLoop();
        for (int i = 0 ; i < ele.mSubElements.Count ; ++i)
        {
            CRenderElement subElement = ele.mSubElements[i];
            UpdateElement(subElement);
        }
        if (null != ele.m_Container)
        {
            UpdateElement(ele.m_Container);
        }
    }
}

/// <summary>
/// Treats the element as on screen when its projected position lies within the screen widened by a
/// quarter of the frame size: a 200x100 frame counts from x -50 to Screen.width + 50 and y -25 to
/// Screen.height + 25. Hidden or inactive elements give false.
/// </summary>
public bool IsInVisibleArea()
{
    mIsInVisibility = false;
    if(m_IsVisible && gameObject.activeInHierarchy)
    {
        Vector3 pos = Vector3.zero;
        
        if(mParGONeeded)
        {
            pos = mParGameObject.transform.position;
        }
        else
        {
            pos = gameObject.transform.position;
        }

        pos = CSceneManager.MainCamera.WorldToScreenPoint(pos);
        
        float minX = -m_Frame.size.width * 0.25f;
        float maxX = Screen.width + m_Frame.size.width * 0.25f;
        float minY = -m_Frame.size.height * 0.25f;
        float maxY = Screen.height + m_Frame.size.height * 0.25f;
        
        mIsInVisibility = pos.x >= minX && pos.x <= maxX && pos.y >= minY && pos.y <= maxY;
    }
    return mIsInVisibility;
}

#region Unity monobehvior methods
/// <summary>
/// Animation elements run a short pass: component updates, renderer hiding at zero color alpha and
/// sorting layer and order, then the component disables itself once clean. Other elements run
/// UpdateLoop.
/// </summary>
private void Update()
{
    if (m_IsAnimElement)
    {
        if (m_IsDirty)
        {
            UpdateGameObejctComponentsBegin();
            m_IsDirty = false;
            
            Renderer renderer = null;
            if (mIsSprite && mElementType == ElementType.RenderElement)
            {
                renderer = mSpriteRenderer;
            }
            else
            {
                renderer = mActiveRenderer;
            }
            if (m_Color.size.height <= 0.0f && m_IsVisible && null != renderer)
            { 
                renderer.enabled = false;
            }
            if (m_SortingLayerChanged && null != renderer)
            {
                renderer.sortingLayerName = m_SortingLayer;
                m_SortingLayerChanged = false;
            }
            if (m_SortingOrderChanged && null != renderer)
            {
                renderer.sortingOrder = m_SortingOrder;
                m_SortingOrderChanged = false;
            }
            UpdateGameObejctComponentsEnd();
        }
        else
        {
            enabled = false;
        }
    }
    else
    {
        UpdateLoop();
    }
}

/// <summary>
/// One update pass, which does nothing before Start. When Scale is pending the scale and rotation
/// of this object are reset to identity so they can be rebuilt; then renderer state, scale,
/// position and rotation are applied, sorting values are pushed to the renderer, children are
/// sorted on request, and the remaining bits are cleared. A clean element disables itself so Unity
/// stops calling it.
/// </summary>
public void UpdateLoop()
{
    if (mIsStarted == false)
    {
        return;
    }
    Quaternion quaternion = Quaternion.identity;
    if(m_IsDirty)
    {
        if ((mAnyChanges & Changes.Scale) == Changes.Scale)
        {
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localRotation = Quaternion.identity;
            quaternion = Quaternion.identity;
        }
    }
    else
    {
        enabled = false;
    }
    
    UpdateGameObejctComponentsBegin();

    if(m_IsDirty)
    {
        UpdateScale();
        UpdatePosition();
        // With an anchor, a pivot and a parent, the rotation goes on the pivot so the element
        // turns about the anchor; otherwise this object turns about its own centre.
        Quaternion quat = Quaternion.AngleAxis(m_RotationAngle, Vector3.forward);
        quaternion = quaternion * quat;
        
        if ((mAnyChanges & Changes.Scale) == Changes.Scale)
        {
            if (m_IsAnchorSet && mParGONeeded && null != m_ParentElement && m_ParentElement.Tag != 11206 && m_ParentElement.Tag != 11207) //RecipeBook crowns don't use the GO anchor point
            {
                mParGameObject.transform.rotation *= quaternion;
            }
            else
            {
                gameObject.transform.Rotate(0, 0,  m_RotationAngle);
            }       
        }
 
        m_IsDirty = false;
        Renderer renderer = null;
        if (mIsSprite && mElementType == ElementType.RenderElement)
        {
            renderer = mSpriteRenderer;
        }
        else
        {    
            renderer = mActiveRenderer;
        }
        if (m_SortingLayerChanged && null != renderer)
        {
            renderer.sortingLayerName = m_SortingLayer;
            m_SortingLayerChanged = false;
        }
        if (m_SortingOrderChanged && null != renderer)
        {
            renderer.sortingOrder = m_SortingOrder;
            m_SortingOrderChanged = false;
        }
    }
    else
    {
        enabled = false;
    }
    
    // Only the own list is sorted here; a container sorts its list in its own pass.
    if (m_NeedsSorting)
    {
        m_NeedsSorting = false;
        mSubElements.Sort(this.Compare); // Sort when Z order as its main
    }
    
    UpdateGameObejctComponentsEnd(); 

    mShouldCheckVisibility = true;
}

    /// <summary>
    /// Puts m_ScaleValue on one transform: the pivot when it exists and the element has children or
    /// an anchor, the container transform when one exists, otherwise this object, with anchored
    /// text elements scaling this object. The resulting world scale is stored for UpdatePosition.
    /// </summary>
    internal void UpdateScale()
{
    Vector3 localScaleVector = Vector3.one;
    if((mAnyChanges & Changes.Scale) == Changes.Scale)
    { 
        localScaleVector = new Vector3(m_ScaleValue.x, m_ScaleValue.y, 1.0f);
        if (mParGONeeded)
        {
            // The pivot is reset first so scale or rotation left from an earlier pass does not
            // compound.
            mParGameObject.transform.localEulerAngles = Vector3.zero;
            mParGameObject.transform.localScale = Vector3.one;
        }
        if(mSubElements != null && mSubElements.Count > 0)
        {
            if(!mIsConExist && mParGONeeded)
            {
                mParGameObject.transform.localScale = localScaleVector;
            }
            else if(mIsConExist)
            {
                mContainerTransform.localScale = localScaleVector;
            }
            else
            {
                gameObject.transform.localScale = localScaleVector;
            }
        }
        else
        if(!mIsConExist && m_IsAnchorSet && mParGONeeded)
        {
            if (mElementType == ElementType.TextElement)
            {
                gameObject.transform.localScale = localScaleVector;
            }
            else
            {
                mParGameObject.transform.localScale = localScaleVector;
            }
        }
        else if(mIsConExist)
        {
            mContainerTransform.localScale = localScaleVector;
        }
        else
        {
            gameObject.transform.localScale = localScaleVector;
        }
        
        if(mIsConExist)
        {
            Vector3 finalScale = mContainerTransform.lossyScale;
            m_FinalScaleValue = CGeometry.CPointMake(finalScale.x, finalScale.y);
        }
        else
        {
            Vector3 finalScale = gameObject.transform.lossyScale;
            m_FinalScaleValue = CGeometry.CPointMake(finalScale.x, finalScale.y);
        }
    }
}

/// <summary>
/// Calculates the new position, gets renderer, handles visibility
/// </summary>
internal void UpdatePosition()
{
    // Places the pivot at the rotation point and this object at an offset from it, so the frame
    // centre lands in the same spot either way. With a parent and frame 10, 20, 100, 50, no anchor
    // puts the pivot at 110, 70 and the object at -50, -25, while anchor 0, 0 puts the pivot at
    // 10, 20 and the object at 50, 25; both give a centre of 60, 45.
    Renderer renderer = null;
    if (mIsSprite && mElementType == ElementType.RenderElement)
    {
        renderer = mSpriteRenderer;
    }
    else
    {
        renderer = mActiveRenderer;
    }
    
    Boolean isRendererDisabled = false;
    
    // Zero color alpha turns the renderer off and alpha above 0.01 turns it back on; values in
    // between keep its current state.
    if (m_Color.size.height <= 0.0f && m_IsVisible && null != renderer)
    {
        isRendererDisabled = true;
        renderer.enabled = false;
    }
    if (m_Color.size.height > 0.01f && null != renderer && false == renderer.enabled)
    {
        renderer.enabled = true;
    }
    
    Vector3 sizeVector = new Vector3(m_Frame.size.width * 0.5f,
                                     m_Frame.size.height * 0.5f, 0);
    Vector3 tempSizeVector = sizeVector;
    
    if ((null == m_ParentElement) || isRendererDisabled) // According to cocos implementation, scene should start at 0,0.
    {
        sizeVector.x = 0;
        sizeVector.y = 0;
        
    }
    float zValueUpdated = GetUpdatedZvalue();
    
    // Text and progress elements sit one unit further along negative z than their z order alone
    // gives.
    if (mElementType == ElementType.TextElement || mElementType == ElementType.ProgressElement)
    {
        zValueUpdated -= 1.0f;
    }
    Vector3 originalPosition = new Vector3( m_Frame.origin.x, m_Frame.origin.y, zValueUpdated);
    Vector3 relativePosition = originalPosition + sizeVector;
    Vector3 anchorVector = Vector3.zero;
    Vector3 finalPosition = Vector3.zero;

    if (m_IsAnchorSet)
    {
        anchorVector.x = m_AnchorPoint.x;
        anchorVector.y = m_AnchorPoint.y;

        // In container mode the position is scaled by the world scale around the anchor and later
        // becomes a camera position instead of a transform position.
        if(mIsConExist)
        {
            relativePosition -= anchorVector;
            finalPosition = anchorVector - tempSizeVector;
            relativePosition.x = relativePosition.x * m_FinalScaleValue.x;
            relativePosition.y = relativePosition.y * m_FinalScaleValue.y;
            relativePosition += anchorVector;
        }
        else if((mSubElements != null && mSubElements.Count > 0) || m_Container != null)
        {
            // Elements with children or a container add the anchor to both values, so the pivot
            // sits at origin plus half size plus anchor and this object at minus the anchor.
            relativePosition += anchorVector;
            finalPosition += anchorVector;
        }
        else
        {
            relativePosition += (anchorVector - tempSizeVector);
            finalPosition = anchorVector - tempSizeVector;
        }
    }
    else 
    {
        // Without an anchor the offset is the segment-animation pivot when set, otherwise half the
        // frame.
        if(mIsSegAnimPivotSet)
        {
            finalPosition.x = m_SegAnimPivot.x;
            finalPosition.y = m_SegAnimPivot.y;
        }
        else
        {
            finalPosition = tempSizeVector;
        }
        relativePosition += tempSizeVector;
    }
    
    if (mParGONeeded)
    {
        if(mIsConExist)
        {
            // Container elements move the game scene's camera to the negated position instead of
            // moving any transform.
            StarChef.SCTileMapScene scene = StarChef.SCUserInterfaceManager.Instance().GetGameScene();
            scene.SetCameraPos(relativePosition * -1);
        }
        else
        {
            mParGameObject.transform.localPosition = relativePosition;
            gameObject.transform.localPosition = -finalPosition;
        }
    }
    else 
    {
        if(mIsConExist)
        {
            StarChef.SCTileMapScene scene = StarChef.SCUserInterfaceManager.Instance().GetGameScene();
            scene.SetCameraPos(relativePosition * -1);
        }
        else
        {
            relativePosition -= finalPosition;
            gameObject.transform.localPosition = relativePosition;
        }
    }   
}

/// <summary>
/// Pushes a pending sorting layer to the sprite renderer outside the update pass; other modes wait
/// for UpdateLoop.
/// </summary>
public void UpdateSortingLayer()
{
    if ( mIsSprite && mElementType == ElementType.RenderElement && m_SortingLayerChanged && null != this.mSpriteRenderer)
    {
        this.mSpriteRenderer.sortingLayerName = this.m_SortingLayer;
        m_SortingLayerChanged = false;
    }
}
#endregion

#region Animation updates
/// <summary>
/// Freezes the Animator and disables CAnimatorHelper before notifying, so the callback sees the
/// element at its final animation state; without a callback nothing happens.
/// </summary>
public void AnimationDidEnd()
{
    if(m_OnAnimationDidEnd != null)
    {  
        Animator animator = gameObject.GetComponent<Animator>();
        animator.speed = 0;
        CAnimatorHelper helper = gameObject.GetComponent<CAnimatorHelper>();
        helper.enabled = false;
        m_OnAnimationDidEnd(gameObject.GetComponent<CRenderElement>());   
    }
}

    public void AnimatonEndWithNoLoop(UnityEngine.Object inObj)
    {
        Animator animator = gameObject.GetComponent<Animator>();
        animator.enabled = false;
    }

/// <summary>
/// Walks this object's children from last to first and destroys the first whose CAnimatorHelper is
/// not inHelper, then stops; a child without a helper counts as not matching.
/// </summary>
public void RemoveAnimator(CAnimatorHelper inHelper)
{
    int childCount = gameObject.transform.childCount;
    
    CAnimatorHelper animatorHelper = null;
    for(int i=childCount-1; i >=0 ; --i)
    {
        GameObject child = gameObject.transform.GetChild(i).gameObject;
        animatorHelper = child.GetComponent<CAnimatorHelper>();
        if(animatorHelper != inHelper)
        {
            GameObject.DestroyObject(child);
            return;
        }
    }
}

/// <summary>
/// Coroutine that waits for the end of the current frame before releasing, so the element stays
/// alive until that frame has been rendered.
/// </summary>
public static IEnumerator ReleaseObject(CRenderElement inEle)
{
    yield return new WaitForEndOfFrame();
    if(null != inEle)
    {
        inEle.Release();
    }
    yield return null;
}

public void AnimationDidEndWithIntParam(int param)
{
    if(m_OnAnimationDidEndWithIntParam != null)
    {  
        m_OnAnimationDidEndWithIntParam(param);
    }
}


#endregion

}

}
