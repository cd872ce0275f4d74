/*
 * Caches textures, sprites and materials by name, and loads textures from sprite sheets, asset
 * bundles, Resources or files on disk. LoadTextureWithFile is the main path. It strips the
 * extension to get a resource name and checks the cache for a "_100", "@2x" or plain variant. It
 * then loads the first variant it can find, caches it under that variant's name and makes a
 * "Sprites/Default" material for it. mMaterialKey is shared state that carries the material key
 * out of that call, which lets the overloads taking a material list add the matching material.
 * Sprites can be reference counted with Retain and Release, which unloads them when the count
 * reaches zero.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using StarChef;
using Neuron;

namespace Neuron
{
        public class CTextureManager
	{
		private static CTextureManager _instance = null;
		private static bool applicationIsQuitting = false;
		/// <summary>
		/// Set by the overloads before the main load and by AddMaterialForTexture after it; an
		/// empty value means there is no material for the caller to pick up.
		/// </summary>
		private string mMaterialKey;
		
		protected Dictionary<string, Texture2D> mTextures;
		/// <summary>
		/// One count per key; a key is removed once its count drops to zero.
		/// </summary>
		protected Dictionary<string, int> mTextureRetainCount;
		protected Dictionary<string, string> mTexturePathMap;
		protected Dictionary<string, Material> mMaterials;
		protected Dictionary<string, Sprite> mSprites;
		/// <summary>
		/// Maps a short sprite key to the key under which the sprite is stored in mSprites; Release
		/// uses it to find what to unload.
		/// </summary>
		protected Dictionary<string, string> mSpriteFullPath;
		
		public CTextureManager()
		{
			mTextures = new Dictionary<string, Texture2D>();
			mTextureRetainCount = new Dictionary<string, int>();
			mTexturePathMap = new Dictionary<string, string>();
			mSpriteFullPath = new Dictionary<string, string>();
			mMaterials = new Dictionary<string, Material>();
			mSprites = new Dictionary<string, Sprite>();
			
			//Add a white texture by default for color only
			Texture2D tex = new Texture2D(1,1);
			tex.SetPixel(0,0,Color.white);
			tex.Apply();
			// Stored under this key as a plain white texture; UnloadAllTextures also removes it.
			mTextures.Add("white_texture", tex);
		}
		
		public static CTextureManager Instance()
		{        
		    if(applicationIsQuitting){
				return null;
		    }
		    
			if ( _instance == null )
			{
				_instance = new CTextureManager();
			}
			
			return _instance;
		}
		
		public void UnloadAllTextures(){
			// Only drops the references; unlike UnloadTextureWithFileName, the textures, sprites
			// and materials are not destroyed here.
			mTextures.Clear();
		    mSprites.Clear();
		    UnloadAllMaterials();
		}

		public void UnloadAllMaterials()
		{
			mMaterials.Clear();
		}
		
		public void UnloadUnusedTextures(){
			// Only runs the .NET collector; Unity assets are not unloaded by this call.
			GC.Collect();
		}
		
		public void UnloadTexture(Texture2D inTexture){
			if ( inTexture != null )
			{
				// The cache key used is the texture's name, so a texture cached under a different
				// key stays.
				mTextures.Remove( inTexture.name );				
			}	
 		}

		public void UnloadMaterialWithFileName( string inFileName )
		{
			if (!string.IsNullOrEmpty( inFileName ) && mMaterials.ContainsKey(inFileName))
			{
				// The material was created by AddMaterialForTexture and is owned here, so it is
				// destroyed before removal.
				UnityEngine.Object.Destroy(mMaterials[inFileName]);
				mMaterials.Remove(inFileName);
			}
		}
		
		public void UnloadTextureWithFileName( string inFileName, bool unloadMaterial = true)
		{
			if (!string.IsNullOrEmpty( inFileName ) && mTextures.ContainsKey(inFileName) )
			{
				UnityEngine.Object.Destroy(mTextures[inFileName]);				
				mTextures.Remove( inFileName );
			

				// The material shares the texture's key when LoadTextureWithFile made it without a
				// caller-given material name.
				if (unloadMaterial)
					UnloadMaterialWithFileName(inFileName);
			}
 		}
		
		public void UnloadSpriteByName(string inFileName)
		{
			if (!string.IsNullOrEmpty(inFileName) && mSprites!= null && mSprites.ContainsKey(inFileName))
		    {
				UnityEngine.Object.Destroy(mSprites[inFileName]);
				mSprites.Remove(inFileName);
		    }
		}
		
		public Sprite GetSpriteByName(string inFileName)
		{
			if (!string.IsNullOrEmpty(inFileName) && mSprites != null && mSprites.ContainsKey(inFileName))
			{
				return mSprites[inFileName];
			}
			return null;
		}
		
		public string GetTextureFilePath(string inPath)
		{
			string effectivePath = string.Empty;
			
			if ( mTexturePathMap.ContainsKey(inPath) )
			{
				effectivePath = mTexturePathMap[inPath];
			}
			
			return effectivePath;
		}

		public Texture2D LoadTextureWithFileAtPath(string inPath)
		{
			if (string.IsNullOrEmpty(inPath)) return null;

			string filePath;
			// Everything before "assets/" is dropped so the rest can be looked up under local
			// folders. Example: "/x/y/assets/ui/a.png" becomes "assets/ui/a.png".
			int assetsIndex = inPath.IndexOf("assets/");
			if (assetsIndex != -1)
			{
				filePath = inPath.Substring(assetsIndex);
			}
			else
			{
				filePath = inPath;
			}
			
			// Search order: the temporary cache, then persistent data, then the trimmed path as
			// given, then the original path.
			string persistentPath = Path.Combine(Application.temporaryCachePath, filePath);
			if (!File.Exists(persistentPath))
			{
				persistentPath = Path.Combine(Application.persistentDataPath, filePath);
				
				if (!File.Exists(persistentPath))
				{
					persistentPath = filePath;
					
					if (!File.Exists(persistentPath))
					{
						persistentPath = inPath;
					}
				}
			}
			
			if (File.Exists(persistentPath))
			{
				Byte[] bytes = File.ReadAllBytes(persistentPath);
				// The 2x2 size is a placeholder; LoadImage resizes the texture to the image.
				Texture2D texture = new Texture2D(2, 2);
				if (texture.LoadImage(bytes))
				{
					return texture;
				}
			}
			
			return null;
		}
		
		public Texture2D LoadTextureWithFile(string inFileName, ref List<Material> materials, string materialName, TextureAlpha inTextureAlpha = TextureAlpha.TextureAlphaHigh)
		{
			Texture2D retTexture = null;
			// The caller's name replaces the resource name as the material key in the main
			// overload, unless the texture came from a sprite sheet.
			mMaterialKey = materialName;

			retTexture = LoadTextureWithFile(inFileName, inTextureAlpha);

		    // Reads back the key AddMaterialForTexture left, so the material added is the one made
		    // or found for this load.
		    if (!string.IsNullOrEmpty(mMaterialKey))
				materials.Add(mMaterials[mMaterialKey]);

			return retTexture;
		}

		public Texture2D LoadTextureWithFile(string inFileName, ref List<Material> materials, TextureAlpha inTextureAlpha = TextureAlpha.TextureAlphaHigh)
		{
			Texture2D retTexture = null;
			// Cleared so that a key left over from an earlier call cannot add an unrelated
			// material.
			mMaterialKey = string.Empty;

			retTexture = LoadTextureWithFile(inFileName, inTextureAlpha);

		    if (!string.IsNullOrEmpty(mMaterialKey))
				materials.Add(mMaterials[mMaterialKey]);

			return retTexture;
		}

		public Texture2D LoadTextureWithFile(string inFileName, TextureAlpha inTextureAlpha = TextureAlpha.TextureAlphaHigh)
		{		
			Texture2D retTexture = null;
			
			if(!string.IsNullOrEmpty(inFileName))
			{
				string resourceName = inFileName;
				string hiResRetinaTextureFileName = string.Empty;
				string extensionName = string.Empty;
				string fileNameWithoutExtension = string.Empty;
				int startIndex = 0;
				bool shouldAddMaterial = true;
				
				// Sprite-sheet textures take priority and bypass this manager's texture cache.
				retTexture = SCSpriteSheetController.SharedInstance().LoadTextureWithFile(inFileName);
				
				if(retTexture != null)
				{
					resourceName = retTexture.name;
					// When the requested name does not contain the texture's name, as with an
					// atlas, no material is made and the overloads add none.
					if(inFileName.Contains(resourceName) == false)
					{
						shouldAddMaterial = false;
					}
					
					// Clears any caller material name, so AddMaterialForTexture keys the material
					// by the texture's name.
					mMaterialKey = string.Empty;
				}
				else
				{
					//Keep a caller's mMaterialKey to name the material; it is set to string.Empty below after failing a load
					if(mMaterialKey == null)
					{
						mMaterialKey = string.Empty;
					}
					
					// Splits "ui/star.png" into resourceName "ui/star" and extensionName ".png".
					// With no dot, or a dot only at index 0, cmpLen is not positive, so the whole
					// name is kept and the extension stays empty.
					int endIndex = inFileName.LastIndexOf('.');
					
					int cmpLen = (endIndex - startIndex);
					
					if ( cmpLen > 0 )
					{
						extensionName = inFileName.Substring(endIndex,(inFileName.Length-endIndex));
						resourceName = inFileName.Substring(startIndex, cmpLen);
					}
					
					if(SCUtilities.IsRetina())
					{
						hiResRetinaTextureFileName = resourceName + "@2x";
					}
					
					if(CGameManagerWrapper.IsExtensionNameTexturesSet())
					{
						// Example: with both settings on, "ui/star.png" gives the cache keys
						// "ui/star_100", "ui/star@2x" and "ui/star".
						fileNameWithoutExtension = resourceName + "_100";
					}
					
					// The cache is checked in the order "_100", "@2x", plain, while loading below
					// tries "@2x" before "_100".
					if(string.IsNullOrEmpty(fileNameWithoutExtension) == false && mTextures.ContainsKey(fileNameWithoutExtension) )
					{
						retTexture = mTextures[ fileNameWithoutExtension ];
					}	
					else if(string.IsNullOrEmpty(hiResRetinaTextureFileName) == false && mTextures.ContainsKey(hiResRetinaTextureFileName) )
					{
						retTexture = mTextures[ hiResRetinaTextureFileName ];
					}	
					else if ( mTextures.ContainsKey( resourceName ) )
					{
						retTexture = mTextures[ resourceName ];
					}
				}
				
				if(retTexture == null)
				{													
					//Load High Resolution Retina Display
					if(string.IsNullOrEmpty(hiResRetinaTextureFileName) == false)
					{
						// Each variant is tried as an asset bundle entry with its extension, then
						// as a Resources path without it, then as a file next to inFileName.
						retTexture = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(hiResRetinaTextureFileName + extensionName, typeof(Texture2D)) as Texture2D;
						
						if(retTexture == null)
						{
							retTexture = Resources.Load(hiResRetinaTextureFileName, typeof(Texture2D)) as Texture2D;
						}
						
						if(retTexture == null)
						{
							var filePath = Path.Combine(Path.GetDirectoryName(inFileName), Path.GetFileNameWithoutExtension(inFileName) + "@2x" + Path.GetExtension(inFileName));
							retTexture = LoadTextureWithFileAtPath(filePath);
							if(retTexture != null)
								retTexture.name = hiResRetinaTextureFileName;
						}
					}
					
					if(retTexture != null)
					{
						// Cached under the variant name, which is the key the cache check above
						// looks for.
						mTextures[ hiResRetinaTextureFileName ] = retTexture;
					}
					else 
					{
						if(string.IsNullOrEmpty(fileNameWithoutExtension) == false)
						{
							retTexture = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(fileNameWithoutExtension + extensionName, typeof(Texture2D)) as Texture2D;
							
							if(retTexture == null)
							{
								retTexture = Resources.Load(fileNameWithoutExtension, typeof(Texture2D)) as Texture2D;
							}
							
							if(retTexture == null)
							{
								var filePath = Path.Combine(Path.GetDirectoryName(inFileName), Path.GetFileNameWithoutExtension(inFileName) + "_100" + Path.GetExtension(inFileName));
								retTexture = LoadTextureWithFileAtPath(filePath);
								if(retTexture != null)
									retTexture.name = fileNameWithoutExtension;
							}
						}
						
						if(retTexture != null)
						{
							mTextures[ fileNameWithoutExtension ] = retTexture;
						}
						else 
						{
							retTexture = CAssetBundleManager.Instance.LoadAssetFromAssetBundle(resourceName + extensionName, typeof(Texture2D)) as Texture2D;
							
							if(retTexture == null)
							{
								retTexture = Resources.Load(resourceName, typeof(Texture2D)) as Texture2D;
							}
							
							if(retTexture == null)
							{
								// The plain variant falls back to the path exactly as given.
								retTexture = LoadTextureWithFileAtPath(inFileName);
								if(retTexture != null)									
									retTexture.name = resourceName;
							}
							
							if(retTexture != null)
							{
								mTextures[ resourceName ] = retTexture;
							}
						}
					}
				}
				
				if(retTexture != null && shouldAddMaterial)
				{
					if (!string.IsNullOrEmpty(mMaterialKey))
						resourceName = mMaterialKey;
					
				 	AddMaterialForTexture(retTexture, resourceName);
				}
				else
				{
					// Clearing tells the overloads there is no material, both when loading failed
					// and when shouldAddMaterial is false.
					mMaterialKey = string.Empty;
				}
			}
			
			return retTexture;
		}
		
		public void AddTexture(Texture2D texture)
		{
			// The first texture added under a name is kept; later ones with the same name are
			// ignored, and so is their material.
			if (mTextures.ContainsKey(texture.name) == false)
			{
				mTextures[texture.name] = texture;
				
				AddMaterialForTexture(texture, texture.name);
			}
		}
		
		public void Release(string key)
		{
			if (mTextureRetainCount.ContainsKey(key))
			{
				// Example: after two Retain calls, one Release leaves a count of 1 and unloads
				// nothing; the second reaches 0 and unloads. A Release for an unknown key does
				// nothing.
				mTextureRetainCount[key] = mTextureRetainCount[key] - 1;
				if (mTextureRetainCount[key] <= 0)
				{
					if (mSpriteFullPath.ContainsKey(key))
					{
						string fullPath = mSpriteFullPath[key];
						if (mSprites.ContainsKey(fullPath))
						{
							Sprite sprite = mSprites[fullPath];
							if (sprite != null)
							{
								// Both the sprite's texture and the sprite are unloaded through
								// Resources, and then the entries under both keys are removed.
								Resources.UnloadAsset(sprite.texture);
								Resources.UnloadAsset(sprite);
								sprite = null;
							}
							mSprites.Remove(fullPath);
						}
						mSpriteFullPath.Remove(key);
					}
					mTextureRetainCount.Remove(key);
				}
			}
		}
		
		public void Retain(string key)
		{
			if (mTextureRetainCount.ContainsKey(key))
			{
				mTextureRetainCount[key] = mTextureRetainCount[key] + 1;
			}
			else
			{
				// A new key starts at a count of 1.
				mTextureRetainCount.Add(key, 1);
			}
		}
		
		public void addFullSpritePath(string inSprite, string inFullPath)
		{
			// The first full path recorded for a sprite is kept.
			if (inSprite != null && mSpriteFullPath.ContainsKey(inSprite) == false)
			{
				mSpriteFullPath.Add(inSprite, inFullPath);
			}
		}

		public void AddSprite(Sprite sprite)
		{
			AddSprite(sprite, sprite.name);
		}
		
		public void AddSprite(Sprite sprite, string key)
		{
			// The first sprite added under a key is kept.
			if (mSprites.ContainsKey(key) == false)
			{
				
				mSprites.Add(key, sprite);
			}
		}
		
		public void AddMaterialForTexture(Texture2D texture, string keyName)
		{
			// One material per key; an existing material is reused even if the texture differs.
			if (!mMaterials.ContainsKey( keyName ))
			{
				Material m = new Material(Shader.Find("Sprites/Default"));

				m.mainTexture = texture;
				m.name = texture.name;
				
				mMaterials[keyName] = m;
			}

			// Set even when the material already existed, because the load overloads read this key
			// to find the material.
			mMaterialKey = keyName;
		}
		
		public Material GetMaterialWithFileName( string inFileName )
		{
			if (!string.IsNullOrEmpty( inFileName ) && mMaterials.ContainsKey(inFileName))
			{
				return mMaterials[ inFileName ];
			}

			return null;
		}
	}
}
