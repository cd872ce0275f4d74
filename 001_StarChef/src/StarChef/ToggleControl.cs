/*
 * Shows one of two images for an on or off look, and runs a single stored callback when its click
 * handler is invoked. It always starts in the on state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ToggleControl : MonoBehaviour
    {
        public GameObject mOnImageGO;
        public GameObject mOffImageGO;
        public Text mButtonText;

        private System.Action mOnClickCallBack;

        void Start()
        {
            this.SetButtonState(true);             
        }

        public void SetButtonState(bool isOn)
        {
            this.mOnImageGO.SetActive(isOn);
            this.mOffImageGO.SetActive(!isOn);         
        }

        public void SetText(string btnText)
        {
            this.mButtonText.SetText(btnText);
        }

        /// <summary>
        /// Replaces any earlier callback. Passing null makes clicks do nothing.
        /// </summary>
        public void SetOnClick(System.Action OnClickCallBack)
        {
            this.mOnClickCallBack = OnClickCallBack;
        }        

        public void OnButtonClick()
        {
            if (this.mOnClickCallBack != null)
            {
                this.mOnClickCallBack();
            }
        }
    }
}
