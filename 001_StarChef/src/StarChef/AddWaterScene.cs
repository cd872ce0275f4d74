/*
 * Drives the dialog for watering one farm object. It shows four watering cans filled up to the
 * object's watering count, lets the player buy the next can with goodies, and runs the
 * help-request flow that lets friends or a Facebook share supply the water. SetupScene must run
 * first: it stores the object id that every other method uses to fetch the object from
 * SCGameObjectManager, and it wires the buttons to AddWater and DoHelpRequest. Each bought can
 * raises the count by one, sends a gardener to the tile and calls CheckIfWateringCompleted, which
 * at a count of 4 resets the count, matures the object and closes the dialog. Help-request taps
 * move a request from none to requested to shared, and HelpRequestSent, HelpRequestShared and the
 * share callbacks redraw the button states after each step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class AddWaterScene : DialogScene
    {
        /// <summary>
        /// UI references for the dialog: the cans, the buy row with its price text and icons, the
        /// help-request buttons and icons, and the alert and message texts.
        /// </summary>
        public AddWaterSceneTags				m_WaterScene;
		/// <summary>
		/// Id of the object being watered. Methods look the object up from this id each time, so an
		/// object that has been removed yields null, and the null-checked paths then do nothing.
		/// </summary>
		uint									mObjectId;
			
        public AddWaterScene() : base() { }

		// Use this for initialization
		private void Initialize()
		{
            // Cleared before SetupScene stores the new id.
            mObjectId = 0;
		}

		public override void OnDestroy()
		{
			// Cancels tweens started on this object, including the delayed
			// CheckIfWateringCompleted from SetupHelpRequest, so none of them fires on a destroyed
			// dialog. It also drops the booster-pack observer registered in SetupScene.
			LeanTween.cancel(gameObject);
            SCOfferManager.Instance.RemoveBoosterPackOfferDidEndTarget(this);
            base.OnDestroy();
		}

		public void SetupScene(uint inObjectId)
		{
			Initialize();
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_WaterScene.m_AlertText, "wtr_scn_alt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_WaterScene.m_DescText, "wtr_scn_alt", false, false, false);
            m_WaterScene.m_DescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ADD_WAT_SCNE_DESC"));
            // The alert stays hidden unless SetupHelpRequest finds a Facebook unlock hint to show.
            m_WaterScene.m_AlertText.gameObject.SetActive(false);
			// Stored before the three Setup calls, because each of them reads mObjectId.
			mObjectId = inObjectId;

			// The cans are set up first, then the price row, then help requests. SetupHelpRequest
			// may fill the count to 4 and hide this dialog when a helper has already served the
			// request.
			SetupWaterCans();
			SetupAddSupply();
            SetupHelpRequest();
            
            //observer for boosterpackoffer ends
            SCOfferManager.Instance.SetBoosterPackOfferDidEndTarget(this, new CSelector(BoosterPackOfferDidEnd));
            
            //wiring up events
            if (m_WaterScene.m_AddSupplyBg != null && m_WaterScene.m_AddSupplyBg.GetComponent<Button>() != null)
            {
                // Listeners are removed before the new one is added, so calling SetupScene again
                // on the same dialog does not make one tap buy twice.
                Button l_Button = m_WaterScene.m_AddSupplyBg.GetComponent<Button>();
                l_Button.onClick.RemoveAllListeners();
                
                l_Button.onClick.AddListener(() =>
                {
                    // The buy button skips the per-can check and buys the next can directly.
                    // AddWater itself does nothing once the count is 4.
                    AddWater(null);
                });
            }
            
            if (m_WaterScene.m_HelpRequestBtn != null && m_WaterScene.m_HelpRequestBtn.GetComponent<Button>() != null)
            {
                Button lButton = m_WaterScene.m_HelpRequestBtn.GetComponent<Button>();
                lButton.onClick.RemoveAllListeners();                
                
                lButton.onClick.AddListener(() =>
                {
                    // The plain help button passes true, which only shows a status message
                    // (waiting, or limit exceeded) and never creates a request.
                    DoHelpRequest(true);
                });
            }
            
            if (m_WaterScene.m_HelpRequestChefBtn != null && m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>() != null)
            {
                Button lButton = m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>();
                lButton.onClick.RemoveAllListeners();   
                
                lButton.onClick.AddListener(() =>
                {
                    // The chef button passes false, which creates a request or, if one is already
                    // requested, shares it on Facebook.
                    DoHelpRequest(false);
                });
            }            
		}

		/// <summary>
		/// Draws the four cans from the object's watering count. Cans below the count are full with
		/// a tick, the rest are empty and disabled, and only the can at index count is enabled for
		/// tapping. With a count of 2, cans 0 and 1 show full, can 2 is enabled and can 3 stays
		/// disabled.
		/// </summary>
		public void SetupWaterCans()
		{
			// Stays 0 if the object is gone, which shows every can empty and enables only the
			// first.
			int lSupply = 0;
			
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
			if(lGameObject != null)
			{
				lSupply = lGameObject.GetWateringCount();
			}
			
			//Add Events to the Water Cans
			for(int i = 0; i < 4; i++)
			{
				if(m_WaterScene.m_WaterCan[i] != null)
				{
					if(m_WaterScene.m_WaterCanItem[i].m_Base != null && m_WaterScene.m_WaterCanItem[i].m_Base.GetComponent<Button>() != null)
					{	
		                Button l_Button = m_WaterScene.m_WaterCanItem[i].m_Base.GetComponent<Button>();
						l_Button.onClick.RemoveAllListeners();	
		                
		                //closure
		                int tapIndex = i;
		                
		                // The lambda captures the per-iteration copy tapIndex, so each can passes
		                // its own index rather than the loop variable's final value of 4.
		                l_Button.onClick.AddListener(() =>
		                {
							CanTapped(tapIndex);
		                });
					}
					
					m_WaterScene.m_WaterCanItem[i].m_Tick.SetActive(false);
					
					// Can i holds water once the count reaches i + 1. Full cans keep whatever
					// interactable state they already had.
					if(lSupply >= i + 1)
					{
						m_WaterScene.m_WaterCanItem[i].m_Fill.fillAmount = 1.0f;
						m_WaterScene.m_WaterCanItem[i].m_Tick.SetActive(true);
					}
					else
					{
						m_WaterScene.m_WaterCanItem[i].m_Fill.fillAmount = 0.0f;
						m_WaterScene.m_WaterCanItem[i].m_Base.GetComponent<Button>().interactable = false;
					}
				}
			}
			
			// Enables only the next can to fill. At a count of 4 there is none, and this guard
			// keeps the index inside the four items.
			if(lSupply < 4)
			{
				m_WaterScene.m_WaterCanItem[lSupply].m_Base.GetComponent<Button>().interactable = true;
			}
		}

		/// <summary>
		/// Prepares the buy row. The price is the entity's cash price, cut by the booster pack when
		/// the pack is of type 1. It is written into the price text, and then UpdateAddSupply
		/// redraws the price and the booster visuals.
		/// </summary>
		public void SetupAddSupply()
		{
			int lSupply = 0;
			
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
            SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
			if(lGameObject != null)
			{
				lSupply = lGameObject.GetWateringCount();
			}
			
			int lCost = lGameEntity.GetPriceCash();
            int lGoodies = 0;

            lGoodies = SCUserDetailsManager.Instance.GetGoodiesCount();
	
            SCUserBoosterPackInfo l_BoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
            
            if(m_WaterScene.m_AddSupplyBoosterAnim != null)
                m_WaterScene.m_AddSupplyBoosterAnim.SetActive(false);
            
            // The same reduction is repeated in UpdateAddSupply, AddWater and Update, so the shown
            // price and the charged price come from the same rule.
            if (l_BoosterPackInfo.IsOfType(1))
            {
                //reduce purchase value if booster pack is active
                lCost = l_BoosterPackInfo.GetReducedValue(lCost);
            }
            
			if(m_WaterScene.m_AddSupply != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_WaterScene.m_AddSupplyText, "add_water_goody_text", false, false, false);
                
                m_WaterScene.m_AddSupplyText.SetText(lCost.ToString());

                // Both currency icons are hidden here. The goodies icon is shown or hidden by
                // UpdateAddSupply, depending on the booster pack.
                m_WaterScene.m_AddSupplyCoinIcon.SetActive(false);
                m_WaterScene.m_AddSupplyGrapeIcon.SetActive(false);
                // Change Text for not enough Resources
                if(lCost > lGoodies)
                    m_WaterScene.m_AlertText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
				
				Vector3 lPosition = m_WaterScene.m_WaterCan[lSupply].transform.localPosition;
                
                UpdateAddSupply();
			}
		}
        
        /// <summary>
        /// Matches the dialog to the object's help request in slot 0. A served request finishes the
        /// watering at once. Otherwise the help buttons, icons and count text are set from the
        /// request state, Facebook availability and the daily limit.
        /// </summary>
        public void SetupHelpRequest()
        {
            // Slot 0 is the only slot this dialog reads or creates.
            SCHelpRequest lHelpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor(mObjectId, 0);
            
            //Check if any help is served
            if(lHelpRequest != null && lHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed)
            {
                SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
                if(lGameObject != null)
                {
                    SCGameObjectManager.Instance.RemoveHelperIcon(mObjectId);
                    
                    // A served request fills all four cans at once, with no goodies spent.
                    lGameObject.SetWateringCount(4);
                    
                    // The gardener's target tile is offset from the object's tile by its
                    // footprint, the same way AddWater does it; see the worked example there.
                    CPoint lTilePosition = lGameObject.GetTilePosition();                    
                    SCTiledGameEntity lGameEntity = (SCTiledGameEntity)lGameObject.GetGameEntityRef();
                    
                    if(lGameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree)
                    {
                        if(lGameObject.GetIsObjectFlipped())
                        {
                            lTilePosition.x += (lGameEntity.GetDimension().height)/2.0f; //perspective shifts
                            lTilePosition.y -= Mathf.Floor(lGameEntity.GetDimension().width/4.0f); //perspective shifts                                                           
                        }
                        else
                        {
                            lTilePosition.x -= Mathf.Floor(lGameEntity.GetDimension().width/2.0f); //perspective shifts
                            lTilePosition.y -= lGameEntity.GetDimension().height; //perspective shifts
                        }
                    }
                    else
                    {
                        lTilePosition.y -= lGameEntity.GetDimension().height; //perspective shifts
                    }
                    
                    Dictionary<string, object > lParam = new Dictionary<string, object >();
                    lParam.Add("TileToMove", lTilePosition);
                    
                    SCTileMapScene lTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                    int lGardenerIndex = lTileMapScene.GetGardenerIndexForTilePosition(lTilePosition);
                    
                    //send it to the gardener
                    SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerWaterTheCrop, lGameObject.GetObjectID(), 
                                                 SCGardenerManager.Instance.GetFreeGardner(lGardenerIndex), 0.0f, lParam, false);
                    
                    lGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStatSelectedForWatering);
                    
                    // Completion is checked after 0.1 s rather than at once. OnDestroy cancels
                    // this call if the dialog is destroyed first.
                    LeanTween.delayedCall(gameObject, 0.1f, () =>
                    {
                        CheckIfWateringCompleted();
                    });
                    
                    
                    // The dialog is hidden rather than closed. CheckIfWateringCompleted calls
                    // CloseDialog once it sees the count of 4.
                    gameObject.SetActive(false);
                }
            }

            // The rest runs only when the help-request panel exists and the game config enables
            // help requests.
            if (m_WaterScene.m_HelpRequest != null && SCGameVariablesConfigManager.Instance().IsHelpRequestEnabled())
            {
                int lTotalHelpSent = 0;
                bool helpRequestTutorial = false;
                lTotalHelpSent = SCHelpRequestManager.Instance.GetTotalReqSent();

                int lMaxHelpRequestPerDay = 0;
                lMaxHelpRequestPerDay = SCHelpRequestManager.Instance.GetMaxHelpRequestPerDay();

                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_WaterScene.m_HelpRequestCount, "request_help_count", false, false, false);

                // At most one of these three flags can be true, and all are false when there is no
                // request.
                bool lIsRequested = (lHelpRequest != null && lHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested);
                bool lIsShared = (lHelpRequest != null && lHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateShared);
                bool lIsServed = (lHelpRequest != null && lHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed);
                bool lIsFBEnabled = SCGameStateManager.Instance.IsFacebookEnabled();

                // A request that is made but not yet shared, with Facebook on, turns the count
                // text into a POST label. Every other case shows the sent and maximum counts: for
                // example, 2 sent with a limit of 5 fills 2 and 5 into the ASK_HELP_COUNT text.
                if (lIsRequested && !lIsShared && lIsFBEnabled)
                {
                    m_WaterScene.m_HelpRequestCount.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("POST"));
                }
                else
                {
                    string lHelpRequestCountText = CLocalizationManager.Instance().GetLocalizedStringForKey("ASK_HELP_COUNT");
                    m_WaterScene.m_HelpRequestCount.SetText(CUtilities.CStringWithFormat(lHelpRequestCountText, new object[] { lTotalHelpSent, lMaxHelpRequestPerDay }));
                    helpRequestTutorial = true;
                }

                // The help icon shows in every state except requested with Facebook on, where the
                // Facebook icon set just below takes its place.
                m_WaterScene.m_HelpRequestHelpIcon.SetActive(lIsShared || (lIsRequested && !lIsFBEnabled) || !(lIsRequested || lIsShared));

                m_WaterScene.m_HelpRequestCount.gameObject.SetActive(true);
                m_WaterScene.m_HelpRequestFBIcon.SetActive(lIsRequested && !lIsShared && lIsFBEnabled);

                //prepare the buttons - enable and disable
                m_WaterScene.m_HelpRequestBtn.GetComponent<Button>().interactable = false;
                // The plain help button starts disabled. It is enabled here for a pending request
                // that cannot be shared now, or below at the daily limit. In the pending case the
                // chef button is disabled and greyed, so only the waiting message is offered.
                if (lHelpRequest != null)
                {
                    if (lIsShared || (lIsRequested && !lIsFBEnabled))
                    {
                        if (!lIsServed)
                        {
                            m_WaterScene.m_HelpRequestHelpIcon.SetActive(true);
                            m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable = false;
                            m_WaterScene.m_HelpRequestBtn.GetComponent<Button>().interactable = true;
                            SetOutlineColor(SCDefaults.SC_UI_GREY_TEXT_FONT_COLOR);
                        }
                    }
                }
                
                // At the daily limit with no request, the chef button is locked. The plain button
                // is left enabled, so a tap explains the limit through DoHelpRequest(true).
                if(lHelpRequest == null && lTotalHelpSent >= lMaxHelpRequestPerDay)
                {                    
                    //everything gets deactivated                    
                    m_WaterScene.m_HelpRequestHelpIcon.SetActive(true);
                    m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable = false;
                    SetOutlineColor(SCDefaults.SC_UI_GREY_TEXT_FONT_COLOR);
                    
                    //no fb share                    
                    m_WaterScene.m_HelpRequestFBIcon.SetActive(false);
                    
                    m_WaterScene.m_HelpRequestCount.gameObject.SetActive(true);
                    
                    //only ask for help btn is readily available for request
                    m_WaterScene.m_HelpRequestBtn.GetComponent<Button>().interactable = true;
                }

                
                //show alert message
                if(SCHelpRequestManager.Instance.IsFBHelpRequestsAvailable() && 
                    !SCHelpRequestManager.Instance.IsAllFBHelpRequestsUnlocked())
                {
                    // Works out how far the player is from the next Facebook friend threshold.
                    // With 3 friends, 2 requests per day now and a next pair of (5, 4), the alert
                    // names 2 more friends for 2 more requests. The singular text is used when
                    // exactly one more friend is needed.
                    int lFBFriendsCount = SCFriendInfoManager.Instance.GetFBFriendInfos().Count;
                    int lFBHelpReqPerDay = SCGameVariablesConfigManager.Instance().GetFBHelpRequestsPerDay(lFBFriendsCount);
                    
                    KeyValuePair<int, int> lPairValues = SCGameVariablesConfigManager.Instance().GetNextFBHelpRequestInfo(lFBFriendsCount);
                    
                    int lNextFBFriendsCount = lPairValues.Key - lFBFriendsCount;
                    int lNextFBFriendsHelpReq = lPairValues.Value - lFBHelpReqPerDay;
                    
					if (m_WaterScene.m_AlertText != null)
					{					
						string lAlertMessage = CLocalizationManager.Instance().GetLocalizedStringForKey((lNextFBFriendsCount == 1 ? "FB_RQST_ALRT_SNGL" : "FB_RQST_ALRT"));
						lAlertMessage = CUtilities.CStringWithFormat(lAlertMessage, new object[] { lNextFBFriendsCount, lNextFBFriendsHelpReq });
						
                        m_WaterScene.m_AlertText.SetText(lAlertMessage);                        
                                                
                        // Any earlier alert tween is cancelled first, so its completion cannot
                        // hide this new alert.
                        LeanTween.cancel(m_WaterScene.m_AlertText.gameObject);

                        m_WaterScene.m_AlertText.gameObject.SetActive(true);
                        m_WaterScene.m_AlertText.gameObject.SetAlpha(0.0f);
                        
            			// Fades in over 0.4 s, holds for 6 s, fades out over 0.8 s, then hides the
            			// text.
            			LeanTween.alphaText(m_WaterScene.m_AlertText.GetComponent<RectTransform>(), 1.0f, 0.4f).setOnComplete(()=>{
							LeanTween.alphaText(m_WaterScene.m_AlertText.GetComponent<RectTransform>(), 0.0f, 0.8f).setDelay(6.0f).setOnComplete(()=>{
								m_WaterScene.m_AlertText.gameObject.SetActive(false);		
							});						
            			});
					}
                }

                // The benefit material is applied to the count text only when the count was shown
                // and the chef button is still usable.
                if(helpRequestTutorial)
                {
                    if(m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable == true)
                    {
                        SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(m_WaterScene.m_HelpRequestCount, TelraRaBenifitType.eExtraDailyHelpRequests, SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL, true);
                    }
                }
            }
            // The short-lived message line starts hidden. DoHelpRequest and
            // ShareHelpRequestComplete show it.
            m_WaterScene.m_MessageText.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Redraws the price and booster visuals without touching the cans. It also runs from
        /// BoosterPackOfferDidEnd when the offer ends. Each step is skipped when the object, its
        /// entity or a UI reference is missing.
        /// </summary>
        public void UpdateAddSupply()
        {
            SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
            if(lGameObject != null)
            {
                SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
                if(lGameEntity != null)
                {
                    if(m_WaterScene.m_AddSupply != null)
                    {
                        SCUserBoosterPackInfo l_BoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                        if(m_WaterScene.m_AddSupplyText != null)
                        {
                            int lCost = lGameEntity.GetPriceCash();
                            if (l_BoosterPackInfo.IsOfType(1))
                            {
                                //reduce purchase value if booster pack is active
                                lCost = l_BoosterPackInfo.GetReducedValue(lCost);
                            }
                            m_WaterScene.m_AddSupplyText.SetText(lCost.ToString());
                        }
                        
                        //enable or disable based on booster pack
                        if(m_WaterScene.m_AddSupplyBoosterAnim != null)
                        {
                            AnimationManager.Instance().LoadBoosterMagicAnimation(m_WaterScene.m_AddSupplyBoosterAnim);
                            // The booster animation and the goodies icon are set from the same
                            // test with opposite results, so when both exist exactly one of them
                            // is visible.
                            m_WaterScene.m_AddSupplyBoosterAnim.SetActive(l_BoosterPackInfo.IsActive()
                                                                          && l_BoosterPackInfo.IsOfType(1));
                        }
                        if (m_WaterScene.m_AddSupplyGoodiesIcon != null)
                        {
                            m_WaterScene.m_AddSupplyGoodiesIcon.SetActive(!(l_BoosterPackInfo.IsActive() && l_BoosterPackInfo.IsOfType(1)));
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Converts the zero-based can index to a one-based can number.
		/// </summary>
		public void CanTapped(int index)
		{
            SCAudioManager.SC_PLAY_SFX("tap");
			CheckAndAddWaterForCan(index + 1);
		}
		
		/// <summary>
		/// Only the next empty can buys water. With a count of 2, can number 3 (index 2) calls
		/// AddWater, and taps on any other can are ignored.
		/// </summary>
		public void CheckAndAddWaterForCan(int inCanNumber)
		{
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
			if(lGameObject != null)
			{
				int lSupply = lGameObject.GetWateringCount();
				
				if(inCanNumber == (lSupply + 1))
				{
					AddWater(null);
				}
			}		
		}
		
		/// <summary>
		/// Buys one can of water with goodies, charging the entity's cash price, reduced under a
		/// type 1 booster pack. When the player can afford it and the count is below 4, it spends,
		/// reports events, raises the count, sends a gardener and checks for completion. When
		/// goodies are short, it opens the out-of-currency dialog with AddWater itself as the
		/// callback, so the purchase runs again with a fresh check.
		/// </summary>
		public void AddWater(object inObject)
		{
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
			
			if(lGameObject != null)
			{
				SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
				
				int lCost = lGameEntity.GetPriceCash();
                int lGoodies = 0;
                
                lGoodies = SCUserDetailsManager.Instance.GetGoodiesCount();

                SCUserBoosterPackInfo l_BoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                if (l_BoosterPackInfo.IsOfType(1))
                {
                    //reduce purchase value if booster pack is active
                    lCost = l_BoosterPackInfo.GetReducedValue(lCost);
                }
                
                // The balance check comes before the count check, so a full count with too few
                // goodies still opens the out-of-currency dialog.
                if(lGoodies >= lCost)
                {
                    int lSupply = lGameObject.GetWateringCount();
					if(lSupply < 4)
					{
	                    //Reduce User Grapes
	                    SCUserDetailsManager.Instance.UseGoodies(lCost, true);

	                    SCEventManager.Instance.SendVirtualItemPurchaseEvent("Watering", SCEventNames.VIRTUAL_CURRENCY_GOODIES, lCost, 1);

	                    // Send Goodie Sink to UA
	                    SCEventManager.Instance.SendGoodieSinksByLevel(3, lCost);

	                    // The event gets the number of the can being bought, which is count + 1.
	                    SCEventManager.Instance.SendTreeWitheringEvent(lSupply + 1,lGameEntity.GetEntityName());
	                    
	                    // This refresh runs before the count is raised, so it still draws the old
	                    // count.
	                    Update();
	                    
						//Add Water
						lGameObject.SetWateringCount(lSupply + 1);
	                           
	                    //Add Gardener
	                    CPoint lTilePosition = lGameObject.GetTilePosition();                   
	                    SCTiledGameEntity lGameEntity2 = (SCTiledGameEntity)lGameObject.GetGameEntityRef();
	                    
	                    // Moves the target tile by the entity's footprint. For a 4x4 crop tree at
	                    // tile (10, 10): flipped gives x 10 + 2 = 12 and y 10 - floor(1) = 9; not
	                    // flipped gives x 10 - 2 = 8 and y 10 - 4 = 6. Any other entity only moves
	                    // y back by its height.
	                    if(lGameEntity2.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree)
	                    {
							if(lGameObject.GetIsObjectFlipped())
							{
								lTilePosition.x += (lGameEntity2.GetDimension().height)/2.0f; //perspective shifts
								lTilePosition.y -= Mathf.Floor(lGameEntity2.GetDimension().width/4.0f); //perspective shifts														
							}
							else
							{
		                        lTilePosition.x -= Mathf.Floor(lGameEntity2.GetDimension().width/2.0f); //perspective shifts
		                        lTilePosition.y -= lGameEntity2.GetDimension().height; //perspective shifts
		                    }
	                    }
	                    else
	                    {
	                        lTilePosition.y -= lGameEntity2.GetDimension().height; //perspective shifts
	                    }
	                    
	                    Dictionary<string, object > lParam = new Dictionary<string, object >();
	                    lParam.Add("TileToMove", lTilePosition);
	                    
	                    SCTileMapScene lTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
	                    // The gardener index comes from the adjusted tile. GetFreeGardner picks a
	                    // gardener for that index to receive the watering message.
	                    int lGardenerIndex = lTileMapScene.GetGardenerIndexForTilePosition(lTilePosition);
	                    
	                    //send it to the gardener
	                    SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerWaterTheCrop, lGameObject.GetObjectID(), 
	                                                 SCGardenerManager.Instance.GetFreeGardner(lGardenerIndex), 0.0f, lParam, false);
	                    
	                    lGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStatSelectedForWatering);
	                    
						// Runs right after the increment, so buying the fourth can completes the
						// watering and closes the dialog within this same call.
						CheckIfWateringCompleted();
					}
				}
				else
				{
					//No Coins. Show User Interface
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyGoodies, (uint)lCost, AddWater, null);

				}
			}
		}
        
        /// <summary>
        /// Handles both help buttons. With isDeactive true it only shows a fading status: a waiting
        /// message when a request exists, otherwise the limit-exceeded message. With false it
        /// creates a watering request when none is active, or shares a requested one on Facebook. A
        /// shared or served request does nothing beyond greying the chef button.
        /// </summary>
        public void DoHelpRequest(bool isDeactive = false)
        {            
            SCHelpRequest lHelpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor(mObjectId, 0);
            
            if(m_WaterScene.m_HelpRequest != null)
            {
                bool lIsRequested = (lHelpRequest != null && lHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested);
                bool lIsShared = (lHelpRequest != null && lHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateShared);
                bool lIsServed = (lHelpRequest != null && lHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed);
            
                Vector3 lPosition = m_WaterScene.m_MessageText.transform.localPosition;
                RectTransform lRect = m_WaterScene.m_HelpRequest.GetComponent<RectTransform>();
                Vector3 lCurrentPosition = lRect.localPosition;
                
                m_WaterScene.m_MessageText.gameObject.SetAlpha(1.0f);
                m_WaterScene.m_MessageText.gameObject.SetActive(true);
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_WaterScene.m_MessageText, "request_help_sent", false, false, false);
                
                // The chef button is disabled before any branch, so a second tap cannot create or
                // share twice while the message runs. ShareHelpRequestFailed re-enables it.
                m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable = false;
                SetOutlineColor(SCDefaults.SC_UI_GREY_TEXT_FONT_COLOR);
                
                LeanTween.cancel(m_WaterScene.m_MessageText.gameObject);
                
                // The target equals the message's current local position, so the 2 s move keeps it
                // in place before the fade starts.
                Vector3 lCopiedPosition = lPosition;

                if(isDeactive)
                {   
                    if(lHelpRequest != null)
                    {
                        m_WaterScene.m_MessageText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_WAITING"));
                    }
                    else
                    {
                        m_WaterScene.m_MessageText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_EXCEDED"));
                    }
                    
                    // Fades to 0.01 over 2 s, then hides the text.
                    LeanTween.alphaText(m_WaterScene.m_MessageText.GetComponent<RectTransform>(), 0.01f, 2.0f).setOnComplete(() =>
                    {
                        m_WaterScene.m_MessageText.gameObject.SetActive(false);
                    });
                }
                else
                {
                    // A request with none of the three states is handled as if it were absent, and
                    // a new watering request is registered for slot 0.
                    if(lHelpRequest == null || ((lHelpRequest != null && !lIsRequested && !lIsShared && !lIsServed)))
                    {                
                        SCHelpRequestManager.Instance.DoHelpRequestFor(mObjectId, 0, SCHelpRequestState.eSCHelpRequestStateRequested, 
                                                                       1, SCHelpRequestType.eSCHelpRequestTypeWatering);
                        
                        m_WaterScene.m_MessageText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_SENT"));
                        
                        LeanTween.moveLocal(m_WaterScene.m_MessageText.gameObject, lCopiedPosition, 2.0f).setEaseOutSine().setOnComplete(()=>{
                            LeanTween.alphaText(m_WaterScene.m_MessageText.GetComponent<RectTransform>(), 0.01f, 2.0f).setOnComplete(()=>{
                                m_WaterScene.m_MessageText.gameObject.SetActive(false);
                            });
                            
                            // HelpRequestSent runs when the move ends, two seconds after the tap,
                            // while the fade is still going.
                            HelpRequestSent(null);
                        });
                    }
                    //share
                    else if(lHelpRequest != null && lIsRequested && !lIsShared && !lIsServed)
                    {
                        ShareHelpRequest();
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the share options from localized texts and the configured link, then opens the
        /// feed dialog. The result comes back through ShareHelpRequestComplete or
        /// ShareHelpRequestFailed.
        /// </summary>
        public void ShareHelpRequest()
        {
            
    		string lShareHeading = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_WTR_FB_SHARE_HDR");
    		string lShareCaption = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_WTR_FB_SHARE_CAPT");
    		string lShareDescription = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_WTR_FB_SHARE_DESC");
    		string lShareImageURL = "http://www.games.example/sc/share/level_up_icon.png";
    		
    		Dictionary<string, object > lShareOptions = new Dictionary<string, object >();
    		
			lShareOptions.Add(CFacebookHandler.kFBShareLink, SCGameVariablesConfigManager.Instance().GetFBShareLink());
			lShareOptions.Add(CFacebookHandler.kFBShareName, lShareHeading);
			lShareOptions.Add(CFacebookHandler.kFBShareCaption, lShareCaption);
			lShareOptions.Add(CFacebookHandler.kFBShareDescription, lShareDescription);
			lShareOptions.Add(CFacebookHandler.kFBShareImageURL, lShareImageURL);
            
            CFacebookHandler.SharedManager().ShareUsingFeedDialog(lShareOptions, this, ShareHelpRequestComplete, ShareHelpRequestFailed);
        }

        /// <summary>
        /// On a successful share, marks the request as shared, shows a message that slides to the
        /// help panel's height before fading, and locks the chef button. Achievements are posted
        /// whether or not the panel exists.
        /// </summary>
        public void ShareHelpRequestComplete(object inObject)
        {
            if(m_WaterScene.m_HelpRequest != null)
            {
                Vector3 lPosition = m_WaterScene.m_MessageText.transform.localPosition;
                RectTransform lRect = m_WaterScene.m_HelpRequest.GetComponent<RectTransform>();
                Vector3 lCurrentPosition = lRect.localPosition;
                
                m_WaterScene.m_MessageText.gameObject.SetAlpha(1.0f);
                m_WaterScene.m_MessageText.gameObject.SetActive(true);
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_WaterScene.m_MessageText, "request_help_sent", false, false, false);
                
                LeanTween.cancel(m_WaterScene.m_MessageText.gameObject);
                
                Vector3 lCopiedPosition = lPosition;
                // Keeps the message's x and takes the help panel's y, so the message slides
                // vertically to the panel's height.
                lCopiedPosition.y = lCurrentPosition.y;
                
                SCHelpRequestManager.Instance.DoHelpRequestFor(mObjectId, 0, SCHelpRequestState.eSCHelpRequestStateShared, 
                                                               1, SCHelpRequestType.eSCHelpRequestTypeWatering);
                
                m_WaterScene.m_MessageText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_SHARED"));
                
                LeanTween.moveLocal(m_WaterScene.m_MessageText.gameObject, lCopiedPosition, 2.0f).setEaseOutSine().setOnComplete(()=>{
                    LeanTween.alphaText(m_WaterScene.m_MessageText.GetComponent<RectTransform>(), 0.01f, 2.0f).setOnComplete(()=>{
                        m_WaterScene.m_MessageText.gameObject.SetActive(false);
                    });
                    
                    // Called when the slide ends, to switch the panel to its shared look.
                    HelpRequestShared(null);
                });
                
                m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable = false;
                SetOutlineColor(SCDefaults.SC_UI_GREY_TEXT_FONT_COLOR);
            	
            	// Event Manager -> WATERING
            	SCEventManager.Instance.SendFacebookOpenGraphShareEvent(3);
            }
            
            // Share Achievements
            SCFacebookHandler.Instance.PostShareAchievements();
        }
        
        /// <summary>
        /// A failed share re-enables the chef button so the player can try the share again, and
        /// reports the failure with the handler's error code.
        /// </summary>
        public void ShareHelpRequestFailed(object inObject)
        {
            if(m_WaterScene.m_HelpRequest != null)
            {  
                m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable = true;
            }		
    		
    		SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(3, SCFacebookHandler.Instance.GetErrorCode(inObject));
        }

        /// <summary>
        /// Called after a new request is made. With Facebook on, the chef button stays usable so
        /// the next tap shares the request, and the plain button is disabled. Without Facebook, the
        /// chef button is greyed and the plain button is enabled to show the waiting message.
        /// </summary>
        public void HelpRequestSent(object inAnimation)
        {
            if(m_WaterScene.m_HelpRequest != null)
            {
                bool lIsFBEnabled = SCGameStateManager.Instance.IsFacebookEnabled();
                
                m_WaterScene.m_HelpRequestHelpIcon.SetActive(!lIsFBEnabled);
                m_WaterScene.m_HelpRequestFBIcon.SetActive(lIsFBEnabled);
                
                int lTotalHelpSent = 0;
                lTotalHelpSent = SCHelpRequestManager.Instance.GetTotalReqSent();

                int lMaxHelpRequestPerDay = 0;
                lMaxHelpRequestPerDay = SCHelpRequestManager.Instance.GetMaxHelpRequestPerDay();

                m_WaterScene.m_HelpRequestCount.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("POST"));
                // Restyles the count text with the recipe-name material and outline colour while
                // it reads POST.
                Text_Ext.SetTextMaterial(m_WaterScene.m_HelpRequestCount, "Materials/Recipe_name_FontMat");
                
                Outline l_Outline = m_WaterScene.m_HelpRequestCount.gameObject.GetComponent<Outline>();
                if (l_Outline != null)
                {
                    l_Outline.effectColor = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RECIPE_FONT_OUTLINE_COLOR);
                }
                
                m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable = lIsFBEnabled;
                
                if(!lIsFBEnabled)
                {
                    SetOutlineColor(SCDefaults.SC_UI_GREY_TEXT_FONT_COLOR);
                }
                
                m_WaterScene.m_HelpRequestBtn.GetComponent<Button>().interactable = !lIsFBEnabled;
            }
        }
        
        
        /// <summary>
        /// Called after a share. Restores the sent and maximum count text, shows the help icon
        /// instead of the Facebook one, locks the chef button, and enables the plain button so a
        /// tap reports the waiting state.
        /// </summary>
        public void HelpRequestShared(object inAnimation)
        {
            if(m_WaterScene.m_HelpRequest != null)
            {
                m_WaterScene.m_HelpRequestHelpIcon.SetActive(true);
                m_WaterScene.m_HelpRequestFBIcon.SetActive(false);
                
                int lTotalHelpSent = 0;
                lTotalHelpSent = SCHelpRequestManager.Instance.GetTotalReqSent();

                int lMaxHelpRequestPerDay = 0;
                lMaxHelpRequestPerDay = SCHelpRequestManager.Instance.GetMaxHelpRequestPerDay();
                
                string lHelpRequestCountText = CLocalizationManager.Instance().GetLocalizedStringForKey("ASK_HELP_COUNT");
                m_WaterScene.m_HelpRequestCount.SetText(CUtilities.CStringWithFormat(lHelpRequestCountText, new object[] { lTotalHelpSent, lMaxHelpRequestPerDay }));
                
                m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable = false;
                SetOutlineColor(SCDefaults.SC_UI_GREY_TEXT_FONT_COLOR);
                
                if(m_WaterScene.m_HelpRequestChefBtn.GetComponent<Button>().interactable == true)
                {
                    SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(m_WaterScene.m_HelpRequestCount, TelraRaBenifitType.eExtraDailyHelpRequests, SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL, true);
                }
                
                m_WaterScene.m_HelpRequestBtn.GetComponent<Button>().interactable = true;
            }
        }
		
		// Update is called once per frame
		public void Update()
		{	
			// Keeps the cans and the price colour in step with the object's count: cans below the
			// count are filled, and the can at the count is enabled.
			int lSupply = 0;
			
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
			if(lGameObject != null)
			{
				lSupply = lGameObject.GetWateringCount();
			}
			
			for(int i = 0; i < 4; i++)
			{
				// Both tests guard against an item array shorter than four.
				if(i < m_WaterScene.m_WaterCanItem.Length && i < lSupply)
				{
					m_WaterScene.m_WaterCanItem[i].m_Fill.fillAmount = 1.0f;
					m_WaterScene.m_WaterCanItem[i].m_Tick.SetActive(true);
				}
				
				if(i < m_WaterScene.m_WaterCanItem.Length && lSupply == i)
				{
					m_WaterScene.m_WaterCanItem[i].m_Base.GetComponent<Button>().interactable = true;
				}
			}
			
			if(m_WaterScene.m_AddSupply != null)
			{
				// Clamps the index: for example, a count of 4 with four cans reads can 3.
				if(lSupply >= m_WaterScene.m_WaterCan.Length)
				{
					lSupply = m_WaterScene.m_WaterCan.Length - 1;
				}
				
				Vector3 lPosition = m_WaterScene.m_WaterCan[lSupply].transform.localPosition;
				
            	SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
            	int lCost = lGameEntity.GetPriceCash();
            	int lGoodies = 0;

            	lGoodies = SCUserDetailsManager.Instance.GetGoodiesCount();
				
				SCUserBoosterPackInfo l_BoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				if (l_BoosterPackInfo.IsOfType(1))
                {
                    //reduce purchase value if booster pack is active
                    lCost = l_BoosterPackInfo.GetReducedValue(lCost);
                }
				
				// The price text turns red when goodies are short.
				if(lCost > lGoodies)
                    m_WaterScene.m_AddSupplyText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
			}
		}

		/// <summary>
		/// Finishes the watering when the count is 4. The count is reset to 0, the object moves to
		/// its entity's mature state with one product, and the backyard manager restarts it and
		/// updates its yield. The watering icon and any help request are then cleared before the
		/// dialog closes. Any other count leaves everything unchanged.
		/// </summary>
		public void CheckIfWateringCompleted()
		{
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectId);
            SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
			
			int lSupply = 0;
			
			if(lGameObject != null)
			{
				lSupply = lGameObject.GetWateringCount();
				
				if(lSupply == 4)
				{
					lGameObject.SetWateringCount(0);
					lGameObject.SetObjectState((SCGameObjectStates)lGameEntity.GetMatureState());
                    lGameObject.SetProductCount(1);
					
                    SCBackYardManager.Instance.StartObject(lGameObject);
                    SCBackYardManager.Instance.UpdateYield(lGameObject);
                    lGameObject.UpdateToCurrentState();
					
                    SCGameObjectManager.Instance.RemoveWateringIcon(lGameObject.GetObjectID());
                    
                    SCHelpRequestManager.Instance.ClearAnyHelpRequestFor(mObjectId, 0);
                    
					CloseDialog();
				}
			}
		}
        
        /// <summary>
        /// Observer registered in SetupScene; refreshes the price and booster visuals when the
        /// booster-pack offer ends.
        /// </summary>
        public void	BoosterPackOfferDidEnd()
        {
            UpdateAddSupply();
        }

        /// <summary>
        /// Sets the outline colour of the help count text if it has an Outline component. It is
        /// used to grey the text when the chef button is disabled.
        /// </summary>
        private void SetOutlineColor(CRect inColor)
        {
            Outline l_Outline = m_WaterScene.m_HelpRequestCount.gameObject.GetComponent<Outline>();
            if (l_Outline != null)
            {
                l_Outline.SetColor(inColor);
            }
        }
    }
}
