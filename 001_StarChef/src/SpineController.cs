/*
 * Turns the sibling SkeletonRenderer off while the object's renderer is off screen, and back on
 * when it becomes visible again.
 */
using UnityEngine;
using Spine.Unity;

public class SpineController : MonoBehaviour {

	SkeletonRenderer m_SkelRenderer;

	// Use this for initialization
	void Start () {
		m_SkelRenderer = this.GetComponent<SkeletonRenderer>();
	}
	
	void OnBecameInvisible()
	{
		if (m_SkelRenderer != null)
			m_SkelRenderer.enabled = false;
	}

	void OnBecameVisible()
	{
		if(m_SkelRenderer != null)
			m_SkelRenderer.enabled = true;
	}
}
