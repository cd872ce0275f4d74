/*
 * A selectable store slot for a native ad. It holds editor-assigned UI parts plus an ad type, a
 * placement id, an attached-to-view flag and an entity id, which callers set and read through
 * plain properties with no extra logic.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

namespace StarChef
{
    public class StoreSceneNativeAdItem : SelectableView
    {
		public GameObject m_FBNativeAdIcon;
		public GameObject m_FBNativeAdTapArea;
		public Text m_FBNativeAdSponsoredText;
		public GameObject m_FBNativeAdConnectionAnim;
    	protected int m_NativeAdType;
        protected string m_PlacementId;
        /// <summary>
        /// Starts false. Nothing here changes it, so the flag reflects only what callers set.
        /// </summary>
        protected bool m_HasAttachedToView = false;
        protected SCGameEntityId m_EntityId;
        
        public int NativeAdType
        {
        	get
        	{
        		return m_NativeAdType;
        	}
        	set
        	{
        		this.m_NativeAdType = value;
        	}
        }

        public string PlacementId
        {
        	get
        	{
        		return m_PlacementId;
        	}
        	set
        	{
        		this.m_PlacementId = value;
        	}
        }

        public bool HasAttachedToView
        {
        	get
        	{
        		return m_HasAttachedToView;
        	}
        	set
        	{
        		this.m_HasAttachedToView = value;
        	}
        }

        public SCGameEntityId EntityId
        {
        	get
        	{
        		return m_EntityId;
        	}
        	set
        	{
        		this.m_EntityId = value;
        	}
        }
    }
}
