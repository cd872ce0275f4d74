/*
 * Shows one stored item as a grid cell. UpdateItem reads the item's available count and then shows
 * or hides the icon, background and count text together. Each of the four pointer events is passed
 * to the view's delegate, tagged with an ItemPointerType value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using StarChef;

namespace StarChef
{
  public class StoreListItem : SelectableView, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
  {
    int m_ItemId;
    public int ItemId 
    { 
      get { return m_ItemId; } 
      set { m_ItemId = value; } 
    }

    int m_ItemCount;
    public int ItemCount 
    { 
      get { return m_ItemCount; } 
      set { m_ItemCount = value; } 
    }

    int m_ItemIndex = -1;
    public int ItemIndex 
    { 
      get { return m_ItemIndex; } 
      set { m_ItemIndex = value; } 
    }

    public Image m_Icon;
    public Button m_Bg;
    public Text m_CountText;

    public void Setup()
    {
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CountText, "wood_cab_item_count");
    }

    /// <summary>
    /// ItemId must be set first. The count text bounces only when a positive old count changes, so
    /// a first fill from 0 does not bounce: 5 to 3 bounces, 0 to 5 does not. When no entity is
    /// found, m_ItemCount keeps its old value.
    /// </summary>
    public void UpdateItem()
    {
      SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)m_ItemId);
      if (entity != null)
      {
        int oldCount = m_ItemCount;
        m_ItemCount = SCGameStateManager.Instance.GetAvailableCount((uint)m_ItemId);
        // A count of 0 or below shows "0". A positive count is formatted with group separators and
        // no decimals, for example 1234 as "1,234" in an English culture.
        m_CountText.SetText((m_ItemCount > 0) ? string.Format("{0:n0}", m_ItemCount) : "0");
        if (oldCount > 0 && oldCount != m_ItemCount)
        {
          AnimationManager.Instance().LoadGuideAnimationForElement(m_CountText.gameObject, "guide/attribute_bounce");
        }
      }

      if (entity == null || m_ItemCount <= 0)
      {
        m_CountText.gameObject.SetActive(false);
        m_Icon.gameObject.SetActive(false);
        m_Bg.gameObject.SetActive(false);
      }
      else
      {
        m_CountText.gameObject.SetActive(true);
        m_Icon.gameObject.SetActive(true);
        m_Bg.gameObject.SetActive(true);
      }
    }

    /// <summary>
    /// This handler and the three below do nothing when no delegate is set.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
      if (mDelegate != null)
      {
        mDelegate.SelectedObject(gameObject, ItemPointerType.eItemPointerTypeDown);
      }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
      if (mDelegate != null)
      {
        mDelegate.SelectedObject(gameObject, ItemPointerType.eItemPointerTypeUp);
      }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      if (mDelegate != null)
      {
        mDelegate.SelectedObject(gameObject, ItemPointerType.eItemPointerTypeClick);
      }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      if (mDelegate != null)
      {
        mDelegate.SelectedObject(gameObject, ItemPointerType.eItemPointerTypeExit);
      }
    }
  }
};
