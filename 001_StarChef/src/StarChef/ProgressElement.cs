/*
 * Drives a UI Image's fillAmount as a progress bar from a percentage. The fill is either set
 * directly or eased toward the target in Update, which then calls mAnimDidEndSelector once an
 * animated fill reaches full. Every public setter initializes the element lazily on first use.
 * SetAnimatedFill resets the bar to zero, so call it before SetValue.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef {
public class ProgressElement : MonoBehaviour
{
	private Image mProgressImage;
    private bool mIsProgressAnimated;
    private bool mDoAnimateProgress;
    private float mProgressValue;
    private float mAnimatedFillRate;
    private bool mIsInitialized;

    /// <summary>
    /// Called with this element only when an animated fill reaches 100 percent. InitSlider clears
    /// it, so assign it after the first setter call.
    /// </summary>
    public AnimationDidEndSelector mAnimDidEndSelector;
    
    /*-----------------------------------------------------------------------------------------------------*/
    private void InitSlider() {
        // Requires an Image on the same GameObject. The default rate of 5 equals calling
        // SetAnimatedFillRate(0.5).
        mProgressImage = gameObject.GetComponent<Image>();
            mProgressValue = 0.0f;
            mIsProgressAnimated = false;
            mAnimatedFillRate = 5.0f;
            mProgressImage.fillAmount = 0.0f;
            mAnimDidEndSelector = null;
            mIsInitialized = true;
    }
    
    /*-----------------------------------------------------------------------------------------------------*/
    // Update is called once per frame
    private void Update () {
        if (mDoAnimateProgress) {
            float sliderFill = mProgressImage.fillAmount;
            // Each frame closes a deltaTime × rate share of the remaining gap; at 60 frames per
            // second and rate 5, that is about 8 percent.
            float lerp = Mathf.Lerp(sliderFill, mProgressValue,Time.deltaTime * mAnimatedFillRate);
            mProgressImage.fillAmount = lerp;   
            int newFill = (int)(mProgressImage.fillAmount * 100.0f);   
            // Because of truncation, the callback fires only once fillAmount reaches 1.0.
            // Animating toward a lower target leaves the animation flag set.
            if (newFill >= 100) {
                mDoAnimateProgress = false;
                if (mAnimDidEndSelector != null) {
                    mAnimDidEndSelector(this);
                }
            }
        }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetValue(float inSliderValue) {
        if (!mIsInitialized) {
            InitSlider();
        }
            // The input is a percentage: 75 becomes a fill of 0.75.
            mProgressValue = inSliderValue / 100.0f;
            if (mIsProgressAnimated) {
                mDoAnimateProgress = true;
            }else{
                mProgressImage.fillAmount = mProgressValue;
            }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetAnimatedFill(bool inVal) {
        if (!mIsInitialized) {
            InitSlider();
        }
            mIsProgressAnimated = inVal;
            mProgressValue = 0.0f;
            mProgressImage.fillAmount = 0.0f;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetAnimatedFillRate(float inFillRate) {
        if (!mIsInitialized) {
            InitSlider();
        }
        // Scaled by ten, so 0.5 gives the Lerp rate of 5 used in Update.
        mAnimatedFillRate = inFillRate * 10.0f;
    }
}

}
