/*
 * Classifies the device from screen DPI, size and memory and exposes the results through a static
 * Instance. Awake keeps the first instance across scene loads and destroys duplicate GameObjects,
 * then Init fills the flags that the getters only read.
 */
using UnityEngine;
using System;  

public class SCDeviceManager : MonoBehaviour
{
    private bool mIsRetina = false;
    private bool mIsIpad = false;
    private bool mIsHighDensity = false;
    private static SCDeviceManager _instance;
    private float mNativePixelScale;

    void Awake()
    {
        if (null != _instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

        Init();

    }

    void SetQuality()
    {
        // Level 1 needs more than 128 MB graphics and 512 MB system memory; otherwise level 0.
        int memory = SystemInfo.graphicsMemorySize;
        int sysMemory = SystemInfo.systemMemorySize;
        if (memory > 128 && sysMemory > 512)
        {
            QualitySettings.SetQualityLevel(1);
        }
        else
        {
            QualitySettings.SetQualityLevel(0, true);
        }
    }

    void Init()
    {
        float size = Screen.dpi;
        mIsHighDensity = false;
        mIsRetina = false;
        mIsIpad = false;
        mNativePixelScale = 1.0f;

        // Scale is 1 below 240 dpi, 2 from 240 and 3 from 375; a dpi of 0, reported when unknown,
        // leaves every flag false.
        if (size >= 240)
        {
            mNativePixelScale = 2.0f;
            if (size >= 375)
            {
                mNativePixelScale = 3.0f;
            }
        }

        if (size >= 240)
        {
            mIsRetina = true;

            if (size >= 340)
            {
                mIsHighDensity = true;
            }
        }

        int deviceWidth = Screen.width > Screen.height ? Screen.height : Screen.width;
        int deviceHeight = Screen.width > Screen.height ? Screen.width : Screen.height;

        // Short side over long side: 1536 by 2048 gives 0.75 and counts as iPad; 1080 by 1920
        // gives 0.56 and does not.
        float aspectRatio = (float)deviceWidth / (float)deviceHeight;
        if (aspectRatio >= 0.7f)
        {
            mIsIpad = true;
        }

        if (mIsRetina)
        {
            int squaredWidth = Screen.width * Screen.width;
            int squaredHeight = Screen.height * Screen.height;

            // Diagonal in inches: 640 by 1136 at 326 dpi is about 1304 pixels, roughly 4.0 inches,
            // so retina is cleared if memory limits also hold; scale and high density stay set.
            float diagonalPixels = squaredWidth + squaredHeight;
            diagonalPixels = Mathf.Sqrt(diagonalPixels);
            diagonalPixels /= Screen.dpi;
            int memory = SystemInfo.graphicsMemorySize;
            int sysMemory = SystemInfo.systemMemorySize;

            if (diagonalPixels < 4.9f && memory <= 150 && sysMemory <= 1024)
            {
                mIsRetina = false;
            }
        }
    }


    public static SCDeviceManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public bool IsRetina()
    {
        return mIsRetina;
    }



    public bool IsIpad()
    {
        return mIsIpad;
    }

    public bool IsHighDensity()
    {
        return mIsHighDensity;
    }

    public float GetNativeScale()
    {
        return mNativePixelScale;
    }


    public void CallGC()
    {
        GC.Collect();
    }
}
