/*
 * Callback contract for a Facebook native ad: loaded, about to log an impression, failed with an
 * untyped error, clicked, and finished handling a click.
 */
using System;
using UnityEngine;

namespace StarChef
{
    public interface CFacebookNativeAdDelegate
    {
        void FBNativeAdDidLoad(CFBNativeAd inNativeAd);
        void FBNativeAdWillLogImpression(CFBNativeAd inNativeAd);
        void FBNativeAdDidFailWithError(CFBNativeAd inNativeAd, System.Object inError);
		void FBNativeAdDidClick(CFBNativeAd inNativeAd);
		void FBNativeAdDidFinishHandlingClick(CFBNativeAd inNativeAd);
    }
}
