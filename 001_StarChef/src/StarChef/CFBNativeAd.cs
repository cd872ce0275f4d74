/*
 * Wraps one Audience Network NativeAd for a placement and reports its lifecycle to a
 * CFacebookNativeAdDelegate. The constructor builds a small Button GameObject under the
 * SceneHandler canvas, registers it for impressions, and forwards failure, impression and click
 * callbacks. After LoadAd, the first NativeAdDidLoad callback starts LoadIconImage through
 * CCoroutineCreator. A successful icon download chains LoadCoverImage, and only a successful cover
 * download reports FBNativeAdDidLoad. A static flag shared by every instance lets only one
 * instance download images at a time, and Dispose releases that flag if this instance holds it.
 */
using System.Collections;

using Neuron;

using UnityEngine;
using UnityEngine.UI;

using AudienceNetwork;

namespace StarChef
{
    public class CFBNativeAd
    {
        /// <summary>
        /// Shared by all instances: true means no instance is downloading images. LoadIconImage
        /// sets it false, and it is set true again by LoadCoverImage, by a failed icon download, or
        /// by Dispose of the instance that took it.
        /// </summary>
        private static bool s_NativeAdDownloadCompleted = true;

        private NativeAd mNativeAd;
        private string mPlacementID;
        private CFacebookNativeAdDelegate mFBAdDelegate;
        private Texture2D mIconTexture;
        private Texture2D mCoverTexture;
        private Button mActionBtn;
        /// <summary>
        /// Keeps a repeated NativeAdDidLoad callback from starting the icon download a second time
        /// for this instance.
        /// </summary>
        private bool mNativeAdDidLoad;

        public GameObject mGameObject;

        /// <summary>
        /// True while this instance holds the shared download flag, so Dispose knows whether it
        /// must release it.
        /// </summary>
        private bool mNativeAdDownloadDidStarted;

        //-----------------------------------------------------------------------------------------
        public CFBNativeAd(string inPlacementid, CFacebookNativeAdDelegate fbAdDelegate)
        {
            mPlacementID = inPlacementid;
            mFBAdDelegate = fbAdDelegate;

            mNativeAd = new NativeAd(mPlacementID);
            mIconTexture = null;
            mCoverTexture = null;

            string goName = "fna_" + inPlacementid;

            // The SceneHandler object must carry a Canvas, because its worldCamera is passed to
            // impression registration.
            Transform srcTransform = SceneHandler.Instance().transform;

            Camera fbCamera = srcTransform.GetComponent<Canvas>().worldCamera;
            mGameObject = new GameObject(goName, typeof(RectTransform));

            mActionBtn = mGameObject.AddComponent<Button>();

            RectTransform layoutElement = mGameObject.GetComponent<RectTransform>();
            layoutElement.sizeDelta = new Vector2(2, 2);

            // The SDK tracks impressions and clicks on this GameObject and its single Button
            // through the canvas camera.
            mNativeAd.RegisterGameObjectForImpression(mGameObject, new Button[] { mActionBtn }, fbCamera);

            mGameObject.transform.SetParent(srcTransform);
            mGameObject.transform.localScale = Vector3.one;
            mGameObject.transform.localPosition = Vector3.zero;

            mNativeAdDidLoad = false;
            
            mNativeAdDownloadDidStarted = false;

            // Only the first load callback starts the image chain.
            mNativeAd.NativeAdDidLoad = delegate ()
            {
                if (!mNativeAdDidLoad)
                {
                    CCoroutineCreator coroutineGenerator = CCoroutineCreator.Instance();
                    // The image download runs through CCoroutineCreator because this plain class
                    // is not a MonoBehaviour and cannot start a coroutine itself.
                    coroutineGenerator.MakeCoroutine(LoadIconImage(mNativeAd.IconImageURL));
                    
                    mNativeAdDidLoad = true;
                }
            };

            mNativeAd.NativeAdDidFailWithError = (string error) =>
            {
                Debug.Log("Native ad failed to load with error: " + error);

                // The delegate gets this wrapper so it can tell which placement failed.
                mFBAdDelegate.FBNativeAdDidFailWithError(this, error);
            };

            mNativeAd.NativeAdWillLogImpression = () =>
            {
                mFBAdDelegate.FBNativeAdWillLogImpression( this );
            };

            mNativeAd.NativeAdDidClick = () =>
            {
                Debug.Log("Native ad clicked.");

                mFBAdDelegate.FBNativeAdDidClick( this );
            };
        }

        //-----------------------------------------------------------------------------------------
        ~CFBNativeAd()
        {
            Dispose();
        }
        
        //-----------------------------------------------------------------------------------------
        public void Dispose()
        {
            mIconTexture = null;
            mCoverTexture = null;
            
            // Only the instance holding the shared flag releases it, so disposing an idle ad
            // cannot let a second download start.
            if (mNativeAdDownloadDidStarted)
            {
                s_NativeAdDownloadCompleted = true;
            }

            // The reference is cleared after Destroy, so a repeated Dispose call skips this step.
            if(mGameObject != null)
            {
                GameObject.Destroy(mGameObject);
                mGameObject = null;
            }
        }

        //-----------------------------------------------------------------------------------------
        public string placementID { get { return mPlacementID;} }

        //-----------------------------------------------------------------------------------------
        public NativeAd GetAd() { return mNativeAd; }
        
        //-----------------------------------------------------------------------------------------
        public string GetBodyText() {
            // Text and sprites come straight from the SDK object, while GetIconTexture and
            // GetCoverTexture return textures downloaded here, which stay null until their
            // downloads succeed.
            if (mNativeAd != null) { return mNativeAd.Body;}
            return null;
	    }

	    //-----------------------------------------------------------------------------------------
        public string GetTitleText()
        {
            if (mNativeAd != null) { return mNativeAd.Title; }
            return null;
        }

        //-----------------------------------------------------------------------------------------
        public string GetSocialContextText()
        {
            if (mNativeAd != null) { return mNativeAd.SocialContext; }
            return null;
        }

        //-----------------------------------------------------------------------------------------
        public string GetInstallText()
        {
            if (mNativeAd != null) { return mNativeAd.CallToAction; }
            return null;
        }
        //-----------------------------------------------------------------------------------------
        public Sprite GetIconImageSprite()
        {
            if (mNativeAd != null) { return mNativeAd.IconImage; }
            return null;
        }

        //-----------------------------------------------------------------------------------------
        public Sprite GetCoverImageSprite()
        {
            if (mNativeAd != null) { return mNativeAd.CoverImage; }
            return null;
        }

		//-----------------------------------------------------------------------------------------
		public Texture2D GetIconTexture()
    	{
    		return mIconTexture;
    	}

		//-----------------------------------------------------------------------------------------
		public Texture2D GetCoverTexture()
    	{
    		return mCoverTexture;
    	}

		//-----------------------------------------------------------------------------------------
    	public void CallToAction()
    	{
    		mNativeAd.ExternalClick();
    	}

		//-----------------------------------------------------------------------------------------
    	public void LoadAd()
    	{
    		if( mNativeAd != null )
    		{
    			mNativeAd.LoadAd();
    		}
    	}

		//-----------------------------------------------------------------------------------------		
		public IEnumerator LoadIconImage( string url)
        {
            // Polls every 2 seconds while another instance holds the shared flag.
            while (!s_NativeAdDownloadCompleted)
            {
                yield return new WaitForSeconds(2);
            }
            
            mNativeAdDownloadDidStarted = true;
            
            // The flag is taken with no yield between the check and the set, so two coroutines
            // cannot both pass the wait.
            s_NativeAdDownloadCompleted = false;

            // A 4 by 4 placeholder; LoadImageIntoTexture replaces its size and contents with the
            // downloaded image.
            Texture2D texture = new Texture2D(4, 4,TextureFormat.RGBA32,false);
            WWW www = new WWW(url);
            yield return www;
            
            www.LoadImageIntoTexture(texture);

            // On success the flag stays held and the cover download continues the chain. On
            // failure the flag is released and the delegate gets no load callback.
            if (texture && string.IsNullOrEmpty(www.error))
            {
                mIconTexture = texture;
                
                CCoroutineCreator coroutineGenerator = CCoroutineCreator.Instance();
				coroutineGenerator.MakeCoroutine(LoadCoverImage(mNativeAd.CoverImageURL)); 	
            }
            else
            {
                mNativeAdDownloadDidStarted = false;
                s_NativeAdDownloadCompleted = true;
            }
            
            www.Dispose();
			www = null;
        }

		//-----------------------------------------------------------------------------------------		
		public IEnumerator LoadCoverImage( string url)
        {
            // Runs while the flag taken in LoadIconImage is still held.
            Texture2D texture = new Texture2D(4, 4,TextureFormat.RGBA32,false);
            WWW www = new WWW(url);
            yield return www;
            
            www.LoadImageIntoTexture(texture);

            // A failed cover download calls neither the load nor the failure method on the
            // delegate.
            if (texture && string.IsNullOrEmpty(www.error))
            {
                mCoverTexture = texture;
                
                if( mFBAdDelegate != null )
                {
                	mNativeAdDidLoad = true;
                	mFBAdDelegate.FBNativeAdDidLoad(this);
				}
            }
           
            www.Dispose();
			www = null;

            // Release cached assets between running downloads.
            Resources.UnloadUnusedAssets();
            
            mNativeAdDownloadDidStarted = false;
            // Released whether the cover succeeded or not, so the next waiting instance can
            // proceed.
            s_NativeAdDownloadCompleted = true;
        }

    } // class CFBNativeAd
    
} // namespace
