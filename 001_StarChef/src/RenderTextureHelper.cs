/*
 * Captures images with a second camera on this GameObject, copying projection and clipping from
 * the camera tagged MainCamera. GetTexture renders the RenderTexture layer inside a region given
 * in main-camera units and returns a new Texture2D. CreateScreenShotTexure hides the UI scene,
 * renders layer 0 at half screen size into one reused texture, then shows the UI again. Start must
 * run before either call.
 */
using UnityEngine;
using StarChef;

public class RenderTextureHelper : MonoBehaviour
{
    public static RenderTextureHelper Instance;
    RenderTexture mRenderTexture;
    Camera mMainCamera;
    Camera mSnapCamera;
    Rect mViewRect;
    int mImageCount;

    public Texture2D mTex2D;
    public Rect mTexRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);

    void Awake()
    {
        // Only the first instance to wake becomes Instance; later ones leave it unchanged.
        if (null == Instance)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        GameObject gameObj = GameObject.FindWithTag("MainCamera");
        mMainCamera = gameObj.GetComponent<Camera>();
        mSnapCamera = GetComponent<Camera>();
        mSnapCamera.clearFlags = CameraClearFlags.SolidColor;
        mSnapCamera.depth = -1.0f;
        // Disabled so it does not render every frame; the capture methods enable it only around
        // their own Render calls.
        mSnapCamera.enabled = false;
    }

    public Texture2D GetTexture(Rect camRect, float scale = 1.0f)
    {
        mSnapCamera.enabled = true;
        mSnapCamera.orthographic = true;

        mSnapCamera.cullingMask = (1 << LayerMask.NameToLayer("RenderTexture"));
        mSnapCamera.farClipPlane = mMainCamera.farClipPlane;
        mSnapCamera.clearFlags = CameraClearFlags.SolidColor;
        mSnapCamera.depth = -1.0f;

        Matrix4x4 mat = mMainCamera.projectionMatrix;
        Rect ndcSpace = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
        float f = 2.0f;
        // For an orthographic projection, inverse m00 and m11 are the view's half-width and
        // half-height, so doubling gives full size. Half-sizes 512 by 384 give ranges 1024 and
        // 768, so a camRect at x 256, width 512 becomes xMin 0.25, width 0.5.
        float xRange = Mathf.Abs(mat.inverse.m00) * f;
        float yRange = Mathf.Abs(mat.inverse.m11) * f;
        ndcSpace.xMin = camRect.xMin / xRange;
        ndcSpace.width = camRect.width / xRange;

        // camRect is measured from the top, so the edge flips: with yRange 768, yMax 384 gives
        // yMin 0.5.
        ndcSpace.yMin = (yRange - camRect.yMax) / yRange;
        ndcSpace.height = camRect.height / yRange;
        
        mSnapCamera.rect = ndcSpace;
        // Normalized height times the main camera's half-height: 0.5 times 384 gives 192, half of
        // the region's 384 units.
        mSnapCamera.orthographicSize = mSnapCamera.rect.height * Mathf.Abs(mat.inverse.m11);

        int numPixels = Screen.width > Screen.height ? Screen.width : Screen.height;
        mSnapCamera.pixelRect = new Rect(0, 0, numPixels, numPixels);
        mSnapCamera.aspect = camRect.width / camRect.height;

        mSnapCamera.ResetProjectionMatrix();

        Matrix4x4 snapMat = mSnapCamera.projectionMatrix;
        // Moves the clip-space origin to the top-left corner (-1, +1) and negates the y scale, so
        // world origin lands on the top-left pixel and y grows downward like camRect.
        snapMat.m03 = -1.0f;
        snapMat.m13 = 1.0f;
        snapMat.m11 = -snapMat.m11;
        mSnapCamera.projectionMatrix = snapMat;
        mSnapCamera.transform.localPosition = Vector3.back * 4000.0f;
        // Truncated to int: a 512 by 384 region at scale 0.5 gives a 256 by 192 target.
        float texWidth = (camRect.width * scale);
        float texHeight = (camRect.height * scale);

        mRenderTexture = new RenderTexture((int)texWidth, (int)texHeight, 0, RenderTextureFormat.Default);
        mRenderTexture.Create();
        // Make the given render texture active for following rendering
        RenderTexture savedActive = RenderTexture.active;
        RenderTexture.active = mRenderTexture;
        mRenderTexture.anisoLevel = 0;
        mSnapCamera.targetTexture = mRenderTexture;
        mSnapCamera.Render();
        Texture2D myTexture = new Texture2D(mSnapCamera.pixelWidth, mSnapCamera.pixelHeight, TextureFormat.RGBA32, false, true);
        // ReadPixels reads the active render texture; the start row is offset by the height
        // difference so the top rows are copied.
        myTexture.ReadPixels(new Rect(0, mRenderTexture.height - myTexture.height, myTexture.width, myTexture.height), 0, 0);
        myTexture.Apply();
        mRenderTexture.DiscardContents();

        RenderTexture.active = savedActive;

        mSnapCamera.enabled = false;

        mRenderTexture.Release();

        return myTexture;
    }




    public Texture CreateScreenShotTexure()
    {
        // Hides the UI scene so only the world appears in the shot; it is shown again at the end.
        if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
        {
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.SetActive(false);
            }
        }

        // Created once at half screen size and reused, so every call overwrites the previous
        // capture and returns the same object.
        if (mTex2D == null)
        {
            mTex2D = new Texture2D(Screen.width / 2, Screen.height / 2);
        }
        
        mSnapCamera.enabled = true;

        mSnapCamera.cullingMask = 1;
        mSnapCamera.ResetProjectionMatrix();
        mSnapCamera.orthographicSize = mMainCamera.orthographicSize;
        mSnapCamera.projectionMatrix = mMainCamera.projectionMatrix;
        mSnapCamera.farClipPlane = mMainCamera.farClipPlane;
        mSnapCamera.pixelRect = new Rect(0, 0, Screen.width, Screen.height);

        Vector3 camPos = mMainCamera.transform.localPosition;
        // Follows the main camera's x and y at z 0; reset to zero after rendering.
        camPos.z = 0.0f;

        mSnapCamera.transform.localPosition = camPos;

        RenderTexture temp = new RenderTexture(Screen.width / 2, Screen.height / 2, 0, RenderTextureFormat.RGB565);
        temp.Create();
        // Make the given render texture active for following rendering
        RenderTexture savedActive = RenderTexture.active;
        RenderTexture.active = temp;
        temp.anisoLevel = 0;
        mSnapCamera.targetTexture = temp;
        mSnapCamera.Render();

        // mTexRect keeps its x and y and takes the render texture's size, so the whole half-size
        // image is copied.
        mTexRect.width =  temp.width;
        mTexRect.height = temp.height;
        mTex2D.ReadPixels(mTexRect, 0, 0);
        mTex2D.Apply();
        RenderTexture.active = savedActive;
        mSnapCamera.targetTexture = null;
        temp.Release();

        mSnapCamera.transform.localPosition = Vector3.zero;


        if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
        {
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.SetActive(true);
            }
        }

        mSnapCamera.enabled = false;

        return mTex2D;
    }



}
