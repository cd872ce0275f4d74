/*
 * Base for pop-up alerts: alertTag identifies the alert to whoever handles its result, Show
 * activates its game object and Close destroys it outright.
 */
using UnityEngine;
using UnityEngine.UI;

//  AlertView
public class AlertView : MonoBehaviour {

	//  Tag of alert
	private int m_AlertTag;

    public int alertTag
	{
		get { return m_AlertTag; }
		set { m_AlertTag = value; }
	}

    //  Setup
	public virtual void Setup() {
	}

	//  Show
	public virtual void Show() {
        this.gameObject.SetActive(true);
	}

	//  Close
	public virtual void Close() {
        GameObject.Destroy(this.gameObject);
	}
	
}
