/*
 * Loads and caches UI scene schemas, segmented schemas and animations, and builds them into
 * render-element trees, Unity Animator prefabs and Spine skeletons for the game's screens. A
 * single shared instance holds text and byte caches keyed by file name plus extension. It also
 * holds a cache of master CSegmentedAnimation objects, and GetSegmentedAnimation hands out clones
 * of them. SetSchemaType gives CSceneManager the directories it searches for scene schemas.
 * Loaders detach or replace what an element already shows and attach a new container or pivot
 * object under it, then restore the frame, alpha, color or z order the caller wanted kept, steered
 * by SCAnimLoadParam bit flags.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Neuron;



namespace StarChef
{
	/// <summary>
	/// Only one instance exists, created eagerly by the static field initializer and reached
	/// through Instance, so the caches below are shared by every screen that loads schemas.
	/// </summary>
	public class SCSchemaManager
	{
		/// <summary>
		/// Sub-types of the special objects that the special object dialog shows.
		/// </summary>
		public enum SC_SUB_TYPE
		{
			/// <summary>
			/// Each member reuses the numeric value of an SCSpecialSubTypes member, so a value cast
			/// from one enum to the other keeps its number.
			/// </summary>
			TUTOR_CABINET = (int)SCSpecialSubTypes.eSCSpecialTypeWineCounter,
			BAND_PRACTICE_STAGE = (int)SCSpecialSubTypes.eSCSpecialTypeStage,
			PARKING_STAGE = (int)SCSpecialSubTypes.eSCSpecialTypeParkingLot
		}

		/// <summary>
		/// Button tags of the special object dialog, as the tutorial handler knows them.
		/// </summary>
		public enum SC_BUTTON_TYPE
		{
			/// <summary>
			/// The members take their values from two tag enums, SCAddSupplySceneTags and
			/// SCDecoXPEarnSceneTags, so they carry the same tag numbers those scenes use for their
			/// buttons.
			/// </summary>
			ADD_SUPPLY = (int)SCAddSupplySceneTags.eSCAddSupplySceneAddSupplyBtn,
			CLOSE = (int)SCDecoXPEarnSceneTags.eSCDecoXPEarnSceneCloseBtn,
			COLLECT = (int)SCDecoXPEarnSceneTags.eSCDecoXPEarnSceneCollectBtn
		}

		/// <summary>
		/// The _instance.
		/// </summary>
		private static readonly SCSchemaManager instance = new SCSchemaManager();
		
		/// <summary>
		/// The cache of sceneSchemas. key = schemaName, value = schemaJson
		/// </summary>
		public Dictionary<string, string> mCachedSceneSchemas;
		/// <summary>
		/// The cache of segSchemas. key = schemaName, value = schemaJson
		/// </summary>
		public Dictionary<string, string> mCachedSegSchemas;
		/// <summary>
		/// The cache of segAnimSchemas. key = schemaName, value = schemaJson
		/// </summary>
		public Dictionary<string, string> mCachedSegAnimSchemas;
		/// <summary>
		/// The cached animations.
		/// </summary>
		public Dictionary<string, CSegmentedAnimation> mCachedAnims;
		/// <summary>
		/// The cached schema dictionaries.
		/// </summary>
		public Dictionary<string, byte[]> mCachedSchemaDictionaries;

		/// <summary>
		/// The animations schema path (loose or .bundle).
		/// </summary>
		public static string mAnimationsPath;
		/// <summary>
		/// Static like the animation path and shared by the whole process, not by the instance;
		/// SetSchemaType writes it and GetSchemaType reads it back.
		/// </summary>
		public static SCSchemaType mSchemaType;
		/// <summary>
		/// True only while GetSegmentedAnimation runs; CleanUpCaches checks it and keeps the
		/// animation cache intact during that window, so a master being cloned is not released
		/// underneath the clone.
		/// </summary>
		public bool mIsCloningAnim = false;

		/// <summary>
		/// The constructor leaves this null; GetBaseTileMap fills it on first use and keeps it
		/// afterwards.
		/// </summary>
		public CTileMap mBaseTileMap;

		/// <summary>
		/// Prevents a default instance of the <see cref="SCSchemaManager"/> class from being created.
		/// </summary>
		private SCSchemaManager() 
		{
			mCachedAnims = new Dictionary<string, CSegmentedAnimation>();
			mIsCloningAnim = false;
			mCachedSceneSchemas = new Dictionary<string, string>();
			mCachedSegSchemas = new Dictionary<string, string>();
			mCachedSegAnimSchemas = new Dictionary<string, string>();
			mCachedSchemaDictionaries = new Dictionary<string, byte[]>();

			mBaseTileMap = null;
		}
		
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static SCSchemaManager Instance{
			get {
				return instance;
			}

		}
		
		/// <summary>
		/// Sets the animation schema path where the animation .sanim exist (loose or .bundle).
		/// </summary>
		/// <param name="inPath">In path.</param>
		public static void SetAnimationSchemaPath(string inPath)
		{
			mAnimationsPath = inPath;
		}

		public static string GetAnimationSchemaPath()
		{
			return mAnimationsPath;
		}

		/// <summary>
		/// Builds the ordered search list, most specific directory first, and hands it to
		/// CSceneManager. For eSCSchemaTypeIPhon5 all three paths below are added in order, for
		/// eSCSchemaTypeIPad only the last one, and for any other type the second and the last. The
		/// shared assets/schemas_u directory is therefore always the final fallback.
		/// </summary>
		public static void SetSchemaType(SCSchemaType inType)
		{
			mSchemaType = inType;
			List<string> paths = new List<string>();

			if(mSchemaType == SCSchemaType.eSCSchemaTypeIPhon5)
			{
				paths.Add("assets/iphone5_u/schemas");
			}

			if(mSchemaType != SCSchemaType.eSCSchemaTypeIPad)
			{
				paths.Add("assets/iphone_u/schemas");
			}

            paths.Add( "assets/schemas_u" );

			CSceneManager.Instance().SetSchemaPaths(paths);

		}

		public static SCSchemaType GetSchemaType()
		{
			return mSchemaType;
		}

		/// <summary>
		/// Empties the three text caches; the byte cache mCachedSchemaDictionaries is not touched.
		/// Cached animations are released and dropped only when no clone is in progress; while
		/// mIsCloningAnim is set the whole animation cache is kept until a later call.
		/// </summary>
		public void CleanUpCaches()
		{
			mCachedSceneSchemas.Clear();
			mCachedSegSchemas.Clear();
			mCachedSegAnimSchemas.Clear();
			if (!mIsCloningAnim)
			{
				// Release is called on each stored master before Clear, because Clear alone only
				// drops the references; null entries are skipped.
				foreach (KeyValuePair<string, CSegmentedAnimation> cached in mCachedAnims)
				{
					if (cached.Value != null)
					{
						cached.Value.Release();
					}
				}
				mCachedAnims.Clear();
			}
		}


		/// <summary>
		/// Walks the element tree depth first. An element with any graphic name containing dummy_bg
		/// has all its graphics cleared, and the walk then goes on into its sub elements whether or
		/// not anything was cleared.
		/// </summary>
		public void ClearUnknownGraphics(CRenderElement inElement)
		{
			List<string> graphics = inElement.GetGraphics();
			foreach (string graphic in graphics)
			{
				string gfx = graphic;
				if (gfx.IndexOf("dummy_bg") != -1 && gfx.IndexOf("dummy_bg") != -1)
				{
					inElement.ClearGraphics();
				}
			}

			List<CRenderElement> sub_elements = inElement.GetSubElements();
			for (int i = 0; i < sub_elements.Count; i++)
			{
				CRenderElement sub_element = sub_elements[i];
				ClearUnknownGraphics(sub_element);
			}

		}

		/// <summary>
		/// Returns a non-empty cached text when one exists. Otherwise it asks CSceneManager to
		/// resolve the name against the search paths from SetSchemaType and reads that file. A name
		/// that resolves to an empty path yields string.Empty.
		/// </summary>
		public string GetContentForSceneSchema(string inName)
		{
			string schemaContent = string.Empty;
			string sceneSchemaName = inName;

			if (mCachedSceneSchemas.ContainsKey(sceneSchemaName))
			{
				schemaContent = mCachedSceneSchemas[sceneSchemaName];
			}

			if (schemaContent.Length == 0)
			{
				string effectivePath = CSceneManager.Instance().GetEffectiveSchemaPath(sceneSchemaName);
				if (effectivePath.Length > 0)
				{
					schemaContent = CFileManager.GetFileContent(effectivePath);
				}
			}

			return schemaContent;
		}
		
		/// <summary>
		/// In the byte variant of the lookup, the cache key is inName plus .bytes, while the path
		/// is resolved from inName alone. Only non-empty results are cached, so a missing file is
		/// looked up again on every call, and the method returns whatever ReadSObjBytes gave,
		/// possibly null.
		/// </summary>
		public byte[] GetDataForSceneSchema(string inName)
		{
            byte[] schemaData = null;
			string sceneSchemaName = inName + ".bytes";
			
			if (mCachedSchemaDictionaries.ContainsKey(sceneSchemaName))
			{
				schemaData = mCachedSchemaDictionaries[sceneSchemaName];
			}
			
			if (schemaData == null)
			{
                string effectivePath = CSceneManager.Instance ().GetEffectiveSchemaPath (inName);
				schemaData = ReadSObjBytes(effectivePath);

				if (schemaData != null && schemaData.Length > 0)
				{
					mCachedSchemaDictionaries.Add(sceneSchemaName, schemaData);
				}
			}
			
			return schemaData;
		}
		
		/// <summary>
		/// Reads the text form of a segmented schema from inSchemaPath/inName.sobj, e.g. inName
		/// "oven" with path "anims" reads "anims/oven.sobj" when that resolves to a non-empty
		/// effective path; otherwise string.Empty comes back.
		/// </summary>
		public string GetContentForSegmentedSchema(string inName, string inSchemaPath)
		{
			string schemaContent = string.Empty;
			string segSchemaName = inName + ".sobj";
			
			if (mCachedSegSchemas.ContainsKey(segSchemaName))
			{
				schemaContent = mCachedSegSchemas[segSchemaName];
			}
			
			if (schemaContent.Length == 0)
			{
				string effectivePath = CPathUtilities.GetEffectivePathForPath(inSchemaPath + "/" + segSchemaName, false);
				if (effectivePath.Length > 0)
				{
					schemaContent = CFileManager.GetFileContent(effectivePath);
				}
			}
			return schemaContent;
		}
				
		/// <summary>
		/// Reads one render element, and recursively all its sub elements, from the binary schema
		/// format into a nested dictionary. Fields are read in a fixed order that must match the
		/// writer exactly; one field out of step shifts every later value. Optional keys are left
		/// out instead of stored with defaults: subElements, frm, clr and grX when their count is
		/// not above zero; tag and rotAngl when not above zero; zOr and the list fields when equal
		/// to the -1000 sentinel; animName and text when empty.
		/// </summary>
		private static Dictionary<string, object> ReadRenderElement (BinaryReader reader) {
			Dictionary<string, object> aDict = new Dictionary<string, object> ();
			
			string className = reader.ReadString ();
			aDict.Add ("class_name", className);
			
			List<object> subElements = new List<object> ();
			int subElementsCount = reader.ReadInt32 ();
			// The sub elements are read before this element's own fields, so a child's whole
			// subtree sits in the stream between the class name and the frm count.
			if (subElementsCount > 0) {
				for (int i = 0; i < subElementsCount; i++) {
					subElements.Add (ReadRenderElement (reader));
				}
				aDict.Add ("subElements", subElements);
			}
			
			int frmCount = reader.ReadInt32 ();
			if (frmCount > 0) {
				List<object> frm = new List<object> ();
				for (int j = 0; j < frmCount; j++) {
					frm.Add (reader.ReadInt32 ());
				}
				aDict.Add ("frm", frm);
			}
			
			aDict.Add ("isVis", reader.ReadBoolean ());
			
			int clrCount = reader.ReadInt32 ();
			if (clrCount > 0) {
				List<object> clr = new List<object> ();
				for (int j = 0; j < clrCount; j++) {
					clr.Add (reader.ReadInt32 ());
				}
				aDict.Add ("clr", clr);
			}
			
			int tag = reader.ReadInt32 ();
			if (tag > 0) {
				aDict.Add ("tag", tag);
			}
			
			double rotAngl = reader.ReadDouble ();
			if (rotAngl > 0) {
				// A negative angle is read but dropped, the same as zero.
				aDict.Add ("rotAngl", (System.Double)rotAngl);
			}
			
			aDict.Add ("localized", reader.ReadBoolean ());
			aDict.Add ("alf", reader.ReadDouble ());
			
			int grXCount = reader.ReadInt32 ();
			if (grXCount > 0) {
				List<object> grX = new List<object> ();
				for (int j = 0; j < grXCount; j++) {
					grX.Add (reader.ReadString ());
				}
				aDict.Add ("grX", grX);
			}
			
			int zOr = reader.ReadInt32 ();
			// -1000 marks an unset z order: a stored 5 becomes zOr 5, while a stored -1000 leaves
			// the key absent.
			if (zOr != -1000) {
				aDict.Add ("zOr", zOr);
			}
			
			string animName = reader.ReadString ();
			if (animName != string.Empty) {
				aDict.Add ("animName", animName);
			}
			
			aDict.Add ("isActive", reader.ReadBoolean ());
			
			// Trailing fields exist only for these four class names and come after isActive; for
			// any other class name the record ends here.
			if (className.Equals ("CTextImageElement")) {
				string text = reader.ReadString ();
				if (text != string.Empty) {
					aDict.Add ("text", text);
				}
			}
			
			if (className.Equals ("CProgressElement")) {
				aDict.Add ("value", reader.ReadDouble ());
				aDict.Add ("progressDirection", reader.ReadInt32 ());
			}
			
			if (className.Equals ("CListElement")) {
				int listDirection = reader.ReadInt32 ();
				if (listDirection != -1000) {
					aDict.Add ("listDirection", listDirection);
				}
				int horizontalPadding = reader.ReadInt32 ();
				if (horizontalPadding != -1000) {
					aDict.Add ("horizontalPadding", horizontalPadding);
				}
				int verticalPadding = reader.ReadInt32 ();
				if (verticalPadding != -1000) {
					aDict.Add ("verticalPadding", verticalPadding);
				}
			}
			
			if (className.Equals ("COnOffControl")) {
				aDict.Add ("state", reader.ReadBoolean ());
			}
			
			return aDict;
		}

		/// <summary>
		/// Thin wrapper over CFileManager that returns the bytes as read; callers treat null and
		/// zero-length arrays alike as nothing to cache.
		/// </summary>
		public static byte[] ReadSObjBytes(string file)
		{
			byte[] data = CFileManager.GetFileContentAsByteArray(file);
			return data;
		}
		
		/// <summary>
		/// Parses inBytes as a single root render element and wraps it under the key Scene, giving
		/// a dictionary whose Scene entry holds class_name and the other fields. A stream shorter
		/// than the format expects makes BinaryReader throw EndOfStreamException, which is not
		/// caught here.
		/// </summary>
		private Dictionary<string, object> getDictionaryFromBytes(byte[] inBytes)
		{
			Dictionary<string, object> aDict = null;
			using (MemoryStream memStream = new MemoryStream (inBytes)) 
			{
				using (BinaryReader reader = new BinaryReader (memStream)) 
				{
					aDict = new Dictionary<string, object> ();
					
					Dictionary<string, object> aRenderElement = new Dictionary<string, object> ();
					aRenderElement = ReadRenderElement (reader);
					aDict.Add ("Scene", aRenderElement);
				}
				
			}
			return aDict;
		}
		
		/// <summary>
		/// The cache key is inName plus .sobj, but the file read is the directory form
		/// inSchemaPath/inName/sobj, e.g. "anims/oven/sobj". Unlike GetContentForSegmentedSchema,
		/// the resolved path is read even when it is empty. Only non-empty results are cached.
		/// </summary>
		public byte[] GetDataForSegmentedSchema(string inName,string inSchemaPath)
		{
			
			byte[] schemaData = null;
			
			string segSchemaName = inName + ".sobj";
			
			if (mCachedSchemaDictionaries.ContainsKey(segSchemaName))
			{
				schemaData = mCachedSchemaDictionaries[segSchemaName];
			}
			
			if (schemaData == null)
			{
		
				string effectivePath = CPathUtilities.GetEffectivePathForPath(inSchemaPath + "/" + inName + "/" + "sobj", false);
				schemaData = ReadSObjBytes(effectivePath);

				if(schemaData != null && schemaData.Length > 0)
				{
					mCachedSchemaDictionaries.Add(segSchemaName, schemaData);
				}
			}
			
			return schemaData;
		}

		/// <summary>
		/// Same flow as GetContentForSegmentedSchema with the .sanim extension: a cached text
		/// first, then the file inSchemaPath/inName.sanim.
		/// </summary>
		public string GetContentForSegmentedAnimation(string inName, string inSchemaPath)
		{
			string animContent = string.Empty;
			string segAnimSchemaName = inName + ".sanim";

			if (mCachedSegAnimSchemas.ContainsKey(segAnimSchemaName))
			{
				animContent = mCachedSegAnimSchemas[segAnimSchemaName];
			}

			if (animContent.Length == 0)
			{
				string effectivePath = CPathUtilities.GetEffectivePathForPath(inSchemaPath + "/" + segAnimSchemaName, false);
				if (effectivePath.Length > 0)
				{
					animContent = CFileManager.GetFileContent(effectivePath);
				}
			}
			return animContent;
		}

		/// <summary>
		/// Returns the bytes of a segmented animation from inSchemaPath/inName/sanim, cached under
		/// inName plus .sanim. An empty effective path skips the read and returns null, and a
		/// failed or empty read is not cached.
		/// </summary>
		public byte[] GetDataForSegmentedAnimation(string inName,string inSchemaPath)
		{
			
			byte[] schemaData = null;
			
			string segSchemaName = inName + ".sanim";
			
			if (mCachedSchemaDictionaries.ContainsKey(segSchemaName))
			{
				schemaData = mCachedSchemaDictionaries[segSchemaName];
			}
			
			if (schemaData == null)
			{
				
				string effectivePath = CPathUtilities.GetEffectivePathForPath(inSchemaPath + "/" + inName + "/" + "sanim", false);

				if(effectivePath.Length > 0)
				{
					schemaData = ReadSAnim(effectivePath);
					if(schemaData != null && schemaData.Length > 0)
					{
						mCachedSchemaDictionaries.Add(segSchemaName, schemaData);
					}
				}
			}
			
			return schemaData;
		}


		private static byte[] ReadSAnim(string file)
		{
			byte[] data = CFileManager.GetFileContentAsByteArray(file);

			return data;
		}

		/// <summary>
		/// Returns a fresh clone of the cached master animation, and on first use creates and
		/// caches that master from bytes. Each caller thus gets its own playback object, while the
		/// bytes for a name are parsed once. The result is null when neither the cache nor the file
		/// yields data.
		/// </summary>
		public CSegmentedAnimation GetSegmentedAnimation(string inName,string inSchemaPath)
		{
			CSegmentedAnimation segAnim = null;

            // Raised for the whole lookup so CleanUpCaches does not release the masters while a
            // clone is made; it is lowered again just before returning.
            mIsCloningAnim = true;
			if (mCachedAnims.ContainsKey(inName) && mCachedAnims[inName] != null)
			{
                segAnim = mCachedAnims [inName].Clone ();
			}

			if (segAnim == null) {
				byte[] data = GetDataForSegmentedAnimation (inName, inSchemaPath);
				if (data != null) {
					// The "tutorial_" and "ui/" substrings in the name decide the two flags passed
					// to Init. The new animation is cached and the caller gets a clone of it, as
					// on a cache hit.
					bool isTutorial = inName.Contains ("tutorial_");
					bool b_IsUIBase = inName.Contains ("ui/");
					CSegmentedAnimation newAnim = new CSegmentedAnimation ();
					newAnim.Init (data, b_IsUIBase, isTutorial);
					mCachedAnims.Add (inName, newAnim);
					segAnim = newAnim.Clone ();
				}
			}
            mIsCloningAnim = false;
			return segAnim;
		}
		
		/// <summary>
		/// Precondition: inName must name a schema that GetSchemaElementFromName can return. Only
		/// the width and height of its root frame are copied; the origin is ignored.
		/// </summary>
		public CSize GetSizeForSceneSchema(string inName)
		{
			CSize size = CGeometry.CSizeMake(0.0f, 0.0f);
			CRenderElement sceneSchema = SCUnityAnimationController.Instance().GetSchemaElementFromName(inName);
			CRect frame = sceneSchema.Frame;
			size.width = frame.size.width;
			frame = sceneSchema.Frame;
			size.height = frame.size.height;
			return size;

		}
		
		/// <summary>
		/// Applies a text style chosen by the element's own text, where everything after the first
		/// underscore is the config name. For example, "label_title" applies config "title" and
		/// "a_b_c" applies "b_c". Text with no underscore, or ending in one, is left alone. The
		/// same rule runs down the whole subtree, and a null element ends that branch.
		/// </summary>
		private void ApplyTextConfig(CRenderElement inElement)
		{
			if (inElement != null)
			{
				
				CTextImageElement textElement = inElement.gameObject.GetComponent<CTextImageElement>();
				if (textElement != null)
				{
					string text = textElement.GetText();
					int index = text.IndexOf("_");
					if (index != -1)
					{
						string configName = text.Substring(index+1);
						if (configName.Length > 0)
						{
							SCTextConfigManager.Instance().ApplyConfigToTextElement(textElement, configName);
						}
					}
				}
				
				List<CRenderElement> sub_elements = inElement.GetSubElements();
				for (int i = 0; i < sub_elements.Count; i++)
				{
					CRenderElement sub_element = sub_elements[i];
					ApplyTextConfig(sub_element);
				}
			}
		}
		/// <summary>
		/// By default the schema's own frame is kept, and the element's color is restored
		/// afterwards.
		/// </summary>
		public CRenderElement LoadSceneSchemaForElement(CRenderElement inElement,CRenderScene inScene,string inSchemaName)
		{
			
			return LoadSceneSchemaForElement(inElement,inScene,inSchemaName,false,true);
		}
		
		/// <summary>
		/// Same as the five-argument form with useElementColor true.
		/// </summary>
		public CRenderElement LoadSceneSchemaForElement(CRenderElement inElement,CRenderScene inScene,string inSchemaName, bool useElementFrame)
		{
				
			return LoadSceneSchemaForElement(inElement,inScene,inSchemaName,useElementFrame,true);
		}
		
		/// <summary>
		/// Replaces whatever inElement showed with the container of the named schema. Existing
		/// children are removed and a previous container is detached first. The new container, or
		/// its parent object when mParGONeeded is set, is then parented under inElement with local
		/// transforms kept. Color, frame and z order are captured before any change so they can be
		/// put back. If the schema object cannot be found, the element comes back emptied.
		/// </summary>
		public CRenderElement LoadSceneSchemaForElement(CRenderElement inElement,CRenderScene inScene,string inSchemaName, bool useElementFrame, bool useElementColor)
		{
			inElement.RemoveAllChilds(false);
			if(inElement.m_Container != null)
			{
				inElement.m_Container.RemoveFromParent();
			}
			
			GameObject containerObj = SCUnityAnimationController.Instance().GetSchemaGameObjectFromName(inSchemaName);
			if (containerObj != null)
			{
				CRect elementColor = inElement.GetColor();
				CRect elementFrame = inElement.GetFrame();
				float elementZorder = inElement.GetZorder();
				
				CRenderElement containerElement = containerObj.GetComponent<CRenderElement>();
				if(containerElement == null)
				{
					// When the root object carries no CRenderElement, its first child is taken as
					// the container.
					containerElement = containerObj.transform.GetChild(0).GetComponent<CRenderElement>();
				}
				
				if(containerElement.mParGONeeded)
				{
					containerElement.mParGameObject.transform.SetParent(inElement.gameObject.transform, false);
				}
				else
				{
					containerElement.gameObject.transform.SetParent(inElement.gameObject.transform, false);
				}
				
				inElement.m_Container = containerElement;
				containerElement.SortingLayer = inElement.SortingLayer;
				containerElement.m_ParentElement = inElement;
				// No touch handlers are wired on this path; both are passed as null.
				containerElement.UpdateChildList(null, null);
				
				ClearUnknownGraphics(containerElement);

				// With useElementFrame, the container's origin is zeroed. When the container has
				// graphics, each sub element is also shifted left and up by half of inElement's
				// size. For example, a 200 x 100 element moves a sub frame at (10, 20) to (-90,
				// -30), and that shifted frame also becomes the sub element's m_OriginalFrame.
				if (useElementFrame)
				{

					containerElement.m_Frame.origin = CGeometry.CPointZero;

					for (int i = 0; i < containerElement.mSubElements.Count; i++)
					{

						if (containerElement.Graphics.Count > 0)
						{
							CRect contFrame = containerElement.mSubElements[i].GetFrame();
							contFrame.origin.x -= elementFrame.size.width * 0.5f;
							contFrame.origin.y -= elementFrame.size.height* 0.5f;
							containerElement.mSubElements[i].SetFrame(contFrame,false);
							containerElement.mSubElements[i].m_OriginalFrame = contFrame;
						}
					}
				}
				else if (CGeometry.CRectEqualToRect(elementFrame, CGeometry.CRectZero))
				{
					inElement.SetFrame(containerElement.GetFrame(), false);
				}
				if (useElementColor)
				{
					inElement.SetColor(elementColor);
				}
				// The z order captured at the start is applied again once the container is
				// attached.
				inElement.SetZOrder(elementZorder);
				
				ApplyTextConfig(inElement);
			}
			return inElement;
		}

		/// <summary>
		/// Builds a display object for a schema name, preferring a Spine skeleton and falling back
		/// to a schema prefab. The name is first rewritten for moved paths and prefixed with
		/// hd_assets/ on retina screens. The Spine lookup uses this rewritten name, while the
		/// fallback lookup uses inSchemaName as passed. The touch handlers are only used on the
		/// fallback path. Returns null, after a log line, when neither source knows the name.
		/// </summary>
		public CRenderElement LoadScenePrefab(string inSchemaName, string inSortingLayer = "Default", CControlElement.TouchHandler inTouchBeginHandler = null, CControlElement.TouchHandler inTouchEndedHandler = null)
		{

			CRenderElement containerElement = null;

			string schemaName = inSchemaName;

			//*HACK* Replacing few schemnaNames we don't have the schema anymore.
			if(schemaName.Contains("/wall/")){
				schemaName = schemaName.Replace("/wall/", "/");
			}
			
			if(schemaName.Contains("/floor/")){
				schemaName = schemaName.Replace("/floor/", "/");
			}

			// Only the first matching rule of this else-if chain applies, while the /wall/ and
			// /floor/ removals above run independently. For example, "terrain/food_truck_2_x"
			// becomes "vehicle/food_truck_2_x". The specific van and truck rules are checked
			// before the general terrain/vehicle rule.
			if(schemaName.Contains("/macaw_green"))
			{
				schemaName = schemaName.Replace("/macaw_green", "/macaw_birds_stand");
			}
			else if (schemaName.Contains("/macaw_red"))
			{
				schemaName = schemaName.Replace("/macaw_red", "/macaw_birds_stand");
			}

			//**HACK** temporarily replacing schemas with prefabs as per (Ios) xbone pipleline.
			else if (schemaName.Contains("terrain/catering_van")) 
			{
				schemaName = schemaName.Replace ("terrain/catering_van", "vehicle/catering_van");
			}
			else if (schemaName.Contains ("terrain/charity_van")) 
			{
				schemaName = schemaName.Replace ("terrain/charity_van", "vehicle/charity_van");
			}
			else if (schemaName.Contains ("terrain/food_truck_1")) 
			{
				schemaName = schemaName.Replace ("terrain/food_truck_1", "vehicle/food_truck_1");
			}
			else if (schemaName.Contains ("terrain/food_truck_2")) 
			{
				schemaName = schemaName.Replace ("terrain/food_truck_2", "vehicle/food_truck_2");
			}
			else if (schemaName.Contains("terrain/vehicle"))
			{
				schemaName = schemaName.Replace ("terrain/vehicle", "vehicle/vehicle");
			}
			else if (schemaName.Contains("terrain/fortune_hut")) 
			{
				schemaName = schemaName.Replace ("terrain/fortune_hut", "store/fortune_hut");
			}
			else if (schemaName.Contains("terrain/vip_lounge")) 
			{
				schemaName = schemaName.Replace ("terrain/vip_lounge", "vip_lounge/vip_lounge");
			}
			else if (schemaName.Contains("terrain/academy")) 
			{
				schemaName = schemaName.Replace ("terrain/academy", "academy/academy");
			}
			else if (schemaName.Contains("terrain/workshop")) 
			{
				schemaName = schemaName.Replace ("terrain/workshop", "workshop/workshop");
			}
			else if (schemaName.Contains("terrain/chef_challenge_building")) 
			{
				schemaName = schemaName.Replace ("terrain/chef_challenge_building", "chef_challenge_building/chef_challenge");
			}
			

			// For example, "terrain/oven" becomes "hd_assets/terrain/oven", and that prefixed name
			// is also the base for the material and overlay lookups below.
			if (SCUtilities.IsRetina()) 
			{
				schemaName = "hd_assets/"+schemaName;
			}

			GameObject spinePrefab = SCUnityAnimationController.Instance().GetSpineObjectForName(schemaName);
			
			if (spinePrefab != null)
			{
				// Sorting layer, SpineController and material are set only when the skeleton has a
				// Renderer; the pivot and container below are built either way.
				Renderer spineRenderer = spinePrefab.GetComponent<Renderer>();
				Material spineMat = null;
				
				if(spineRenderer != null)
				{
					spineRenderer.sortingLayerName = inSortingLayer;
					
					spinePrefab.AddComponent<SpineController>();

					string mainTexName = string.Empty;
					Spine.Unity.SkeletonAnimation skelAnim = spinePrefab.GetComponent<Spine.Unity.SkeletonAnimation>();

					if(skelAnim != null)
					{
						Spine.Unity.SkeletonDataAsset skelDataAss = skelAnim.skeletonDataAsset;
						// The first material of the first atlas asset names the texture. Each of
						// the three checks guards an index, and any missing level leaves
						// mainTexName empty and the renderer's material unchanged.
						if (skelDataAss != null && skelDataAss.atlasAssets.Length > 0 && skelDataAss.atlasAssets[0].materials.Length > 0) 
						{
							mainTexName = skelDataAss.atlasAssets[0].materials[0].name;
						}

					}

					if(!string.IsNullOrEmpty(mainTexName))
					{
						// The material is looked up beside the schema, as its directory plus the
						// material name. For example, "hd_assets/terrain/oven" with material
						// "oven_Material" gives "hd_assets/terrain/oven_Material". With no slash
						// after the first character, the whole schema name is used as the
						// directory.
						int lastIndex = schemaName.LastIndexOf("/");
						
						string assetPath = schemaName;
						if (lastIndex > 0)
						{
							assetPath = schemaName.Substring(0, lastIndex);
						}
						
						string matPath = assetPath + "/" + mainTexName ;
						
						spineMat = SCUnityAnimationController.Instance().GetMaterialForName(matPath);
						
						if (spineMat != null)
						{
							// Both material and materials are assigned, so the renderer ends up
							// with exactly one slot holding spineMat.
							spineMat.shader = Shader.Find("Spine/Skeleton_mod");
							spineRenderer.material = spineMat;
							spineRenderer.materials = new Material[]{spineMat};
						}
					}
				}
				
				// Y is scaled by -1 to flip the skeleton vertically, the same flip the other
				// loaders here apply.
				Vector3 spinePosScale = Vector3.one;

				spinePosScale.y = -1.0f;
				spinePrefab.transform.localScale = spinePosScale;
				
				// The container is a cloned render element with a clear color, so only the Spine
				// child draws. The skeleton sits under a SpinePivot object placed first among the
				// children of the container's parent object.
				containerElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
				containerElement.SortingLayer = inSortingLayer;
				containerElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
				
				GameObject spinePivot = new GameObject("SpinePivot");
				spinePrefab.transform.parent = spinePivot.transform;
				spinePivot.transform.SetParent(containerElement.mParGameObject.transform, false);
				spinePivot.transform.SetSiblingIndex(0);

				// An optional second skeleton, named schemaName plus _overlay, goes under its own
				// pivot at sibling index 2, with the main material in every slot when one was
				// found. That pivot is attached through transform.parent, which keeps world
				// position, unlike the SetParent call with false used for the main pivot.
				GameObject spinePrefabOverlay = SCUnityAnimationController.Instance().GetSpineObjectForName(schemaName + "_overlay");
				
				if (spinePrefabOverlay != null)
				{
					spinePrefabOverlay.name = "Overlay";
					Renderer overlayRenderer = spinePrefabOverlay.GetComponent<Renderer>();
					
					if(overlayRenderer != null)
					{
						overlayRenderer.sortingLayerName = inSortingLayer;
						
						spinePrefabOverlay.AddComponent<SpineController>();
						
						if (spineMat != null)
						{
							Material[] overlayMats = overlayRenderer.materials;
							for(int i = 0; i < overlayMats.Length; i++)
							{
								overlayMats[i] = spineMat;
							}
							overlayRenderer.materials = overlayMats;
						}
					}

					Vector3 overlayPosScale = Vector3.one;
					
					overlayPosScale.y = -1.0f;
					spinePrefabOverlay.transform.localScale = overlayPosScale;

					GameObject spinePivotOverlay = new GameObject("SpinePivot_Overlay");
					spinePrefabOverlay.transform.parent = spinePivotOverlay.transform;
					spinePivotOverlay.transform.parent = containerElement.mParGameObject.transform;
					spinePivotOverlay.transform.SetSiblingIndex(2);
				}
			}
			else
			{
				GameObject containerObj = SCUnityAnimationController.Instance().GetSchemaGameObjectFromName(inSchemaName);

				if (containerObj != null)
				{
					
					containerElement = containerObj.GetComponent<CRenderElement>();
					
					if(containerElement == null)
					{
						containerElement = containerObj.transform.GetChild(0).GetComponent<CRenderElement>();
					}
					
					containerElement.SortingLayer = inSortingLayer;
					containerElement.UpdateChildList(inTouchBeginHandler, inTouchEndedHandler);
					ClearUnknownGraphics(containerElement);
                    //Assign white color to the retrieved Schema Graphics Element.
                    if(containerElement.Graphics.Count > 0){
                        containerElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                    }

					ApplyTextConfig(containerElement);
				}
				else
				{
					Debug.Log("Can't Load : " + inSchemaName);
				}
			}
			
			return containerElement;
		}
		
		/// <summary>
		/// Initializes inElement from the binary segmented schema, then decides, per
		/// SCAnimLoadParam bit, what to keep from before loading. With the Scale bit the loaded
		/// frame is scaled to fit the original; for example, original 200 x 100 and loaded 100 x
		/// 100 give scale (2, 1). Nothing happens when no bytes are found.
		/// </summary>
		public void LoadSegmentedSchemaForElement(CRenderElement inElement,CRenderScene inScene,string inSchemaName, string inSchemaPath,int inLoadParam)
		{
			byte[] btSchemaData = GetDataForSegmentedSchema(inSchemaName,inSchemaPath);
			if(btSchemaData != null && btSchemaData.Length > 0)
			{
				CRect originalFrame = inElement.GetFrame();
				float alpha = inElement.GetAlpha();
				using (MemoryStream memStream = new MemoryStream (btSchemaData)) {
					using (BinaryReader reader = new BinaryReader (memStream)) {
						inElement.Init (reader,inScene);
					}
				}
				
				if ((inLoadParam & (int)SCAnimLoadParam.eSCAnimLoadParamScale) == (int)SCAnimLoadParam.eSCAnimLoadParamScale) {
					CRect currFrame = inElement.GetFrame();
					CPoint scaleValue = CGeometry.CPointMake(originalFrame.size.width / currFrame.size.width,
					                                         originalFrame.size.height / currFrame.size.height);
					
					inElement.SetScaleValue(scaleValue);
				
					// Only the X scale decides whether a pivot is set. Outside 0.99 to 1.01 the
					// pivot goes to the center of the loaded frame, e.g. (50, 50) for the 100 x
					// 100 case; a change in Y alone leaves the pivot unset.
					if (scaleValue.x < 0.99f || scaleValue.x > 1.01f) {
						CPoint point = CGeometry.CPointMake(0.0f, 0.0f);
						point.x =  currFrame.size.width * 0.5f;
						point.y = currFrame.size.height * 0.5f;
						inElement.m_SegAnimPivot = point;
						inElement.mIsSegAnimPivotSet = true;
					}
					// The original frame is put back after scaling, so the scale value, not the
					// frame, carries the size difference.
					inElement.SetFrame(originalFrame, false);
				}
				
				// These checks are inverted bitmask tests: unless the Frame or Alpha bit is set
				// in inLoadParam, the frame and alpha from before loading are restored.
				if ((inLoadParam & (int)SCAnimLoadParam.eSCAnimLoadParamFrame) != (int)SCAnimLoadParam.eSCAnimLoadParamFrame) {
					inElement.SetFrame(originalFrame, false);
				}
				if ((inLoadParam & (int)SCAnimLoadParam.eSCAnimLoadParamAlpha) != (int)SCAnimLoadParam.eSCAnimLoadParamAlpha) {
					inElement.SetAlpha(alpha);
				}
			}
		}
		
		/// <summary>
		/// Plays a clone of a cached segmented animation on inElement. Existing animations are
		/// removed and every direct sub element is hidden before the new one is added; deeper
		/// children keep their own flags. The end selector is attached only for one-shot playback.
		/// A null return means no animation data was found, and the element is then left untouched.
		/// </summary>
		public CSegmentedAnimation LoadSegmentedAnimationForElement(CRenderElement inElement,string inSchemaName,string inSchemaPath,bool shouldLoop = false,AniamtionHandler inSelector = null)
		{
			CSegmentedAnimation anim = GetSegmentedAnimation(inSchemaName,inSchemaPath);
			if (anim != null)
			{
				inElement.RemoveAllAnimations();
				List<CRenderElement> subElements = inElement.GetSubElements();
				for(int i=0; i<subElements.Count; i++)
				{
					(subElements[i]).SetIsVisible(false);
				}
				anim.SetLoop(shouldLoop);
				if (!shouldLoop)
				{
					anim.SetAnimationDidEndSelector(inSelector);
				}
				inElement.AddAnimation(anim);
				anim.SetIsPaused(false);
				anim.SetAnimationReceiver(inElement);
			}
			return anim;

		}

		/// <summary>
		/// Scans the direct children of inElement from last to first and returns the
		/// CAnimatorHelper whose Tag equals inTag. With several matches, the one at the highest
		/// child index wins, and null comes back when none match.
		/// </summary>
		public CAnimatorHelper GetAnimatorWithTag(CRenderElement inElement, int inTag)
		{
			GameObject animContainer = inElement.gameObject;
			int numCount = animContainer.transform.childCount;
			CAnimatorHelper helper = null;

			for(int i = numCount-1; i >= 0; i--)
			{
				GameObject childObject = animContainer.transform.GetChild(i).gameObject;
				helper = childObject.GetComponent<CAnimatorHelper>();
				if(helper != null && helper.Tag == inTag)
				{
					break;
				}
				helper = null;
			}
			return helper;
		}


        /// <summary>
        /// Replaces inElement's graphics with a Spine skeleton under a new SpinePivot child at
        /// index 0, after removing an older Spine pivot. The day skin wins over inSkinName whenever
        /// the skeleton has one. The loop animation, if present, runs on track 0 and repeats only
        /// when shouldLoop is set. When the retina-adjusted name has no Spine object, nothing is
        /// attached, but the graphics and color are already cleared.
        /// </summary>
        public void LoadSpineAnimationForElement(CRenderElement inElement, CRenderScene inScene, string inSchemaName, string inSkinName,bool shouldLoop, int inLoadParam = (int)SCAnimLoadParam.eSCAnimLoadParamScale, AniamtionSelector inSelector = null)
        {
			string schemaName = inSchemaName;
			CRect originalFrame = inElement.GetFrame();
		
			inElement.ClearGraphics();
            inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

			if (SCUtilities.IsRetina()) 
			{
				schemaName = "hd_assets/"+schemaName;
			}

			GameObject spinePrefab = SCUnityAnimationController.Instance().GetSpineObjectForName(schemaName);
		
			if (spinePrefab != null)
			{
				Renderer spineRenderer = spinePrefab.GetComponent<Renderer>();
                Material spineMat = null;
				
                if(spineRenderer != null)
                {
                    spineRenderer.sortingLayerName = inElement.SortingLayer;
					if (shouldLoop)
					{
						spinePrefab.AddComponent<SpineController>();
					}
				
				    string mainTexName = string.Empty;
				    Spine.Unity.SkeletonAnimation skelAnim = spinePrefab.GetComponent<Spine.Unity.SkeletonAnimation>();

				    if(skelAnim != null)
				    {
					    Spine.Unity.SkeletonDataAsset skelDataAss = skelAnim.skeletonDataAsset;
					    if (skelDataAss != null && skelDataAss.atlasAssets.Length > 0 && skelDataAss.atlasAssets[0].materials.Length > 0) 
					    {
						    mainTexName = skelDataAss.atlasAssets[0].materials[0].name;
					    }
					
					    if(skelAnim.skeleton != null && skelAnim.skeleton.data != null && skelAnim.skeleton.data.FindSkin("day") != null)
					    {
							skelAnim.skeleton.SetSkin("day");
							skelAnim.skeleton.SetSlotsToSetupPose();
					    }
						else if(skelAnim.skeleton != null && skelAnim.skeleton.data != null && skelAnim.skeleton.data.FindSkin(inSkinName) != null)
						{
							skelAnim.skeleton.SetSkin(inSkinName);
							skelAnim.skeleton.SetSlotsToSetupPose();
							skelAnim.skeleton.UpdateWorldTransform();
						}
					    else
					    {

                            DebugLog.Log("Skin Not Found :"+inSkinName + " in : "+schemaName);
					    }
					
					    if(skelAnim.skeletonDataAsset != null && skelAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
					    {
						    skelAnim.state.SetAnimation(0, "loop", shouldLoop);
					    }
					
					    // The handler removes itself on the first Complete event, so inSelector
					    // fires at most once per load; it captures inElement and skelAnim.
					    if(!shouldLoop)
					    {
						    Spine.AnimationState.TrackEntryDelegate endDelegate = null;
						
						    endDelegate = delegate(Spine.TrackEntry trackEntry) {
							    if(inSelector != null){
								    inSelector(inElement);
							    }
							    skelAnim.state.Complete -= endDelegate;
						    };
						    skelAnim.state.Complete += endDelegate;
					    }
				    
				    }

				    if(!string.IsNullOrEmpty(mainTexName))
				    {
					    int lastIndex = schemaName.LastIndexOf("/");

					    string assetPath = schemaName;
					    if (lastIndex > 0)
					    {
						    assetPath = schemaName.Substring(0, lastIndex);
					    }
					
					    string matPath = assetPath + "/" + mainTexName ;
					
					    spineMat = SCUnityAnimationController.Instance().GetMaterialForName(matPath);

					    if (spineMat != null)
					    {
						    spineMat.shader = Shader.Find("Spine/Skeleton_mod");
						    // Every material slot the renderer already has is replaced with
						    // spineMat, so the slot count stays the same.
						    Material[] spineMats = spineRenderer.materials;
						    for(int i = 0; i < spineMats.Length; i++)
						    {
							    spineMats[i] = spineMat;
						    }
						    spineRenderer.materials = spineMats;
					    }
				    }
				
                }
				
				Vector3 spinePosScale = Vector3.one;
				// With the Scale bit, the skeleton is scaled so its rendered bounds fill the
				// original frame. For example, a 200 x 100 frame with 4 x 2 bounds gives (50, 50),
				// and Y is then negated to -50 to flip it. A zero bound width leaves the scale at
				// one before the flip.
				if ((inLoadParam & (int)SCAnimLoadParam.eSCAnimLoadParamScale) == (int)SCAnimLoadParam.eSCAnimLoadParamScale)
				{
                    if(spineRenderer.bounds.size.x > 0){
                        spinePosScale = new Vector3(
                            originalFrame.size.width / spineRenderer.bounds.size.x,
                            originalFrame.size.height / spineRenderer.bounds.size.y);

                    }
				}
				
				// The skeleton is centered horizontally at the frame's full height and moved one
				// unit along Z, e.g. (100, 100, -1) for a 200 x 100 frame.
				spinePrefab.transform.localPosition = new Vector3(originalFrame.size.width * 0.5f, originalFrame.size.height, -1.0f);
				spinePosScale.y = -1 * spinePosScale.y;
				spinePrefab.transform.localScale = spinePosScale;

				// An old pivot counts only when it is child 0, at least one other child exists,
				// and its own first child has a SkeletonAnimation. Destroy takes effect at the end
				// of the frame, so the old pivot is moved to index 2 and deactivated first. It
				// then neither draws nor holds index 0 when the new pivot is inserted there.
				if(inElement.transform.childCount > 1)
				{
					Transform oldSpinePivot = inElement.transform.GetChild(0);

					if(oldSpinePivot.childCount > 0)
					{
						Transform spineObj = oldSpinePivot.GetChild(0);
						
						if(spineObj.GetComponent<Spine.Unity.SkeletonAnimation>() != null)
						{						
							oldSpinePivot.SetSiblingIndex(2);
							oldSpinePivot.gameObject.SetActive(false);
							GameObject.Destroy(oldSpinePivot.gameObject);
						}
					}
				}

				GameObject spinePivot = new GameObject("SpinePivot");
				spinePrefab.transform.parent = spinePivot.transform;
				spinePivot.transform.SetParent(inElement.transform, false);
				spinePivot.transform.SetSiblingIndex(0);
			}

        }

		/// <summary>
		/// Copies every attachment of source into destination, overwriting entries with the same
		/// key; destination attachments absent from source stay.
		/// </summary>
		private static void AddSkinEntries(Spine.Skin source, Spine.Skin destination) 
		{
			var sourceEntries = source.Attachments;
			var destinationEntries = destination.Attachments;
			foreach (KeyValuePair<Spine.Skin.AttachmentKeyTuple, Spine.Attachment> entry in sourceEntries) {
				destinationEntries[entry.Key] = entry.Value;
			}
		}

		/// <summary>
		/// Shows a Unity Animator based animation named inSchemaName under inElement and returns
		/// its CAnimatorHelper. An existing PivotGO child already holding that animation is reused.
		/// Otherwise the old container is released, a new animation object is fetched, scaled and
		/// parented, and its child graphics are remapped to real image paths. Nested anim graphics
		/// load recursively through this method, and schema graphics load through
		/// LoadSceneSchemaForElement. The result is null when no helper was found or created.
		/// </summary>
		public CAnimatorHelper LoadAnimationForElement(CRenderElement inElement,CRenderScene inScene,string inSchemaName,string inImagePath,string inAssetPath,bool shouldLoop, int inLoadParam = (int)SCAnimLoadParam.eSCAnimLoadParamScale, AniamtionSelector inSelector = null)
		{

			inElement.ClearGraphics();
			inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

			GameObject animContainer = inElement.gameObject;
			int numCount = animContainer.transform.childCount;
			bool found = false;
			CAnimatorHelper helper = null;

			for(int i = numCount-1; i >= 0; i--)
			{
				GameObject childObject = animContainer.transform.GetChild(i).gameObject;
				
				// The element's own sprite object is skipped, and only children named PivotGO are
				// compared.
				if(childObject != null && childObject != inElement.mSpriteGameObject)
				{
					string childName = childObject.name;
					if(childName == "PivotGO")
					{
						GameObject childAnim = childObject.transform.GetChild(0).gameObject;
						childName = childAnim.name;
						
						// The Unity (Clone) suffix is cut off before comparing; for example,
						// "oven_anim(Clone)" is compared with the last path component of
						// "appliances/oven_anim". A name starting with (Clone) is left whole,
						// because the index must be above zero.
						int lastIndex = childName.LastIndexOf("(Clone)");

						if(lastIndex > 0)
						{
							childName = childName.Remove(lastIndex, (childName.Length - lastIndex));
						}

						string lastPathComponent = SCUtilities.LastPathComponent(inSchemaName);
						if(lastPathComponent == childName)
						{
							found = true;
							helper = childAnim.GetComponent<CAnimatorHelper>();
							// A looping reuse restarts nothing. A one-shot reuse re-enables the
							// Animator and helper, resets speed to 1, shows the element and
							// installs inSelector or the default no-loop end handler.
							if(!shouldLoop)
							{
							
								CRenderElement animElement = childAnim.GetComponent<CRenderElement>();
								Animator animNew = childAnim.GetComponent<Animator> ();

								animNew.enabled = true;
								helper.enabled = true;

								animNew.speed = 1.0f;
								
								animElement.SetIsVisible(true);
								if(animElement != null)
								{
									if(inSelector != null){
										animElement.AnimationDidEndSelector = inSelector;
									}
									else{
										animElement.AnimationDidEndSelector = animElement.AnimatonEndWithNoLoop;
									}
								}

							}
						}
					}
				}
			} // for
			
			// When no matching pivot was found, frame and alpha are captured before anything
			// changes. A previous container has its playback stopped and is handed to a coroutine
			// for release.
			if (!found)
			{
				CRect origionalFrame = inElement.GetFrame();
				
				float origionalAlpha = inElement.GetAlpha();
				
				if (inElement.m_Container != null)
				{
					Animator animInElement = inElement.m_Container.gameObject.GetComponent<Animator> ();
					animInElement.StopPlayback();
					CCoroutineCreator.Instance().StartCoroutine(CRenderElement.ReleaseObject(inElement.m_Container));
					inElement.m_Container = null;
				}
				
				GameObject aGameObj = SCUnityAnimationController.Instance().GetAnimationObjectWithName(inSchemaName);
				if (aGameObj != null)
				{
					string sortingLayer = inElement.SortingLayer;
					CRenderElement element = aGameObj.GetComponent<CRenderElement>();
					element.SortingLayer = sortingLayer;
					
					CRect frame = element.GetFrame();
					inElement.m_Container = element;
					inElement.SetIsDirty(true);
					inElement.mAnyChanges |= Changes.Frame;
					element.m_ParentElement = inElement;
					element.mParGONeeded = true;
					element.SetupPivotObject();
					element.UpdateLayerMask(element.gameObject.transform,inElement.gameObject.layer);
					
					CPoint aScaleValue = CGeometry.CPointMake(1.0f, 1.0f);
					// With the Scale bit, the animation is scaled by original size over animation
					// frame size, e.g. 200 x 100 against 100 x 50 gives (2, 2), and the pivot is
					// set to (0, 0); without it the scale stays (1, 1).
					if ((inLoadParam & (int)SCAnimLoadParam.eSCAnimLoadParamScale) == (int)SCAnimLoadParam.eSCAnimLoadParamScale) {
						aScaleValue = CGeometry.CPointMake(origionalFrame.size.width / frame.size.width,
						                                   origionalFrame.size.height / frame.size.height);
						
						CPoint point = CGeometry.CPointMake(0.0f, 0.0f);
		
						point.x =  0;
						point.y =  0;
						inElement.m_SegAnimPivot = point;
						inElement.mIsSegAnimPivotSet = true;
						
					}

					
					// Either the parent object or the animation object itself is placed under
					// inElement. In both branches the animation object ends with a negative Y
					// scale and a Z scale of -2, flipping it vertically.
					if(element.mParGONeeded)
					{
						element.mParGameObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
						element.mParGameObject.transform.SetParent(animContainer.transform, false);
						element.mParGameObject.transform.localScale = new Vector3(aScaleValue.x,aScaleValue.y,1.0f);
						aGameObj.transform.localScale = new Vector3(1,-1.0f,-2);

					}
					else
					{
						aGameObj.transform.SetParent(animContainer.transform, false);
						aGameObj.transform.localScale = new Vector3(aScaleValue.x,-aScaleValue.y,-2.0f);
					}
					aGameObj.transform.localPosition = new Vector3(0,0,0);

					// As in LoadSegmentedSchemaForElement, an unset Frame or Alpha bit restores
					// the value captured before loading.
					if ((inLoadParam & (int)SCAnimLoadParam.eSCAnimLoadParamFrame) != (int)SCAnimLoadParam.eSCAnimLoadParamFrame) {
						inElement.SetFrame(origionalFrame, false);
					}
					if ((inLoadParam & (int)SCAnimLoadParam.eSCAnimLoadParamAlpha) != (int)SCAnimLoadParam.eSCAnimLoadParamAlpha) {
						inElement.SetAlpha(origionalAlpha);
					}
					
					// Each direct child's graphic names are rewritten into real paths and
					// collected into gxStrings. An entry rewritten to empty, because a nested anim
					// or schema was loaded in its place, is dropped.
					int subChildCount = aGameObj.transform.childCount;
					for (int j = 0; j < subChildCount; j++)
					{
						GameObject childObj = aGameObj.transform.GetChild(j).gameObject;
						
						CRenderElement childElement = childObj.GetComponent<CRenderElement>();
						
						if (childElement != null)
						{
							if(childElement.Graphics != null && childElement.Graphics.Count > 0){
								
								int gxCount = 0;
								List<string> gxStrings = new List<string>();
								for (; gxCount < childElement.Graphics.Count; gxCount++)
								{
									string childGraphic = childElement.Graphics[gxCount];
									
									// The suffix is the text between the last underscore and the
									// last dot: "steam_anim.png" gives "anim" and "tree_b.png"
									// gives "b". A name lacking either character gives an empty
									// suffix.
									int lastIndex = childGraphic.LastIndexOf("_");
									int dotIndex = childGraphic.LastIndexOf(".");
									string suffix = string.Empty;
									if (lastIndex != -1 && dotIndex != -1)
									{
										suffix = childGraphic.Substring(lastIndex+1, dotIndex-lastIndex-1);
									}
									if (suffix == "anim")
									{
										// Nested animations take the first path segment of
										// inSchemaName as prefix; for example,
										// "bowl_smoke_anim.png" inside "appliances/oven_anim"
										// becomes "appliances/bowl_smoke_anim". They load
										// recursively into the child with this call's loop flag
										// and load params but without an end selector.
										string animName = childGraphic.Substring(0, dotIndex);
										lastIndex = inSchemaName.IndexOf("/");
										if (lastIndex != -1)
										{
											suffix = inSchemaName.Substring(0, lastIndex+1);
											animName = suffix + animName;
										}

										//bowl_smoke_anim Anim schema query to "ui" path, should be replaced with base path.
										//"ui/ribbon_blast_anim", "ui/star_blast_anim" Replacing ui path with terrain path.
										// "ui/star_blast_anim" also loads the image from ui_graphics while we are looking for the exact animation/image in particles folder.

										if(animName == "appliances/bowl_smoke_anim")
										{
											// inAssetPath is a parameter, so the new value also
											// applies to every graphic and child processed after
											// this one in the loops.
											inAssetPath = "assets/images/particles/smoke_sequence";
										}
										else if(animName == "ui/ribbon_blast_anim")
										{
											animName = "terrain/ribbon_blast_anim";
											inAssetPath = "";
										}
										else if(animName == "ui/star_blast_anim")
										{
											inAssetPath = "assets/images/particles";
										}


										childGraphic = string.Empty;
										LoadAnimationForElement(childElement,inScene,animName,inImagePath,inAssetPath,shouldLoop,inLoadParam);
									}
									else if (suffix == "schema")
									{
										// Only when inSchemaName has a slash is the name rewritten
										// to main_ui/ plus the text before the first "schema",
										// less one character; "panel_schema.png" gives
										// "main_ui/panel". The child is then loaded as a scene
										// schema and given the color (0, 0, 0, 0.01). Its
										// container is flipped on Y and centered on the child.
										string schemaName = childGraphic.Substring(0, dotIndex);

										lastIndex = inSchemaName.IndexOf("/");
										if (lastIndex != -1)
										{
											lastIndex = schemaName.IndexOf("schema");
											suffix = schemaName.Substring(0, lastIndex -1 );
											schemaName = "main_ui/" +suffix;
										}
										
										childGraphic = string.Empty;
										LoadSceneSchemaForElement (childElement,
										                           inScene,
										                           schemaName);
										childElement.SetIsVisible (true);
										
										childElement.SetColor (CGeometry.CRectMake (0.0f, 0.0f, 0.0f, 0.01f));
										
										childElement.ClearGraphics ();
										childElement.m_Container.SetScaleValue (CGeometry.CPointMake (1.0f,
										                                                              -1.0f));
										childElement.m_Container.m_SubZorderLevel = -2;
										CRect cFrame = childElement.m_Container.GetFrame ();
										cFrame.origin.x = -(cFrame.size.width * 0.5f);
										cFrame.origin.y = -(cFrame.size.height * 0.5f);
										childElement.m_Container.SetFrame (cFrame, false);
										List<CRenderElement> subElements = childElement.m_Container.GetSubElements ();
										// The first sub element gets the highest z order: with
										// three sub elements, indexes 0, 1 and 2 get 3, 2 and 1.
										for (int k = subElements.Count-1; k >= 0; k--) {
										
											CRenderElement subElement = subElements[k];
											subElement.SetZOrder (subElements.Count - k);
										}
									}
									else if(inImagePath.Length > 0 && suffix.Length == 1)
									{
										childGraphic = inImagePath;
										
										if (CUtilities.IsAlpha(suffix[0])) {
											dotIndex = inImagePath.LastIndexOf(".");
											childGraphic = childGraphic.Insert(dotIndex, "_"+suffix);
										}
									}
									else if(inImagePath.Length > 0 && suffix.Length > 1 && suffix == "attribute")
									{
										childGraphic = inImagePath;
									}
									else if(inAssetPath.Length > 0)
									{
										// Otherwise only the file name is kept and a folder is
										// chosen for it: names containing dust_ go to the
										// particles folder, star_glow to the level_up folder, and
										// all others to inAssetPath.
										string lstComp = CUtilities.LastPathComponent(childGraphic);
                                        if (lstComp.IndexOf("dust_") != -1)
                                        {
                                            string crushingPath = "assets/images/particles";
                                            childGraphic = crushingPath + "/" + lstComp;
                                            
                                        }
										else if (lstComp.IndexOf("star_glow") != -1)
										{
											string starGlowPath = "assets/images/ui_graphics/level_up";
											childGraphic = starGlowPath + "/" + lstComp;
											
										}
										else
										{
											childGraphic = inAssetPath + "/" + lstComp;
										}
										
									}
									else if(inAssetPath.Length == 0)
									{
										// With no asset path, GetAssetPathForSchema picks a folder
										// by schema name. For schemas it does not list, it returns
										// an empty string and the bare file name is used.
										string lstComp = CUtilities.LastPathComponent(childGraphic);
										string assetPath = GetAssetPathForSchema(inSchemaName,lstComp);
										childGraphic = assetPath + lstComp;
										
									}
									if(childGraphic.Length > 0)
									{
										gxStrings.Add (childGraphic);
									}
								}

								if (gxStrings.Count > 0)
								{
									// The new list replaces the child's graphics. The color is
									// then set to SC_LIGHT_FADED_COLOR and straight back to its
									// previous value before the child is started.
									childElement.Graphics = gxStrings;
									childElement.SetIsDirty(true);
									CRect color = childElement.GetColor();
									childElement.SetColor(SCDefaults.SC_LIGHT_FADED_COLOR);
									childElement.SetColor(color);
								}
								
								
								childElement.Start();
								
								childElement.UpdateGameObejctComponentsBegin();
							}
							
							// The sorting layer is copied to every child that has a
							// CRenderElement, including children without graphics.
							childElement.SortingLayer = sortingLayer;
							childElement.UpdateSortingLayer();
						}
					}
					CRenderElement anim = aGameObj.GetComponent<CRenderElement> ();
					Animator animPrefab = aGameObj.GetComponent<Animator> ();
					if(anim != null && animPrefab != null) {
						// BaseController holds the prefab's own controller. OverrideLoopController
						// first gets the same controller, then is replaced by whatever the lookup
						// returns for inSchemaName plus _loop, e.g. "appliances/oven_anim_loop".
						anim.BaseController = animPrefab.runtimeAnimatorController;
						anim.OverrideLoopController = animPrefab.runtimeAnimatorController;
						
						string controllerName = inSchemaName + "_loop";
                        
						anim.OverrideLoopController = SCUnityAnimationController.Instance().GetAnimationControllerWithName(controllerName);
						
						animPrefab.updateMode = AnimatorUpdateMode.Normal;
						// CullCompletely stops the Animator entirely while its renderers are off
						// screen.
						animPrefab.cullingMode = AnimatorCullingMode.CullCompletely;

						helper = anim.gameObject.GetComponent<CAnimatorHelper>();
						if(null == helper)
						{
							helper = anim.gameObject.AddComponent<CAnimatorHelper>();
						}	


					}

					if(!shouldLoop)
					{
						if(anim != null)
						{
							if(inSelector != null){
								anim.AnimationDidEndSelector = inSelector;
							}
							else{
								anim.AnimationDidEndSelector = anim.AnimatonEndWithNoLoop;
							}
						}
					}

				}
			}
				
			// The element is made visible on every path, including when no animation object was
			// found.
			inElement.SetIsVisible(true);
				
			return helper;
		}
		
		/// <summary>
		/// Builds a fresh, uncached guide animation from the bytes at SCDefaults.kSCAnimationPath;
		/// only the bytes are cached. It loops over all frames from 0 to count - 1, e.g. 0 to 11
		/// for twelve frames, and sets AlwaysPlay. Unlike LoadSegmentedAnimationForElement, it
		/// keeps existing animations and sub element visibility. Returns null for a null element or
		/// missing data.
		/// </summary>
		public CSegmentedAnimation LoadGuideAnimationForElement(CRenderElement inElement,string inSchemaName,bool shouldLoop = false,AniamtionHandler inSelector = null)
		{
			CSegmentedAnimation anim = null;

			if (inElement != null)
			{				
				byte[] btSchemaData = GetDataForSegmentedAnimation(inSchemaName,SCDefaults.kSCAnimationPath);
				if(btSchemaData != null)
				{
					anim = new CSegmentedAnimation();
					// These are the UI and tutorial flags that GetSegmentedAnimation derives from
					// the name; here UI is forced on and tutorial off.
					anim.Init(btSchemaData, true, false);
					anim.SetLoop(shouldLoop);
					anim.SetIsGuide(true);
					anim.SetLoopStartIndex(0);
					anim.SetLoopEndIndex(anim.GetFrameCount() - 1);
					if (!shouldLoop)
					{
						anim.SetAnimationDidEndSelector(inSelector);
					}
					inElement.AddAnimation(anim);
					anim.SetAnimationReceiver(inElement);
					anim.AlwaysPlay = true;
					anim.SetIsPaused(false);
				}
			}
			
			return anim;
			
		}
		
		/// <summary>
		/// Maps a few animation schemas to image folders, each ending in a slash so the caller can
		/// append the file name. For example, "terrain/construction_hammer_anim" with "dust_3.png"
		/// gives kSCImagePath plus "/particles/", and with "hammer.png" gives kSCImagePath plus
		/// "/terrain/". Any other schema gives string.Empty.
		/// </summary>
		public string GetAssetPathForSchema(string inSchemaPath, string inImageName)
		{
			
			string assetPath = string.Empty;
			
			if (inSchemaPath == "terrain/ribbon_blast_anim" ||
			    inSchemaPath == "terrain/blast_anim")
			{
				assetPath = SCDefaults.kSCImagePath + "/particles/";
			}
			else if (inSchemaPath == "terrain/construction_hammer_anim")
			{
				int lastIndex = inImageName.IndexOf("dust_");
				if (lastIndex == -1)	// Hammer
				{
					assetPath = SCDefaults.kSCImagePath + "/terrain/";
				}
				else	// Crushing
				{
					assetPath = SCDefaults.kSCImagePath + "/particles/";
				}
					
			}
			
			return assetPath;
		}

		/// <summary>
		/// Loads the base map on the first call and applies the tile scale once. Later calls return
		/// the same object until something sets mBaseTileMap back to null.
		/// </summary>
		public CTileMap GetBaseTileMap()
		{
			
			if(mBaseTileMap == null)
			{
            
				mBaseTileMap = CTileMapManager.Instance().LoadTileMapFromFile(SCDefaults.SC_MAP_NAME);
				mBaseTileMap.SetMapScale(SCDefaults.kTileMapTileScale);				
			}
			
			return mBaseTileMap;
			
		}

	}
}
