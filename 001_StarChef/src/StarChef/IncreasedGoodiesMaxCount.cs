/*
 * Tells the player their goodies limit has risen after an unlock and applies the matching setting
 * when they confirm. Awake resets the area id to 0, so SetUnlockAreaId must run after Awake and
 * before SetupScene. SetupScene adds that area's increment to the current maximum and formats the
 * localized description. OkTapped sets the matching limit flag, plays the top menu's goodies
 * animation and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class IncreasedGoodiesMaxCount : DialogScene
	{
		private	int		mUnlkAreaId;		// 0 = Garden; 1 = UpgradeCatering; 2 = Increase Friend Count	
		public	IncreasedGoodiesMaxCountTags	m_GoodiesMax;
		
		public IncreasedGoodiesMaxCount () : base()
		{
		}
		
		public override void Awake()
		{
			base.Awake();
			// An id that is never set falls back to the garden text and the garden flag.
			mUnlkAreaId = 0;
		}
		
	    public void SetUnlockAreaId(int inUnlkAreaId)
	    {
	    	mUnlkAreaId = inUnlkAreaId;
	    }
	
		public override void SetupScene()
		{
			base.SetupScene();

	        SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GoodiesMax.m_Collect, "goody_max_cnt_ok", false, false, false);
	        SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GoodiesMax.m_Header, "goody_max_cnt_head", false, false, false);
	        SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GoodiesMax.m_Description, "goody_max_cnt_desc", false, false, false);
	        
	        string lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("GOODY_MAX_CNT_DESC", string.Empty);
			// Base limit before the unlock; each area adds its own increment, e.g. 50 plus a
			// garden increment of 10 shows 60.
			int		lMaxCount =	SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);
	        if(mUnlkAreaId == 0)
			{
				lMaxCount += SCGameVariablesConfigManager.Instance().GetGardenRestaurantGoodiesIncreamentLimit();
				lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("GOODY_GARD_MAX_CNT_DESC", string.Empty);

				m_GoodiesMax.m_Description.SetText(CUtilities.CStringWithFormat(lDesc, new System.Object[] { lMaxCount }));
			}
	        else if(mUnlkAreaId == 1)
			{
				lMaxCount += SCGameVariablesConfigManager.Instance().GetCateringUnlockGoodiesIncreamentLimit();
				lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("GOODY_CATER_MAX_CNT_DESC", string.Empty);
				
				m_GoodiesMax.m_Description.SetText(CUtilities.CStringWithFormat(lDesc, new System.Object[] { lMaxCount }));
			}
	        else if(mUnlkAreaId == 2)
			{
				lMaxCount += SCGameVariablesConfigManager.Instance().GetFBFrdAddGoodiesIncreamentLimit();
	        	int		lFriendCount = 0;
	        	lFriendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
				// The singular text is used for exactly one friend; the format gets both the new
				// maximum and the friend count.
				string desc_key = lFriendCount == 1 ? "GOODY_FB_FRD_MAX_CNT_DESC_1_SNGL" : "GOODY_FB_FRD_MAX_CNT_DESC_1";
				lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey(desc_key, string.Empty);

				m_GoodiesMax.m_Description.SetText(CUtilities.CStringWithFormat(lDesc, new System.Object[] { lMaxCount, lFriendCount }));
			}
			else
			{
				// Any other id shows the generic description with the maximum left unincremented.
				m_GoodiesMax.m_Description.SetText(CUtilities.CStringWithFormat(lDesc, new System.Object[] { lMaxCount }));
			}
				
			if(m_GoodiesMax.m_Ok != null && m_GoodiesMax.m_Ok.GetComponent<Button>() != null)
			{
				Button lBtnOk = m_GoodiesMax.m_Ok.GetComponent<Button>();
				// Clearing listeners first keeps repeated SetupScene calls from running OkTapped
				// twice per tap.
				lBtnOk.onClick.RemoveAllListeners();
				lBtnOk.onClick.AddListener(() => { OkTapped();});
			}
		}
		
	    public void OkTapped()
	    {
	    	SCAudioManager.SC_PLAY_SFX("tap");
	    	if(mUnlkAreaId == 0)
			{
				SCUserDetailsManager.Instance.SetUseGardenRestGoodiesMaxLimit( true );
			}
	    	else if(mUnlkAreaId == 1)
			{
				// A catering unlock also creates the catering truck in the game scene before
				// saving its flag.
				SCUserInterfaceManager.Instance().GetGameScene().CheckAndCreateCateringTruck();
				SCUserDetailsManager.Instance.SetUseCaterUnlkGodyMaxLimit( true );
			}
	    	else if(mUnlkAreaId == 2)
			{
				SCUserDetailsManager.Instance.SetUseFBFriendAddGodyMaxLimit( true );
			}
			
	        // Other ids set no flag but still play the animation and close.
	        SCUserInterfaceScene    lScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
	        lScene.ShowTopMenuGoodiesCollectionAnimation();
	        base.CloseDialog();
	    }
	}
}
