using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StarChef;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Tests.StartTestsLast", "Tests")]

namespace Tests
{
	// The start: the scene the Player sets up, against the server stand-in, loads the game up to the running restaurant.
	public class StartTests
	{
		[Fact]
		public void BootLoadsTheRestaurant()
		{
			PlayerLoop.Reset();
			// The game's timer starts empty, as in a new process: nothing that earlier tests scheduled fires here.
			Neuron.CTimeManager.Instance().DeleteInstance();
			string root = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
			Player.Program.Boot(root, () =>
			{
				PlayerLoop.RunUntil(() => SceneHandler.Instance() != null && SceneHandler.Instance().mTopMenu.gameObject.activeSelf, 3000);

				Assert.True(SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted());
				Assert.True(SCUserStateManager.Instance.IsUserStateLoaded());
				Assert.True(SceneHandler.Instance().mUserInterfaceScene.gameObject.activeInHierarchy);
				Assert.NotEmpty(SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation, true));
			});
			PlayerLoop.Reset();
		}
	}

	// The start boots every manager of the game, so it runs after the tests that each set up only their own.
	public class StartTestsLast : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
		{
			return testCollections.OrderBy(c => c.DisplayName.EndsWith(".StartTests") ? 1 : 0);
		}
	}
}
