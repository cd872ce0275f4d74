using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Friends and the Chef Circle, likes and referrals, gifts, help requests and the mailbox, Facebook, Play Games and
	// achievements, the Chef Store and the Food Truck. Server replies are handed to the handler each manager
	// registers with its request, in the form that handler reads.
	public class SocialTests
	{
		// ---- From the start: two players on one server, each device with its own folder under root, the server's in
		// root/server ----

		// A returning player's saved game: the first tutorials done, the level, the restaurant's name (in base64, as the game
		// keeps it), inDetails (more of its u_details), the new player's stove, chef, table and chairs, and inMore (more keys of the
		// game); ' stands for ".
		static string Game(string inName, int inLevel, string inDetails = "", string inMore = "")
		{
			return "{'completed_tuts':[10,60,91,93,114,117,129,130,133,135,141,142,143,144,145,146,211,212,213,221,1002,9500],'u_details':{'level':" + inLevel + ",'star':1" +
				",'coins':500,'cash':10,'goodies':20,'rest_name_e':'" + SCUtilities.Base64Encode(inName) + "'" + inDetails + "},'objects':[" +
				"{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
				"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]}," +
				"{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
				"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}," +
				"{'o_id':20801,'entity_id':2003,'o_position':[111,141]}]" + inMore + "}";
		}

		// The device's boot against the server of root (a returning player when inGame is given).
		static System.IDisposable BootOn(string inRoot, string inDevice, string inGame = null)
		{
			return Boot(Path.Combine(inRoot, inDevice), inGame, inServer: Path.Combine(inRoot, "server"));
		}

		static UserInterfaceScene Hud()
		{
			return SceneHandler.Instance().mUserInterfaceScene;
		}

		// The social button, then a tap on the friend's panel in the Chef Circle, until the friend's restaurant is up with
		// the neighbour HUD.
		static void VisitFriend(string inName)
		{
			Click(Hud().mSocialButton, 30);
			ChefCircleScene circle = Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
			Click(circle.mFriendsListObject.GetComponentsInChildren<SocialPanelItem>().First(i => i.mProfileName.text == inName).mPanelControl);
			PlayerLoop.RunUntil(() => SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend && SCUserStateManager.Instance.IsUserStateLoaded() &&
				SceneHandler.Instance().mNeighbourMenuHud.gameObject.activeInHierarchy, 3000);
		}

		// Ann plays on the server; Bob's social button opens the Chef Circle listing Matt (the bot) and Ann; a tap on
		// Ann visits her restaurant with the neighbour HUD; with the server gone his like fails and is taken back, the like
		// button there again; with it back Bob likes it and goes home to his own; visiting again, the server counts Ann's
		// like and the restaurant shows as liked.
		[Fact]
		public void ChefCircleVisitsAndLikesAnotherPlayersRestaurant()
		{
			string root = NewFolder();
			NewProcess(folder => { using (BootOn(folder, "a", Game("Ann", 10))) { } }, root);
			NewProcess(folder =>
			{
				using (System.IDisposable server = BootOn(folder, "b", Game("Bob", 10)))
				{
					Click(Hud().mSocialButton, 30);
					ChefCircleScene circle = Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
					Assert.Equal(new[] { "Matt", "Ann" }, circle.mFriendsListObject.GetComponentsInChildren<SocialPanelItem>().Select(i => i.mProfileName.text));
					Click(circle.mCloseControl);

					VisitFriend("Ann");
					NeighbourMenuHud neighbour = SceneHandler.Instance().mNeighbourMenuHud;
					Assert.Equal("Ann", SCUserDetailsManager.Instance.GetRestaurantName());
					Assert.False(Hud().gameObject.activeInHierarchy);
					server.Dispose();
					Click(neighbour.mMenuHudLikeButton, 60);
					Assert.False(SCRestaurantLikeManager.Instance.HasLikedRestaurant(SCUserStateManager.Instance.GetGameId()));
					Assert.True(neighbour.mMenuHudLikeButton.gameObject.activeSelf);
					using var back = ServerAt(folder);
					Click(neighbour.mMenuHudLikeButton, 60);
					Click(neighbour.mMenuHudHomeControl);
					PlayerLoop.RunUntil(() => SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && SceneHandler.Instance().mTopMenu.gameObject.activeSelf, 3000);
					Assert.Equal("Bob", SCUserDetailsManager.Instance.GetRestaurantName());
					Assert.False(neighbour.gameObject.activeInHierarchy);

					VisitFriend("Ann");
					Assert.Equal(1, SCUserDetailsManager.Instance.GetFriendRestaurantLikes());
					Assert.True(neighbour.mMenuHudLikedIcon.activeSelf);
					Assert.False(neighbour.mMenuHudLikeButton.gameObject.activeSelf);
				}
			}, root);
		}

		// The server holds Bob's like of Ann's restaurant; Ann's likes are fetched while she visits Bob, and back home the
		// Chef Circle's admirers tab (where the game shows her restaurant's likes) lists Bob at his level, and Matt (the bot) after him.
		[Fact]
		public void AdmirersTabListsTheLikesTheServerHolds()
		{
			string root = NewFolder();
			NewProcess(folder => { using (BootOn(folder, "b", Game("Bob", 8))) { } }, root);
			NewProcess(folder =>
			{
				using (BootOn(folder, "a", Game("Ann", 8)))
				{
					string ann = SCUserStateManager.Instance.GetGameId();
					ServerRecords(folder, records => records["likes"] = new System.Text.Json.Nodes.JsonObject { [ann] = new System.Text.Json.Nodes.JsonObject {
						[new GameServer.PlayerStore(Path.Combine(folder, "server")).Ids().Single(id => id != ann)] = Now() } });
					VisitFriend("Bob");
					Click(SceneHandler.Instance().mNeighbourMenuHud.mMenuHudHomeControl);
					PlayerLoop.RunUntil(() => SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && SceneHandler.Instance().mTopMenu.gameObject.activeSelf, 3000);
					Click(Hud().mSocialButton, 30);
					ChefCircleScene circle = Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
					Click(circle.mTabAdmirers.GetComponent<Toggle>(), 30);
					Assert.Equal(new[] { "Bob 8", "Matt 12" }, circle.mAdmirersListObject.GetComponentsInChildren<SocialPanelItem>().Select(i => i.mProfileName.text + " " + i.mProfileLevel.text));
				}
			}, root);
		}

		// Ann joins the server after Bob's Chef Circle has his friend list; visiting a random chef brings him to her, new
		// to him, and his add-friend tap makes her a follower: the server records it and his next friend list holds her.
		[Fact]
		public void RandomChefAddedAsAFollowerIsInTheNextFriendList()
		{
			NewProcess(folder =>
			{
				using (BootOn(folder, "b", Game("Bob", 8)))
				{
					string bob = SCUserStateManager.Instance.GetGameId();
					Click(Hud().mSocialButton, 30);
					GameServer.PlayerStore players = new GameServer.PlayerStore(Path.Combine(folder, "server"));
					string ann = players.Register();
					players.Save(ann, System.Uri.EscapeDataString(System.Convert.ToBase64String(Gzip("{\"profile_data\":" + Game("Ann", 8).Replace('\'', '"') + "}"))), 0, Now());
					Click(Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene).mVisitRandomChefControl);
					NeighbourMenuHud neighbour = SceneHandler.Instance().mNeighbourMenuHud;
					PlayerLoop.RunUntil(() => SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend && SCUserStateManager.Instance.IsUserStateLoaded() && neighbour.gameObject.activeInHierarchy, 3000);
					Assert.Equal("Ann", SCUserDetailsManager.Instance.GetRestaurantName());
					Assert.True(neighbour.mMenuHudFriendAdd.gameObject.activeSelf);
					Click(neighbour.mMenuHudFriendAdd, 60);
					ServerRecords(folder, records => Assert.NotNull(records["follows"][bob][ann]));
					PlayerLoop.RunUntil(() => SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(ann)?.mFriendAddedTime > 0, 600);
					Assert.True(SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(ann).mFriendAddedTime > 0);
				}
			}, NewFolder());
		}

		// The refer button (from level 6) opens the referral share dialog; sharing asks Branch for a link, which the
		// stand-in (no service) never gives, so the dialog stays until closed and no reward dialog comes.
		[Fact]
		public void ReferralShareEndsInBranchsNoService()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Cy", 8)))
				{
					Assert.True(Hud().mReferFriendButton.gameObject.activeSelf);
					Click(Hud().mReferFriendButton, 30);
					ReferFriendShareDialog share = Open<ReferFriendShareDialog>(4006);
					Click(share.mReferButton, 30);
					Assert.NotNull(Open<ReferFriendShareDialog>(4006));
					Click(share.mCloseButton, 30);
					Assert.Null(Open<ReferFriendShareDialog>(4006));
					Assert.False(SCReferralLinkManager.Instance().mIsRewardFetched);
					Assert.Null(Open<ReferFriendRewardDialog>(4007));
				}
			});
		}

		// Play Games is signed out at the start and the game goes on; sending a gift completes the social butterfly
		// achievement (gc_achievement_info), whose popup slides in and out; a tap on the chef statue opens the achievements with its
		// progress; claiming it hands its cash and XP to the reward dialog; the sign-in reminder comes 20 seconds
		// after the start and its Play Games login ends signed out.
		[Fact]
		public void AchievementsAreTrackedShownAndClaimedWhileSignedOut()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Cy", 8)))
				{
					Assert.False(Social.localUser.authenticated);
					Click(Hud().mSocialButton, 30);
					ChefCircleScene circle = Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
					Click(circle.mFriendsListObject.GetComponentsInChildren<SocialPanelItem>().First(i => i.mProfileName.text == "Matt").mSendGiftControl, 30);
					GCAcheivementPopupScene popup = Open<GCAcheivementPopupScene>(SceneHandler.SceneType.GCAcheivementPopupScene);
					Assert.Equal("ACH_SOCIAL_BUTTERFLY", popup.mHeaderText.text);
					Click(circle.mCloseControl);
					PlayerLoop.RunUntil(() => Open<GCAcheivementPopupScene>(SceneHandler.SceneType.GCAcheivementPopupScene) == null, 600);

					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdChefStatue).Single(), 30);
					AchievementDialog achievements = Open<AchievementDialog>(SceneHandler.SceneType.AchievementDialog);
					AchievementListItem row = achievements.mAchievementList.GetComponentsInChildren<AchievementListItem>().Single();
					Assert.Equal("1/1", row.mProgressText.text);
					int cash = SCUserDetailsManager.Instance.GetCashCount();
					Click(row.mClaimButton, 60);
					Assert.True(SceneHandler.Instance().IsEntityCollectionDialogVisible());
					Click(Object.FindObjectOfType<EntityCollectionDialog>().mBackBGGO.GetComponent<Button>(), 100);
					Assert.Equal(cash + 5, SCUserDetailsManager.Instance.GetCashCount());
					Assert.True(SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("the_social_butterfly_i").HasRewarded());
					Click(achievements.transform.Find("CloseButton").GetComponent<Button>(), 30);
					Assert.Null(Open<AchievementDialog>(SceneHandler.SceneType.AchievementDialog));

					// The start's offer and booster pack and the cuisine's introduction come first; the player closes them.
					for (int i = 0; i < 4 && Open<GPGSorFacebookReminderDialog>(15189) == null; i++)
					{
						PlayerLoop.RunUntil(() => Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene) != null || Open<BoosterPackDialog>(15054) != null ||
							Open<CuisineIntroDialog>(SceneHandler.SceneType.CuisineIntroDialog) != null || Open<GPGSorFacebookReminderDialog>(15189) != null, 900);
						if (Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene) != null)
							Click(Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene).m_OfferScene.m_CloseControl.GetComponent<Button>(), 30);
						else if (Open<BoosterPackDialog>(15054) != null)
							Click(Open<BoosterPackDialog>(15054).mCloseButton, 30);
						else if (Open<CuisineIntroDialog>(SceneHandler.SceneType.CuisineIntroDialog) != null)
							Click(Open<CuisineIntroDialog>(SceneHandler.SceneType.CuisineIntroDialog).m_CuisineIntro.m_CloseButton.GetComponent<Button>(), 30);
					}
					Click(Open<GPGSorFacebookReminderDialog>(15189).m_Reminder.m_GPGSLoginButton.GetComponent<Button>(), 30);
					Assert.Null(Open<GPGSorFacebookReminderDialog>(15189));
					Assert.False(Social.localUser.authenticated);
				}
			});
		}

		// A tap on the stove, its first recipe cooked (the recipes slide in on the game's clock, at the Player's pace),
		// then the recipe dialog's button that asks friends for help.
		static void AskHelpAtTheStove()
		{
			Application.targetFrameRate = 30;
			Tap(SCGameObjectManager.Instance.GetGameObjectFromId(20001), 30);
			PlayerLoop.RunUntil(() => Open<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene) != null, 300);
			RecipeCookScene scene = Open<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
			PlayerLoop.RunUntil(() => !scene.m_RecipeCookTags.m_RecipeListCoverFlow.GetIsCoverFlowAnimating(), 90);
			Click(scene.m_RecipeCookDetailsTags.m_CookButton.GetComponent<Button>(), 30);
			Click(scene.m_RecipeCookSceneTags.m_HelpRequestBtn.GetComponent<Button>(), 30);
		}

		// What the server of root holds besides its players (gifts, help requests, listings, notes), read or changed.
		static void ServerRecords(string inRoot, System.Action<System.Text.Json.Nodes.JsonObject> inChange)
		{
			GameServer.PlayerStore players = new GameServer.PlayerStore(Path.Combine(inRoot, "server"));
			System.Text.Json.Nodes.JsonObject records = players.Social();
			inChange(records);
			players.SaveSocial(records);
		}

		// Ann sends Bob a gift from the Chef Circle (opened again, the circle offers her no second gift to him that day)
		// and, cooking at her stove, asks friends to help; the server holds a note; Bob's next boot receives the one gift: the
		// mailbox lists it, collecting credits its coins and the server has cleared it; the announcements tab lists the note
		// and the help tab Ann's request, whose tap visits her restaurant, where his tap on her stove helps; Ann's next start
		// has the request served by Bob.
		[Fact]
		public void GiftHelpRequestAndNoteReachTheOtherPlayersMailbox()
		{
			string root = NewFolder();
			NewProcess(folder => { using (BootOn(folder, "b", Game("Bob", 8))) { } }, root);
			NewProcess(folder =>
			{
				using (BootOn(folder, "a", Game("Ann", 8, "", ",'ingredients':[{'ingr_id':5350,'ingr_count':4}]")))
				{
					Click(Hud().mSocialButton, 30);
					ChefCircleScene circle = Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
					SocialPanelItem bob = circle.mFriendsListObject.GetComponentsInChildren<SocialPanelItem>().First(i => i.mProfileName.text == "Bob");
					Click(bob.mSendGiftControl, 30);
					Assert.True(bob.mDoneImage.gameObject.activeSelf);
					Click(circle.mCloseControl, 30);
					Click(Hud().mSocialButton, 30);
					circle = Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
					Assert.False(circle.mFriendsListObject.GetComponentsInChildren<SocialPanelItem>().First(i => i.mProfileName.text == "Bob").mSendGiftControl.gameObject.activeSelf);
					Click(circle.mCloseControl, 30);
					PlayerLoop.RunUntil(() => Open<GCAcheivementPopupScene>(SceneHandler.SceneType.GCAcheivementPopupScene) == null, 600);
					AskHelpAtTheStove();
				}
			}, root);
			ServerRecords(root, records => records["notes"] = System.Text.Json.Nodes.JsonNode.Parse("[{\"n_id\":1,\"n_hdr\":\"Spring menu\",\"n_desc\":\"New dishes\",\"n_act\":null,\"n_icon\":null}]"));
			NewProcess(folder =>
			{
				using (BootOn(folder, "b"))
				{
					int coins = SCUserDetailsManager.Instance.GetCoinsCount();
					Click(Hud().mNewsLetterButton, 30);
					MailBoxDialog mail = Open<MailBoxDialog>(30022);
					SocialPanelItem gift = mail.m_GiftsListObject.GetComponentsInChildren<SocialPanelItem>().Single();
					Assert.Equal(new[] { "Ann", "x20" }, new[] { gift.mProfileName.text, gift.mCollectGiftControlItemCountText.text });
					Click(gift.mCollectGiftControl, 60);
					Assert.Equal(coins + 20, SCUserDetailsManager.Instance.GetCoinsCount());
					ServerRecords(folder, records => Assert.Empty(records["gifts"].AsArray()));

					Click(mail.m_AnnouncementsTab.m_ButtonBG);
					MailBoxAnnouncementsListItem note = mail.m_AnnouncementsList.GetComponentsInChildren<MailBoxAnnouncementsListItem>().Single();
					Assert.Equal(new[] { "Spring menu", "New dishes" }, new[] { note.m_HeaderText.text, note.m_DescriptionText1.text });

					Click(mail.m_HelpRequestsTab.m_ButtonBG);
					SocialPanelItem help = mail.m_HelpRequestsListObject.GetComponentsInChildren<SocialPanelItem>().Single();
					Assert.Equal("Ann", help.mProfileName.text);
					Assert.Equal(1, SCFriendInfoManager.Instance.GetFriendHelpReqCountInfoWithUniqueId(SCFriendInfoManager.Instance.GetFriendInfo().Single(f => f.mFriendName == "Ann").mFriendUniqueID).mCookCount);
					Click(help.mPanelControl);
					PlayerLoop.RunUntil(() => SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend && SCUserStateManager.Instance.IsUserStateLoaded() &&
						SceneHandler.Instance().mNeighbourMenuHud.gameObject.activeInHierarchy, 3000);
					Tap(SCGameObjectManager.Instance.GetGameObjectFromId(20001), 30);
				}
			}, root);
			NewProcess(folder =>
			{
				using (BootOn(folder, "a"))
				{
					PlayerLoop.RunUntil(() => SCHelpRequestManager.Instance.GetHelpRequestFor(20001, 0)?.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed, 600);
					SCHelpRequest request = SCHelpRequestManager.Instance.GetHelpRequestFor(20001, 0);
					Assert.Equal(SCHelpRequestState.eSCHelpRequestStateServed, request.mRequestState);
					Assert.Equal(SCFriendInfoManager.Instance.GetFriendInfo().Single(f => f.mFriendName == "Bob").mFriendUniqueID, request.mServedFriendId);
				}
			}, root);
		}

		// Ann sends Bob (level 9, past the chef store's first tutorial step) a gift; Bob's next start, from the game he
		// saved, tells him of it with the gift notice, whose ok opens the Chef Circle.
		[Fact]
		public void GiftReceivedShowsTheGiftNoticeAtTheNextStart()
		{
			string root = NewFolder();
			NewProcess(folder => { using (BootOn(folder, "b", Game("Bob", 9))) { } }, root);
			NewProcess(folder =>
			{
				using (BootOn(folder, "a", Game("Ann", 9)))
				{
					Click(Hud().mSocialButton, 30);
					ChefCircleScene circle = Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
					Click(circle.mFriendsListObject.GetComponentsInChildren<SocialPanelItem>().First(i => i.mProfileName.text == "Bob").mSendGiftControl, 30);
				}
			}, root);
			NewProcess(folder =>
			{
				using (BootOn(folder, "b"))
				{
					PlayerLoop.RunUntil(() => Open<YouHaveAGiftDialog>(15032) != null, 900);
					Click(Open<YouHaveAGiftDialog>(15032).mOkButton, 30);
					Assert.NotNull(Open<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene));
				}
			}, root);
		}

		// Facebook is signed out. A returning player whose game asks for the page like sees the like dialog at the
		// start, which opens the page; the first help request shows the Facebook login alert, whose login the stand-in
		// cancels.
		[Fact]
		public void FacebookLikeAndLoginAlertEndInTheSignedOutStandIn()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Cy", 8, ",'shw_fb_lk_dlg_upd':1")))
				{
					FBLikeDialog like = Open<FBLikeDialog>(SceneHandler.SceneType.FBLikeDialog);
					Assert.Equal("https://facebook.example/restaurant.game", OpenedUrl(() => Click(like.mLikeButton)));
					Assert.Null(Open<FBLikeDialog>(SceneHandler.SceneType.FBLikeDialog));

					// What the recipe dialog's ask-friends button sends (after the like dialog the camera settles away from the
					// stove, beyond a tap).
					SCHelpRequestManager.Instance.DoHelpRequestFor(20001, 0, SCHelpRequestState.eSCHelpRequestStateRequested, 1, SCHelpRequestType.eSCHelpRequestTypeCooking);
					PlayerLoop.Run(10);
					FacebookLoginAlertDialog login = Open<FacebookLoginAlertDialog>(15066);
					Click(login.mLoginControl, 30);
					Assert.False(SCUserDetailsManager.Instance.GetIsLoggedInToFB());
					Assert.False(CFacebookHandler.SharedManager().IsSessionOpen());
					Assert.NotNull(Open<FacebookLoginAlertDialog>(15066));
					Click(login.mCloseBtn);
					Assert.Null(Open<FacebookLoginAlertDialog>(15066));
				}
			});
		}

		// A Facebook reward link (the app link the signed-out stand-in never gives, claimed as its handler claims it):
		// a reward the server gives out while it lasts opens the claim dialog, whose collect credits its cash; an ended
		// one opens the error dialog and gives nothing.
		[Fact]
		public void FacebookRewardLinksEndInTheClaimOrTheErrorDialog()
		{
			string root = NewFolder();
			ServerRecords(root, records => records["fb_rewards"] = System.Text.Json.Nodes.JsonNode.Parse(
				"[{\"id\":7,\"s_t\":0,\"e_t\":9999999999,\"rwd_itm_infs\":[{\"type\":1,\"amt\":15}]},{\"id\":8,\"s_t\":0,\"e_t\":1,\"rwd_itm_infs\":[{\"type\":1,\"amt\":15}]}]"));
			NewProcess(folder =>
			{
				using (BootOn(folder, "a", Game("Ann", 8)))
				{
					int cash = SCUserDetailsManager.Instance.GetCashCount();
					SCFacebookHandler.Instance.ClaimFBReward("07");
					PlayerLoop.Run(30);
					FBRewardClaimDialog claim = Open<FBRewardClaimDialog>(30001);
					Assert.Equal("+15", claim.mAmountText.text);
					Click(claim.mCollectButton, 30);
					Assert.Equal(cash + 15, SCUserDetailsManager.Instance.GetCashCount());

					SCFacebookHandler.Instance.ClaimFBReward("08");
					PlayerLoop.Run(30);
					Assert.Null(Open<FBRewardClaimDialog>(30001));
					FBRewardErrorDialog error = Open<FBRewardErrorDialog>(40009);
					Assert.Equal(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_RWD_ERR_EXPD_HEAD", string.Empty), error.mHeaderText.text);
					Click(error.mOkButton);
					Assert.Equal(cash + 15, SCUserDetailsManager.Instance.GetCashCount());
				}
			}, root);
		}

		// The level-up to the share level offers the level-up share with its cash; sharing the shipped level story
		// asks the signed-out Facebook stand-in for a login, which it cancels: the dialog closes, the share's failure is
		// shown and no cash is given.
		[Fact]
		public void LevelUpShareEndsInTheSignedOutStandIn()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Cy", 7, ",'xp':1790,'cuisine_intro_shown_ids':[1]", ",'tables':[{'t_id':20002,'t_points':true,'t_xp':20,'t_coins':5}]")))
				{
					for (int i = 0; i < 6; i++)
					{
						PlayerLoop.Run(100);
						if (Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene) != null)
							Click(Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene).m_OfferScene.m_CloseControl.GetComponent<Button>(), 30);
						if (Open<BoosterPackDialog>(15054) != null) Click(Open<BoosterPackDialog>(15054).mCloseButton, 30);
						if (Open<GPGSorFacebookReminderDialog>(15189) != null) Click(Open<GPGSorFacebookReminderDialog>(15189).m_Reminder.m_CloseBtn.GetComponent<Button>(), 30);
					}
					Tap(SCGameObjectManager.Instance.GetGameObjectFromId(20002));
					PlayerLoop.RunUntil(() => Open<LevelUpScene>(SceneHandler.SceneType.LevelUpScene) != null, 600);
					PlayerLoop.Run(30);
					Click(Open<LevelUpScene>(SceneHandler.SceneType.LevelUpScene).m_CollectButton, 120);
					FBLevelUpShareDialog share = Open<FBLevelUpShareDialog>(SceneHandler.SceneType.FacebookLevelUpDialog);
					Assert.StartsWith("+1 ", share.mfbShareDialog.mGetRewardDesc.text);
					int cash = SCUserDetailsManager.Instance.GetCashCount();
					Click(share.mfbShareDialog.mShareButton, 30);
					Assert.Equal("FB_SHR_FAIL_HEAD", Object.FindObjectOfType<AlertView2>().title);
					Assert.False(CFacebookHandler.SharedManager().IsSessionOpen());
					Assert.Null(Open<FBLevelUpShareDialog>(SceneHandler.SceneType.FacebookLevelUpDialog));
					Assert.Equal(cash, SCUserDetailsManager.Instance.GetCashCount());
				}
			});
		}

		// At the share level, a star's goal met (a second stove) gives the next star; closing the star-up offers the
		// star-up share with its cash, whose share asks the signed-out Facebook stand-in, which cancels: no cash is given.
		[Fact]
		public void StarUpShareEndsInTheSignedOutStandIn()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Cy", 8, ",'cuisine_intro_shown_ids':[1]").Replace("{'o_id':20801", "{'o_id':20901,'entity_id':1001,'o_position':[108,140],'o_state':2},{'o_id':20801")))
				{
					PlayerLoop.RunUntil(() => Open<StarUpScene>(SceneHandler.SceneType.StarUpScene) != null, 600);
					PlayerLoop.Run(90);
					Assert.Equal(2u, SCUserDetailsManager.Instance.GetStarRating());
					Click(Open<StarUpScene>(SceneHandler.SceneType.StarUpScene).mBackBGGO.GetComponent<Button>(), 30);
					FBStarUpShareDialog share = Open<FBStarUpShareDialog>(SceneHandler.SceneType.FBStarUpShareDialog);
					Assert.StartsWith("+1 ", share.mfbShareDialog.mGetRewardDesc.text);
					int cash = SCUserDetailsManager.Instance.GetCashCount();
					Click(share.mfbShareDialog.mShareButton, 30);
					Assert.Equal("FB_SHR_FAIL_HEAD", Object.FindObjectOfType<AlertView2>().title);
					Assert.Null(Open<FBStarUpShareDialog>(SceneHandler.SceneType.FBStarUpShareDialog));
					Assert.Equal(cash, SCUserDetailsManager.Instance.GetCashCount());
				}
			});
		}

		// Ann (level 9) taps her chef store: its two slots are free; a slot opens the pick scene on its dishes, whose first
		// row, her soups, sells half of them at half their full price (the server keeps the listing, the soups leave
		// storage); the other slot's pick scene, on its vegetable tab, sells half her carrots so; that sale's removal costs
		// cash and the server drops it. Bob's food truck drives up with Ann's listing, 3 soups for 22 coins; buying it takes
		// his coins and gives him the soups, and a second tap on the bought row buys nothing. Ann's next start shows the
		// slot sold to Bob; collecting it credits her the price and empties the slot.
		[Fact]
		public void ChefStoreSaleIsBoughtFromTheFoodTruckAndCollected()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (BootOn(folder, "a", Game("Ann", 9, "", ",'ingredients':[{'ingr_id':4550,'ingr_count':6}],'recepies':[{'r_id':7001,'r_count':6}]")))
				{
					ChefStoreScene store = OpenChefStore();
					Sell(store, 0);
					Assert.Equal(3u, SCGameStateManager.Instance.GetCookedRecipes()[7001]);
					Sell(store, 1, true);
					Assert.Equal(3, SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(4550));
					ServerRecords(folder, records => Assert.Equal(2, records["listings"].AsObject().Single().Value.AsArray().Count));

					int cash = SCUserDetailsManager.Instance.GetCashCount();
					Click(Slot<StoreSceneSaleItem>(store, 1).m_ItemTapArea.GetComponent<Button>(), 30);
					Click(Open<ChefStoreItemRemoveDialog>(SceneHandler.SceneType.ChefStoreItemRemoveDialog).m_RemoveDialog.m_RemoveBtn.GetComponent<Button>(), 30);
					Assert.Equal(cash - 2, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty, SCChefStoreManager.Instance.GetSaleSlotInfo(1).mSaleStatus);
					ServerRecords(folder, records => Assert.Equal(3, (int)records["listings"].AsObject().Single().Value.AsArray().Single()["sale_count"]));
				}
			}, root);
			NewProcess(folder =>
			{
				using (BootOn(folder, "b", Game("Bob", 9)))
				{
					SCVehicle truck = (SCVehicle)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10087).Single();
					PlayerLoop.RunUntil(() => truck.IsParkOn(), 3000);
					Tap(truck, 30);
					FoodTruckScene scene = Open<FoodTruckScene>(SceneHandler.SceneType.FoodTruckScene);
					StoreSceneTruckItem row = scene.m_Truck.m_List.GetComponentsInChildren<StoreSceneTruckItem>().Single();
					Assert.Equal(new[] { "3x", "22", "Ann" }, new[] { row.m_SaleSceneCountValue1.text, row.m_SaleSceneCoinValue.text, row.GetComponentInChildren<BuyerDetail>().m_PlayerName.text });
					int price = int.Parse(row.m_SaleSceneCoinValue.text), coins = SCUserDetailsManager.Instance.GetCoinsCount();
					Click(row.m_ItemTapArea.GetComponent<Button>(), 30);
					Assert.Equal(coins - price, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(3u, SCGameStateManager.Instance.GetCookedRecipes()[7001]);
					Click(scene.m_Truck.m_List.GetComponentsInChildren<StoreSceneSoldItem>().Single().GetComponent<Button>(), 30);
					Assert.Equal(coins - price, SCUserDetailsManager.Instance.GetCoinsCount());
				}
			}, root);
			NewProcess(folder =>
			{
				using (BootOn(folder, "a"))
				{
					ChefStoreScene store = OpenChefStore();
					SCChefStoreSlotInfo sold = SCChefStoreManager.Instance.GetSaleSlotInfo(0);
					Assert.Equal("Bob", sold.mPurchasedUserName);
					int coins = SCUserDetailsManager.Instance.GetCoinsCount() + sold.mSalePrice;
					Click(Slot<StoreSceneSoldItem>(store, 0).GetComponent<Button>(), 30);
					Assert.Equal(coins, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty, SCChefStoreManager.Instance.GetSaleSlotInfo(0).mSaleStatus);
				}
			}, root);
		}

		// A tap on the chef store on the map, until its scene is up.
		static ChefStoreScene OpenChefStore()
		{
			Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(9450).Single(), 30);
			return Open<ChefStoreScene>(SceneHandler.SceneType.ChefStoreScene);
		}

		// The chef store's row view of the slot.
		static T Slot<T>(ChefStoreScene inStore, int inSlot) where T : Component
		{
			return inStore.m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content.GetChild(inSlot).GetComponentInChildren<T>();
		}

		// A tap on the free slot (then on the pick scene's vegetable tab if inVegetables), then the pick scene's sell at the
		// amount and price it offers.
		static void Sell(ChefStoreScene inStore, int inSlot, bool inVegetables = false)
		{
			Click(Slot<StoreSceneAddItem>(inStore, inSlot).m_ItemTapArea.GetComponent<Button>(), 30);
			StoreItemPickScene pick = Open<StoreItemPickScene>(SceneHandler.SceneType.StoreItemPickScene);
			if (inVegetables) Click(pick.m_PickScene.m_TopSceneVegRackTab.GetComponent<Button>());
			Click(pick.m_PickScene.m_BottomSceneSellControl.GetComponent<Button>(), 30);
		}

		// A fresh level-1 profile, the given game variables and one bot (Matt, "bot1").
		static void Fresh(string inVariables = "{}")
		{
			PlayerLoop.Reset();
			SCUserDetailsManager.Instance.DeleteInstance();
			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>(inVariables));
			SCBotConfigManager.Instance().InitFromJSON((List<object>)Shipped("bot_info"));
			SCSocialConfigManager.Instance.DeleteInstance();
			Call(Internal("SCBotInfoManager"), "DeleteInstance");
			Achievements();
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
		}

		// A config as it ships (assets/config/<name>.gz.bytes), parsed as the game parses it.
		static object Shipped(string inName)
		{
			using (GZipStream zip = new GZipStream(File.OpenRead(Path.Combine(Player.Program.FindResources(), "assets", "config", inName + ".gz.bytes")), CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(zip))
				return SCUtilities.Deserialize(reader.ReadToEnd());
		}

		// The friend manager as the game first creates it: it reads the saved gift file, if any (none if inClearSaved).
		static SCFriendInfoManager NewFriendManager(bool inClearSaved = false)
		{
			if (inClearSaved && File.Exists(GiftFile()))
				File.Delete(GiftFile());
			Shared.Fresh(typeof(SCFriendInfoManager), "instance");
			return SCFriendInfoManager.Instance;
		}

		static string GiftFile()
		{
			return CPathUtilities.GetApplicationDocumentsDirectory() + SCFriendInfoManager.SC_GIFT_INFO_PATH;
		}

		// The achievement config as SCGameConfigManager hands it over (gc_achievement_info): one group, ids with their
		// max counts in ladder order.
		static void Achievements(params object[] inIdsAndMax)
		{
			string list = string.Empty;
			for (int i = 0; i < inIdsAndMax.Length; i += 2)
				list += (i > 0 ? "," : "") + "{'achievenment_id':'" + inIdsAndMax[i] + "','grp_id':1,'lvl_id':" + i + ",'max_count':" + inIdsAndMax[i + 1] +
					",'image_path':'','header_id':'h','detail_id':'d','unach_detail_id':'u','cash':5,'xp':10}";
			Call(Internal("SCGameCenterConfig"), "InitFromJSON", Json<Dictionary<string, object>>("{'enable_gamecenter':true,'achievement_info':[" + list + "]}"));
		}

		// A server reply: {"message_type": type, "message_data": {"status": status, ...data}} plus top-level keys.
		static Dictionary<string, object> Reply(SC_MESSAGE_TYPE inType, int inStatus, string inData = "{}", string inTop = "{}")
		{
			Dictionary<string, object> data = Json<Dictionary<string, object>>(inData);
			data["status"] = (long)inStatus;
			Dictionary<string, object> reply = Json<Dictionary<string, object>>(inTop);
			reply["message_type"] = (long)(int)inType;
			reply["message_data"] = data;
			return reply;
		}

		// The friend list reply builds the Chef Circle: bots first, then recent gift senders, active and other
		// followers; Facebook friends stay out while no Facebook session is open, but count as Facebook friends.
		[Fact]
		public void FriendListReplyBuildsTheChefCircleInItsOrder()
		{
			Fresh("{'friend_gift_time_range_in_seconds':3600,'active_follower_time_range_in_seconds':3600,'fb_frd_cnt_to_inc_gody_max_lmt':99}");
			SCFriendInfoManager friends = NewFriendManager();
			string now = ((long)Now()).ToString();
			friends.FriendInfosFetchDidComplete(Reply(SC_MESSAGE_TYPE.SCR_GET_FRIEND_LIST, 301, "{}",
				"{'followers':[{'profile':{'unique_id':'f3','name':'Cy'}},{'profile':{'unique_id':'f2','name':'Bo'},'f_at_t':" + now + "}," +
				"{'profile':{'unique_id':'f1','name':'Al'},'level':5,'f_g_t':" + now + "}]," +
				"'friends':[{'profile':{'unique_id':'u9','name':'Fe'},'fb_id':'fb9','f_at_t':" + now + "}]}"));

			Assert.Equal(new[] { "bot1", "f1", "f2", "f3" }, friends.GetFriendInfo().Select(f => f.mFriendUniqueID));
			Assert.Equal(5, friends.GetFriendInfoWithUniqueId("f1").mLevelNumber);
			Assert.Equal(1, friends.GetFacebookFriendCount());
			Assert.True(friends.CheckIsFriendForId("fb9"));
			Assert.Equal(4, SCUserDetailsManager.Instance.GetTotalFriendCount());
			Assert.False(friends.IsFetchingFriendInfos());
		}

		// Friends' help requests: Matt's tutorial request comes first at the tutorial level; a catering-only
		// request counts only if the player has unlocked one of its dishes; requests list cook, water, then the rest,
		// and one served to its end drops out.
		[Fact]
		public void FriendHelpRequestsKeepMattsAndThoseThePlayerCanServe()
		{
			Fresh("{'help_req_tut_lvl':1,'fb_frd_cnt_to_inc_gody_max_lmt':99}");
			SCGameEntityManager.Instance.InitFromJSON(Json<List<object>>("[{'id':7101,'sub_type':1,'unlock_at_level':1},{'id':7102,'sub_type':1,'unlock_at_level':9}]"));
			SCFriendInfoManager friends = NewFriendManager();
			friends.FriendInfosFetchDidComplete(Reply(SC_MESSAGE_TYPE.SCR_GET_FRIEND_LIST, 301, "{}",
				"{'followers':[{'profile':{'unique_id':'f1'}},{'profile':{'unique_id':'f2'}},{'profile':{'unique_id':'f3'}},{'profile':{'unique_id':'f4'}}]," +
				"'help_req_lst':[{'unique_id':'f1','count':2,'rt_water':2},{'unique_id':'f2','count':1,'rt_cate':1,'rt_rec_ids':[7102]}," +
				"{'unique_id':'f3','count':1,'rt_cate':1,'rt_rec_ids':[7102,7101]},{'unique_id':'f4','count':0}]}"));

			Assert.Equal(new[] { "bot1", "f1", "f3" }, friends.GetFriendHelpReqInfo().Select(f => f.mFriendUniqueID));
			friends.AddHelpedCount("f1", 1);
			Assert.Equal(1, friends.GetFriendHelpReqCountInfoWithUniqueId("f1").mWaterCount);
			friends.AddHelpedCount("f1", 1);
			Assert.Null(friends.GetFriendHelpReqCountInfoWithUniqueId("f1"));
			Assert.Equal(2, friends.GetRequestReceivedCount());
		}

		// The likes reply lists who liked the restaurant (padded with bots while short), the restaurants voted
		// today and the visitor counts; a vote records the restaurant and counts towards the thumbs-up achievement; a
		// failed refresh waits a minute.
		[Fact]
		public void LikesReplyListsLikersAndVisitorsAndAVoteIsRecorded()
		{
			Fresh("{'restaurant_like_maximum_list_size':3}");
			Achievements("thumbs_up_i", 10);
			SCRestaurantLikeManager likes = SCRestaurantLikeManager.Instance;
			likes.ClearLikedRestaurantIds();
			string name = SCUtilities.GetURLEncode(SCUtilities.Base64Encode("Ann's"));
			likes.ServerCommunicationDidComplete(Reply(SC_MESSAGE_TYPE.SCR_RESTAURANT_LIKES, 301,
				"{'rest_lks':7,'lkd_plr_infs':[{'gm_id':'g1','r_nm_e':'" + name + "'},{'gm_id':'g2'}],'vtd_gme_infs':[{'id':'g5'}],'visitors':{'today':2,'week':9,'tot':40}}"));

			Assert.Equal(new[] { "g1", "bot1" }, likes.GetLikersGameIDs());
			Assert.Equal("Ann's", likes.GetLikersInfos()[0].GetRestaurantName());
			Assert.Equal(7, SCUserDetailsManager.Instance.GetRestaurantLikes());
			Assert.Equal(new[] { 2, 9, 40 }, new[] { SCUserDetailsManager.Instance.GetVisitorCountForToday(), SCUserDetailsManager.Instance.GetVisitorCountForWeek(), SCUserDetailsManager.Instance.GetVisitorCountOverAll() });
			Assert.True(likes.HasLikedRestaurant("g5"));

			likes.ServerCommunicationDidComplete(Reply(SC_MESSAGE_TYPE.SCR_VOTE_RESTAURANT, 301, "{'votes':[{'id':'g8'}]}"));
			Assert.True(likes.HasLikedRestaurant("g8"));
			Assert.Equal(1, SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("thumbs_up_i").GetValue());
		}

		// The gifts reply fills the mailbox: gifts waiting (state 2) or collected (4) are kept, newest first, each
		// with its reward drawn once (a helper's thank-you is chef credits by level, a follower's the default
		// ingredient); they are saved, read back by the next start, collected, then cleared.
		[Fact]
		public void GiftsReplyFillsTheMailboxAndGiftsAreSavedCollectedAndCleared()
		{
			Fresh("{'chef_circle_helper_gift_credit_count':[{'level_number':1,'value':4}],'chef_circle_not_collected_gift_remove_duration':3,'fb_frd_cnt_to_inc_gody_max_lmt':99}");
			SCFriendInfoManager friends = NewFriendManager(true);
			friends.FriendInfosFetchDidComplete(Reply(SC_MESSAGE_TYPE.SCR_GET_FRIEND_LIST, 301, "{}", "{'followers':[{'profile':{'unique_id':'f1'}}]}"));
			friends.ServerCommunicationDidComplete(Reply(SC_MESSAGE_TYPE.SCR_REQUEST_ITEMS_FROM_FRIENDS, 301, "{'gift_time':5}",
				"{'items':[{'usr_gft_id':'g1','from':'f1','unique_id':'f1','item_state':2,'type':1,'count':1,'name':'Al'}," +
				"{'usr_gft_id':'g2','from':'f2','unique_id':'f2','item_state':2,'type':2,'count':1,'name':'Bo'}," +
				"{'usr_gft_id':'g3','from':'f3','unique_id':'f3','item_state':3,'type':1,'count':1,'name':'Cy'}]}"));

			Assert.Equal(new[] { "g2", "g1" }, friends.GetFriendRequestAndGiftInfo().Select(g => g.mUserGiftID));
			Assert.Equal(new[] { (int)SCSocialGiftType.eSCSocialGiftTypeGoodies, 4 }, new[] { SCUserDetailsManager.Instance.GetSocialRandomGiftInfo("g2").GetGiftType(), SCUserDetailsManager.Instance.GetSocialRandomGiftInfo("g2").GetAmount() });
			Assert.Equal((int)SCSocialGiftType.eSCSocialGiftTypeIngredients, SCUserDetailsManager.Instance.GetSocialRandomGiftInfo("g1").GetGiftType());
			Assert.Null(SCUserDetailsManager.Instance.GetSocialRandomGiftInfo("g3"));
			Assert.True(SCUserDetailsManager.Instance.GetShouldShowNewGiftIcon());

			friends = NewFriendManager();
			Assert.Equal(2, friends.GetGiftReceivedCount());
			friends.UpdateGiftInfoForInfoAndIndex(0, 2);
			Assert.Equal(new[] { 4, 2 }, friends.GetFriendRequestAndGiftInfo().Select(g => g.mPostState));
			friends.UpdateGiftInfoForInfoAndIndex(0, 4);
			Assert.Equal(new[] { "g1" }, friends.GetFriendRequestAndGiftInfo().Select(g => g.mUserGiftID));
		}

		// Saved gifts past their lifetime are dropped when the game reads them back.
		[Fact]
		public void SavedGiftsPastTheirLifetimeAreDroppedOnLoad()
		{
			Fresh("{'chef_circle_not_collected_gift_remove_duration':3}");
			SCFriendInfoManager friends = NewFriendManager(true);
			friends.GetFriendsRequestAndGiftList(Json<List<object>>("[{'usr_gft_id':'g1','from':'f1','unique_id':'f1','item_state':2,'type':1,'name':'Al'}]"));
			friends.SaveFriendGiftInfo();
			Assert.Equal(1, NewFriendManager().GetGiftReceivedCount());

			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'chef_circle_not_collected_gift_remove_duration':0}"));
			PlayerLoop.Run(2);
			Assert.Equal(0, NewFriendManager().GetGiftReceivedCount());
		}

		// What a gift gives: a follower's gift is drawn from the first random-gift tier that covers the player's
		// level; a Facebook friend's gives a chef hat, at most one per cool-down, and then cash.
		[Fact]
		public void GiftRewardsFollowTheLevelTierAndTheChefHatCoolDown()
		{
			Fresh("{'fb_frnd_chef_hat_freq':24,'fb_cash_gift_probablity':100,'chef_circle_gift_amount':7,'fb_frd_cnt_to_inc_gody_max_lmt':99}");
			SCSocialConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>("{'rand_gft_infs':[{'max_lvl':0,'gft_itms':[{'type':2,'min_val':50,'max_val':50}]}," +
				"{'max_lvl':5,'gft_itms':[{'type':1,'min_val':2,'max_val':2}]},{'max_lvl':99,'gft_itms':[{'type':3,'min_val':1,'max_val':1}]}]}"));
			SCFriendInfoManager friends = NewFriendManager(true);
			friends.FriendInfosFetchDidComplete(Reply(SC_MESSAGE_TYPE.SCR_GET_FRIEND_LIST, 301, "{}",
				"{'followers':[{'profile':{'unique_id':'f1'}}],'friends':[{'profile':{'unique_id':'u9'},'fb_id':'fb9'}]}"));
			friends.GetFriendsRequestAndGiftList(Json<List<object>>("[{'usr_gft_id':'g1','from':'f1','unique_id':'f1','item_state':2,'type':1,'name':'Al'}," +
				"{'usr_gft_id':'g2','from':'fb9','fb_id':'fb9','unique_id':'u9','item_state':2,'type':1,'name':'Fe'}," +
				"{'usr_gft_id':'g3','from':'fb9','fb_id':'fb9','unique_id':'u9','item_state':2,'type':1,'name':'Fe'}]"));

			SCUserDetailsManager user = SCUserDetailsManager.Instance;
			Assert.Equal(new[] { 1, 2 }, new[] { user.GetSocialRandomGiftInfo("g1").GetGiftType(), user.GetSocialRandomGiftInfo("g1").GetAmount() });
			Assert.Equal(new[] { 6, 1 }, new[] { user.GetSocialRandomGiftInfo("g2").GetGiftType(), user.GetSocialRandomGiftInfo("g2").GetAmount() });
			Assert.Equal(new[] { 1, 7 }, new[] { user.GetSocialRandomGiftInfo("g3").GetGiftType(), user.GetSocialRandomGiftInfo("g3").GetAmount() });
		}

		// A gift Matt the bot sent (as saved with the profile) waits in the mailbox under his name until it is
		// accepted, then shows as collected.
		[Fact]
		public void BotGiftWaitsInTheMailboxUntilAccepted()
		{
			Fresh();
			SCSocialConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>("{'bot_info':[{'level_number':0,'time_stamp_to_remove_sent_gift':1}]}"));
			object bots = Internal("SCBotInfoManager");
			Call(bots, "LoadSavedBotInfo", Json<Dictionary<string, object>>("{'bot_info':{'gift_sent_by_bot':[{'bot_id':'bot1','time':" + (long)Now() + ",'is_accepted':false}]}}"));
			SCFriendInfoManager friends = NewFriendManager(true);
			friends.GetRequestOrGiftFromFriend();
			SCFriendRequestAndGiftInfo gift = friends.GetFriendRequestAndGiftInfo().Single();
			Assert.Equal(new object[] { "bot1", "Matt", 2, 12 }, new object[] { gift.mFriendUniqueID, gift.mName, gift.mPostState, gift.mLevel });

			Call(bots, "GiftSentByBotAccepted", "bot1");
			friends.GetRequestOrGiftFromFriend();
			Assert.Equal(4, friends.GetFriendRequestAndGiftInfo().Single().mPostState);
		}

		// The player's own help requests: the saved counts come back (a new day restarts the daily count, which
		// the daily limit caps); the server list replaces the local one and status checks mark them served by a
		// helper; a catering request made now counts for its truck and keeps its type, so when served and cleared it
		// is left to the catering thank-you list.
		[Fact]
		public void OwnHelpRequestsFollowTheServerAndTheDailyLimit()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Ann", 8)))
				{
					SCHelpRequestManager help = SCHelpRequestManager.Instance;
					help.DeleteInstance();
					help.LoadSavedHelpRequestInfo(Json<object>("{'help_req_details':{'help_req_count':9,'help_req_day':" + (long)(Now() - 2 * 86400) + "}}"));
					Assert.Equal(0, help.GetTotalReqSent());
					help.DeleteInstance();
					help.LoadSavedHelpRequestInfo(Json<object>("{'help_req_details':{'help_req_count':9,'tot_help_req_count':10,'help_req_day':" + (long)Now() +
						",'cater_req_details':{'0':{'cater_trk_id':1,'cater_req_count':2}}}}"));
					Assert.Equal(3, help.GetTotalReqSent());
					Assert.Equal(2, help.GetTotalCaterReqSentForTruckId(1));

					help.HelpRequestInfoRequestDidComplete(Reply(SC_MESSAGE_TYPE.SCM_HELP_REQ_GET_LIST, 301,
						"{'help_req_lst':[{'m_id':'m1','obj_id':40,'req_state':1,'slot_id':0,'req_type':2,'user_id':'x'},{'obj_id':41,'slot_id':2,'req_state':1,'req_type':1}]}"));
					Assert.Equal("m1", help.GetHelpRequestFor(40, 0).mMongoId);
					Assert.Equal(string.Empty, help.GetHelpRequestFor(40, 0).mServedFriendId);
					help.HelpRequestInfoRequestDidComplete(Reply(SC_MESSAGE_TYPE.SCM_HELP_REQ_CHECK_STATUS, 301,
						"{'help_req_lst':[{'obj_id':41,'slot_id':2,'m_id':'m2','req_state':3,'helper_id':{'u':'f1','rn':'Al','lvl':4}}]}"));
					SCHelpRequest served = help.GetHelpRequestFor(41, 2);
					Assert.Equal(new object[] { SCHelpRequestState.eSCHelpRequestStateServed, "f1" }, new object[] { served.mRequestState, served.mServedFriendId });

					SCUserDetailsManager.Instance.SetHasShownFBLoginAlertForFstHelpReq(true);
					help.DoHelpRequestFor(1, 0, SCHelpRequestState.eSCHelpRequestStateRequested, 1, SCHelpRequestType.eSCHelpRequestTypeCatering, 7101, 0);
					Assert.Equal(3, help.GetTotalCaterReqSentForTruckId(1));
					Assert.Equal(SCHelpRequestType.eSCHelpRequestTypeCatering, help.GetHelpRequestFor(1, 0, 7101).mRequestType);
					help.HelpRequestInfoRequestDidComplete(Reply(SC_MESSAGE_TYPE.SCM_HELP_REQ_CHECK_STATUS, 301, "{'help_req_lst':[{'obj_id':1,'slot_id':0,'recp_id':7101,'req_state':3,'helper_id':{'u':'f2','rn':'Bo','lvl':3}}]}"));
					help.ClearAllHelpRequestForObjectId(1);
					Assert.False(help.IsThereAnyHelpReqForObjectId(1));
					Assert.Empty(SCUserDetailsManager.Instance.GetRequestHelperInfo());

					Dictionary<string, object> saved = new Dictionary<string, object>();
					help.SaveHelpRequestInfo(saved, false, 1);
					Assert.Equal(10, ((Dictionary<string, object>)saved["help_req_details"])["tot_help_req_count"]);
		
				}
			});
		}

		// The mailbox's announcements tab: the notes reply replaces the notes (encoded headers decoded), the
		// newest note with an action counts as unread until read, and the last read note is saved and read back.
		[Fact]
		public void NotesReplyFillsTheAnnouncementsAndTheLastReadNoteIsSaved()
		{
			Fresh();
			SCNewsLetterManager news = SCNewsLetterManager.Instance;
			news.SetLastReadNewsId(0);
			string header = SCUtilities.GetURLEncode(SCUtilities.Base64Encode("Big sale"));
			news.NewsLetterInfoRequestDidComplete(Reply(SC_MESSAGE_TYPE.SCM_GET_NOTES_FROM_SERVER, 301,
				"{'notes':[{'n_id':3,'n_hdr_e':'" + header + "','n_desc':'D','n_act':'open','n_icon':'i.png','n_act_vals':['a',1]}," +
				"{'n_id':9,'n_hdr':'Old','n_desc':'x','n_act':null,'n_icon':null}]}"));

			Assert.Equal(new[] { "Big sale", "Old" }, news.GetNewsLetters().Select(n => n.mNsHeader));
			Assert.Equal(new List<string> { "a", "1" }, news.GetNewsLetters()[0].mNsLinks);
			Assert.Equal(3, news.GetLatestNewsLetterId());

			news.SetLastReadNewsId(3);
			Dictionary<string, object> saved = new Dictionary<string, object>();
			news.SaveNewsLetterInfo(saved, false, 1);
			news.SetLastReadNewsId(0);
			news.LoadSavedNewsLetterInfo(Json<object>(SCUtilities.Serialize(saved)));
			Assert.Equal(3, news.GetLastReadNewsId());
		}

		// Logging in to Facebook on the signed-out stand-in fails cleanly: the login ends, no session opens, no
		// Facebook profile is stored and no cash is given; a story share first tries to log in and ends in the
		// share's failure, with no share reward pending.
		[Fact]
		public void FacebookLoginAndShareFailCleanlyWithNoReward()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Ann", 8)))
				{
					int cash = SCUserDetailsManager.Instance.GetCashCount();
					SCFacebookFriend.Instance.LoginToFacebook();
					Assert.True(SCFacebookHandler.mFBLogingIn);
					PlayerLoop.Run(3);

					Assert.False(SCFacebookHandler.mFBLogingIn);
					Assert.False(CFacebookHandler.SharedManager().IsSessionOpen());
					Assert.True(string.IsNullOrEmpty(SCUserDetailsManager.Instance.GetFaceBookInfoOfUser().mFaceBookID));

					string result = null;
					SCFacebookHandler.Instance.SetPendingFBShareRewardCash(0);
					SCFacebookHandler.Instance.PublishOpenGraphStory(new Dictionary<string, object> {
						{ SCFacebookHandler.kSCFBOGShareRewardAmount, 5 }, { SCFacebookHandler.kSCFBOGShareRewardType, (int)SCFBShareRewardType.eSCFBShareRewardTypeCash },
						{ SCFacebookHandler.kSCFBOGShareSource, SCFBOGShareSource.eSCFBOGShareSourceLevelUp }, { SCFacebookHandler.kSCFBOGShareStoryID, (int)eSCFBOGStory.eSCFBOGStoryReachLevelID } },
						new object(), o => result = "shared", o => result = "failed");
					PlayerLoop.Run(3);

					Assert.Equal("failed", result);
					Assert.Equal(0, SCFacebookHandler.Instance.GetPendingFBShareRewardCash());
					Assert.Equal(cash, SCUserDetailsManager.Instance.GetCashCount());
		
				}
			});
		}

		// Achievement progress is kept on the device while signed out: each share adds to every tier of its
		// ladder; a count of zero adds nothing.
		[Fact]
		public void AchievementProgressAddsUpWhileSignedOut()
		{
			Fresh();
			Achievements("shr_d_fun_i", 5, "shr_d_fun_ii", 25);
			SCFacebookHandler.Instance.PostShareAchievements();
			SCFacebookHandler.Instance.PostShareAchievements();
			Call(Internal("SCGameCenterAcheivementTracker"), "PostAchievementWithIdentifier", "shr_d_fun_i", 0L, true);

			SCUserAchievementInfo first = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("shr_d_fun_i");
			Assert.Equal(new[] { 2, 2 }, new[] { first.GetValue(), SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("shr_d_fun_ii").GetValue() });
			Assert.False(first.IsCompleted());
			Assert.False(SCUserDetailsManager.Instance.IsAchievementGroupCompleted(1));
		}

		// The achievements dialog shows each ladder at its first step not yet claimed: the progress so far
		// against the step's goal, the claim button live once the step is done, and the next step after a claim.
		[Fact]
		public void AchievementRowShowsTheLaddersCurrentStep()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Cy", 8)))
				{
					Achievements("shr_d_fun_i", 5, "shr_d_fun_ii", 25);
					AchievementDialog dialog = Object.Instantiate(Resources.Load<GameObject>("Prefab/UIScenePrefabs/iPad/AchievementDialog")).GetComponent<AchievementDialog>();
					SCUserAchievementInfo first = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("shr_d_fun_i");
					first.SetValue(2);

					AchievementListItem row = dialog.ListItemAtIndex(null, 0, 0).GetComponent<AchievementListItem>();
					Assert.Equal("shr_d_fun_i", row.mAchievementInfo.GetId());
					Assert.Equal("2/5", row.mProgressText.text);
					Assert.Equal(0.4f, row.mProgressBar.fillAmount, 3);
					Assert.False(row.mClaimButton.interactable);

					first.SetValue(7);
					row = dialog.ListItemAtIndex(null, 0, 0).GetComponent<AchievementListItem>();
					Assert.True(row.mClaimButton.interactable);
					Assert.Equal(1f, row.mProgressBar.fillAmount);
					Assert.False(row.mProgressText.gameObject.activeSelf);

					first.SetRewarded(true);
					row = dialog.ListItemAtIndex(null, 0, 0).GetComponent<AchievementListItem>();
					Assert.Equal("shr_d_fun_ii", row.mAchievementInfo.GetId());
					Assert.Equal("0/25", row.mProgressText.text);
					Assert.False(row.mTick.gameObject.activeSelf);
		
				}
			});
		}

		// A sale the server refuses empties the slot and leaves the stock; a listing the status check finds without a
		// price is emptied.
		[Fact]
		public void ChefStoreRefusedSaleAndEmptyListingClearTheSlot()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game("Ann", 9, "", ",'ingredients':[{'ingr_id':4003,'ingr_count':5}]")))
				{
					SCChefStoreManager store = SCChefStoreManager.Instance;
					store.PlaceAnItemToSale(1, 4003, 3, 10);
					store.ChefStoreRequestDidComplete(Reply(SC_MESSAGE_TYPE.SCM_CHEFSTORE_SELL, 302, "{'slot_id':1}"));
					Assert.Equal(SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty, store.GetSaleSlotInfo(1).mSaleStatus);
					Assert.Equal(5, SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(4003));

					store.ChefStoreRequestDidComplete(Reply(SC_MESSAGE_TYPE.SCM_CHEFSTORE_CHECK_STATUS, 301, "{'items':[{'slot_id':0,'entity_id':4003,'sale_count':3,'sale_price':0,'sale_status':1}]}"));
					Assert.Equal(SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty, store.GetSaleSlotInfo(0).mSaleStatus);
				}
			});
		}

	}
}
