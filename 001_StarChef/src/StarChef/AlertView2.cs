/*
 * A two-button alert that reports which button closed it. After Setup wires both buttons, a click
 * on button 1 reports the alert's tag with result 1 and a click on button 2 reports result 0 to
 * the current scene's SCMainScene, if there is one; either click then destroys the alert. Result 0
 * matches the single button of AlertView1.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class AlertView2 : AlertView
    {
        public Text m_Title;
        public Text m_Message;
        public GameObject m_Button1;
        public GameObject m_Button2;

        public string title {
            get { return m_Title.text; }
            set { m_Title.text = value; }
        }
        public string message {
            get { return m_Message.text; }
            set { m_Message.text = value; }
        }
        /// <summary>
        /// Reads and writes the first Text found on the button object or its children, so the label
        /// must be that first Text.
        /// </summary>
        public string button1Text {
            get { return m_Button1.GetComponentInChildren<Text>().text; }
            set { m_Button1.GetComponentInChildren<Text>().text = value; }
        }
        public string button2Text {
            get { return m_Button2.GetComponentInChildren<Text>().text; }
            set { m_Button2.GetComponentInChildren<Text>().text = value; }
        }

        //  Setup
        public override void Setup() {
            base.Setup();

            Button button1 = m_Button1.GetComponent<Button>();
            // Each button's listeners are cleared before adding, so repeated Setup calls leave
            // exactly one handler per button.
            button1.onClick.RemoveAllListeners();
            button1.onClick.AddListener(OnClick_Button1);
			
            Button button2 = m_Button2.GetComponent<Button>();
            button2.onClick.RemoveAllListeners();
            button2.onClick.AddListener(OnClick_Button2);
        }

        #region On Click 
        public void OnClick_Button1() {
            //  notify
            if (CSceneManager.Instance().CurrentScene() != null) {
                SCMainScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                if (scene != null) {
                    scene.OnAlertFinishWithTag(this.alertTag, 1);
                }
            }
            // Closing happens whether or not the result could be delivered.
            Close();
        }

        public void OnClick_Button2() {
            //  notify
            if (CSceneManager.Instance().CurrentScene() != null) {
                SCMainScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                if (scene != null) {
                    scene.OnAlertFinishWithTag(this.alertTag, 0);
                }
            }

            Close();
        }
        #endregion
    }
}
