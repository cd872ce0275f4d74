/*
 * A one-button alert whose labels are exposed as string properties. Setup must run before the
 * button responds: it wires the button to OnClick_Button, which reports the alert's tag with
 * result 0 to the current scene's SCMainScene and then destroys the alert.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class AlertView1 : AlertView
    {
        public Text m_Title;
        public Text m_Message;
        public GameObject m_Button;

        public string title {
            get { return m_Title.text; }
            set { m_Title.text = value; }
        }
        public string message {
            get { return m_Message.text; }
            set { m_Message.text = value; }
        }
        public string buttonText {
            get { return m_Button.GetComponentInChildren<Text>().text; }
            set { m_Button.GetComponentInChildren<Text>().text = value; }
        }

        //  Setup
        public override void Setup() {
            base.Setup();

            Button button = m_Button.GetComponent<Button>();
            // Clearing first keeps a second Setup call from attaching the handler twice.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnClick_Button);
        }

		#region On Click 
        public void OnClick_Button() {
            //  notify
            if (CSceneManager.Instance().CurrentScene() != null) {
                SCMainScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                if (scene != null) {
                    scene.OnAlertFinishWithTag(this.alertTag, 0);
                }
            }

            // Reached even when there is no scene or SCMainScene, so a click always closes the
            // alert.
            Close();
        }
		#endregion
    }
}
