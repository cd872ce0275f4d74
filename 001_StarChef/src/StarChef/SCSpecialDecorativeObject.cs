/*
 * Runs a placed decorative object that repeatedly produces XP, cash or chef hats and shows a
 * collection bubble when a batch is ready. Update acts about once per second of accumulated frame
 * time. It moves the stored state from Idle to Generating, and then to Complete once the item's
 * earn duration has passed since mCurrencyGenStartTime. While the state is Complete, it fades in a
 * bouncing bubble. CollectGeneratedCurrency pays the full quantity and then either restarts
 * generation or parks the object in Buy. CollectAccumlatedCurrency pays a time-proportional share
 * and leaves the state alone.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
	public class SCSpecialDecorativeObject : SCGameObject
	{
		/// <summary>
		/// Game-time stamp of when the current generation began; 0 means not yet stamped, and
		/// Update fills it in on its next Generating tick.
		/// </summary>
		double mCurrencyGenStartTime;
		/// <summary>
		/// Sums the frame deltas passed to Update so the state logic runs only once at least one
		/// second has built up.
		/// </summary>
		double mDelayAccum;

		/// <summary>
		/// Holds an SCSpecialDecorativeObjectStates value stored as an int.
		/// </summary>
		int mCurrencyGenState = 0;			// SCSpecialDecorativeObjectStates
		/// <summary>
		/// Collections made in the current cycle, compared against the item's renew frequency in
		/// CollectGeneratedCurrency to decide between regenerating and Buy.
		/// </summary>
		int mNoOfTimCurrencyGen = 0;

		public SCSpecialDecorativeObject(SCGameEntityTypes inEntityType,
													   uint inEntityID,
													   CRenderElement inRenderPartRef)
		: base(inEntityType, inEntityID, inRenderPartRef)
		{

			// Runs after the base constructor, so every new object starts Idle with a zero start
			// time and count.
			Initialize();

		}

		public double GetSpecialDecorativeGeneStartTime()
		{
			return mCurrencyGenStartTime;
		}

		public void SetSpecialDecorativeGeneStartTime(double inStartTime)
		{
			mCurrencyGenStartTime = inStartTime;
		}

		public bool IsGenerationCompleted()
		{
			return (mCurrencyGenState == (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateComplete));
		}
		public int GetSpecialDecorativeGenerationState()
		{
			return mCurrencyGenState;
		}

		public void SetSpecialDecorativeGenerationState(int inState)
		{
			mCurrencyGenState = inState;
		}

		public int GetNoOfTimCurrencyGen()
		{
			return mNoOfTimCurrencyGen;
		}

		public void SetNoOfTimCurrencyGen(int inCount)
		{
			mNoOfTimCurrencyGen = inCount;
		}

		/// <summary>
		/// Resetting to Idle with a zero start time means generation starts over two steps. The
		/// next eligible Update tick promotes Idle to Generating, and the tick after that stamps
		/// the start time, so the earn clock begins about a second late.
		/// </summary>
		void Initialize() 
		{
			mCurrencyGenStartTime = 0;
			mDelayAccum = 0;
			mCurrencyGenState = (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateIdle);
			mNoOfTimCurrencyGen = 0;
		}

		/// <summary>
		/// Base state is reset first, then the local generation state, so a reused object begins a
		/// fresh Idle cycle.
		/// </summary>
		public override void ReInitialize()
		{
			base.ReInitialize();
			Initialize();
		}

		public override void SetIsObjectFlipped(bool inIsFlipped)
		{
			base.SetIsObjectFlipped(inIsFlipped);

			CRenderElement lMainRenderElement = GetRenderElementRef();

			// The bubble exists only after the first Complete tick, so this lookup can return null
			// and is skipped then.
			CRenderElement lBubbleRenderElement = lMainRenderElement.ChildWithTag((int)(SCSpecialDecorativeObjectTags.eSCSpecialDecorativeObjectBubble));

			if(lBubbleRenderElement != null)
			{
				CPoint lScale = lBubbleRenderElement.GetScaleValue();

				// Math.Abs is applied before setting the sign, so repeated calls with the same
				// flag keep the same orientation instead of toggling it.
				if(inIsFlipped)
				{
					lBubbleRenderElement.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(lScale.x), Mathf.Abs(lScale.y)));
				}
				else
				{
					lBubbleRenderElement.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(lScale.x), Mathf.Abs(lScale.y)));
				}
			}
		}

		public override void Update(float inVal)
		{
			base.Update(inVal);
			// Outside the player's own scene, nothing runs at all; even the delay accumulator
			// stays frozen.
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				mDelayAccum += inVal;

				CRenderElement lMainRenderElement = GetRenderElementRef();

				// While redesigning, the accumulator keeps growing, so the first tick after
				// leaving redesign acts at once.
				if(mObjectDesignState != (int)(SCGameObjectDesignStates.eSCGameObjectStateRedesigning))
				{
					if (mDelayAccum >= 1f)
					{
						// For an unpurchased object, the accumulator is not reset and keeps
						// climbing, so the first tick after purchase fires immediately.
						if(IsPurchased())
						{
							mDelayAccum = 0;

							CRenderElement lBubbleRenderElement = lMainRenderElement.ChildWithTag((int)(SCSpecialDecorativeObjectTags.eSCSpecialDecorativeObjectBubble), false);
							if(mCurrencyGenState == (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateComplete))
							{
								if(lBubbleRenderElement == null)
								{
									// The bubble is created lazily on the first Complete tick and
									// stays attached afterwards; later ticks find it through its
									// tag.
									lBubbleRenderElement = SCSchemaManager.Instance.LoadScenePrefab(GetBubbleSchemaName(), lMainRenderElement.SortingLayer, null, null);
									if(lBubbleRenderElement != null)
									{
										lBubbleRenderElement.SetTag((int)(SCSpecialDecorativeObjectTags.eSCSpecialDecorativeObjectBubble));
										// The bubble starts hidden so the visibility check below
										// treats it as new and runs the fade-in and bounce setup.
										lBubbleRenderElement.SetIsVisible(false);
										lBubbleRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
										lBubbleRenderElement.ClearGraphics();
										lBubbleRenderElement.SetZOrder(100);
										lBubbleRenderElement.SetIsVisible(false);

										CRect lBubbleRenderElementFrame = lBubbleRenderElement.GetFrame();
										// Centres the bubble horizontally over the object: with a
										// main width of 200 and a bubble width of 80, x = 60.
										// Setting y to minus the bubble's height offsets it by its
										// own height from the object's origin.
										lBubbleRenderElementFrame.origin.x = (lMainRenderElement.GetFrame().size.width - lBubbleRenderElement.GetFrame().size.width) / 2;
										lBubbleRenderElementFrame.origin.y = -(lBubbleRenderElement.GetFrame().size.height);
										lBubbleRenderElement.SetFrame(lBubbleRenderElementFrame, false);

										lMainRenderElement.AddChild(lBubbleRenderElement, false);

										if(GetIsObjectFlipped())
										{
											CPoint lScale = lBubbleRenderElement.GetScaleValue();
											lBubbleRenderElement.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(lScale.x), Mathf.Abs(lScale.y)));
										}
										// Released after AddChild, matching the Release that
										// follows AddAnimation for the fade below.
										lBubbleRenderElement.Release();
									}
								}

								// When a visible bubble has no animations left, it is hidden so
								// the next check re-shows it. That restarts the fade and bounce in
								// the same tick.
								if(lBubbleRenderElement != null && lBubbleRenderElement.IsVisible() == true && lBubbleRenderElement.Animations().Count == 0)
								{
									lBubbleRenderElement.SetIsVisible(false);
								}

								if(lBubbleRenderElement != null && lBubbleRenderElement.IsVisible() == false)
								{
									lBubbleRenderElement.SetIsVisible(true);
									lBubbleRenderElement.SetAlpha(0);

									CFadeAnimation lFadeAnimation = new CFadeAnimation().Init(0.3f, 1f);
									lBubbleRenderElement.RemoveAllAnimations();
									lBubbleRenderElement.AddAnimation(lFadeAnimation);
									lFadeAnimation.Release();

									SCSchemaManager.Instance.LoadGuideAnimationForElement(lBubbleRenderElement, "guide/attribute_tutorial_bounce", true, null);
									List<CAnimation> lAnimations = lBubbleRenderElement.Animations();
									for(int i=0; i < lAnimations.Count; i++)
									{
										CSegmentedAnimation lSegmentedAnim = lAnimations[i] as CSegmentedAnimation;
										if(lSegmentedAnim != null)
										{
											int lFrameCount = (int)lSegmentedAnim.GetFrameCount();
											// Random.Range with ints excludes the upper bound, so
											// for 8 frames the start frame is 0 to 7. Each bubble
											// therefore begins its bounce at a random point, and
											// bubbles shown together need not move in step.
											int lCurrentFrame = Random.Range(0,lFrameCount);
											for (int j = 0; j < lCurrentFrame; j++) 
											{
												lSegmentedAnim.UpdateToNextFrame();
											}
											// Advances playback time to match the skipped frames:
											// at 30 fps with 5 frames skipped, that is 5/30, about
											// 0.167 seconds.
											lSegmentedAnim.UpdateAnimation((1.0f/(float)lSegmentedAnim.GetFrameRate())*(float)lCurrentFrame);
										}
									}
								}

							}
							else if(mCurrencyGenState == (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateGenerating))
							{
								double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
								// A zero start time means none was set, for example right after
								// Idle was promoted, so the clock starts now.
								if(mCurrencyGenStartTime == 0)
								{
									mCurrencyGenStartTime = lCurrentTime; 
								}
								int lDuraToEarn = ((SCUtilityItem)GetGameEntityRef()).GetDuraToEarnItem();
								double lTimeDiff = lCurrentTime - mCurrencyGenStartTime ;
								// For example, with a duration of 3600, a start of 1000 and a
								// current time of 4600, the difference is 3600 and the state
								// becomes Complete.
								if(lTimeDiff >= lDuraToEarn)
								{
									mCurrencyGenState = (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateComplete);
								}
								if(lBubbleRenderElement != null && lBubbleRenderElement.IsVisible() == true)
								{
									lBubbleRenderElement.SetIsVisible(false);
									lBubbleRenderElement.RemoveAllAnimations();
								}
							}
							else if(mCurrencyGenState == (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateBuy))
							{
								if(lBubbleRenderElement != null && lBubbleRenderElement.IsVisible() == true)
								{
									lBubbleRenderElement.SetIsVisible(false);
									lBubbleRenderElement.RemoveAllAnimations();
								}
							}
							else if(mCurrencyGenState == (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateIdle))
							{
								// Idle moves straight to Generating without a start time; the next
								// eligible tick stamps it.
								mCurrencyGenState = (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateGenerating);
								if(lBubbleRenderElement != null && lBubbleRenderElement.IsVisible() == true)
								{
									lBubbleRenderElement.SetIsVisible(false);
									lBubbleRenderElement.RemoveAllAnimations();
								}
							}
						}
					}
				}
				else
				{
					CRenderElement lBubbleRenderElement = lMainRenderElement.ChildWithTag((int)(SCSpecialDecorativeObjectTags.eSCSpecialDecorativeObjectBubble), false);
					if(lBubbleRenderElement != null && lBubbleRenderElement.IsVisible() == true)
					{
						lBubbleRenderElement.SetIsVisible(false);
						lBubbleRenderElement.RemoveAllAnimations();
					}

				}
			}
		}

		/// <summary>
		/// Pays the item's full quantity, then chooses the next state. With a renew frequency of 3,
		/// the first two collections restart generation at the current time. The third makes the
		/// count 3, which is not below 3, so the object moves to Buy and the count resets to 0.
		/// </summary>
		public void CollectGeneratedCurrency()
		{
			SCUtilityItem lUtilityItem = (SCUtilityItem)GetGameEntityRef();

			int lFreqToItemEarn = lUtilityItem.GetFreqToRenewItem();
			mNoOfTimCurrencyGen++;

			SCUserInterfaceScene lScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

			switch (lUtilityItem.GetTypeOfItemEarned())
			{
			case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeXp): // Earning XP for the Singer Object
			{
					// Only the first collectible of the matching subtype supplies the dialog's
					// entity ID. If the list is empty, no dialog is shown, but the count and state
					// still advance below.
					List<SCGameEntity> lCoinList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeXp);
					if (lCoinList.Count > 0)
					{
						SCGameEntity lCoinEntity = lCoinList[0];
						if (lCoinEntity != null)
							lScene.ShowCollectibleCollectedDialog((uint)lCoinEntity.GetEntityID(), lUtilityItem.GetQtyOfItemEarned(), false, false);
					}
					break;
			}
			
			case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeCash): // Earning Cash for the Parking Lot Object
			{
					List<SCGameEntity> lGoldenTokenList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
					if (lGoldenTokenList.Count > 0)
					{
						SCGameEntity lGoldenTokenEntity = (SCGameEntity)lGoldenTokenList[0];
						if (lGoldenTokenEntity != null)
							lScene.ShowCollectibleCollectedDialog((uint)lGoldenTokenEntity.GetEntityID(), lUtilityItem.GetQtyOfItemEarned(), false, false);
					}
					break;
			}
			case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeChefHat): // Earning Chef Hats for the Plaza Object
			{
					List<SCGameEntity> lStarList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats);
					if (lStarList.Count > 0)
					{
						SCGameEntity lStarEntity = (SCGameEntity)lStarList[0];
						if (lStarEntity != null)
							lScene.ShowCollectibleCollectedDialog((uint)lStarEntity.GetEntityID(), lUtilityItem.GetQtyOfItemEarned(), false, false);
					}
					break;
			}
			default:
				break;
			}


			if(lFreqToItemEarn > (mNoOfTimCurrencyGen))
			{
				mCurrencyGenState = (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateGenerating);
				double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
				mCurrencyGenStartTime = lCurrentTime;
			}
			else
			{
				mCurrencyGenState = (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateBuy);
				mCurrencyGenStartTime = 0;
				mNoOfTimCurrencyGen = 0;
			}
		}

		/// <summary>
		/// Pays a share proportional to elapsed time and changes no state. With a duration of 3600,
		/// 900 seconds elapsed and a maximum of 40, 25 percent gives 10. Past the duration, the
		/// remaining time clamps to 0 and the full amount is paid. If the start time was never set,
		/// nothing is paid.
		/// </summary>
		public void CollectAccumlatedCurrency()
		{
			SCUtilityItem lUtilityItem = (SCUtilityItem)GetGameEntityRef();

			SCUserInterfaceScene lScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

			int lTypeOfItemEarned = lUtilityItem.GetTypeOfItemEarned();

			double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime(); 
			int lQtyItemEarned = 0;
			if(GetSpecialDecorativeGeneStartTime() > 0)
			{
				int lDuraToEarn = lUtilityItem.GetDuraToEarnItem();
				int lRemainingTime = lDuraToEarn - (int)(lCurrentTime - GetSpecialDecorativeGeneStartTime());
				if(lRemainingTime < 0)
				{
					lRemainingTime = 0;
				}
				float lPercentage = ((float)(lDuraToEarn - lRemainingTime) / lDuraToEarn) * 100;

				int lMaxQtyEarn = lUtilityItem.GetQtyOfItemEarned();

				// The cast truncates, so 25 percent of 10 (2.5) pays 2, and a share below 1 pays
				// nothing, which skips the dialog.
				lQtyItemEarned = (int) ((lPercentage * lMaxQtyEarn) / 100d);
			}

			if(lQtyItemEarned > 0)
			{
				switch (lTypeOfItemEarned)
				{
				case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeXp): // Earning XP for the Singer Object
				{
						List<SCGameEntity> lCoinList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeXp);
						if (lCoinList.Count > 0)
						{
							SCGameEntity lCoinEntity = lCoinList[0];
							if (lCoinEntity != null)
								lScene.ShowCollectibleCollectedDialog((uint)lCoinEntity.GetEntityID(), lQtyItemEarned, false, false);
						}
						break;
				}
				
				case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeCash): // Earning Cash for the Parking Lot Object
				{
						List<SCGameEntity> lGoldenTokenList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
						if (lGoldenTokenList.Count > 0)
						{
							SCGameEntity lGoldenTokenEntity = (SCGameEntity)lGoldenTokenList[0];
							if (lGoldenTokenEntity != null)
								lScene.ShowCollectibleCollectedDialog((uint)lGoldenTokenEntity.GetEntityID(), lQtyItemEarned, false, false);
						}
						break;
				}
				case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeChefHat): // Earning Chef Hats for the Plaza Object
				{
						List<SCGameEntity> lStarList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats);
						if (lStarList.Count > 0)
						{
							SCGameEntity lStarEntity = (SCGameEntity)lStarList[0];
							if (lStarEntity != null)
								lScene.ShowCollectibleCollectedDialog((uint)lStarEntity.GetEntityID(), lQtyItemEarned, false, false);
						}
						break;
				}
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Applies the same reset as the end-of-cycle branch in CollectGeneratedCurrency.
		/// </summary>
		public void SetCurrencyStateToBuy()
		{
			mCurrencyGenState = (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateBuy);
			mCurrencyGenStartTime = 0;
			mNoOfTimCurrencyGen = 0;
		}

		/// <summary>
		/// Restarts the timer from the current game time but leaves the collection count alone, so
		/// the renew-frequency cycle continues.
		/// </summary>
		public void SetCurrencyStateToGenerate()
		{
			mCurrencyGenState = (int)(SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateGenerating);
			double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime(); 
			mCurrencyGenStartTime = lCurrentTime;
		}

		/// <summary>
		/// XP and chef-hat earners both use the singer bubble, cash uses the parking bubble, and
		/// any other earn type falls back to the singer bubble.
		/// </summary>
		public string GetBubbleSchemaName()
		{
			string lStateName = "special_objects/singer_collection"; //default case

			SCUtilityItem lUtilityItem = (SCUtilityItem)GetGameEntityRef();

			switch (lUtilityItem.GetTypeOfItemEarned())
			{
			case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeXp): // Earning XP for the Singer Object
				{
					lStateName = "special_objects/singer_collection";
					break;
				}
			
			case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeCash): // Earning Cash for the Parking Lot Object
				{
					lStateName = "special_objects/parking_collection";
					break;
				}
			case (int)(SCSpecialDecorativeObjectEarnType.eSCSpecialDecorativeObjectEarnTypeChefHat): // Earning Chef Hats for the Plaza Object
				{
					lStateName = "special_objects/singer_collection";
					break;
				}
			default:
				break;
			}

			return lStateName;
		}
	}
}
