/*
 * Callback contract for a native ad passed as a plain object: loading finished or failed, and
 * images loaded or failed.
 */
using System;
using UnityEngine;

namespace StarChef
{
    public interface CIMNativeAdDelegate
    {
        void IMNativeDidFinishLoading(System.Object inNativeAd);
        void IMNativeAdDidFailWithError(System.Object inNativeAd, System.Object inError);
        void IMNativeAdDidFinishLoadingImages(System.Object inNativeAd);
        void IMNativeAdDidFailLoadingImages(System.Object inNativeAd);
    }
}
