/*
 * Keeps the player's order-now entries in one shared instance, filled from a server reply to
 * OrderItemWithId, from saved user state in LoadSavedOrderNowDetails, and by FillEmptySlots, which
 * pads the list to three entries with generated placeholders. A successful reply either schedules
 * or immediately starts the delivery guy's move in the game scene. SaveOrderNowDetailsToJSONWriter
 * writes the keys LoadSavedOrderNowDetails reads, so the list, placeholders included, survives a
 * save and reload. UpdateOrderNowDetails separately ends a timed break once its configured length
 * has passed.
 */
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class SCOrderNowManager
	{
		/// <summary>
		/// Both loaders and the 302 reply clear this before refilling, so entries from an earlier
		/// reply or load never stay alongside new ones.
		/// </summary>
		private List< SCOrderNowItemInfo > mOrderItemInfo;
		/// <summary>
		/// Only GetOrderOfferStatus and SetOrderOfferStatus read or write this flag.
		/// </summary>
		private bool mIsOfferStarted;
		
		private static readonly SCOrderNowManager instance = new SCOrderNowManager();
		
		private SCOrderNowManager()
		{
			mOrderItemInfo = new List< SCOrderNowItemInfo >();
			mIsOfferStarted = false;
		}

		// Properties
		public static SCOrderNowManager Instance
		{
			get
			{
				return instance;
			}
		}
		
		/// <summary>
		/// Removes the network sectors registered with this object as target, which is the target
		/// passed in OrderItemWithId, then empties the list.
		/// </summary>
		~SCOrderNowManager()
		{
			SCNetworkInterface.Instance().RemoveAllSectorsForTarget( this );
			RemoveOrderItemInfo();
		}
		
		public void RemoveOrderItemInfo()
		{
			mOrderItemInfo.Clear();
		}

		// This function will try to order the specified ingredient
		public void OrderItemWithId( int inId )
		{
			// Setup the item id to order
			Dictionary< string, object > requestData = new Dictionary< string, object >();
			// The request carries only the item id; the reply comes back later through
			// OrderNowRequestDidComplete, and a failure reaches OrderNowRequestDidFail, which
			// leaves the list unchanged.
			requestData.Add( "item", inId );
			
			// Try to get the item delivered on cloud
			SCNetworkInterface.Instance().PostRequest( requestData, SC_MESSAGE_TYPE.SCM_ORDER_NOW_GET_ITEM, this, OrderNowRequestDidStart, OrderNowRequestDidComplete, OrderNowRequestDidFail, true );
		}
		
		/// <summary>
		/// Returns the live list rather than a copy, so callers see later reloads, and any change
		/// they make is what gets saved.
		/// </summary>
		public List< SCOrderNowItemInfo > GetOrderItemInfoList()
		{
			return mOrderItemInfo;
		}
		
		private void OrderNowRequestDidStart( System.Object inObject )
		{
		}
		
		/// <summary>
		/// Expects a dictionary with message_type and a message_data dictionary holding status;
		/// only SCM_ORDER_NOW_GET_ITEM replies with status 301 or 302 change anything.
		/// </summary>
		private void OrderNowRequestDidComplete( System.Object inObject )
		{
			Dictionary< string, object > responseDict = inObject as Dictionary< string, object >;
			// Process the response, based on the message type returned
			if( responseDict.ContainsKey( "message_type" ) )
			{
				int messageType = System.Convert.ToInt32( responseDict["message_type"] );
				Dictionary< string, object > messageData = responseDict["message_data"] as Dictionary< string, object >;
				
				if( messageData.ContainsKey( "status" ) )
				{
					int status = System.Convert.ToInt32( messageData["status"] );
					// With an items array, status 301 replaces the list with the server's items,
					// pads it to three, and starts the delivery move five seconds later; without
					// items nothing changes.
					if( status == 301 )
					{
						// ORDER NOW GET ITEM : if there are any items available
						if( messageType == (int)SC_MESSAGE_TYPE.SCM_ORDER_NOW_GET_ITEM )
						{
							// Load the items ordered
							if( messageData.ContainsKey( "items" ) )
							{
								RemoveOrderItemInfo();
								
								List< object > itemList = messageData["items"] as List< object >;
								for( int itemRunner = 0; itemRunner < itemList.Count; ++itemRunner )
								{
									// Create a new order info
									SCOrderNowItemInfo orderItemInfo = new SCOrderNowItemInfo();
									
									Dictionary< string, object > itemInfo = itemList[itemRunner] as Dictionary< string, object >;
									// Load item deatls
									orderItemInfo.mMongoId = System.Convert.ToString( itemInfo["m_id"] );
									orderItemInfo.mItemSlotId = System.Convert.ToInt32( itemInfo["slot_id"] );
									orderItemInfo.mItemID = System.Convert.ToInt32( itemInfo["entity_id"] );
									orderItemInfo.mSaleCount = System.Convert.ToInt32( itemInfo["sale_count"] );
									orderItemInfo.mSalePrice = System.Convert.ToInt32( itemInfo["sale_price"] );
									
									orderItemInfo.mSellerId = System.Convert.ToString( itemInfo["user_id"] );
									
									// A non-empty seller_name_e is URL-decoded and then
									// Base64-decoded to give the name; an empty one falls back to
									// the plain seller_name field.
									string encodedNameString = System.Convert.ToString( itemInfo["seller_name_e"] );
									if( encodedNameString.Length > 0 )
									{
										orderItemInfo.mSellerName = SCUtilities.Base64Decode( SCUtilities.GetURLDecode( encodedNameString ) );
									}
									else
									{
										orderItemInfo.mSellerName = System.Convert.ToString( itemInfo["seller_name"] );
									}

									orderItemInfo.mSellerFBId = System.Convert.ToString( itemInfo["fb_id"] );

									mOrderItemInfo.Add( orderItemInfo );
								}
								
								// Example: two server items gain one placeholder in slot index 2.
								FillEmptySlots();
								
								CTimeManager.Instance().PerformSelectorOnObjectAfterDelay( new CSelector( ChangeStateToDelivered ),
										                                                                    this,
													                                                        5.0f );

							}

						}
					}
					else if( status == 302 )
					{
						// ORDER NOW GET ITEM : if there are any items available
						if( messageType == (int)SC_MESSAGE_TYPE.SCM_ORDER_NOW_GET_ITEM )
						{
							// Status 302 empties the list, so FillEmptySlots produces three
							// placeholders, and the delivery guy moves at once instead of after a
							// delay.
							RemoveOrderItemInfo();
							FillEmptySlots();
							
							// Move the delivery guy, let him be handled in the new scene
							SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothForDelivery();
						}
					}
				}
			}
		}
		
		private void OrderNowRequestDidFail( System.Object inObject )
		{
			
		}
		
		/// <summary>
		/// Appends placeholders for slot indices from the current count up to 2; a list that
		/// already holds three or more gains nothing. Each placeholder has no item or seller, a
		/// randomly drawn count, and a price of that count times the maximum sale price of the
		/// entity returned by GetOrderedItem.
		/// </summary>
		public void FillEmptySlots()
		{
			int ORDER_NOW_SCALE_FOR_VEGETARIAN_BASE = 1;
			int ORDER_NOW_SCALE_FOR_VEGETARIAN_RAND	= 3;
			
			int ORDER_NOW_SCALE_FOR_DEFAULT_MIN = 4;
			int ORDER_NOW_SCALE_FOR_DEFAULT_MAX = 4;
			
			int ORDER_NOW_SCALE_FOR_STAPLE_MIN = 8;
			int ORDER_NOW_SCALE_FOR_STAPLE_MAX = 3;

			int scale = 0;
			
			int runner = 0, runnerRand = 0;
			
			// Get current item count
			int currentCount = mOrderItemInfo.Count;

			// Get the ordered item
			uint orderedItemEntity = (uint)SCUserDetailsManager.Instance.GetOrderedItem( );
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity( orderedItemEntity );
			// Random.Range with int arguments excludes the upper bound, so slot 0 gets a count of
			// 1 to 3, slot 1 gets 4 to 7 and slot 2 gets 8 to 10. A draw is made for every slot,
			// even one already filled and skipped below.
			for( runner = 0; runner < 3; ++runner )
			{
				switch( runner ) 
				{
				case 0:
					// Vegetarian
					scale = ORDER_NOW_SCALE_FOR_VEGETARIAN_BASE;
					runnerRand = UnityEngine.Random.Range( 0, ORDER_NOW_SCALE_FOR_VEGETARIAN_RAND );
					scale = scale + runnerRand;
					break;

				case 1:
					// Default
					scale = ORDER_NOW_SCALE_FOR_DEFAULT_MIN;
					runnerRand = UnityEngine.Random.Range( 0, ORDER_NOW_SCALE_FOR_DEFAULT_MAX );
					scale = scale + runnerRand;
					break;

				case 2:
					// Staple
					scale = ORDER_NOW_SCALE_FOR_STAPLE_MIN;
					runnerRand = UnityEngine.Random.Range( 0, ORDER_NOW_SCALE_FOR_STAPLE_MAX );
					scale = scale + runnerRand;
					break;
				default:
					// Do Nothing
					break;
				}

				if( runner >= currentCount )
				{
					SCOrderNowItemInfo itemInfo = new SCOrderNowItemInfo();
					
					// Item to order
					itemInfo.mItemID = 0;
					itemInfo.mItemSlotId = 0;
					
					itemInfo.mSellerFBId = string.Empty;
					itemInfo.mSellerId = string.Empty;
					itemInfo.mSellerName = string.Empty;
					
					itemInfo.mSaleCount = scale;

					// Example: a slot-1 count of 6 and a maximum sale price of 25 give a price of
					// 150.
					itemInfo.mSalePrice = scale * gameEntity.GetMaximumSalePrice( );
					
					// Add it to the orders
					mOrderItemInfo.Add( itemInfo );
				}

			}
		}

		/// <summary>
		/// A positive start time means a break is running. Its length comes from config for the
		/// normal or short break state, and stays 0 for any other state, which ends the break on
		/// the first call made at or after the start time.
		/// </summary>
		public void UpdateOrderNowDetails()
		{
			double orderNowBreakStartTime = SCUserDetailsManager.Instance.GetOrderNowBreakStartTime();
			if( orderNowBreakStartTime > 0 )
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				
				int orderNowBreakTime = 0;
				if( SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateNormalBreak )
				{
					orderNowBreakTime = SCGameVariablesConfigManager.Instance().GetOrderNowBreakTime();
				}
				else if ( SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateShortBreak )
				{
					orderNowBreakTime = SCGameVariablesConfigManager.Instance().GetOrderNowShortBreakTime();
				}
				
				// Example: a break of 600 started at time 1000 and checked at 1700 leaves -100, so
				// the break ends.
				int remainingBreakTime = (int)( orderNowBreakTime - ( currentTime - orderNowBreakStartTime ) );
				if( remainingBreakTime <= 0 )
				{
					// Move the delivery guy to the default position and reset the order state to zero
					SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothAfterBreak();
					
					// Clearing both values keeps later calls out of this branch.
					SCUserDetailsManager.Instance.SetOrderNowState( 0 );
					SCUserDetailsManager.Instance.SetOrderNowBreakStartTime( 0 );
				}
			}
		}

		#region Trigger Selectors

		private void ChangeStateToDelivered()
		{
			SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothForDelivery();
		}

		#endregion //Trigger Selectors

		#region Saving / Loading

		/// <summary>
		/// A missing, non-list or empty ordered_item_info leaves the current list as it is;
		/// otherwise the list is rebuilt entry by entry and padded to three.
		/// </summary>
		public void LoadSavedOrderNowDetails( Dictionary< string, object > inJsonObject )
		{
			// Load the user's order now details
			if( inJsonObject.ContainsKey( "ordered_item_info" ) )
			{
				List< object > orderedList = inJsonObject[ "ordered_item_info" ] as List< object >;
				
				if( orderedList != null &&
				    orderedList.Count > 0 )
				{
					RemoveOrderItemInfo();
					
					for( int runner = 0; runner < orderedList.Count; ++runner )
					{
						Dictionary< string, object > orderedItemData = orderedList[ runner ] as Dictionary< string, object >;
						
						SCOrderNowItemInfo orderNowInfo = new SCOrderNowItemInfo();
						
						// Each key is optional; a missing one leaves that field as the new
						// SCOrderNowItemInfo has it.
						if( orderedItemData.ContainsKey( "sel_id" ) )
						{
							orderNowInfo.mSellerId = System.Convert.ToString( orderedItemData[ "sel_id" ] );
						}
						
						if( orderedItemData.ContainsKey( "sel_name" ) )
						{
							orderNowInfo.mSellerName = System.Convert.ToString( orderedItemData[ "sel_name" ] );
						}

						if( orderedItemData.ContainsKey( "sel_fb_id" ) )
						{
							orderNowInfo.mSellerFBId = System.Convert.ToString( orderedItemData[ "sel_fb_id" ] );
						}

						if( orderedItemData.ContainsKey( "item_id" ) )
						{
							orderNowInfo.mItemID = System.Convert.ToInt32( orderedItemData[ "item_id" ] );
						}

						if( orderedItemData.ContainsKey( "sale_cnt" ) )
						{
							orderNowInfo.mSaleCount = System.Convert.ToInt32( orderedItemData[ "sale_cnt" ] );
						}

						if( orderedItemData.ContainsKey( "sale_price" ) )
						{
							// A sale_price that cannot be converted to an int becomes 0 instead of
							// aborting the load.
							try
							{
								orderNowInfo.mSalePrice = System.Convert.ToInt32( orderedItemData[ "sale_price" ] );
							}
							catch
							{
								orderNowInfo.mSalePrice = 0;
							}
						}

						// Slot ids are not saved, so every loaded entry gets slot 0.
						orderNowInfo.mItemSlotId = 0;
						
						mOrderItemInfo.Add( orderNowInfo );
					}
					
					FillEmptySlots();
				}
			}
		}
		
		/// <summary>
		/// Writes one dictionary per entry, placeholders included; the mongo id and slot id are
		/// left out. Dictionary.Add throws if the writer already holds ordered_item_info, so this
		/// must run once per writer.
		/// </summary>
		public void SaveOrderNowDetailsToJSONWriter( Dictionary< string, object > inWriter, bool inOnlyUpdated, double inToken )
		{
			List< object > orderedList = new List< object >();
			
			foreach( SCOrderNowItemInfo itemInfo in mOrderItemInfo )
			{
				Dictionary< string, object > orderedItemData = new Dictionary< string, object >();
				orderedItemData.Add( "sel_id", itemInfo.mSellerId );
				orderedItemData.Add( "sel_name", itemInfo.mSellerName );
				orderedItemData.Add( "sel_fb_id", itemInfo.mSellerFBId );
				orderedItemData.Add( "item_id", itemInfo.mItemID );
				orderedItemData.Add( "sale_cnt", itemInfo.mSaleCount );
				orderedItemData.Add( "sale_price", itemInfo.mSalePrice );
				orderedList.Add( orderedItemData );
			}
			
			inWriter.Add( "ordered_item_info", orderedList  );
		}

		#endregion //Saving / Loading

		#region Order Offer

		public bool GetOrderOfferStatus()
		{
			return mIsOfferStarted;
		}
		
		public void SetOrderOfferStatus( bool isOfferStarted )
		{
			mIsOfferStarted = isOfferStarted;
		}

		#endregion //Order Offer
	}
}
