/*
 * Captures a GameObject's rendering into a sprite. The object is moved onto the "RenderTexture"
 * layer and captured by RenderTextureHelper at the device's native scale. The capture becomes the
 * given renderer's sprite, and the object is then moved to layer 7. Instance lazily builds one
 * host object with a TextMesh.
 */
using UnityEngine;

public class CUI3DTextHelper : MonoBehaviour
{
	public static CUI3DTextHelper anInstance;  
	
	public static CUI3DTextHelper Instance
	{
		get 
		{
			// The first access creates the host GameObject, and later accesses return that same
			// component.
			if(null == anInstance)
			{
				GameObject theGO = new GameObject();
				anInstance = theGO.AddComponent<CUI3DTextHelper>();
				theGO.name = "UI 3D Text Helper";
				theGO.AddComponent<TextMesh>();
			}
			return anInstance;
		}
	}
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}

	public void UpdateLayerMask(GameObject inGo, int layer)
	{
		inGo.layer = layer;
		// Recursing through each child gives every descendant the layer, not only the direct
		// children.
		for (int i = 0; i < inGo.transform.childCount; ++i)
		{
			Transform child = inGo.transform.GetChild(i);
			UpdateLayerMask(child.gameObject, layer);
		}
	}

	//take a picture of the 3D text
	public void CaptureImageFor3DText(SpriteRenderer inRenderer, GameObject inGameObject, Rect inRect, string inTextureName)
	{
		if (inGameObject != null)
		{
			inGameObject.SetActive(true);
			UpdateLayerMask(inGameObject, LayerMask.NameToLayer("RenderTexture"));

			Rect captureCameraZone = inRect;

			float nativeScale = SCDeviceManager.Instance.GetNativeScale();
			Texture2D tex2d = RenderTextureHelper.Instance.GetTexture(captureCameraZone, nativeScale);
			// The pivot is at the centre, and pixels-per-unit uses the same native scale that was
			// passed to the capture.
			Sprite sprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f), nativeScale);
			
			tex2d.name = inTextureName;
			sprite.name = tex2d.name;
			inRenderer.sprite = sprite;
			UpdateLayerMask(inGameObject, 7);
		}
	}

}
