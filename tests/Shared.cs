using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// What the test classes share: the game from the start (a new process, a boot as the Player boots, a click, a tap);
	// config and replies in the JSON shape SCGameConfigManager and the network hand the managers, the game's clock,
	// singletons started afresh, a map element.
	static class Shared
	{
		// ---- From the start ----

		// Runs inSteps(inArg) as in a new process: the game's assemblies and the tests' own are loaded afresh into a context
		// of their own, so no static state of an earlier boot or test is seen; the context is dropped afterwards. inSteps
		// captures nothing (a lambda of its argument only); what it hands on goes through inArg, a folder say.
		public static void NewProcess(Action<string> inSteps, string inArg = null)
		{
			MethodInfo method = inSteps.Method;
			if (inSteps.Target != null && inSteps.Target.GetType().GetField("<>9", BindingFlags.Public | BindingFlags.Static) == null)
				throw new ArgumentException("The steps of a new process capture nothing: " + method.Name);
			ProcessContext context = new ProcessContext(Path.GetDirectoryName(typeof(Shared).Assembly.Location));
			Type owner = context.LoadFromAssemblyPath(typeof(Shared).Assembly.Location).GetType(method.DeclaringType.FullName);
			object target = method.IsStatic ? null : owner.GetField("<>9", BindingFlags.Public | BindingFlags.Static).GetValue(null);
			SynchronizationContext sync = SynchronizationContext.Current;
			try { owner.GetMethod(method.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, new object[] { inArg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			finally
			{
				SynchronizationContext.SetSynchronizationContext(sync);
				context.Unload();
			}
		}

		// The assemblies of the tests' folder, xunit's aside, loaded into the context itself.
		sealed class ProcessContext : AssemblyLoadContext
		{
			readonly string mFolder;

			public ProcessContext(string inFolder) : base("process", true) { mFolder = inFolder; }

			protected override Assembly Load(AssemblyName inName)
			{
				string path = Path.Combine(mFolder, inName.Name + ".dll");
				return !inName.Name.StartsWith("xunit") && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
			}
		}

		// The server stand-in (back) at the address the game was given, its players under inRoot, the configs of inConfigs
		// (the shipped ones when null).
		public static IDisposable ServerAt(string inRoot, string inConfigs = null)
		{
			int port = new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port;
			return new GameServer.LocalGameServer(port, Path.Combine(inRoot, "server"), inConfigs ?? Path.Combine(Application.resourcesPath, "assets", "config"));
		}

		public static string NewFolder()
		{
			return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		}

		// Boots the game as Player.Program.Boot does, into inRoot (a fresh folder when null), and runs its frames until the
		// HUD is up; the server stand-in runs until the result is disposed. A returning player (inSavedGame: the
		// profile_data of a saved game, JSON) is registered on the server with that game, and the device keeps the
		// player's id, as after an earlier session whose local files are gone. Where a dialog that the boot brings up holds the
		// HUD back until it closes, the frames run until inUp instead. inServer: the server's folder when another device
		// (another root) plays against the same server.
		public static IDisposable Boot(string inRoot = null, string inSavedGame = null, Func<bool> inUp = null, string inServer = null)
		{
			inRoot = inRoot ?? NewFolder();
			IDisposable server = Player.Program.Start(inRoot, inServer);
			if (inSavedGame != null)
			{
				GameServer.PlayerStore players = new GameServer.PlayerStore(inServer ?? Path.Combine(inRoot, "server"));
				string id = players.Register();
				string game = Uri.EscapeDataString(Convert.ToBase64String(Gzip("{\"profile_data\":" + inSavedGame.Replace('\'', '"') + "}")));
				players.Save(id, game, 0, (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds);
				PlayerPrefs.SetString("game_id", id);
			}
			inUp = inUp ?? (() => SceneHandler.Instance() != null && SceneHandler.Instance().mTopMenu.gameObject.activeSelf);
			PlayerLoop.RunUntil(inUp, 3000);
			Assert.True(inUp(), "the HUD is up");
			return server;
		}

		// A tap on a control (a button: its onClick; a toggle: its switch; an event trigger), as the EventSystem hands it
		// to the control's click handler, then inFrames frames.
		public static void Click(IPointerClickHandler inControl, int inFrames = 10)
		{
			inControl.OnPointerClick(new PointerEventData(EventSystem.current));
			PlayerLoop.Run(inFrames);
		}

		// A touch on the map at the object's screen position, handed to the game's input entry as UpdateInputEvents hands the
		// engine's touches (began, a frame, ended; the event counts the one touch on the screen; what the game throws is
		// logged, as the engine logs what a frame's script throws), then inFrames frames.
		public static void Tap(SCGameObject inObject, int inFrames = 10)
		{
			Tap(inObject.GetRenderElementRef(), inFrames);
		}

		// The same touch at the screen position of an element on the map (a part of an object, as a callout's button).
		public static void Tap(CRenderElement inElement, int inFrames = 10)
		{
			CRect rect = inElement.GetTouchRect();
			CSize size = CGameManagerWrapper.GetScreenSize();
			Vector3 camera = Camera.main.transform.localPosition;
			float x = (rect.origin.x + rect.size.width / 2 - camera.x) * Screen.width / size.width;
			float y = Screen.height - (rect.origin.y + rect.size.height / 2 - camera.y) * Screen.height / size.height;
			Vector3 world = CEventManager.Instance().ScreenToWorldPoint(new Vector3(x, y, 0));
			CEvent touchEvent = CEventManager.Instance().GetTouchEvent();
			touchEvent.touchCount = 1;
			foreach (CTouchPhase phase in new[] { CTouchPhase.CTouchPhaseBegan, CTouchPhase.CTouchPhaseEnded })
			{
				CTouch touch = new CTouch { touchPhase = phase, tapCount = 1, currentPoint = CGeometry.CPointMake(world.x, world.y), previousPoint = CGeometry.CPointMake(world.x, world.y) };
				List<CTouch> touches = new List<CTouch> { touch };
				try
				{
					if (phase == CTouchPhase.CTouchPhaseBegan) CEventManager.Instance().touchesBegan(touches, touchEvent);
					else CEventManager.Instance().touchesEnded(touches, touchEvent);
				}
				catch (Exception e) { Debug.LogException(e); }
				PlayerLoop.Run(phase == CTouchPhase.CTouchPhaseBegan ? 1 : inFrames);
			}
		}

		// What the game logs during the step (the engine logs there what a frame's script throws, "Exception: ...").
		public static string Logged(Action inStep)
		{
			StringWriter log = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(log);
			try { inStep(); }
			finally { Console.SetOut(console); }
			return log.ToString();
		}

		// The URL that the step hands to the engine's Application.OpenURL (which logs it).
		public static string OpenedUrl(Action inStep)
		{
			return Logged(inStep).Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith("OpenURL "))?.Substring(8);
		}

		// The dialog open under its tag, shown (null while none is).
		public static T Open<T>(int inTag) where T : DialogScene
		{
			T dialog = SceneHandler.Instance().GetDialogScene<T>(inTag);
			return dialog != null && dialog.gameObject.activeInHierarchy ? dialog : null;
		}

		// The offer and the booster pack that the game shows a few seconds after the start (once the first tutorial is
		// through), closed as the player closes them.
		public static void CloseOfferAndBoosterPack()
		{
			PlayerLoop.RunUntil(() => Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene) != null, 300);
			Click(Open<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene).m_OfferScene.m_CloseControl.GetComponent<Button>(), 30);
			PlayerLoop.RunUntil(() => Open<BoosterPackDialog>(15054) != null, 300);
			Click(Open<BoosterPackDialog>(15054).mCloseButton, 30);
		}

		// ---- Config, replies, singletons ----

		public static Dictionary<string, object> D(params object[] inPairs)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			for (int i = 0; i < inPairs.Length; i += 2)
				dict[(string)inPairs[i]] = inPairs[i + 1];
			return dict;
		}

		public static List<object> L(params object[] inItems)
		{
			return new List<object>(inItems);
		}

		// JSON text written with ' for ", read as the game reads it.
		public static T Json<T>(string inText)
		{
			return (T)SCUtilities.Deserialize(inText.Replace('\'', '"'));
		}

		public static byte[] Gzip(string text)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(text);
					zip.Write(bytes, 0, bytes.Length);
				}
				return output.ToArray();
			}
		}

		public static double Now()
		{
			return SCGameTimeManager.Instance().GetCurrentTime();
		}

		// The singleton held in the static field is made afresh by its next Instance().
		public static void Fresh(Type inType, string inField)
		{
			inType.GetField(inField, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		// The singleton of a class internal to the game's assembly, and a call of one of its members by name.
		public static object Internal(string inClass)
		{
			return typeof(SCFriendInfoManager).Assembly.GetType("StarChef." + inClass).GetProperty("Instance").GetValue(null);
		}

		public static object Call(object inTarget, string inMethod, params object[] inArgs)
		{
			return inTarget.GetType().GetMethod(inMethod).Invoke(inTarget, inArgs);
		}

		public static CRenderElement Element()
		{
			return new GameObject().AddComponent<CRenderElement>();
		}
	}
}
