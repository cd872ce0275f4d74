/*
 * Static helpers for Unity UI work: filling `Image` sprites from several texture sources,
 * localizing text and images, converting colours, rects and coordinates, setting anchors and
 * layers, and running LeanTween moves and flips. `FillImage` tries three sources in order: the
 * sprite sheet, then the texture manager cache under a prefixed key, then a freshly rendered
 * snapshot. Only in the snapshot case does it briefly switch on the global extension-name-textures
 * flag in `CGameManagerWrapper`, and it switches it back off before returning.
 * `FillApplianceImage` follows the same cache-then-render pattern, but renders in a coroutine and
 * finishes the image in its callback. The tween helpers chain their steps through completion
 * callbacks and re-check their objects at each step.
 */
using UnityEngine;


using System.Collections.Generic;

using Neuron;
using UnityEngine.UI;

namespace StarChef
{
	public class UIUtilities : MonoBehaviour
	{
		
		static int s_idx = 0;

		public UIUtilities()
		{
		}
		
		/// <summary>
		/// Cuts the string at the last '.', wherever it is: "ui/icon.png" gives "ui/icon", and
		/// "a.b/c" gives "a". A path with no dot comes back unchanged.
		/// </summary>
		public static string GetPathWithoutExtention(string resourcePath)
		{
			string returnString = resourcePath;
		
			int indexOfExtension = returnString.LastIndexOf(".");
		
			if(indexOfExtension != -1)
			{

				string cString = returnString.Substring(0, indexOfExtension);
				returnString = cString;
			}

			return returnString;
		}

		/// <summary>
		/// Resources paths are looked up without an extension, so the extension is stripped first.
		/// If nothing loads, the method returns without touching the image or calling the callback.
		/// Otherwise the sprite covers the whole texture, is pivoted at its centre at 100 pixels
		/// per unit, and keeps the caller's path as its name.
		/// </summary>
		public static void FillImageFromResources(Image image, string imagePath, System.Action<Texture2D> callBk = null)
		{
			Texture2D tex = Resources.Load<Texture2D>(Neuron.CUtilities.StringByDeletingPathExtenstion(imagePath));

			if(tex == null)
				return;

			Rect cRect = new Rect(0, 0, tex.width, tex.height);
			
			image.sprite = Sprite.Create(tex, cRect, new Vector2(0.5f, 0.5f), 100);
			image.sprite.name = imagePath;

			if(tex != null && callBk != null)
				callBk( tex );
		}
		
		/// <summary>
		/// Tries the sprite sheet first and, failing that, the texture manager under prefixName +
		/// imagePath. With takeSnap it can also render the image into a new texture. A null or
		/// empty path leaves the image untouched.
		/// </summary>
		public static void FillImage(Image image, string imagePath, System.Action<Texture2D> callBk = null, string prefixName="gen_texture/", bool takeSnap = true)
		{
			if(!string.IsNullOrEmpty(imagePath))
			{
				// In the sprite-sheet case, an attached `SelectRetinaImage` is given the path and
				// asked to re-check, so it can swap in its own variant.
				Sprite sprite = SCSpriteSheetController.SharedInstance().GetSprite(imagePath);

				if(sprite != null)
				{
					image.sprite = sprite;
					
					SelectRetinaImage retinaImage = image.gameObject.GetComponent<SelectRetinaImage>();
					if(retinaImage != null){
						retinaImage.m_ImagePath = imagePath;
						retinaImage.CheckForRetinaImage();
					}
				}
				else
				{
					string key = prefixName + imagePath;
					bool isRetina = false;
					
					if(takeSnap)
					{
						// When the flag is already set, the cache key gets "_100" before its
						// extension, so "gen_texture/a.png" becomes "gen_texture/a_100.png".
						// Otherwise the flag is switched on for retina or iPad devices, and
						// isRetina remembers that this call did it.
						if(CGameManagerWrapper.IsExtensionNameTexturesSet()) 
							key = CUtilities.StringByDeletingPathExtenstion(key) + "_100." + CUtilities.PathExtension(key);
						else
						{
							isRetina = SCUtilities.IsRetina() || SCUtilities.IsDeviceIPad();
							CGameManagerWrapper.SetUseExtensionNameTextures(isRetina);
						}
					}
					
					Texture2D tex = CTextureManager.Instance().LoadTextureWithFile(key, TextureAlpha.TextureAlphaHigh);
					
					// Renders only on a cache miss. A cloned render element is set up to draw
					// imagePath in a frame sized to the image's `RectTransform`.
					if(tex == null && takeSnap)
					{
						CRenderElement cre = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						
						RectTransform rect = image.gameObject.GetComponent<RectTransform>();
						
						float scale = 1.0f;
						float space = 2.0f;
						
						if(SCUtilities.IsRetina())
						{
							space = 1.0f;
							scale = 2.0f;
						}
						
						// For a 100x50 rect, a non-retina device gives origin (50,25) and size
						// (100,50). A retina device gives origin (100,50) and size (200,100).
						CRect frame = new CRect((rect.rect.width/space), (rect.rect.height/space), (rect.rect.width*scale), (rect.rect.height*scale));
						
						cre.SetAnchorPoint(CGeometry.CPointMake(0.0f, 0.0f));
						cre.SetFrame(frame, false);
						cre.SetTextureSizeToTex(false);
						cre.SetName("snapEle");
						
						List<string> imagePathList = new List<string>();
						imagePathList.Add(imagePath);
						
						cre.SetGraphics(imagePathList);
						
						cre.SetColor(SCDefaults.SC_WHITE_COLOR);
						
						CRect textureRect = CGeometry.CRectMake(0.0f, 0.0f, 1.0f, 1.0f);
						
						float yOffset = 1.0f;
						
						// The snapshot is made from the full unit texture rect under the same key,
						// and its result replaces tex. The clone is released straight after,
						// whether or not a texture came back.
						tex = CRenderElement.GetTextureForRenderElement(cre, textureRect, key, yOffset, false, 0.0f);
						
						cre.Release();
					}
					
					// Sprites built here are named with the full key, including the prefix and any
					// "_100", unlike the sprite-sheet branch. The callback runs only when a
					// texture was obtained.
					if(tex != null && image != null)
					{
						Rect cRect = new Rect(0, 0, tex.width, tex.height);
						image.sprite = Sprite.Create(tex, cRect, new Vector2(0.5f, 0.5f), 100);
						image.sprite.name = key;
						
						if(tex != null && callBk != null)
							callBk( tex );
					}
					
					// Clears the flag only if this call set it, so the setting lasts for this one
					// call.
					if(isRetina)
						CGameManagerWrapper.SetUseExtensionNameTextures(false);
				} // if no sprite
			} // not null
		} // Fill Image
		
		/// <summary>
		/// Looks up a cached texture keyed on the entity's type, ID and first image name. For
		/// example, type 3, ID 12 and image "oven" give "d_3_12_oven.texture". A hit is applied at
		/// once at 70 pixels per unit. A miss hides the image and renders the entity in a
		/// coroutine, and the image is shown again once the texture arrives. The render element is
		/// released on both paths.
		/// </summary>
		public static void FillApplianceImage(Image image, SCGameEntity inApplainceEntity)
		{
			if(image != null)
			{
				RectTransform rect = image.gameObject.GetComponent<RectTransform>();
				
				float scale = 1.0f;
				
				if(SCUtilities.IsRetina())
				{
					scale = 2.0f;
				}
				
				// The frame starts at the origin and is doubled on retina: a 100x80 rect becomes
				// 200x160.
				CRect frame = new CRect(0.0f, 0.0f, (rect.rect.width*scale), (rect.rect.height*scale));
				
				CRenderElement applianceImage = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
				applianceImage.SetFrame(frame, false);

				string key = string.Format("d_{0}_{1}_{2}.texture", inApplainceEntity.GetEntityType(), inApplainceEntity.GetEntityID(), inApplainceEntity.GetImageName(0));
				Texture2D texObj = CTextureManager.Instance().LoadTextureWithFile(key, TextureAlpha.TextureAlphaHigh);

				if(texObj == null)
				{
					// The "_100" key is used only for the render request, after the plain key has
					// already missed in the cache.
					if(CGameManagerWrapper.IsExtensionNameTexturesSet())
						key = CUtilities.StringByDeletingPathExtenstion(key) + "_100." + CUtilities.PathExtension(key);
					
					image.gameObject.SetActive(false);
					
					CCoroutineCreator.Instance().StartCoroutine(SCGameObjectManager.Instance.GetTextureForGameObject((Texture2D outTexObj)=>{
						
						texObj = outTexObj;
						
						// The image may have been destroyed while the coroutine ran. Unity's
						// overloaded == treats a destroyed object as null, so this check skips it.
						if(image != null)
						{
							image.gameObject.SetActive(true);
							
							Rect cRect = new Rect(0, 0, texObj.width, texObj.height);
							image.GetComponent<Image>().sprite = Sprite.Create(texObj, cRect, new Vector2(0.5f, 0.5f), 70);
						}
						
						applianceImage.Release();
						
					}, applianceImage, inApplainceEntity, key, false, false));
				}
				else
				{
					Rect cRect = new Rect(0, 0, texObj.width, texObj.height);
					image.GetComponent<Image>().sprite = Sprite.Create(texObj, cRect, new Vector2(0.5f, 0.5f), 70);
					
					applianceImage.Release();
				}
			}
		}
		
		/// <summary>
		/// The text ID maps to text details, whose mText is the localization key. With no details
		/// or an empty key, the Text keeps its current string.
		/// </summary>
		public static void SetLocalizedText(Text uitext, string textID)
		{
			SCTextDetails td = SCTextConfigManager.Instance().GetTextDetails(textID);
			
			if(td != null)
			{
				if(!string.IsNullOrEmpty(td.mText))
					uitext.text = CLocalizationManager.Instance().GetLocalizedStringForKey(td.mText);
			}
		}

		/// <summary>
		/// If the material cannot be loaded, the image keeps its current material.
		/// </summary>
		public static void ApplyGreyMatToImage(Image inImage)
		{
			Material gMat = Resources.Load<Material>( "Materials/StencilGrey" );
			
			if(gMat != null)
			{
				inImage.material = gMat;
			}
		}

		/// <summary>
		/// Returns the input path unless the localization manager reports that a localized file
		/// exists for it.
		/// </summary>
		public static string GetLocalizedPath(string inFilePath)
		{
			string path = inFilePath;
			
			if(CLocalizationManager.Instance().IsFileLocalized(path)){
				path =  CLocalizationManager.Instance().GetFileLocalizedPath(path);
			}
			
			return path;
		}

		/// <summary>
		/// A `CRect` is used as a colour carrier: origin x and y hold red and green, and size width
		/// and height hold blue and alpha. Here the values are already in the 0–1 range.
		/// </summary>
		public static Color ConvertToUnityColor(CRect color)
		{
			return new Color(color.origin.x, color.origin.y, color.size.width, color.size.height);
		}

		/// <summary>
		/// Takes channels in the 0–255 range: (255,128,0,255) becomes roughly (1, 0.502, 0, 1).
		/// </summary>
		public static Color ConvertToUnityFontColor(CRect color)
		{
			return new Color(color.origin.x/255.0f, color.origin.y/255.0f, color.size.width/255.0f, color.size.height/255.0f);
		}

		public static Color ConvertToUnityFontColor(float r, float g, float b, float a)
		{
			return new Color(r/255.0f, g/255.0f, b/255.0f, a/255.0f);
		}

		public static CRect ConvertRectToCRect( Rect inRect )
		{
			return CGeometry.CRectMake( inRect.x, inRect.y, inRect.width, inRect.height );
		}

		/// <summary>
		/// Builds an image object that is not a raycast target. Both `SelectRetinaImage` and
		/// `LocalizedImage` receive the same path. The position and size are set before SetParent,
		/// which uses the default of keeping the world position, so the resulting local values
		/// depend on the parent's transform.
		/// </summary>
		public static void AddLocalizedImageObject(string inObjectname, Transform inParent, CRect inFrame, string inImagePath, float inRotation = 0)
		{
			GameObject cGameObject = new GameObject(inObjectname, typeof(RectTransform), typeof(LocalizedImage), typeof(Image), typeof(SelectRetinaImage));

			RectTransform rectTransform = cGameObject.GetComponent<RectTransform>();

			cGameObject.transform.localPosition = new Vector3(inFrame.origin.x, inFrame.origin.y, 0.0f);

			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, inFrame.size.width);
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, inFrame.size.height);
			
			Image uiimage = cGameObject.GetComponent<Image>();
			
			cGameObject.transform.SetParent(inParent.transform);

			uiimage.raycastTarget = false;

			SelectRetinaImage s = cGameObject.GetComponent<SelectRetinaImage>();
			s.m_ImagePath = inImagePath;

			LocalizedImage localizedImage = cGameObject.GetComponent<LocalizedImage>();
			localizedImage.SetImagePath(inImagePath);

			// Rotation is in degrees about Z, the screen plane, and is applied only when non-zero.
			if(inRotation != 0)
			{
				Quaternion rot = Quaternion.AngleAxis(inRotation, Vector3.forward);
				cGameObject.transform.localRotation = rot;
			}
		}

		/// <summary>
		/// Picks a device-specific prefab: "…/Utility/iPad/new_text" on iPad, otherwise
		/// "…/Utility/iPhone/new_text_iPhone". It then instantiates the prefab, places and sizes
		/// it, parents it, and fills in the localized string for inStringKey.
		/// </summary>
		public static void AddLocalizedText(string inStringKey, Transform inParent, CRect inFrame, float inRotation = 0)
		{
			string path = "Prefab/UIScenePrefabs/Utility/";

			if(SCUtilities.IsDeviceIPad())
				path += "iPad/";
			else
				path += "iPhone/";

			string prefabName = path + "new_text";

			if(!SCUtilities.IsDeviceIPad())
				prefabName += "_iPhone";
			
			GameObject textElementGameObject = Resources.Load(prefabName) as GameObject;
			GameObject go = Resources.Load<GameObject>(prefabName);

			GameObject textElementInstance = (GameObject)GameObject.Instantiate(go);
			RectTransform rectTextElements = textElementInstance.GetComponent<RectTransform>();

			textElementInstance.transform.localPosition = new Vector3(inFrame.origin.x, inFrame.origin.y, 0.0f);
			
			rectTextElements.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, inFrame.size.width);
			rectTextElements.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, inFrame.size.height);
			
			Text textElementText = textElementInstance.GetComponent<Text>();
			textElementInstance.transform.SetParent(inParent.transform);
			
			textElementText.text = CLocalizationManager.Instance().GetLocalizedStringForKey(inStringKey);

			if(inRotation != 0)
			{
				Quaternion rot = Quaternion.AngleAxis(inRotation, Vector3.forward);
				textElementInstance.transform.localRotation = rot;
			}
		}

		/// <summary>
		/// An anchor and pivot of (0,1) make the position measure from the parent's top-left corner
		/// to the element's top-left corner. The object must have a `RectTransform`.
		/// </summary>
		public static void SetAnchorAndPivotToTopLeftForElement(GameObject inGameObject)
		{
			if(inGameObject != null)
			{
				RectTransform rect = inGameObject.GetComponent<RectTransform>();
				rect.anchorMin = new Vector2(0,1);
				rect.anchorMax = new Vector2(0,1);
				
				rect.pivot = new Vector2(0,1);
			}
		}

		public static void SetAnchorAndPivotToCenterForElement(GameObject inGameObject)
		{
			if(inGameObject != null)
			{
				RectTransform rect = inGameObject.GetComponent<RectTransform>();
				rect.anchorMin = new Vector2(0.5f, 0.5f);
				rect.anchorMax = new Vector2(0.5f, 0.5f);
				
				rect.pivot = new Vector2(0.5f, 0.5f);
			}
		}

		/// <summary>
		/// Scales the UI camera's pixel coordinates to the UI screen size and flips y so the origin
		/// is at the top. For example, with a 1024x768 camera, a 512x384 UI size and a screen point
		/// of (512,192), the result is (256, 384−96=288). The result is zero when no camera
		/// component is found, and z is always 0.
		/// </summary>
		public static Vector3 GetWorldToScreenPoint(Vector3 inTransformPosition)
		{
			Vector3 screenPoint = Vector3.zero;
			
			CSize uiScreenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
			
			Camera uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();

			if(uiCamera != null)
			{
				Vector3 tempVector = uiCamera.WorldToScreenPoint (inTransformPosition);
				
				screenPoint = new Vector3(tempVector.x*(uiScreenSize.width/uiCamera.pixelWidth), uiScreenSize.height - (tempVector.y*(uiScreenSize.height/uiCamera.pixelHeight)) );
			}

			return screenPoint;
		}

		/// <summary>
		/// Turns the main camera's viewport position into coordinates centred on the canvas.
		/// Viewport (0.75,0.5) on an 800x600 canvas gives (200,0), and z is 0.
		/// </summary>
		public static Vector3 GetWorldToCanvasSpacePoint(Vector3 inWorldPosition)
		{
			RectTransform CanvasRect=SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();

			Vector2 viewportPoint = Camera.main.WorldToViewportPoint(inWorldPosition);
			
			Vector2 myvec = new Vector2
				((viewportPoint.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f),
				 (viewportPoint.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.5f));
			
			Vector3 returnVector = Vector3.zero;
			
			returnVector.x = myvec.x;
			returnVector.y = myvec.y;
			
			return returnVector;
		}

		/// <summary>
		/// Removes items from the front until the list is empty, passing each one to `Destroy`,
		/// which takes effect at the end of the frame.
		/// </summary>
		public static void RemoveListObjects<T>(List<T> inList)
		{
			if(inList != null)
			{
				while(inList.Count > 0)
				{
					Destroy(inList[0] as UnityEngine.Object);
					inList.RemoveAt(0);
				}
				
				inList.Clear();
			}
		}

		/// <summary>
		/// `Color` is a struct, so it has to be copied, changed and assigned back for the change to
		/// take effect.
		/// </summary>
		public static void SetAlpha(Image inImage, float inAlpha)
		{
			if(inImage != null)
			{
				Color color = inImage.color;
				color.a = inAlpha;
				inImage.color = color;
			}
		}

		public static void SetAlpha(Text inText, float inAlpha)
		{
			if(inText != null)
			{
				Color color = inText.color;
				color.a = inAlpha;
				inText.color = color;
			}
		}

		/// <summary>
		/// When the horizontal distance dominates, the first control point sits a quarter of the
		/// way along x at the source height. The second sits at the destination x, a quarter of the
		/// way along y. For example, (0,0)→(100,20) gives bezA (25,0) and bezB (100,5). Otherwise,
		/// both control points sit at the destination x at mid-height: (0,0)→(20,100) gives (20,50)
		/// for each. The z value comes from the source.
		/// </summary>
		public static Vector3[] GetBezierPath(Vector3 inSrcPos, Vector3 inDestPos)
		{
			Vector3 bezA = inSrcPos;
			Vector3 bezB = inSrcPos;
			
			float distX = inSrcPos.x - inDestPos.x;
			float distY = inSrcPos.y - inDestPos.y;
			
			if ( Mathf.Abs(distX) > Mathf.Abs(distY) )
			{
				bezA.x = inSrcPos.x - ( distX * 0.25f );
				bezA.y = inSrcPos.y;
				
				bezB.x = inDestPos.x;
				bezB.y = inSrcPos.y - ( distY * 0.25f );
			}
			else
			{
				bezA.x = inDestPos.x;
				bezA.y = inSrcPos.y - ( distY * 0.5f );
				
				bezB.x = inDestPos.x;
				bezB.y = inDestPos.y + ( distY * 0.5f );
			}
			
			// The points are returned in the order start, bezB, bezA, end, which is the array
			// `ShowBezierMove` passes to `LTBezierPath`.
			Vector3[] bezPts = new Vector3[]{inSrcPos, bezB, bezA, inDestPos};

			return bezPts;
		}

		/// <summary>
		/// Tweens a value from 0 to 1 with easeInQuad, and each update places inSource at that
		/// fraction along the path. The update re-checks the source, because it may be destroyed
		/// mid-tween. The completion callback and delay are attached only when a source was given.
		/// </summary>
		public static void ShowBezierMove(Transform inSource, Vector3 inStartPos, Vector3 inDestPos, float inDuration, LeanTweenType inTweenType = LeanTweenType.easeInQuad, System.Action onComplete = null, float inDelay = 0.0f)
		{
			Vector3[] bezPath = GetBezierPath(inStartPos, inDestPos);

			LTBezierPath lPath = new LTBezierPath( bezPath );
			lPath.orientToPath2d = true;
			
			LTDescr ltDesc = LeanTween.value( 0.0f, 1.0f, inDuration )
				.setEase( LeanTweenType.easeInQuad )
					.setOnUpdate( (float delta)=> {
						if(inSource != null)
							inSource.position = lPath.point(delta);
					} );

			if(inSource != null)
			{
				if(onComplete != null)
					ltDesc.setOnComplete(onComplete);

				if(inDelay > 0)
					ltDesc.setDelay(inDelay);
			}
		}

		/// <summary>
		/// Assumes the positions are centres. Keeps the gap between the icon and the text, resizes
		/// the text to its measured width, and centres the pair on the old span from the icon's
		/// left edge to the text's right edge. For example, an icon at 0 with width 20, text at 60
		/// with width 60 and a measured width of 40 give middle 40 and gap 20. The icon then moves
		/// to 10 and the text stays at 60, so the pair spans 0–80. The first font name is used for
		/// measuring.
		/// </summary>
		public static void AlignHorizontalCenter(GameObject inIcon, Text inTextElement)
		{
			if(inIcon != null && inTextElement != null && inTextElement.font.fontNames.Length > 0)
			{
				RectTransform iconRect = inIcon.GetComponent<RectTransform>();
				RectTransform textRect = inTextElement.GetComponent<RectTransform>();

				Vector3 iconLocalPos = iconRect.localPosition;
				Vector3 iconSizeDelta = iconRect.sizeDelta;

				Vector3 textLocalPos = textRect.localPosition;
				Vector3 textSizeDelta = textRect.sizeDelta;

				float widthOfText = SCUtilities.GetPixelSizeOfStringWithFont(inTextElement.text, inTextElement.font.fontNames[0], inTextElement.fontSize).width;

				float middle = iconLocalPos.x - iconSizeDelta.x/2.0f + ( (textLocalPos.x + textSizeDelta.x/2.0f) - iconLocalPos.x + iconSizeDelta.x/2.0f ) / 2.0f;

				float gap = textLocalPos.x - textSizeDelta.x/2.0f - (iconLocalPos.x + iconSizeDelta.x/2.0f);

				iconLocalPos.x = ( middle - (iconSizeDelta.x + gap  + widthOfText)/2.0f + iconSizeDelta.x/2.0f );

				iconRect.localPosition = iconLocalPos;

				textSizeDelta.x = widthOfText;
				textLocalPos.x = iconLocalPos.x + iconSizeDelta.x/2.0f + gap + widthOfText/2.0f;

				textRect.localPosition = textLocalPos;
				textRect.sizeDelta = textSizeDelta;
			}
		}

		/// <summary>
		/// Recurses depth-first through every descendant by enumerating each transform's children.
		/// </summary>
		public static void SetLayerNameOfAllChildrenOfObject(GameObject inObject, string inLayerName)
		{
			inObject.layer = LayerMask.NameToLayer(inLayerName);
			
			foreach(Transform t in inObject.transform)
			{
				SetLayerNameOfAllChildrenOfObject(t.gameObject, inLayerName);
			}
		}

		public static void PlayFlipPageAnim(GameObject inFrontface, GameObject inBackface, float inRotationAngle, System.Action onComplete = null)
		{
			if(inFrontface != null && inBackface != null)
			{
				// The back face is hidden first, so only the front is visible while it turns.
				inBackface.SetActive(false);

				// The front turns to the angle in 0.15 s. Then the faces swap, the front's
				// rotation is reset so it can be used again, and the back starts at −angle and
				// bounces back to 0 in 0.25 s. With 90°, the front goes edge-on and the back
				// swings in from −90°. If either object is gone at any step, the chain stops
				// without calling onComplete.
				LeanTween.rotateY(inFrontface, inRotationAngle, 0.15f).setOnComplete(()=>{

					if(inFrontface != null && inBackface != null)
					{
						inBackface.SetActive(true);
						inFrontface.SetActive(false);
						
						inFrontface.transform.localRotation = Quaternion.identity;
						
						inBackface.transform.localEulerAngles = new Vector3(0, -inRotationAngle, 0);
						
						LeanTween.rotateY(inBackface, 0, 0.25f).setEase(LeanTweenType.easeOutBounce).setOnComplete(()=>{
							
							if(inFrontface != null && inBackface != null)
							{
								if(onComplete != null)
									onComplete();
							}
						});
					}
				});
			}
		}

		/// <summary>
		/// Three chained 0.1 s tweens: the object eases in to the angle, runs a second ease-out
		/// tween to the same angle, and then eases back to 0, about 0.3 s in all. onComplete runs
		/// only if the object still exists at the end.
		/// </summary>
		public static void PlayFlipNotAllowedAnim(GameObject inFlipObj, float inRotationAngle, System.Action onComplete = null)
		{
			if(inFlipObj != null)
			{
				LeanTween.rotateY(inFlipObj, inRotationAngle, 0.1f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
					
					if(inFlipObj != null)
					{
						LeanTween.rotateY(inFlipObj, inRotationAngle, 0.1f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{

							if(inFlipObj != null)
							{
								LeanTween.rotateY(inFlipObj, 0.0f, 0.1f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
									
									if(inFlipObj != null)
									{
										if(onComplete != null)
											onComplete();
									}
								});
							}
						});
					}
				});
			}
		}
	} // class UIUtilities
} // namespace StarChef
