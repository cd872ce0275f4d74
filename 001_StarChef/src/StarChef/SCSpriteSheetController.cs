/*
 * Builds lookup tables of atlas sprites once, then answers sprite requests by file name,
 * preferring a retina variant, then an HD variant, then the plain one. SharedInstance creates or
 * finds the single controller, and Awake registers it as the shared reference and copies the
 * parallel lists from the SCSpriteSheetList prefab. Awake splits each entry's name at "$" into a
 * folder path and a sprite name, and files the sprite and its size into tables keyed by
 * "path/name". Lookups strip a fixed 14-character prefix and the extension from the requested file
 * name before reading those tables. GetSprite can fall back to GetSpriteForPath, which loads from
 * the texture manager, asset bundles or Resources and registers what it finds with the texture
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Neuron;

namespace StarChef
{
	public class SCSpriteSheetController : MonoBehaviour 
	{
		/// <summary>
		/// Set by SharedInstance and by Awake, and cleared by DeleteInstance so that the next
		/// SharedInstance call builds a new controller.
		/// </summary>
		private static SCSpriteSheetController s_globalRef = null;

		/// <summary>
		/// Parallel lists in which one index describes one atlas entry; Awake empties the sprite
		/// and size lists, and keeps in the name list only the HD entries it skipped.
		/// </summary>
		public List<Sprite> 	mTextureSprites = new List<Sprite>();
		public List<string> 	mTextureNames 	= new List<string>();
        public List<Vector2> 	mTextureSizes 	= new List<Vector2>();

		/// <summary>
		/// All three tables use the key "path/specificName", and specificName keeps its suffix:
		/// "terrain_100$grass_100" becomes path "terrain" and key "terrain/grass_100", which the
		/// lookups reach by appending "_100" to "terrain/grass".
		/// </summary>
		private Dictionary<string,Sprite> m2xTextureTable = new Dictionary<string, Sprite>();
		private Dictionary<string, Sprite> m_100TextureTable = new Dictionary<string, Sprite>();
		private Dictionary<string, Sprite> mGeneralTextureTable = new Dictionary<string, Sprite> ();
		/// <summary>
		/// Filled with skipped HD entries during Awake and cleared at the end of Awake.
		/// </summary>
		private Dictionary<string, string> mDiscardedTextures = new Dictionary<string, string> ();
		/// <summary>
		/// Sizes are stored under the same keys as the three sprite tables.
		/// </summary>
		private Dictionary<string, Vector2> mSpriteOriginalSizes = new Dictionary<string, Vector2>();

		private const string kStringDoller = "$";
		private const string kStringUnScore = "_";
		private const string kStringHiphen = "-";
		private const string kStringHDKey = "_100";
		private const string kStringRetinaKey = "@2x";
		private const string kStringPathSep = "/";

		public static SCSpriteSheetController SharedInstance() 
		{
			if( s_globalRef == null )
			{
				GameObject parent = InterfaceUtility.GetInterfaceUtilityParent();


				// The first choice is to instantiate the prefab from the sprite asset bundle; its
				// Awake also sets s_globalRef before GetComponent assigns it again.
				UnityEngine.Object kSCSpritsheetAB = Neuron.CAssetBundleManager.Instance.LoadAssetFromSpriteAssetBundle("prefab/scspritesheetcontroller.prefab") ;
				if( kSCSpritsheetAB != null )
				{
					GameObject obj = (GameObject)GameObject.Instantiate( (GameObject) kSCSpritsheetAB );
					obj.name = "SCSpriteSheetController";
					obj.transform.SetParent( parent.transform );
					s_globalRef = obj.GetComponent<SCSpriteSheetController>();

					Neuron.CAssetBundleManager.Instance.UnloadSpriteAssetBundle("prefab/scspritesheetcontroller.prefab") ;
				

					return s_globalRef;
				}


				#pragma warning disable 0618
				// Reached only when the prefab could not be loaded; an existing object with this
				// name is reused, otherwise a bare object with a new component is created.
				GameObject foundObj = GameObject.Find("SCSpriteSheetController");
				#pragma warning restore 0618
				if( foundObj == null )
				{
					foundObj = new GameObject("SCSpriteSheetController");
					foundObj.transform.SetParent( parent.transform );
					s_globalRef = foundObj.AddComponent<SCSpriteSheetController>();
				}
				else
				{
					s_globalRef = foundObj.GetComponent<SCSpriteSheetController>();
				}
			}

			return s_globalRef;
		}

		public static void DeleteInstance()
		{
			if( s_globalRef != null )
			{
				// Destroys the object at once, so its tables are gone before this call returns.
				DestroyImmediate( s_globalRef.gameObject );
			}

			s_globalRef = null;
		}

		void Awake()
		{
			s_globalRef = this;

			// Clears the tables so that a repeated Awake does not hit duplicate keys in Add.
			m2xTextureTable.Clear();
            m_100TextureTable.Clear();
			mGeneralTextureTable.Clear ();
		    mDiscardedTextures.Clear ();
		    mSpriteOriginalSizes.Clear();

		    // atlas list
		    GameObject script = Resources.Load("Prefab/SCSpriteSheetList") as GameObject;
		    // When the list prefab is missing, the loop runs over whatever the serialized lists
		    // already contain.
		    if(script != null)
		    {
		    	SCSpriteSheetList list = script.GetComponent<SCSpriteSheetList>();
		       	mTextureSprites.AddRange(list.mTextureSprites);
		       	mTextureNames.AddRange(list.mTextureNames);
		   		mTextureSizes.AddRange(list.mTextureSizes);
		    }
		
		    // Store the atlas into different tables based on resolution
		    bool isResolutionRetina = SCDeviceManager.Instance.IsRetina();
            bool isResolutionIPad = SCDeviceManager.Instance.IsIpad();
		    int i = 0;
		    // The target folders only decide whether an HD entry is kept: on retina devices the
		    // list is terrain and character, on other devices it has all five folders.
		    string[] targetMap = new string[] {"terrain","character"};

		    if(isResolutionRetina == false)
            {
                targetMap = new string[] {"terrain", "character", "decorative", "appliances", "backyard" };
		    }

		    // HD entries in a target folder are kept only on a retina iPad; HD entries in other
		    // folders are always kept.
		    bool isTargetToHD = isResolutionRetina && isResolutionIPad;

			var name = string.Empty;
			var index = 0;
			var path = string.Empty;
			string specificName;
			Sprite spriteInstance;
			string fullPath = "";

			for( i = 0; i < mTextureNames.Count; ++i ) 
			{
				name = mTextureNames[i];
				index = name.IndexOf(kStringDoller);

				path = string.Empty;
				specificName = name;
				spriteInstance = null;
				fullPath = "";

				// A name with no "$", or with "$" first, keeps an empty path and its whole text,
				// so its key becomes "/name".
				if( index > 0 )
				{
					path = name.Substring(0,index);
					// Cuts at the first hyphen, so "terrain-2$grass" gives the path "terrain".
					int indenxOfScore = path.IndexOf(kStringHiphen);
					if(indenxOfScore>=0){
						path= path.Substring(0,indenxOfScore);
					}

					//remove the extension string "_100" or "@2x" 
					if(path.Contains(kStringRetinaKey) || path.Contains(kStringHDKey))
					{
						// Cuts at the last underscore: "terrain_100" becomes "terrain", and
						// "terrain_a_100" becomes "terrain_a".
						var i_score = path.LastIndexOf(kStringUnScore);
						if( i_score >= 0 )
						{
							path = path.Substring(0,i_score);
						}
					}
					
					specificName = name.Substring( index + 1 );
				}
				
				bool isTargetMap = false;

				for(int j = 0; j < targetMap.Length; j++)
				{
					// A substring match, so a folder such as "backyard_extra" also counts as
					// "backyard".
					if(path.Contains(targetMap[j]))
					{
						isTargetMap = true;
					}
				}

			    spriteInstance = mTextureSprites[i];
			    fullPath = path + kStringPathSep + specificName;

				// The HD suffix is tested first, so a name holding both "_100" and "@2x" goes to
				// the HD table.
				if( specificName.Contains(kStringHDKey) ) 
				{
					// && binds tighter than ||, so this reads as !isTargetMap || (isTargetMap &&
					// isTargetToHD); a skipped entry keeps its name and size.
					if(!isTargetMap || isTargetMap && isTargetToHD)
                    {
						// On a duplicate key the first entry wins, and the later one is still
						// marked as handled.
						if( !m_100TextureTable.ContainsKey(fullPath) ) 
						{
							m_100TextureTable.Add(fullPath, spriteInstance );
							mSpriteOriginalSizes.Add(fullPath, mTextureSizes[i] );
						}					

						mTextureNames[i] = string.Empty;
						mTextureSizes[i] = Vector2.zero;
					}
				}
				else if( specificName.Contains(kStringRetinaKey) ) 
				{
					if( !m2xTextureTable.ContainsKey(fullPath) ) 
					{
						m2xTextureTable.Add(fullPath, spriteInstance );
					    mSpriteOriginalSizes.Add( fullPath, mTextureSizes[i] );
					}

				    mTextureNames[i] = string.Empty;
				}
				else
				{
					if( !mGeneralTextureTable.ContainsKey(fullPath) ) 
					{
						mGeneralTextureTable.Add(fullPath, spriteInstance);
						mSpriteOriginalSizes.Add(fullPath, mTextureSizes[i] );
					}

				    mTextureNames[i] = string.Empty;
				}

				// Only skipped HD entries still have a non-empty name at this point.
				if( mTextureNames[i] != string.Empty && !mDiscardedTextures.ContainsKey(fullPath) )
				{
				    mDiscardedTextures.Add(fullPath, path);
				}
			}

            // After this the name list holds only skipped HD names and no longer lines up with the
            // cleared sprite and size lists.
            mTextureNames.RemoveAll(textureName => textureName == string.Empty);
		    mTextureSprites.Clear();
		    mTextureSizes.Clear();
		    mDiscardedTextures.Clear();

		    if( !isResolutionRetina ) 
		    {
                // Retina sprites are dropped on non-retina devices; lookups check
                // SCUtilities.IsRetina separately.
                m2xTextureTable.Clear();
		    }

			StartCoroutine(SheetUnloadUnusedAssets());
		}

		/// <summary>
		/// Waits for the unload of assets no longer referenced, such as the cleared lists, and then
		/// forces a garbage collection.
		/// </summary>
		IEnumerator SheetUnloadUnusedAssets()
		{
			yield return Resources.UnloadUnusedAssets();

			System.GC.Collect();
		}

		/**
		 * This function apply to the file name ( eg : appliances/crepe_maker.png )
		 * 
		 * @param inFileName: file name I want to find
		 * @param CheckResource: check resource folder
		 * @return The sprite object 
		 *
		 **/
		public Sprite GetSprite(string inFileName, bool CheckResource = false, bool isRhombus = false)
		{
			Sprite returnSprite = null;
			// Null or empty input returns null; the path loader runs only when the table lookup
			// misses and CheckResource is true.
			if(!string.IsNullOrEmpty(inFileName))
			{
		        var sprite = GetSpriteForFileName(inFileName);
			    if (sprite)
			    {
			        returnSprite = sprite;
			    }
			    else if(CheckResource)
                {
					returnSprite = GetSpriteForPath(inFileName, isRhombus);
			    }
			}

			return returnSprite;
		}

		public Texture2D LoadTextureWithFile( string inFileName )
		{
			Texture2D image = null;
			if(!string.IsNullOrEmpty(inFileName))
			{
		        var sprite = GetSpriteForFileName(inFileName);
			    if (sprite)
			    {
					// Returns the whole atlas texture, not only the sprite's region of it.
					image = sprite.texture;
			    }
			}

			return image;
		}

		/**
		 * mTextureNames contains many texture names (not file names)
		 * we switch the function based on the device is retina or not and return the specific 
		 * one based on the device resolution
		 * 
		 * @param inFileName: the file name we want to search
		 * @return the sprite object
		 * 
		 **/
		private Sprite GetSpriteForFileName(string inFileName)
		{
		    string name = string.Empty;
		    Sprite returnSprite = null;

		    // The first 14 characters and the extension are removed: for any 14-character prefix
		    // followed by "terrain/grass.png", name becomes "terrain/grass"; when the last dot is
		    // not past index 14, the result is null.
		    int resourceIndex = 14; 
		    if (inFileName.Length > resourceIndex) 
			{
		        int dotIndex = inFileName.LastIndexOf('.');

		        if (dotIndex > resourceIndex) 
				{
		            name = inFileName.Substring(resourceIndex, dotIndex - resourceIndex);
		            returnSprite = GetTextureForFileNameFromAtlas(name);
		        }
		    }

		    return returnSprite;
		}


		/// <summary>
		/// The sheet's sprite name and its rectangle in texture coordinates (0 to 1 of the sheet) for a texture
		/// file name; false when no sheet holds it.
		/// </summary>
		public bool GetSpriteNameAndUVForTextureName(string inFileName, out string outName, out Rect outUVRect)
		{
			outName = string.Empty;
			outUVRect = new Rect(0, 0, 0, 0);
			Sprite sprite = string.IsNullOrEmpty(inFileName) ? null : GetSpriteForFileName(inFileName);
			// The zero-size check keeps the divisions below from dividing by zero.
			if (sprite == null || sprite.texture == null || sprite.texture.width == 0 || sprite.texture.height == 0)
			{
				return false;
			}
			outName = sprite.name;
			// Turns pixel units into fractions of the sheet: x 64 and width 128 on a 512-wide
			// texture give 0.125 and 0.25.
			outUVRect = new Rect(sprite.rect.x / sprite.texture.width, sprite.rect.y / sprite.texture.height, sprite.rect.width / sprite.texture.width, sprite.rect.height / sprite.texture.height);
			return true;
		}

		public Vector2 GetSpriteSizeForFileName( string inSpriteName )
		{
			Vector2 outVec = Vector2.zero;

			// Uses the same prefix stripping and variant order as GetTextureForFileNameFromAtlas,
			// and returns Vector2.zero when nothing is found.
			if(inSpriteName.Length > 0)
			{
				int resourceIndex = 14;
				if (inSpriteName.Length > resourceIndex) 
				{
		            int dotIndex = inSpriteName.LastIndexOf('.');
		            if (dotIndex > resourceIndex) 
					{
		                string name = inSpriteName.Substring(resourceIndex, dotIndex - resourceIndex);

						if( SCUtilities.IsRetina() ) 
						{
							string searchName = name + kStringRetinaKey;

							// TryGetValue writes zero on a miss, so the next variant is tried; a
							// stored size of zero falls through the same way.
							mSpriteOriginalSizes.TryGetValue(searchName, out outVec );
						}

						if( outVec == Vector2.zero && Neuron.CGameManagerWrapper.IsExtensionNameTexturesSet() ) 
						{
							string searchName = name + kStringHDKey;
							mSpriteOriginalSizes.TryGetValue(searchName, out outVec );
						}

						if( outVec == Vector2.zero ) 
						{
							mSpriteOriginalSizes.TryGetValue(name, out outVec );
						}
		            }
		        }
			}

			return outVec;
		}

		private Sprite GetTextureForFileNameFromAtlas(string inName)
		{
		    // Priority is retina, then HD, then plain: on a retina device "terrain/grass" is first
		    // looked up as "terrain/grass@2x".
		    Sprite returnSprite = null;
		    string name = inName;

		    if (SCUtilities.IsRetina()) 
			{
				name = inName + kStringRetinaKey;
				m2xTextureTable.TryGetValue(name, out returnSprite);
		    }

			if (returnSprite == null && Neuron.CGameManagerWrapper.IsExtensionNameTexturesSet()) 
			{
				name = inName + kStringHDKey;
				m_100TextureTable.TryGetValue(name, out returnSprite);
		    }

		    if (returnSprite == null) 
			{
		        mGeneralTextureTable.TryGetValue(inName, out returnSprite);
		    }

		    return returnSprite;
		}

		private Sprite GetSpriteForPath(string inPath, bool isRhombus = false)
		{
		    // The extension is kept with its dot for asset bundle names, and dropped from the
		    // Resources and texture manager names.
		    int name_resourceIndex = inPath.LastIndexOf('.');
		    string extensionName = string.Empty ;

		    if (name_resourceIndex > 0) 
			{
				extensionName = inPath.Substring(name_resourceIndex, inPath.Length - name_resourceIndex);

                inPath = inPath.Substring(0, name_resourceIndex);
		    }


            string testPath = inPath;

		    string nonExtensionPath = testPath;
		    Sprite spriteInstance = null;

		    // Every successful load sets flag to true; only a "_nu" sprite already in the texture
		    // manager clears it, so that sprite is not added again.
		    bool flag = true;

		    // Each variant is tried in the texture manager, then the asset bundle, then Resources,
		    // in the order retina, HD, plain; the plain name is tried only when the HD setting is
		    // off or the HD load failed.
		    if (SCUtilities.IsRetina()) 
			{
				testPath += kStringRetinaKey;
				spriteInstance = CTextureManager.Instance().GetSpriteByName(testPath);

				if(null == spriteInstance) 
				{
				    var assetBundle = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(testPath + extensionName, typeof(Sprite));
				    spriteInstance = assetBundle as Sprite;

				    if (spriteInstance == null) 
					{
		                spriteInstance = UnityEngine.Resources.Load(testPath, typeof(Sprite)) as Sprite;
				    }

				    if(null != spriteInstance) 
					{
				        flag = true;
				    }
				}
            }

		    if(spriteInstance == null) 
            {
		       if (Neuron.CGameManagerWrapper.IsExtensionNameTexturesSet()) 
               {
                    testPath = inPath + kStringHDKey;
                    spriteInstance = CTextureManager.Instance().GetSpriteByName(testPath);

                    if(null == spriteInstance) 
                    {
                        var assetBundle = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(testPath + extensionName, typeof(Sprite));
                        spriteInstance = assetBundle as Sprite;

                        if( spriteInstance == null)
                        {
                            spriteInstance = Resources.Load(testPath, typeof(Sprite)) as Sprite;
                        }

                        if(spriteInstance == null)
                        {
                            testPath = nonExtensionPath;
                            
                            spriteInstance = CTextureManager.Instance().GetSpriteByName(testPath);

                            if (spriteInstance == null)
                            {
                                var assetBundle1 = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(testPath + extensionName, typeof(Sprite));
                                spriteInstance = assetBundle1 as Sprite;

                                if (spriteInstance == null)
                                {
                                    spriteInstance = Resources.Load(testPath, typeof(Sprite)) as Sprite;
                                }

                                if (null != spriteInstance) 
	                            {
		                            flag = true;
		                        }
                            }
                        }
                        else 
                        {
                            flag = true;
                        }
                    }
                } 
                else 
                {
                   testPath = nonExtensionPath;
                    
                    spriteInstance = CTextureManager.Instance().GetSpriteByName(testPath);

                    if (spriteInstance == null)
                    {
                        var assetBundle = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(testPath + extensionName, typeof(Sprite));
                        spriteInstance = assetBundle as Sprite;

                        if (spriteInstance == null)
                        {
                            spriteInstance = UnityEngine.Resources.Load(testPath, typeof(Sprite)) as Sprite;
                        }

                        if (null != spriteInstance) 
	                    {
		                    flag = true;
		                }
                    }
                }
            }
		    else 
			{
		        flag = true;
		    }

			// testPath is the variant tried last, so after a retina hit the "_nu" name is
			// "...@2x_nu"; on a miss every sub-sprite at that path is loaded and the last one
			// whose name contains "_nu" is used.
			if( isRhombus ) 
                    {
				Sprite nuSprite = CTextureManager.Instance().GetSpriteByName(testPath + "_nu");
				if( nuSprite == null ) 
				{
					UnityEngine.Object[] loadingItems = null;
                    loadingItems = CAssetBundleManager.Instance.LoadAssetWithSubAssetFromAssetBundle(testPath + extensionName, typeof(Sprite));

					if (loadingItems == null)
                    {
                        loadingItems = UnityEngine.Resources.LoadAll<Sprite>(testPath);
					}

					// The key gets "_nu" whether or not a match is found, so a base sprite would
					// then be registered under the "_nu" key.
					testPath += "_nu";

					if( loadingItems.Length > 1 ) 
					{
						for( int nuFinder = 0; nuFinder < loadingItems.Length; nuFinder++ )
						{
							if( loadingItems[nuFinder].name.Contains("_nu") ) 
							{
							    spriteInstance = loadingItems[nuFinder] as Sprite;
							    flag = true;
							}
						}
					}
				}
				else 
				{
					spriteInstance = nuSprite;
					flag = false;
				}
		    }

			if( flag && spriteInstance != null )
			{
				// Registers the sprite under the last path tried, so later lookups for that name
				// hit the texture manager first.
				CTextureManager.Instance().AddSprite(spriteInstance, testPath);
            }

		    // Sprites whose names contain "floor" are neither retained nor recorded with a full
		    // path.
		    if (spriteInstance != null && !spriteInstance.name.Contains("floor")) 
			{
                CTextureManager.Instance().Retain(spriteInstance.name);
                CTextureManager.Instance().addFullSpritePath(spriteInstance.name, testPath);
            }

		    return spriteInstance;
		}
	} // End class SCSpriteSheetController

} // End namespace StarChef
