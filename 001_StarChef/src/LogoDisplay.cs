/*
 * Shows a full-screen background and one of two splash logos, chosen by SCDeviceManager's
 * tablet-or-phone aspect check. With ExecuteInEditMode, Awake also runs in the editor.
 */
using StarChef;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LogoDisplay : MonoBehaviour
{
    public GameObject m_Logo_BG = null;
    public GameObject m_IPadLogo = null;
    public GameObject m_IPhoneLogo = null;

    private void Awake()
    {
        // Instance stays null until an SCDeviceManager has run Awake; the logos then keep their
        // authored state.
        if (SCDeviceManager.Instance == null)
        {
            return;
        }

        RectTransform bgRecTransform = m_Logo_BG.GetComponent<RectTransform>();
        bgRecTransform.sizeDelta = new Vector2(Screen.width, Screen.height);

        m_Logo_BG.SetActive(true);
        m_IPadLogo.SetActive(false);
        m_IPhoneLogo.SetActive(false);

        GameObject gameObj = null;
        if (SCDeviceManager.Instance.IsIpad())
        {
            gameObj = m_IPadLogo;
        }
        else
        {
            gameObj = m_IPhoneLogo;
        }

        if (gameObj != null)
        {
            gameObj.SetActive(true);
        }
    }
}
