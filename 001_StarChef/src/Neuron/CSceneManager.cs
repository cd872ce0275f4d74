/*
 * Keeps the stack of open UI scenes and turns class names into scene or element instances by
 * reflection. A name is resolved by adding the prefix "Neuron." or a registered namespace. Every
 * lookup result is stored in mClassTypeMap, including a null for a name that does not exist, so
 * reflection runs once per full name. NavigateToScreen resolves and builds a scene through
 * CreateScene, pushes it with AddSceneToSceneChain, and then fires its forward transition hooks. A
 * modal scene pushed over a non-modal one gets that scene as its parent, and the last scene pushed
 * is the current one.
 */
namespace Neuron
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using UnityEngine;
	using StarChef;
	
	public class CSceneManager
	{
		/// <summary>
		/// Created lazily on the first Instance call.
		/// </summary>
		private static CSceneManager _instance = null;
		/// <summary>
		/// Set by OnDestroy; from then on Instance returns null, so callers running during shutdown
		/// have to check for null.
		/// </summary>
		private static bool applicationIsQuitting = false;
		
		/// <summary>
		/// Cached Camera.main; it is looked up again whenever Unity reports it as null, as it does
		/// after the camera object is destroyed.
		/// </summary>
		private static Camera _renderingCamera;
		
		private List<string> mSchemaPaths;
		/// <summary>
		/// Scenes in push order, only ever appended; the last entry is the current scene.
		/// </summary>
		private ArrayList mSceneChain;
		/// <summary>
		/// Namespaces are searched in registration order, and the first one that yields a type
		/// wins.
		/// </summary>
		private List<String> mNameSpaceList;
		/// <summary>
		/// Maps a full class name to its Type, with null stored for names Type.GetType could not
		/// find, so a failed lookup is not retried.
		/// </summary>
		private Dictionary<string, Type> mClassTypeMap;
		private CRect mVisibleRect;
		
		public CSceneManager()
		{
			mSchemaPaths = new List<string>();
			mSceneChain = new ArrayList();        
			mNameSpaceList = new List<String>();
			mClassTypeMap = new Dictionary<string, Type>();
			// The bundled Schemas folder is the first place GetEffectiveSchemaPath searches, and
			// the only one until SetSchemaPaths replaces the list.
			mSchemaPaths.Add(CPathUtilities.GetPathForBundleResource("Schemas"));
		}
		
		public static CSceneManager Instance()
		{
			if (applicationIsQuitting)
			{
				return null;
			}
			if (_instance == null)
			{
				_instance = new CSceneManager();
			}
			return _instance;
		}
		
		public static void DeleteInstance()
		{
			
		}
		
		public static Camera MainCamera
		{
			get
			{
				if (_renderingCamera == null)
				{
					_renderingCamera = Camera.main;
				}
				return _renderingCamera;
			}
		}
		
		public CRect GetVisibleRect()
		{
			return mVisibleRect;
		}
		
		public void SetVisibleRect(CRect inRect)
		{
			mVisibleRect = inRect;
		}
		
		public void OnDestroy()
		{
			applicationIsQuitting = true;
		}
		
		/// <summary>
		/// Navigates to screen.
		/// </summary>
		/// <param name="whichScene">Which scene.</param>
		public void NavigateToScreen(String whichScene){
			// The name is both the class to instantiate and the schema its UI is built from; see
			// CreateScene.
			CRenderScene newScene = CreateScene(whichScene);
			AddSceneToSceneChain(newScene);
			
			if ( newScene != null )
			{
				// Both hooks are called back to back with no frame in between, so the forward
				// transition completes at once.
				newScene.ScreenForwardTransitionWillBegin();
				newScene.ScreenForwardTransitionDidEnd();
			}
		}
		
		/// <summary>
		/// Navigates to screen.
		/// </summary>
		/// <param name="inScene">In scene.</param>
		public void NavigateToScreen(CRenderScene inScene){
			// Takes an already built scene, so type lookup and schema loading are skipped.
			AddSceneToSceneChain(inScene);
			
			if ( inScene != null )
			{
				inScene.ScreenForwardTransitionWillBegin();
				inScene.ScreenForwardTransitionDidEnd();
			}
		}
		
		/// <summary>
		/// Roots the scene.
		/// </summary>
		/// <returns>The scene.</returns>
		public CRenderScene RootScene(){
			// The walk starts at the current scene's parent, so a current scene with no parent
			// gives null rather than itself. With chain [A, M], where modal M has parent A, the
			// result is A.
			CRenderScene rootScene = CurrentScene().GetParentScene();
			
			while (rootScene != null && rootScene.GetParentScene() != null)
			{
				rootScene = rootScene.GetParentScene();
			}
			
			return rootScene;
		}
		
		/// <summary>
		/// Registers the name space.
		/// </summary>
		/// <param name="inNameSpace">In name space.</param>
		public void RegisterNameSpace(String inNameSpace){
			// Each namespace is kept once, so registering it again does not change its search
			// position.
			if (mNameSpaceList.IndexOf(inNameSpace) == -1)
			{
				mNameSpaceList.Add(inNameSpace);
			}
		}
		
		/// <summary>
		/// Gets the scene object from string.
		/// </summary>
		/// <returns>The scene object from string.</returns>
		/// <param name="whichScene">Which scene.</param>
		public object GetSceneObjectFromString(String whichScene){
			object sceneObject = null;
			
			// An empty name skips the namespace search and goes straight to the base-scene
			// fallback below.
			if (whichScene.Length > 0)
			{
				for (int i = 0; i < mNameSpaceList.Count; i++)
				{
					string nameSpace = mNameSpaceList[i];
					// With namespaces ["StarChef"] and name "Menu", this tries "StarChef.Menu".
					string className = nameSpace + "." + whichScene;
					
					Type classType = null;
					if (mClassTypeMap.ContainsKey(className))
					{
						classType = mClassTypeMap[className];
					}
					else
					{
						// Without an assembly name, Type.GetType searches only the calling
						// assembly and the core library.
						classType = Type.GetType(className);
						mClassTypeMap.Add(className, classType);
					}
					
					if (classType != null)
					{
						sceneObject = Activator.CreateInstance(classType);
						break;
					}
				}
			}
			
			// When no namespace yields a type, a plain CRenderScene is created instead, so a
			// non-null result does not prove the named class exists.
			if (sceneObject == null)
			{
				Type classType = null;
				string className = "Neuron.CRenderScene";
				if (mClassTypeMap.ContainsKey(className))
				{
					classType = mClassTypeMap[className];
				}
				else
				{
					classType = Type.GetType(className);
					mClassTypeMap.Add(className, classType);
				}
				
				if (classType != null)
				{
					sceneObject = Activator.CreateInstance(classType);
				}
			}
			
			return sceneObject;
		}
		
		/// <summary>
		/// Gets the object for class name.
		/// </summary>
		/// <returns>The object for class name.</returns>
		/// <param name="inClassName">In class name.</param>
		public object GetObjectForClassName(String inClassName)
		{
			// Requests for CUITextField are served by CTextImageElement; GetTypeForClassName
			// applies the same substitution.
			if (inClassName.Equals("CUITextField"))
			{
				inClassName = "CTextImageElement";
			}
			
			object classInstance = null;
			if (inClassName.Length > 0){						
				if (classInstance == null)
				{
					Type classType = null;
					// The fixed Neuron namespace is tried before any registered one, so a Neuron
					// class hides a same-named class elsewhere. Example: with ["StarChef"]
					// registered, "Foo" tries "Neuron.Foo" and then "StarChef.Foo".
					string className = "Neuron." + inClassName;
					if (mClassTypeMap.ContainsKey(className))
					{
						classType = mClassTypeMap[className];
					}
					else
					{
						classType = Type.GetType(className);
						mClassTypeMap.Add(className, classType);
					}
					
					if (classType != null)
					{
						classInstance = Activator.CreateInstance(classType);
					}
				}
				
				if (classInstance == null)
				{
					for (int i = 0; i < mNameSpaceList.Count; i++)
					{
						string nameSpace = mNameSpaceList[i];
						String className = nameSpace + "." + inClassName;
						
						Type classType = null;
						if (mClassTypeMap.ContainsKey(className))
						{
							classType = mClassTypeMap[className];
						}
						else
						{
							classType = Type.GetType(className);
							mClassTypeMap.Add(className, classType);
						}
						
						if (classType != null)
						{
							classInstance = Activator.CreateInstance(classType);
							break;
						}
					}
				}
			}
			
			// Returns null for an empty name or when no namespace holds the class; unlike
			// GetSceneObjectFromString, there is no fallback.
			return classInstance;
		}
		
		/// <summary>
		/// Gets the type for class named.
		/// </summary>
		/// <returns>The type for class named.</returns>
		/// <param name="inClassName">In class name.</param>
		public Type GetTypeForClassName(String inClassName)
		{
			if (inClassName.Equals("CUITextField"))
			{
				inClassName = "CTextImageElement";
			}
			
			Type classType = null;
			if (inClassName.Length > 0)
			{
				// Uses the same lookup order as GetObjectForClassName but returns the type without
				// instantiating it.
				string className = "Neuron." + inClassName;
				if (mClassTypeMap.ContainsKey(className))
				{
					classType = mClassTypeMap[className];
				}
				else
				{
					classType = Type.GetType(className);
					mClassTypeMap.Add(className, classType);
				}
				
				if (classType == null)
				{
					for (int i = 0; i < mNameSpaceList.Count; i++)
					{
						string nameSpace = mNameSpaceList[i];
						className = nameSpace + "." + inClassName;
						
						if (mClassTypeMap.ContainsKey(className))
						{
							classType = mClassTypeMap[className];
						}
						else
						{
							classType = Type.GetType(className);
							mClassTypeMap.Add(className, classType);
						}
						
						if (classType != null)
						{
							break;
						}
					}
				}
			}
			
			return classType;
		}
		
		/// <summary>
		/// Creates the scene.
		/// </summary>
		/// <returns>The scene.</returns>
		/// <param name="whichScene">Which scene.</param>
		public CRenderScene CreateScene(String whichScene){
			// Resolved with the Neuron-first order of GetTypeForClassName, not the
			// registered-namespace order of GetSceneObjectFromString.
			Type sceneType = GetTypeForClassName(whichScene);
			
			GameObject go = new GameObject();
			Component sceneComponent = go.AddComponent(sceneType);
			
			CRenderScene returnComponent = null;
			if (sceneComponent != null)
			{
				// The component is fetched back as CRenderScene, so the resolved type is expected
				// to derive from it.
				returnComponent = sceneComponent.gameObject.GetComponent<CRenderScene>();
				// The class name doubles as the schema name.
				returnComponent.BuildUIFromSchema(whichScene);
			}
			
			return returnComponent;
		}
		
		/// <summary>
		/// Adds the scene to scene chain.
		/// </summary>
		/// <param name="inScene">In scene.</param>
		public void AddSceneToSceneChain(CRenderScene inScene){
			CRenderScene currentScene = CurrentScene();
			if (inScene != null)
			{
				// Only a modal scene pushed over a non-modal current scene gets a parent. Example:
				// with chain [A] where A is non-modal, pushing modal M sets M's parent to A.
				// Pushing modal N on top of M leaves N without a parent, as does any non-modal
				// push.
				if (inScene.GetIsModalScene() && null != currentScene && false == currentScene.GetIsModalScene())
				{
					inScene.SetParentScene(currentScene);
				}else{
					inScene.SetParentScene(null);
				}
				// A null scene is ignored, and the current scene stays the same.
				mSceneChain.Add(inScene);
			}
		}
		
		/// <summary>
		/// Scenes the named.
		/// </summary>
		/// <returns>The named.</returns>
		/// <param name="inName">In name.</param>
		public CRenderScene SceneNamed(String inName){
			CRenderScene returnScene = null;
			// Searches from the oldest scene, so the earliest of several same-named scenes is
			// returned; the result is null when none matches.
			foreach (CRenderScene scene in mSceneChain)
			{
				// CompareTo is a culture-sensitive comparison, used here only to test for
				// equality.
				if (scene.renderElement.gameObject.name.CompareTo(inName) == 0)
				{
					returnScene = scene;
					break;
				}
			}
			return returnScene;
		}
		
		/// <summary>
		/// Currents the scene.
		/// </summary>
		/// <returns>The scene.</returns>
		public CRenderScene CurrentScene(){
			CRenderScene currScene = null;
			if (mSceneChain.Count > 0)
			{
				currScene = (CRenderScene)mSceneChain[mSceneChain.Count - 1];
			}
			return currScene;
		}
		
		/// <summary>
		/// Gets the effective schema path.
		/// </summary>
		/// <returns>The effective schema path.</returns>
		/// <param name="inSchemaPath">In schema path.</param>
		public String GetEffectiveSchemaPath(String inSchemaPath){
			// This fallback is returned when no schema folder holds the file, even if nothing
			// exists at it.
			string effectiveSchemaPath = "assets/schemas_u/" + inSchemaPath;
			
			for (int i = 0; i < mSchemaPaths.Count; i++)
			{
				// Folders are tried in list order, and the first existing file wins.
				string sourceFilePath = CPathUtilities.GetEffectivePathForPath( mSchemaPaths[i] + "/" + inSchemaPath, false);
				
				if( sourceFilePath.Length > 0 && CPathUtilities.IsResourceExistsAtPath( sourceFilePath) )
				{
					effectiveSchemaPath = sourceFilePath;
					break;
				}
			}
			return effectiveSchemaPath;
		}
		
		/// <summary>
		/// Gets the schema paths.
		/// </summary>
		/// <returns>The schema paths.</returns>
		private List<String> GetSchemaPaths(){
			return mSchemaPaths;
		}
		
		/// <summary>
		/// Sets the schema paths.
		/// </summary>
		/// <param name="inPath">In path.</param>
		public void SetSchemaPaths(List<String> inPath){
			// The list is stored as given and replaces the default bundled Schemas folder, so a
			// caller that still needs that folder must include it.
			mSchemaPaths = inPath;
		}
	}
}
