/*
 * Handles the two buttons of a loading-error alert. Each button hides the alert and reports the
 * stored tag, with index 0 for try again and 1 for contact us, to the current scene's SCMainScene
 * if it has one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class LoadingErrorDialog : MonoBehaviour
    {
        public Button mTryAgainControl;
        public Button mContactUsControl;

        /// <summary>
        /// Tag passed back to SCMainScene; it is 0 unless SetButtonTag is called before a tap.
        /// </summary>
        int mButtonTag;


		// Use this for initialization
		void Start () {
            mTryAgainControl.onClick.AddListener(OnTappedTryAgain);
            mContactUsControl.onClick.AddListener(OnTappedContactUs);
        }

        public void SetButtonTag(int inButtonTag)
        {
            mButtonTag = inButtonTag;            
        }

        public void OnTappedTryAgain()
        {
            SCStarChefDelegate.Instance().HideLoadingErrorAlert();
            // If the current scene has no SCMainScene, the alert is still hidden but nothing is
            // reported.
            SCMainScene lMainScene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
            if (lMainScene != null)
            {
                lMainScene.OnAlertFinishWithTag(mButtonTag, 0);
            }
        }

        public void OnTappedContactUs()
        {
            SCStarChefDelegate.Instance().HideLoadingErrorAlert();
            SCMainScene lMainScene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
            if (lMainScene != null)
            {
                lMainScene.OnAlertFinishWithTag(mButtonTag, 1);
            }
        }
    }
}
