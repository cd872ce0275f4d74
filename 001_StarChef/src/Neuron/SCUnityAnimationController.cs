/*
 * Serves Unity assets by name to the rest of the game: general prefabs, animator controllers,
 * device-specific schema prefabs, and Spine materials, atlases and objects. It also keeps two
 * pools of pre-built control and render elements. Awake turns the inspector-filled parallel lists
 * into name maps, keeps only the device UI maps that match the running device, and records whether
 * stored element templates exist. Update then clones one render and one control element into
 * hidden pools every 0.075 seconds until they are full, and the GetCloned methods hand out pooled
 * clones before cloning on demand. Most getters return fresh Instantiate copies, while
 * GetSchemaElementFromName returns components of the stored prefabs themselves.
 */
namespace Neuron
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Awake and Update run only while this sits on an active GameObject. The public lists are
    /// filled in the inspector, and each name list must line up by index with its object list.
    /// </summary>
    public class SCUnityAnimationController : MonoBehaviour
    {
        /// <summary>
        /// The same limits appear as the literals 200 and 100 in Awake and Update, so a change here
        /// must be repeated there.
        /// </summary>
        private const int m_MaxControlElementPoolSize = 100;
        private const int m_MaxRenderElementPoolSize = 200;
        /// <summary>
        /// Gates Update's background cloning. Awake sets it true, and the CanCloneNewObjectInUpdate
        /// property lets callers pause it.
        /// </summary>
        private bool m_CanCloneNewObjectInUpdate;
        private Dictionary<string, RuntimeAnimatorController> m_AnimatorControllerNameMap = new Dictionary<string, RuntimeAnimatorController>();
        /// <summary>
        /// Entry i of m_AnimatorControllerNames names entry i of m_AnimatorControllerList; every
        /// List/Names pair below works the same way. Awake copies the pairs into the private map
        /// and then empties the general lists.
        /// </summary>
        public List<RuntimeAnimatorController> m_AnimatorControllerList = new List<RuntimeAnimatorController>();
        public List<string> m_AnimatorControllerNames = new List<string>();
        private List<GameObject> m_ControlElementPool = new List<GameObject>();
        /// <summary>
        /// Time.time after which Update may clone again. It starts at 0, so the first eligible
        /// frame clones at once.
        /// </summary>
        private float m_NextCloneTime;
        private Dictionary<string, GameObject> m_PrefabNameMap = new Dictionary<string, GameObject>();
        public List<GameObject> m_PrefabList = new List<GameObject>();
        public List<string> m_PrefabNames = new List<string>();
        private List<GameObject> m_RenderElementPool = new List<GameObject>();
        /// <summary>
        /// Unlike the general pairs, the iPad lists stay filled after Awake maps them on an iPad.
        /// On other devices they are cleared without being mapped.
        /// </summary>
        public List<GameObject> m_SchemaiPadUIPrefabList = new List<GameObject>();
        private Dictionary<string, GameObject> m_SchemaiPadUIPrefabNameMap = new Dictionary<string, GameObject>();
        public List<string> m_SchemaiPadUIPrefabNames = new List<string>();
        public List<GameObject> m_SchemaiPhone5UIPrefabList = new List<GameObject>();
        private Dictionary<string, GameObject> m_SchemaiPhone5UIPrefabNameMap = new Dictionary<string, GameObject>();
        public List<string> m_SchemaiPhone5UIPrefabNames = new List<string>();
        public List<GameObject> m_SchemaiPhoneUIPrefabList = new List<GameObject>();
        private Dictionary<string, GameObject> m_SchemaiPhoneUIPrefabNameMap = new Dictionary<string, GameObject>();
        public List<string> m_SchemaiPhoneUIPrefabNames = new List<string>();
        public List<GameObject> m_SchemaiPhoneXUIPrefabList = new List<GameObject>();
        private Dictionary<string, GameObject> m_SchemaiPhoneXUIPrefabNameMap = new Dictionary<string, GameObject>();
        public List<string> m_SchemaiPhoneXUIPrefabNames = new List<string>();
        public List<GameObject> m_SchemaPrefabList = new List<GameObject>();
        private Dictionary<string, GameObject> m_SchemaPrefabNameMap = new Dictionary<string, GameObject>();
        public List<string> m_SchemaPrefabNames = new List<string>();
        /// <summary>
        /// Templates cloned into the pools. Each must carry its CControlElement or CRenderElement
        /// on its first child, because the clone code reads GetChild(0).
        /// </summary>
        public GameObject m_StoredControlElement;
        public GameObject m_StoredRenderElement;
        /// <summary>
        /// Cached once in Awake, so assigning a template after Awake does not enable cloning.
        /// </summary>
        private bool mHasStoredControlElement;
        private bool mHasStoredRenderElement;
        /// <summary>
        /// Prefix for Spine lookups: a name "x" becomes "assets/spine_objects/x" for Resources,
        /// with an extension such as ".mat" appended for the asset bundle.
        /// </summary>
        private string s_SpineAnimPath = "assets/spine_objects/";
        /// <summary>
        /// Set by Awake and by Instance. Awake on a second controller overwrites it.
        /// </summary>
        private static SCUnityAnimationController s_GlobalRef = null;

        private void Awake()
        {
            s_GlobalRef = this;
            this.m_PrefabNameMap.Clear();
            this.m_AnimatorControllerNameMap.Clear();
            this.m_SchemaPrefabNameMap.Clear();
            this.m_SchemaiPadUIPrefabNameMap.Clear();
            this.m_SchemaiPhoneUIPrefabNameMap.Clear();
            this.m_SchemaiPhone5UIPrefabNameMap.Clear();
            this.m_SchemaiPhoneXUIPrefabNameMap.Clear();
            // Dictionary.Add throws on a repeated name, and a name list shorter than its object
            // list throws an index error. Each pair must therefore be unique and aligned.
            int index = 0;
            while (index < this.m_PrefabList.Count)
            {
                GameObject item = this.m_PrefabList[index];
                string key = this.m_PrefabNames[index];
                this.m_PrefabNameMap.Add(key, item);
                index++;
            }
            // From here on the maps are the only lookup source for these general prefabs.
            this.m_PrefabList.Clear();
            this.m_PrefabNames.Clear();
            int controllerIndex = 0;
            while (controllerIndex < this.m_AnimatorControllerList.Count)
            {
                RuntimeAnimatorController controller = this.m_AnimatorControllerList[controllerIndex];
                string controllerName = this.m_AnimatorControllerNames[controllerIndex];
                this.m_AnimatorControllerNameMap.Add(controllerName, controller);
                controllerIndex++;
            }
            this.m_AnimatorControllerList.Clear();
            this.m_AnimatorControllerNames.Clear();
            int schemaIndex = 0;
            while (schemaIndex < this.m_SchemaPrefabList.Count)
            {
                GameObject schemaPrefab = this.m_SchemaPrefabList[schemaIndex];
                string schemaName = this.m_SchemaPrefabNames[schemaIndex];
                this.m_SchemaPrefabNameMap.Add(schemaName, schemaPrefab);
                schemaIndex++;
            }
            this.m_SchemaPrefabList.Clear();
            this.m_SchemaPrefabNames.Clear();
            // On an iPad only the iPad map is filled. On any other device the iPad lists are
            // discarded.
            if (StarChef.SCUtilities.IsDeviceIPad())
            {
                int iPadIndex = 0;
                while (iPadIndex < this.m_SchemaiPadUIPrefabList.Count)
                {
                    GameObject iPadPrefab = this.m_SchemaiPadUIPrefabList[iPadIndex];
                    string iPadName = this.m_SchemaiPadUIPrefabNames[iPadIndex];
                    this.m_SchemaiPadUIPrefabNameMap.Add(iPadName, iPadPrefab);
                    iPadIndex++;
                }
            }
            else
            {
                this.m_SchemaiPadUIPrefabList.Clear();
                this.m_SchemaiPadUIPrefabNames.Clear();
            }
            if (!StarChef.SCUtilities.IsDeviceIPad())
            {
                int iPhoneIndex = 0;
                while (iPhoneIndex < this.m_SchemaiPhoneUIPrefabList.Count)
                {
                    GameObject iPhonePrefab = this.m_SchemaiPhoneUIPrefabList[iPhoneIndex];
                    string iPhoneName = this.m_SchemaiPhoneUIPrefabNames[iPhoneIndex];
                    this.m_SchemaiPhoneUIPrefabNameMap.Add(iPhoneName, iPhonePrefab);
                    iPhoneIndex++;
                }
            }
            else
            {
                // On an iPad the iPhone, iPhone5 and iPhoneX lists are emptied here, so the loops
                // below add nothing even if their device checks pass.
                this.m_SchemaiPhoneUIPrefabList.Clear();
                this.m_SchemaiPhoneUIPrefabNames.Clear();
                this.m_SchemaiPhone5UIPrefabList.Clear();
                this.m_SchemaiPhone5UIPrefabNames.Clear();
                this.m_SchemaiPhoneXUIPrefabList.Clear();
                this.m_SchemaiPhoneXUIPrefabNames.Clear();
            }
            // The iPhone5 map serves iPhone5, iPhone6 and iPhone6Plus devices.
            if (StarChef.SCUtilities.IsDeviceIPhone5() || StarChef.SCUtilities.IsDeviceIPhone6() || StarChef.SCUtilities.IsDeviceIPhone6Plus())
            {
                int iPhone5Index = 0;
                while (iPhone5Index < this.m_SchemaiPhone5UIPrefabList.Count)
                {
                    GameObject iPhone5Prefab = this.m_SchemaiPhone5UIPrefabList[iPhone5Index];
                    string iPhone5Name = this.m_SchemaiPhone5UIPrefabNames[iPhone5Index];
                    this.m_SchemaiPhone5UIPrefabNameMap.Add(iPhone5Name, iPhone5Prefab);
                    iPhone5Index++;
                }
            }
            // The iPhoneX map is filled for any wide-screen display, independently of the iPhone5
            // check, so both maps can be populated.
            if (StarChef.SCUtilities.IsWideScreenDisplay())
            {
                int iPhoneXIndex = 0;
                while (iPhoneXIndex < this.m_SchemaiPhoneXUIPrefabList.Count)
                {
                    GameObject iPhoneXPrefab = this.m_SchemaiPhoneXUIPrefabList[iPhoneXIndex];
                    string iPhoneXName = this.m_SchemaiPhoneXUIPrefabNames[iPhoneXIndex];
                    this.m_SchemaiPhoneXUIPrefabNameMap.Add(iPhoneXName, iPhoneXPrefab);
                    iPhoneXIndex++;
                }
            }
            this.mHasStoredRenderElement = this.m_StoredRenderElement != null;
            this.mHasStoredControlElement = this.m_StoredControlElement != null;
            this.m_CanCloneNewObjectInUpdate = true;
            // Capacity is set before the pools fill, so they can reach their limits without
            // reallocating.
            this.m_RenderElementPool.Capacity = 200;
            this.m_RenderElementPool.Clear();
            this.m_ControlElementPool.Capacity = 100;
            this.m_ControlElementPool.Clear();
        }

        /// <summary>
        /// Update clones only while this is true. Setting it false stops pool filling but leaves
        /// existing pooled clones in place.
        /// </summary>
        public bool CanCloneNewObjectInUpdate
        {
            get
            {
                return this.m_CanCloneNewObjectInUpdate;
            }
            set
            {
                this.m_CanCloneNewObjectInUpdate = value;
            }
        }

        /// <summary>
        /// With inGenerateForPool false, it takes the oldest pooled clone, reactivates it and
        /// detaches it to the scene root; if the pool is empty, it clones the template directly.
        /// With inGenerateForPool true, it always clones, parks the clone inactive under this
        /// controller, and still returns its component. Returns null when the pool is empty and no
        /// template exists.
        /// </summary>
        public CControlElement GetClonedControlElement(bool inGenerateForPool = false)
        {
            CControlElement component = null;
            if ((this.m_ControlElementPool.Count > 0) && !inGenerateForPool)
            {
                GameObject item = this.m_ControlElementPool[0];
                item.SetActive(true);
                item.transform.SetParent(null);
                component = item.transform.GetChild(0).GetComponent<CControlElement>();
                // RemoveAt(0) shifts the remaining entries, so pooled clones are handed out in
                // creation order.
                this.m_ControlElementPool.RemoveAt(0);
            }
            else if (this.mHasStoredControlElement)
            {
                GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.m_StoredControlElement);
                component = clone.transform.GetChild(0).GetComponent<CControlElement>();
                if (inGenerateForPool)
                {
                    clone.transform.SetParent(base.gameObject.transform);
                    clone.SetActive(false);
                    this.m_ControlElementPool.Add(clone);
                }
            }
            return component;
        }

        /// <summary>
        /// Returns a new copy on each call, so callers can modify it without touching the stored
        /// controller. An unknown name gives null.
        /// </summary>
        public RuntimeAnimatorController GetAnimationControllerWithName(string inName)
        {
            RuntimeAnimatorController original = null;
            if (this.m_AnimatorControllerNameMap.ContainsKey(inName))
            {
                original = this.m_AnimatorControllerNameMap[inName];
                original = UnityEngine.Object.Instantiate<RuntimeAnimatorController>(original);
            }
            return original;
        }

        /// <summary>
        /// Like the controller lookup: a fresh Instantiate copy per call, or null for an unknown
        /// name.
        /// </summary>
        public GameObject GetAnimationObjectWithName(string inAnimName)
        {
            GameObject original = null;
            if (this.m_PrefabNameMap.ContainsKey(inAnimName))
            {
                original = this.m_PrefabNameMap[inAnimName];
                original = UnityEngine.Object.Instantiate<GameObject>(original);
            }
            return original;
        }

        /// <summary>
        /// Tries the asset bundle with a ".mat" extension first, then Resources with the bare path,
        /// because Resources.Load takes paths without extensions. Returns null if both miss.
        /// </summary>
        public Material GetMaterialForName(string inMtlName)
        {
            string assetPath = this.s_SpineAnimPath + inMtlName;
            Material material = null;
            material = CAssetBundleManager.Instance.LoadPrefabFromAssetBundle(assetPath + ".mat", typeof(Material)) as Material;
            if (material == null)
            {
                material = Resources.Load(assetPath, typeof(Material)) as Material;
            }
            return material;
        }

        /// <summary>
        /// Same pool and clone logic as GetClonedControlElement, applied to render elements and
        /// their template.
        /// </summary>
        public CRenderElement GetClonedRenderElement(bool inGenerateForPool = false)
        {
            CRenderElement component = null;
            if ((this.m_RenderElementPool.Count > 0) && !inGenerateForPool)
            {
                GameObject item = this.m_RenderElementPool[0];
                item.SetActive(true);
                item.transform.SetParent(null);
                component = item.transform.GetChild(0).GetComponent<CRenderElement>();
                this.m_RenderElementPool.RemoveAt(0);
            }
            else if (this.mHasStoredRenderElement)
            {
                GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.m_StoredRenderElement);
                component = clone.transform.GetChild(0).GetComponent<CRenderElement>();
                // Pool-generated clones also pass through here, so an element later taken from the
                // pool carries the flags set when it was created.
                component.mAnyChanges = ((((((Changes.Frame | Changes.Color) | Changes.Alpha) | Changes.Visibility) | Changes.Scale) | Changes.Skew) | Changes.Graphics) | Changes.Shader | Changes.ZOrder;
                if (inGenerateForPool)
                {
                    clone.transform.SetParent(base.gameObject.transform);
                    clone.SetActive(false);
                    this.m_RenderElementPool.Add(clone);
                }
            }
            return component;
        }

        /// <summary>
        /// For names containing "main_ui/", it checks the device UI maps in the order iPhoneX,
        /// iPhone5, iPhone, iPad, each guarded by the current schema type, and then falls back to
        /// Resources. Any other name is looked up only in the general schema map. Each hit returns
        /// a new instance; no hit gives null.
        /// </summary>
        public GameObject GetSchemaGameObjectFromName(string inSchemaName)
        {
            GameObject original = null;
            if (inSchemaName.IndexOf("main_ui/") >= 0)
            {
                bool foundInMap = false;
                // The iPhoneX map is consulted only when the schema type is eSCSchemaTypeIPhon5.
                if ((StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5) && this.m_SchemaiPhoneXUIPrefabNameMap.ContainsKey(inSchemaName))
                {
                    original = this.m_SchemaiPhoneXUIPrefabNameMap[inSchemaName];
                    original = UnityEngine.Object.Instantiate<GameObject>(original);
                    foundInMap = true;
                }
                if (!foundInMap && ((StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5) || (StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5)))
                {
                    if (this.m_SchemaiPhone5UIPrefabNameMap.ContainsKey(inSchemaName))
                    {
                        original = this.m_SchemaiPhone5UIPrefabNameMap[inSchemaName];
                        original = UnityEngine.Object.Instantiate<GameObject>(original);
                        foundInMap = true;
                    }
                }
                if (!foundInMap && (((StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhone) || (StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5)) || (StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5)))
                {
                    if (this.m_SchemaiPhoneUIPrefabNameMap.ContainsKey(inSchemaName))
                    {
                        original = this.m_SchemaiPhoneUIPrefabNameMap[inSchemaName];
                        original = UnityEngine.Object.Instantiate<GameObject>(original);
                        foundInMap = true;
                    }
                }
                // The iPad map is checked regardless of schema type. On non-iPad devices Awake
                // left it empty, so this only hits on an iPad.
                if (!foundInMap && this.m_SchemaiPadUIPrefabNameMap.ContainsKey(inSchemaName))
                {
                    original = this.m_SchemaiPadUIPrefabNameMap[inSchemaName];
                    original = UnityEngine.Object.Instantiate<GameObject>(original);
                    foundInMap = true;
                }
                // The Resources fallback runs when no map held the name or the instantiated result
                // is null.
                if (!foundInMap || (foundInMap && (original == null)))
                {
                    string schemaPath = CSceneManager.Instance().GetEffectiveSchemaPath(inSchemaName);
                    // Resources.Load needs a path relative to a Resources folder, so everything up
                    // to and including the last "/Resources/" (11 characters) is cut. For example,
                    // "Assets/Resources/ui/panel" becomes "ui/panel". A path without that folder
                    // is used as is.
                    int resourcesIndex = schemaPath.LastIndexOf("/Resources/");
                    if (resourcesIndex >= 0)
                    {
                        schemaPath = schemaPath.Substring(resourcesIndex + 11);
                    }
                    GameObject prefab = Resources.Load(schemaPath, typeof(GameObject)) as GameObject;
                    if (prefab != null)
                    {
                        original = UnityEngine.Object.Instantiate<GameObject>(prefab);
                    }
                }
            }
            else if (this.m_SchemaPrefabNameMap.ContainsKey(inSchemaName))
            {
                original = this.m_SchemaPrefabNameMap[inSchemaName];
                original = UnityEngine.Object.Instantiate<GameObject>(original);
            }
            return original;
        }

        /// <summary>
        /// Uses the same search order as GetSchemaGameObjectFromName but instantiates nothing. It
        /// returns the CRenderElement of the stored or loaded prefab itself, taken from the prefab
        /// root or else its first child, so changes to it touch that prefab asset. Returns null if
        /// no source has the name.
        /// </summary>
        public CRenderElement GetSchemaElementFromName(string inSchemaName)
        {
            CRenderElement component = null;
            if (inSchemaName.IndexOf("main_ui/") >= 0)
            {
                bool foundInMap = false;
                if ((StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5) && this.m_SchemaiPhoneXUIPrefabNameMap.ContainsKey(inSchemaName))
                {
                    GameObject iPhoneXPrefab = this.m_SchemaiPhoneXUIPrefabNameMap[inSchemaName];
                    component = iPhoneXPrefab.GetComponent<CRenderElement>();
                    if (component == null)
                    {
                        component = iPhoneXPrefab.transform.GetChild(0).GetComponent<CRenderElement>();
                    }
                    foundInMap = true;
                }
                if (!foundInMap && ((StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5) || (StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5)))
                {
                    if (this.m_SchemaiPhone5UIPrefabNameMap.ContainsKey(inSchemaName))
                    {
                        GameObject iPhone5Prefab = this.m_SchemaiPhone5UIPrefabNameMap[inSchemaName];
                        component = iPhone5Prefab.GetComponent<CRenderElement>();
                        if (component == null)
                        {
                            component = iPhone5Prefab.transform.GetChild(0).GetComponent<CRenderElement>();
                        }
                        foundInMap = true;
                    }
                }
                if (!foundInMap && (((StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhone) || (StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5)) || (StarChef.SCSchemaManager.GetSchemaType() == StarChef.SCSchemaType.eSCSchemaTypeIPhon5)))
                {
                    if (this.m_SchemaiPhoneUIPrefabNameMap.ContainsKey(inSchemaName))
                    {
                        GameObject iPhonePrefab = this.m_SchemaiPhoneUIPrefabNameMap[inSchemaName];
                        component = iPhonePrefab.GetComponent<CRenderElement>();
                        if (component == null)
                        {
                            component = iPhonePrefab.transform.GetChild(0).GetComponent<CRenderElement>();
                        }
                        foundInMap = true;
                    }
                }
                // A hit in the iPad map does not set foundInMap, so the Resources path below still runs
                // and replaces the component whenever that load succeeds.
                if (!foundInMap && this.m_SchemaiPadUIPrefabNameMap.ContainsKey(inSchemaName))
                {
                    GameObject iPadPrefab = this.m_SchemaiPadUIPrefabNameMap[inSchemaName];
                    component = iPadPrefab.GetComponent<CRenderElement>();
                    if (component == null)
                    {
                        component = iPadPrefab.transform.GetChild(0).GetComponent<CRenderElement>();
                    }
                }
                if (!foundInMap)
                {
                    string schemaPath = CSceneManager.Instance().GetEffectiveSchemaPath(inSchemaName);
                    int resourcesIndex = schemaPath.LastIndexOf("/Resources/");
                    if (resourcesIndex >= 0)
                    {
                        schemaPath = schemaPath.Substring(resourcesIndex + 11);
                    }
                    GameObject prefab = Resources.Load(schemaPath, typeof(GameObject)) as GameObject;
                    if (prefab != null)
                    {
                        component = prefab.GetComponent<CRenderElement>();
                        if (component == null)
                        {
                            component = prefab.transform.GetChild(0).GetComponent<CRenderElement>();
                        }
                    }
                }
            }
            else if (this.m_SchemaPrefabNameMap.ContainsKey(inSchemaName))
            {
                GameObject schemaPrefab = this.m_SchemaPrefabNameMap[inSchemaName];
                component = schemaPrefab.GetComponent<CRenderElement>();
                if (component == null)
                {
                    component = schemaPrefab.transform.GetChild(0).GetComponent<CRenderElement>();
                }
            }
            return component;
        }

        /// <summary>
        /// The bundle lookup uses the ".asset" extension with type Object. The Resources fallback
        /// loads the extension-less path with no type filter.
        /// </summary>
        public UnityEngine.Object GetSpineAtlasForName(string inAtlasName)
        {
            string assetPath = this.s_SpineAnimPath + inAtlasName;
            UnityEngine.Object unityObject = null;
            unityObject = CAssetBundleManager.Instance.LoadPrefabFromAssetBundle(assetPath + ".asset", typeof(UnityEngine.Object));
            if (unityObject == null)
            {
                unityObject = Resources.Load(assetPath);
            }
            return unityObject;
        }

        /// <summary>
        /// Loads the prefab from the bundle (".prefab") or else from Resources, and returns a new
        /// instance. With isForUI true, nothing is loaded and null is returned.
        /// </summary>
        public GameObject GetSpineObjectForName(string inSchemaName, bool isForUI = false)
        {
            GameObject original = null;
            if (!isForUI)
            {
                string assetPath = this.s_SpineAnimPath + inSchemaName;
                GameObject prefab = null;
                prefab = CAssetBundleManager.Instance.LoadPrefabFromAssetBundle(assetPath + ".prefab", typeof(GameObject)) as GameObject;
                if (prefab == null)
                {
                    prefab = Resources.Load(assetPath, typeof(GameObject)) as GameObject;
                }
                if (prefab != null)
                {
                    original = UnityEngine.Object.Instantiate<GameObject>(prefab);
                }
            }
            return original;
        }

        /// <summary>
        /// Lazily finds or creates the shared controller. A new "AnimationHolder" is parented under
        /// the interface utility parent, and AddComponent runs Awake immediately on an active
        /// object, which also sets s_GlobalRef. Its public lists start empty, so its name maps
        /// start empty. If an "AnimationHolder" already exists, its component is used instead.
        /// </summary>
        public static SCUnityAnimationController Instance()
        {
            if (s_GlobalRef == null)
            {
                GameObject interfaceUtilityParent = InterfaceUtility.GetInterfaceUtilityParent();
                GameObject holder = GameObject.Find("AnimationHolder");
                if (holder == null)
                {
                    holder = new GameObject("AnimationHolder");
                    holder.transform.SetParent(interfaceUtilityParent.transform);
                    s_GlobalRef = holder.AddComponent<SCUnityAnimationController>();
                }
                else
                {
                    s_GlobalRef = holder.GetComponent<SCUnityAnimationController>();
                }
            }
            return s_GlobalRef;
        }

        /// <summary>
        /// Each eligible frame adds at most one render and one control element, then waits 0.075 s.
        /// Filling 200 render elements from empty therefore takes at least 200 × 0.075 = 15
        /// seconds.
        /// </summary>
        private void Update()
        {
            if (this.m_CanCloneNewObjectInUpdate && (Time.time > this.m_NextCloneTime))
            {
                if (this.m_RenderElementPool.Count < 200)
                {
                    this.GetClonedRenderElement(true);
                }
                if (this.m_ControlElementPool.Count < 100)
                {
                    this.GetClonedControlElement(true);
                }
                this.m_NextCloneTime = Time.time + 0.075f;
            }
        }

        /// <summary>
        /// Removes the name only from the lookup maps; instances already handed out are untouched.
        /// Later lookups of the name return null, and a name present in both maps is removed from
        /// both.
        /// </summary>
        public void UnloadAnimationWithName(string inAnimName)
        {
            if (this.m_PrefabNameMap.ContainsKey(inAnimName))
            {
                this.m_PrefabNameMap.Remove(inAnimName);
            }
            if (this.m_AnimatorControllerNameMap.ContainsKey(inAnimName))
            {
                this.m_AnimatorControllerNameMap.Remove(inAnimName);
            }
        }
    }
}
