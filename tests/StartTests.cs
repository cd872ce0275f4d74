using System;
using System.IO;
using GameServer;
using StarChef;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The start: the scene the Player sets up, against the server stand-in, loads the game up to the running restaurant.
	public class StartTests
	{
		[Fact]
		public void BootLoadsTheRestaurant()
		{
			PlayerLoop.Reset();
			string root = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
			string resources = Player.Program.FindResources();
			using (var server = new LocalGameServer(0, Path.Combine(root, "server"), Path.Combine(resources, "assets", "config")))
			{
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
				Player.Program.SetUpScene(Path.Combine(root, "persistent"), Path.Combine(root, "cache"), resources);
				PlayerLoop.RunUntil(() => SceneHandler.Instance() != null && SceneHandler.Instance().mTopMenu.gameObject.activeSelf, 3000);

				Assert.True(SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted());
				Assert.True(SCUserStateManager.Instance.IsUserStateLoaded());
				Assert.True(SceneHandler.Instance().mUserInterfaceScene.gameObject.activeInHierarchy);
				Assert.NotEmpty(SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation, true));
			}
			PlayerLoop.Reset();
		}
	}
}
