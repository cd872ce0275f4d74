using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only inspector-assigned images and labels for one unlocked entry; it has no behaviour.
/// </summary>
public class LevelUpUnlockedItem : MonoBehaviour 
{
	public Image m_ItemImage;
	public Image m_BonusImage;
	public Image m_NewIcon;

	public Text m_BonusText;
	public Text m_ItemCountText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
