/*
 * Mirrors local achievement progress to the Social platform API. LoadAllAchievements fetches the
 * authenticated user's reported achievements, caches them by id, sets the loaded flag and, 0.1
 * seconds later, posts every local achievement. PostAchievementWithIdentifier updates the value
 * SCUserDetailsManager holds, announces completion and then calls UpdateAchievement.
 * UpdateAchievement turns the value into a percentage of the configured maximum and reports it
 * unless the cached platform state is already completed or further along. Until the loaded flag is
 * set nothing is reported, so earlier posts change only local values until the delayed
 * PostAllAchievements catches up.
 */
namespace StarChef
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.SocialPlatforms;

	class SCGameCenterAcheivementTracker
	{
		private static readonly SCGameCenterAcheivementTracker instance = new SCGameCenterAcheivementTracker();

		// Id vs acheivemnet
		Dictionary<string, IAchievement> mAcheivements;
		/// <summary>
		/// Set only in the load callback; UpdateAchievement reports nothing while it is false.
		/// </summary>
		bool mIsAllAchievementsLoaded;

		SCGameCenterAcheivementTracker()
		{
			mAcheivements = new Dictionary<string, IAchievement>();
			mIsAllAchievementsLoaded = false;
		}

		public static SCGameCenterAcheivementTracker Instance
		{
			get { return instance; }
		}

		~SCGameCenterAcheivementTracker()
		{
		}

		public void LoadAllAchievements()
		{
			// Load All Achievements for an Authetnicated user once
			if( Social.Active.localUser != null )
			{
				if( Social.localUser.authenticated )
				{
					Social.LoadAchievements( delegate( IAchievement[] allAchievements ) {

						ProcessLoadedAchievements( allAchievements);

						mIsAllAchievementsLoaded = true;

						// Post Offline difference after a delay to let things initialize properly
						LeanTween.delayedCall(0.1f,()=>
                        {

                            PostAllAchievements();
                        });

					});
				}
			}
		}

		void ProcessLoadedAchievements( IAchievement[] inAchievements )
		{
			if(  inAchievements != null && inAchievements.Length > 0 )
			{
				for ( int i = 0; i < inAchievements.Length; i++ )
				{
					IAchievement currentAchievement = inAchievements[i];
					if( currentAchievement != null )
					{
						// When an id appears more than once, the first entry is kept.
						if( !mAcheivements.ContainsKey(currentAchievement.id) )
						{
							mAcheivements.Add( currentAchievement.id, currentAchievement);
						}
					}
				}
			}
			return;
		}


		#region Post Achievement / leader 

		#region Achievements

		/// <summary>
		/// Counts of zero or less are ignored. The summed value is cast to int before it is stored.
		/// Achievements already completed keep their value but still go through UpdateAchievement.
		/// The completion event carries GetCurrentUserLevelNumber instead of GetCurrentLevelNumber
		/// when the current scene is not eSCUserSceneSelf.
		/// </summary>
		public void PostAchievementWithIdentifier( string inId, System.Int64 inCount, bool addCountToPreviousValue = true )
		{
			if( inCount > 0 )
			{
				SCUserAchievementInfo achievement = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( inId );
				SCAchievementInfo gcAchievementInfo = SCGameCenterConfig.Instance.GetAchievementInfoWithId(inId);
				
				if( achievement != null && gcAchievementInfo != null )
				{
					bool alreadyCompleted = achievement.IsCompleted();
					if( !alreadyCompleted )
					{
						if( addCountToPreviousValue)
						{
							achievement.SetValue((int)( achievement.GetValue() + inCount ));
						}
						else
						{
							achievement.SetValue((int)inCount);
						}
						if( achievement.IsCompleted() )
						{
							SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowGameCenterAchievementUI (inId);
							int levelCompleted = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
							if( SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
							{
								levelCompleted = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
							}
							SCEventManager.Instance.SendAchievementCompleteEvent(gcAchievementInfo.GetId(), levelCompleted );
						}
					}
					UpdateAchievement( inId );
				}
			}
		}

		public void PostAllAchievements(  )
		{
			if( SCGameCenterConfig.Instance.IsGameCenterEnabledInOurServer() )
			{
				if( Social.localUser.authenticated )
				{
					List<SCUserAchievementInfo> achievements = SCUserDetailsManager.Instance.GetUserAchievementInfos();
					foreach( SCUserAchievementInfo achievement in achievements )
					{
						UpdateAchievement( achievement.GetId());
					}
				}
			}
		}

		public void UpdateAchievement( string inId )
		{
			if( SCGameCenterConfig.Instance.IsGameCenterEnabledInOurServer() )
			{
				if( Social.localUser.authenticated )
				{
					if( mIsAllAchievementsLoaded == true )
					{
						SCUserAchievementInfo achievement = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( inId );
						SCAchievementInfo Id = SCGameCenterConfig.Instance.GetAchievementInfoWithId(inId);

						if( achievement != null && Id != null )
						{
							// Example: a value of 3 with a maximum of 10 gives 30%, and a value of
							// 15 is clamped to 10 and gives 100%. A maximum of zero or less, or a
							// completed achievement, reports 100%.
							int count = (int)( achievement.GetValue() < Id.GetMaxCount() ? achievement.GetValue() : Id.GetMaxCount() );
							double percentage = 100.0;
							if( Id.GetMaxCount() > 0 && !achievement.IsCompleted() )
							{
								percentage = count * 100.0 / Id.GetMaxCount();
								if( percentage > 100 )
								{
									percentage = 100;
								}
							}

							// Submit achievement only if it is not already submitted, ie. if the percentage completed is lesser than already submitted
							bool canSubmit = ShouldSubmitAchievement( inId, percentage );
							if( canSubmit )
							{
								SubmitAchievement( inId, percentage );
							}
						}
					}
				}
			}
		}

		public bool ShouldSubmitAchievement(string inId, double inPercent)
		{
			bool canSubmit = true;
			if( Social.Active.localUser.authenticated )
			{
				string currentId = inId;
				currentId = SCAchievementIDFetcher.Instance.GetGameCenterAchievementID( inId);

				if( mAcheivements.ContainsKey( currentId ) )
				{
					IAchievement currentAchievement = mAcheivements[currentId];

					// The id is translated by SCAchievementIDFetcher because the cache is keyed by
					// platform ids. An equal percentage can still be submitted. The cache holds
					// only what the load returned and SubmitAchievement does not change it, so the
					// same progress can be reported more than once.
					if( currentAchievement != null && ( currentAchievement.completed || currentAchievement.percentCompleted > inPercent ) )
					{
						canSubmit = false;
					}
				}
			}
			return canSubmit;
		}

		public void SubmitAchievement(string inId, double inPercent)
		{
			if( Social.Active.localUser.authenticated )
			{
				string currentId = inId;
				currentId = SCAchievementIDFetcher.Instance.GetGameCenterAchievementID( inId);

				// The success flag of the report is ignored.
				Social.ReportProgress (currentId, inPercent, delegate(bool status) { 
				});
			}
		}

		#endregion

		#endregion

		#region idmaping


		public void CheckForCompletedAchievements()
		{
			// Star Born, beat 1 level = 1 star
			SCUserAchievementInfo starBornAchievement = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCStarBorn );
			if( starBornAchievement.IsCompleted() == false )
			{
				if( SCUserDetailsManager.Instance.GetStarRating() >= 1 )
				{
					PostAchievementWithIdentifier( SCGameCenterHeader.kGCStarBorn, 1, true );
				}
			}
			
			// Chef Initiate, login after reaching the required level
			SCUserAchievementInfo chefInitiateAchievement = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCChefInitiate );
			if( chefInitiateAchievement.IsCompleted() == false )
			{
				// Star Born needs at least one star. Chef Initiate needs either the SCDefaults
				// login level or tutorial step 366 completed. Each one posts a count of 1, added
				// to the stored value.
				if( SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCDefaults.SC_GAME_CENTER_LOGIN_LEVEL ||
				   SCTutorialManager.Instance().IsTutorialStepCompleted( 366 ) )
				{
					PostAchievementWithIdentifier( SCGameCenterHeader.kGCChefInitiate, 1, true );
				}
			}
			
		}
		#endregion
	}
}
