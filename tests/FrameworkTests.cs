/*
 * Exercises the game's framework layer through xUnit: easing, localization and the language list,
 * text config, scene creation, animation and timer ticking, touch dispatch, tile-map loading, file
 * lookup order, and the SegTar analytics and learning-data managers. A module initializer points
 * the persistent and cache paths at a fresh temp folder before any test runs. Test parallelization
 * is switched off so tests that share engine statics and singletons run one after another.
 * Whole-game tests use Boot and NewProcess from Shared, where two NewProcess calls given one
 * folder act as two launches sharing saves. Most other tests reset the player loop or a singleton
 * first and delete the files they write, so state from earlier tests does not leak in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.Json.Nodes;
using Neuron;
using SegTar;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Each test run keeps its saves and player preferences in a folder of its own.
	static class TestRun
	{
		/// <summary>
		/// A new GUID per run keeps one run's files apart from any other run's.
		/// </summary>
		internal static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// A module initializer runs before any code in this assembly, so the paths below are set
		/// before the first test touches saves or preferences.
		/// </summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void UseOwnFolders()
		{
			// Saves and player preferences read from here, under this run's Root.
			Application.persistentDataPath = Path.Combine(Root, "persistent");
			Application.temporaryCachePath = Path.Combine(Root, "cache");
		}
	}

	// The Neuron framework the game runs on, localization and the SegTar managers.
	public class FrameworkTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so these fields hold the values as they were
		/// just before that test started.
		/// </summary>
		readonly string mResources = Application.resourcesPath;
		readonly NetworkReachability mReachability = Application.internetReachability;

		// Each test leaves the engine settings and the language as it found them.
		public void Dispose()
		{
			// Tests overwrite resourcesPath (ResourcesWithEnglish) and reachability (the SegTar
			// tests); restoring them stops one test's setting from reaching the next.
			Application.resourcesPath = mResources;
			Application.internetReachability = mReachability;
			// Some tests select Japanese, French or German; later tests expect to start in
			// English.
			SCUtilities.SetSelectedLanguage("en");
			// Clears the frames and objects this test left in the player loop.
			PlayerLoop.Reset();
		}

		/// <summary>
		/// Creates any missing parent folders first, so nested paths such as a .lproj or assets
		/// folder can be written in one call.
		/// </summary>
		static void WriteFile(string path, byte[] bytes)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes);
		}

		static string B64(string text)
		{
			// Texts in the language archive are stored base64-encoded; this produces that form
			// from plain UTF-8 text.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		/// <summary>
		/// Builds one language entry as the config would send it: the key is used both for key and
		/// for nme_k, and fb is spliced in unquoted, so passing "true" or "false" yields a JSON
		/// boolean.
		/// </summary>
		static Dictionary<string, object> Lang(string key, string fb)
		{
			// The result is cast with as, so anything Deserialize returns other than a dictionary
			// becomes null.
			return SCUtilities.Deserialize("{\"key\":\"" + key + "\",\"nme_k\":\"" + key + "\",\"fb_enabld\":" + fb + "}") as Dictionary<string, object>;
		}

		// The game's language files: en in Resources (the bundle), others as the server sends them.
		static string ResourcesWithEnglish()
		{
			// A fresh folder per call, so the English file and any map or lookup file a test adds
			// never collide with another test's.
			string resources = Path.Combine(Path.GetTempPath(), "r01-res-" + Guid.NewGuid().ToString("N"));
			// The bundle's English file has HELLO and BYE; the fallback tests read these two
			// values.
			WriteFile(Path.Combine(resources, "en.lproj", "Localization.json"), Encoding.UTF8.GetBytes("{\"HELLO\":\"Hello\",\"BYE\":\"Bye\"}"));
			// Dispose puts the previous resourcesPath back after the test.
			Application.resourcesPath = resources;
			return resources;
		}

		static void DeleteLanguage(string lang)
		{
			// A language folder can sit in the caches or the documents directory; both are cleared
			// so no file from an earlier test is read.
			foreach (string root in new[] { CPathUtilities.GetApplicationLibraryCachesDirectory(), CPathUtilities.GetApplicationDocumentsDirectory() })
			{
				if (Directory.Exists(Path.Combine(root, lang + ".lproj")))
				{
					Directory.Delete(Path.Combine(root, lang + ".lproj"), true);
				}
			}
		}

		[Fact]
		public void EasesRunFromStartToEnd()
		{
			// Both eases must start at 0 and end at 1 whatever their curve does in between; the
			// third argument compares to 3 decimal places.
			Assert.Equal(0f, new CEaseBounceOut().GetTime(0f), 3);
			Assert.Equal(1f, new CEaseBounceOut().GetTime(1f), 3);
			Assert.Equal(1f, new CEaseCircIn().GetTime(1f), 3);
		}

		/// <summary>
		/// Walks the real UI path: the HUD's settings button opens SettingsScene, whose language
		/// button opens the dialog.
		/// </summary>
		static LanguageSelectionDialog OpenLanguages()
		{
			Click(SceneHandler.Instance().mUserInterfaceScene.mSettingButton, 30);
			Click(Open<SettingsScene>(SceneHandler.SceneType.SettingsScene).mLanguageButton, 30);
			// Open returns the open scene of that type; the tests below read null from it once the
			// dialog has closed.
			return Open<LanguageSelectionDialog>(SceneHandler.SceneType.LanguageSelectionDialog);
		}

		static LanguageListItem[] Cells(LanguageSelectionDialog inDialog)
		{
			// Passing true includes inactive cells, so the indexes stay the same whether or not a
			// cell is currently shown; index 1 is German and index 0 the other language the tests
			// check.
			return inDialog.mLanguageList.GetComponent<ScrollRect>().content.GetComponentsInChildren<LanguageListItem>(true);
		}

		// On a device whose language the game does not offer (French) the game starts in English; settings, language,
		// German: the list closes and the HUD's texts come from the German file; the next boot starts in German, the list's
		// header in German and German its current language.
		[Fact]
		public void PickedLanguageIsShownAndKept()
		{
			// Both processes share this folder, so the second sees the language the first one
			// saved.
			string root = NewFolder();
			NewProcess(folder =>
			{
				// French is not offered, so the game falls back to English.
				Application.systemLanguage = SystemLanguage.French;
				using (Boot(folder))
				{
					Assert.Equal("en", CLocalizationManager.Instance().GetSelectedLanguage());
					LanguageListItem german = Cells(OpenLanguages())[1];
					Assert.Equal("Deutsch", german.mNameText.text);
					// Choosing German closes the dialog, switches the language and reloads the
					// HUD's texts, which the next three asserts check.
					Click(german.mPanel, 30);

					Assert.Null(Open<LanguageSelectionDialog>(SceneHandler.SceneType.LanguageSelectionDialog));
					Assert.Equal("de", CLocalizationManager.Instance().GetSelectedLanguage());
					// Angebot comes from the German file, proving the HUD was re-texted and not
					// only the selected language changed.
					Assert.Equal("Angebot", SceneHandler.Instance().mUserInterfaceScene.mStoreCloseStateOffTag.mStoreStateOffTagText.text);
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					// The choice survived the restart with no device language set in this process.
					Assert.Equal("de", CLocalizationManager.Instance().GetSelectedLanguage());
					LanguageSelectionDialog languages = OpenLanguages();
					// The dialog header is read from the German file.
					Assert.Equal("Sprache wählen", languages.mHeaderText.text);
					// The current language's cell is disabled, while the other cell stays
					// tappable.
					Assert.False(Cells(languages)[1].mPanel.interactable);
					Assert.True(Cells(languages)[0].mPanel.interactable);
				}
			}, root);
		}

		// A German device starts a new player's game in German, a language the game offers; tapping German in the list,
		// the language already in use, changes nothing and the list stays open.
		[Fact]
		public void DeviceLanguageStartsTheGameAndTappingItAgainChangesNothing()
		{
			NewProcess(_ =>
			{
				// German is offered, so a new player starts in it without picking anything.
				Application.systemLanguage = SystemLanguage.German;
				using (Boot())
				{
					Assert.Equal("de", CLocalizationManager.Instance().GetSelectedLanguage());
					Click(Cells(OpenLanguages())[1].mPanel, 30);

					// The dialog is still open because tapping the language in use does nothing.
					Assert.NotNull(Open<LanguageSelectionDialog>(SceneHandler.SceneType.LanguageSelectionDialog));
					Assert.Equal("de", CLocalizationManager.Instance().GetSelectedLanguage());
				}
			});
		}

		// At launch the config load extracts the kept language's texts, then loads them (SCGameConfigManager).
		[Fact]
		public void TextsExtractedAtLaunchAreLoaded()
		{
			PlayerLoop.Reset();
			ResourcesWithEnglish();
			// Removes any en folder in caches or documents, so the only English texts left are
			// those in Resources and those this test extracts.
			DeleteLanguage("en");
			// The language config must list en before its archive is extracted.
			SCLanguageConfigManager.Instance().InitFromJSON(new Dictionary<string, object> { { "lang_infs", new List<object> { Lang("en", "true") } } });
			// The archive goes where the config loader looks for it:
			// caches/assets/config/language_<lang>.gz.
			string languageFile = Path.Combine(CPathUtilities.GetApplicationLibraryCachesDirectory(), "assets", "config", "language_en.gz");
			// The archive holds "Hi there" base64-encoded, which differs from the bundle's "Hello"
			// so the assert can tell which file was read.
			WriteFile(languageFile, Gzip("[{\"lan\":\"en\",\"localization_texts\":[{\"HELLO\":\"" + B64("Hi there") + "\"}]}]"));
			SCUtilities.SetSelectedLanguage("en");

			// Extraction must come before the load, since the load reads the files extraction
			// writes.
			SCGameConfigManager.Instance().LoadAndExtractLocalization(SCUtilities.GetSelectedLanguage());
			CLocalizationManager.Instance().LoadLocalizationForCurrentLanguage();

			// Hi there, not Hello: the extracted texts take precedence over the bundle's.
			Assert.Equal("Hi there", CLocalizationManager.Instance().GetLocalizedStringForKey("HELLO"));
			File.Delete(languageFile);
			// Removes the extracted texts so later tests see only the bundle's English.
			DeleteLanguage("en");
		}

		[Fact]
		public void MissingTextsFallBackToEnglishThenToTheDefault()
		{
			PlayerLoop.Reset();
			ResourcesWithEnglish();
			DeleteLanguage("fr");
			DeleteLanguage("it");
			// The French file has only HELLO, so BYE must come from elsewhere.
			WriteFile(Path.Combine(CPathUtilities.GetApplicationDocumentsDirectory(), "fr.lproj", "Localization.json"), Encoding.UTF8.GetBytes("{\"HELLO\":\"Bonjour\"}"));
			CLocalizationManager loc = CLocalizationManager.Instance();
			loc.ShouldLocalize(true);
			// Turns on lookup in the base dictionary, which is what lets missing French keys read
			// English.
			loc.ShouldCheckBaseDictionary(true);

			loc.SetSelectedLanguage("fr");
			Assert.Equal("Bonjour", loc.GetLocalizedStringForKey("HELLO"));
			// BYE is missing from French and is found in the bundle's English file.
			Assert.Equal("Bye", loc.GetLocalizedStringForKey("BYE"));
			// A key in neither file returns the default given by the caller.
			Assert.Equal("later", loc.GetLocalizedStringForKey("LATER", "later"));
			// With no default given, the key itself is returned.
			Assert.Equal("LATER", loc.GetLocalizedStringForKey("LATER"));

			// A language with no file of its own reads the English file.
			loc.SetSelectedLanguage("it");
			// Italian has no folder in caches or documents, so every lookup reads the bundle's
			// English file.
			Assert.Equal("Hello", loc.GetLocalizedStringForKey("HELLO"));
			DeleteLanguage("fr");
		}

		[Fact]
		public void LanguageListFollowsTheConfig()
		{
			SCLanguageConfigManager languages = SCLanguageConfigManager.Instance();
			// Four languages are configured; fa is the one the asserts below show left out of the
			// list.
			languages.InitFromJSON(new Dictionary<string, object> { { "lang_infs", new List<object> { Lang("en", "true"), Lang("fa", "true"), Lang("de", "false"), Lang("zh-Hans", "false") } } });

			// Three, not four: fa is dropped while en, de and zh-Hans are kept.
			Assert.Equal(3, languages.GetCountOfLanguage());
			Assert.Equal("de", languages.GetLanguageKeyAtIndex(1));
			// An index past the end, here 3 with three languages, returns an empty string rather
			// than throwing.
			Assert.Equal(string.Empty, languages.GetLanguageKeyAtIndex(3));
			// fa has no info at all, not just no slot in the list.
			Assert.Null(languages.GetLanguageInfo("fa"));
			Assert.True(languages.GetLanguageInfo("de").mFacebookEnabled);
			Assert.False(languages.GetLanguageInfo("zh-Hans").mFacebookEnabled);
			Assert.Equal("Deutsch", languages.GetLanguageNameForKey("de"));
		}

		[Fact]
		public void TextConfigStylesTerrainTextsAndSizesUiTextsForTheLanguage()
		{
			PlayerLoop.Reset();
			// A device manager must exist before text sizes are worked out.
			new GameObject().AddComponent<SCDeviceManager>();
			// Allows the minimum font size to be overridden per language, as the two
			// resizeTextMinSize asserts below need.
			SCGameVariablesConfigManager.Instance().InitFromJSON(new Dictionary<string, object> { { "should_allow_to_override_min_font_size", true } });
			SCTextConfigManager texts = SCTextConfigManager.Instance();
			// loading carries a size, text and 3D settings; ui_title has an empty text.
			texts.InitFromJSON(SCUtilities.Deserialize("[{\"text_id\":\"loading\",\"text\":\"LOADING\",\"font_size\":30,\"is_3d_text\":1,\"radius\":2.5}," +
				"{\"text_id\":\"ui_title\",\"text\":\"\"}]") as List<object>);

			Assert.Equal(30u, texts.GetTextDetails("loading").mFontSize);
			Assert.Equal(2.5f, texts.Get3DTextDetails("loading").mRadius);
			// An entry with an empty text yields no details.
			Assert.Null(texts.GetTextDetails("ui_title"));
			CTextImageElement sign = new GameObject().AddComponent<CTextImageElement>();
			// Applying the config copies the entry's size, text and 3D flag to the element.
			texts.ApplyConfigToTextElement(sign, "loading");
			Assert.Equal(30u, sign.GetFontSize());
			Assert.Equal("LOADING", sign.GetText());
			Assert.True(sign.ShouldDisplay3DText());

			// Japanese is selected to show the minimum size depends on the language.
			SCUtilities.SetSelectedLanguage("ja");
			Text title = new GameObject().AddComponent<Text>();
			title.fontSize = 30;
			title.text = "kept";
			texts.ApplyTextToTextComponent(title, "ui_title");
			// ui_title has an empty text, so the component's existing text is left alone.
			Assert.Equal("kept", title.text);
			// At font size 30, Japanese gets a minimum of 24, while English below gets 15.
			Assert.Equal(24, title.resizeTextMinSize);
			SCUtilities.SetSelectedLanguage("en");
			texts.ApplyTextToTextComponent(title, "ui_title");
			Assert.Equal(15, title.resizeTextMinSize);
		}

		// Scenes are made from a class name of a registered namespace and become the current screen.
		[Fact]
		public void SceneMadeByClassNameBecomesTheCurrentScreen()
		{
			PlayerLoop.Reset();
			CSceneManager scenes = CSceneManager.Instance();
			// Class names are looked up in registered namespaces, so StarChef must be registered
			// first.
			scenes.RegisterNameSpace("StarChef");
			Assert.Equal(typeof(SCUserInterfaceScene), scenes.GetTypeForClassName("SCUserInterfaceScene"));
			// CUITextField is not a class name; it resolves to CTextImageElement.
			Assert.Equal(typeof(CTextImageElement), scenes.GetTypeForClassName("CUITextField"));

			CRenderScene scene = scenes.CreateScene("CRenderScene");
			// Names the scene so SceneNamed can find it once it is no longer current.
			scene.GetComponent<CRenderElement>().SetName("FirstScene");
			scenes.NavigateToScreen(scene);
			CRenderScene modal = scenes.CreateScene("CRenderScene");
			modal.SetIsModalScene(true);
			// Navigating to a modal scene keeps the scene below as its parent instead of replacing
			// it.
			scenes.NavigateToScreen(modal);

			Assert.Same(modal, scenes.CurrentScene());
			Assert.Same(scene, modal.GetParentScene());
			Assert.Same(scene, scenes.SceneNamed("FirstScene"));
		}

		// An animation waits its delay, then runs its duration, calling its start and end callbacks once each, through the
		// animation manager.
		[Fact]
		public void AnimationWaitsItsDelayRunsItsDurationAndEndsOnce()
		{
			PlayerLoop.Reset();
			CAnimationManager animations = CAnimationManager.Instance();
			// Drops any manager state left by earlier tests before the animation is added.
			animations.DeleteInstance();
			// Turned on so this plain animation is not held back; the next test shows it waiting
			// while this is off.
			CAnimationManager.PlayAllAnims = true;
			CRenderElement element = new GameObject().AddComponent<CRenderElement>();
			element.SetAlpha(1f);
			// Fades to alpha 0 over 0.25 s after a 0.125 s delay: it starts at 0.125 s and ends at
			// 0.375 s.
			CFadeAnimation fade = new CFadeAnimation().Init(0.25f, 0f);
			fade.SetDelay(0.125f);
			int started = 0, ended = 0;
			fade.SetAnimationWillStartSelector(delegate(CAnimation a) { started++; });
			fade.SetAnimationDidEndSelector(delegate(CAnimation a) { ended++; });
			element.AddAnimation(fade);

			// After one 0.0625 s step the delay has not run out.
			animations.PerformAnimations(0.0625f, false);
			Assert.Equal(0, started);
			animations.PerformAnimations(0.0625f, false);
			animations.PerformAnimations(0.0625f, false);
			animations.PerformAnimations(0.0625f, false);
			// Four steps make 0.25 s, so the animation has started once.
			Assert.Equal(1, started);
			// 0.25 - 0.125 = 0.125 s into a 0.25 s fade from 1 to 0 gives alpha 0.5.
			Assert.Equal(0.5f, element.GetAlpha(), 3);
			animations.PerformAnimations(0.0625f, false);
			// At 0.3125 s the fade is still running.
			Assert.Equal(0, ended);
			animations.PerformAnimations(0.0625f, false);
			animations.PerformAnimations(0.0625f, false);

			// Seven steps make 0.4375 s, past the 0.375 s end: alpha is 0, the end callback has
			// run once, and the animation has been removed from the element.
			Assert.Equal(0f, element.GetAlpha(), 3);
			Assert.Equal(1, started);
			Assert.Equal(1, ended);
			Assert.Empty(element.Animations());
		}

		[Fact]
		public void AnimationsWaitForTheirTickAndForTheMap()
		{
			PlayerLoop.Reset();
			CAnimationManager animations = CAnimationManager.Instance();
			// Starts from a fresh manager, with nothing from earlier tests queued.
			animations.DeleteInstance();
			CRenderElement element = new GameObject().AddComponent<CRenderElement>();
			CMoveAnimation move = new CMoveAnimation().Init(1f, CGeometry.CPointMake(100f, 0f));
			element.AddAnimation(move);
			CMoveAnimation always = new CMoveAnimation().Init(1f, CGeometry.CPointMake(100f, 0f));
			// This one plays even when PlayAllAnims is off.
			always.AlwaysPlay = true;
			CRenderElement other = new GameObject().AddComponent<CRenderElement>();
			other.AddAnimation(always);

			// 0.03 s is not enough to start the animation.
			animations.PerformAnimations(0.03f, false);
			Assert.False(move.IsAnimationStarted());
			CAnimationManager.PlayAllAnims = false;
			// With PlayAllAnims off, move still waits while always has run 0.05 s of its 1 s: 0.05
			// × 100 = 5.
			animations.PerformAnimations(0.02f, false);
			Assert.False(move.IsAnimationStarted());
			Assert.Equal(5f, other.GetFrame().origin.x, 3);
			CAnimationManager.PlayAllAnims = true;
			// Time passed while paused is not applied: the 0.5 s step leaves move unstarted.
			animations.SetPaused(true);
			animations.PerformAnimations(0.5f, false);
			animations.SetPaused(false);
			// Passing true makes this 0.01 s step act at once: move goes 0.01 × 100 = 1, showing
			// the earlier 0.05 s and the paused 0.5 s were never applied to it.
			animations.PerformAnimations(0.01f, true);
			Assert.Equal(1f, element.GetFrame().origin.x, 3);
		}

		// CTimeManager ticks once 0.04 s has gathered; a delayed selector fires on the tick that reaches its delay.
		[Fact]
		public void DelayedSelectorFiresOnTheTickThatReachesItsDelay()
		{
			CTimeManager timer = CTimeManager.Instance();
			// A fresh timer, so gathered time and queued selectors from earlier tests do not
			// count.
			timer.DeleteInstance();
			object target = new object();
			int fired = 0;
			double ticked = 0;
			timer.PerformSelectorOnObjectAfterDelay(delegate() { fired++; }, target, 0.1f);
			timer.SetUpdateDelegate(delegate(double delta) { ticked += delta; });

			// 0.03 s stays below the 0.04 s tick, so the update delegate is not called.
			timer.Update(0.03f, false);
			Assert.Equal(0, ticked);
			timer.Update(0.03f, false);
			// The second 0.03 s makes 0.06 s, and the tick passes all of it at once.
			Assert.Equal(0.06, ticked, 4);
			// 0.06 s is still short of the 0.1 s delay.
			Assert.Equal(0, fired);
			timer.Update(0.05f, false);
			// 0.06 + 0.05 = 0.11 s reaches the delay, so the selector fires.
			Assert.Equal(1, fired);
			timer.Update(0.5f, false);
			// A delayed selector fires once; further time does not repeat it.
			Assert.Equal(1, fired);
		}

		[Fact]
		public void CancelledOrPausedSelectorsDoNotFire()
		{
			CTimeManager timer = CTimeManager.Instance();
			timer.DeleteInstance();
			object target = new object(), param = new object();
			int fired = 0;
			timer.PerformSelectorOnObjectAfterDelay(delegate() { fired++; }, target, 0.1f);
			// This selector's target is a fresh object; param is only its parameter.
			timer.PerformSelectorOnObjectAfterDelayWithObject(delegate(object o) { fired += 10; }, new object(), 0f, param);
			timer.RemoveAllSelectorsForObject(target);
			// Removing by param still cancels the second selector, since nothing fires: removal
			// also matches the object passed as parameter.
			timer.RemoveAllSelectorsForObject(param);
			timer.Update(1f, false);
			Assert.Equal(0, fired);

			object received = null;
			timer.PerformSelectorOnObjectAfterDelayWithObject(delegate(object o) { received = o; }, target, 0.1f, param);
			timer.SetIsPaused(true);
			// A whole second while paused does not count toward the 0.1 s delay.
			timer.Update(1f, false);
			timer.SetIsPaused(false);
			// 0.01 s after unpausing is still short of the delay.
			timer.Update(0.01f, true);
			Assert.Null(received);
			timer.Update(0.1f, false);
			// The total reaches 0.11 s and the selector receives the object it was queued with.
			Assert.Same(param, received);
		}

		// A render element draws its colour times its alpha; a transparent one is switched off until it shows again.
		[Fact]
		public void RenderElementShowsItsColourAndAlpha()
		{
			PlayerLoop.Reset();
			// A device manager is created first, as the text config test also does.
			new GameObject().AddComponent<SCDeviceManager>();
			CRenderElement element = new GameObject().AddComponent<CRenderElement>();
			// The rect's four values are used as red, green, blue and alpha: 1, 0.5, 0, 0.8.
			element.SetColor(CGeometry.CRectMake(1f, 0.5f, 0f, 0.8f));
			element.SetAlpha(0.5f);
			// Two frames let the element push its colour to its sprite.
			PlayerLoop.Run(2);
			SpriteRenderer sprite = element.GetComponentInChildren<SpriteRenderer>();
			// The element's alpha multiplies the colour's: 0.8 × 0.5 = 0.4.
			Assert.Equal(0.4f, sprite.color.a, 3);
			// Green is not scaled by alpha.
			Assert.Equal(0.5f, sprite.color.g, 3);
			Assert.True(sprite.enabled);

			element.SetAlpha(0f);
			PlayerLoop.Run(2);
			// At alpha 0 the whole object is deactivated, not just drawn clear.
			Assert.False(element.gameObject.activeInHierarchy);
			element.SetAlpha(1f);
			PlayerLoop.Run(2);
			Assert.True(element.gameObject.activeInHierarchy);
			// Back at alpha 1 the sprite shows the colour's own 0.8.
			Assert.Equal(0.8f, sprite.color.a, 3);
		}

		// Touches go to the current scene's elements: a control element under the touch gets begin and end.
		[Fact]
		public void TouchOnAControlReachesItsHandlers()
		{
			PlayerLoop.Reset();
			CAnimationManager.Instance().DeleteInstance();
			// The scene gets a camera tagged MainCamera before any touch is sent.
			GameObject cameraObject = new GameObject("Main Camera");
			cameraObject.tag = "MainCamera";
			cameraObject.AddComponent<Camera>();
			CRenderScene scene = CSceneManager.Instance().CreateScene("CRenderScene");
			CSceneManager.Instance().NavigateToScreen(scene);
			CControlElement button = new GameObject().AddComponent<CControlElement>();
			button.renderElement.SetFrame(CGeometry.CRectMake(0f, 0f, 100f, 100f));
			// The button only gets touches once it is a child of the current scene's element.
			scene.GetComponent<CRenderElement>().AddChild(button.renderElement);
			List<string> calls = new List<string>();
			button.AddTarget(delegate(CControlElement c) { calls.Add("begin"); }, CTouchEventType.CTouchBegin);
			button.AddTarget(delegate(CControlElement c) { calls.Add("end"); }, CTouchEventType.CTouchEnd);
			// Three frames let the scene and button finish setting up before touches are sent.
			PlayerLoop.Run(3);
			CRect rect = button.renderElement.GetTouchRect();
			CTouch touch = new CTouch();
			// Touches the centre of the button's touch rect so the point lies inside it.
			touch.currentPoint = CGeometry.CPointMake(rect.origin.x + rect.size.width / 2f, rect.origin.y + rect.size.height / 2f);
			touch.tapCount = 1;
			List<CTouch> touches = new List<CTouch> { touch };

			CEventManager.Instance().touchesBegan(touches, CEventManager.Instance().GetTouchEvent());
			// The button is pressed between the begin and end of the touch.
			Assert.True(button.IsPressedState());
			CEventManager.Instance().touchesEnded(touches, CEventManager.Instance().GetTouchEvent());

			Assert.Equal(new List<string> { "begin", "end" }, calls);
			// The end of the touch releases the button and both handlers ran in order.
			Assert.False(button.IsPressedState());
			Assert.Equal(CTouchEventType.CTouchEnd, CEventManager.Instance().GetTouchEventType());
		}

		static void WriteTileMap(string path)
		{
			// Writes a small map in the binary form the tile map loader reads: a 4 × 3 map, one
			// tile layer and one object group, then tile sets whose first gids are 1, 17 and 33.
			using (MemoryStream memory = new MemoryStream())
			{
				using (BinaryWriter w = new BinaryWriter(memory))
				{
					w.Write(1); w.Write(4); w.Write(3); w.Write("isometric"); w.Write(64); w.Write(32);
					// Two layers follow.
					w.Write(2);
					w.Write("TileSpec"); w.Write("tilelayer"); w.Write(4); w.Write(3); w.Write(0); w.Write(0); w.Write(1.0); w.Write(true);
					// The tile layer's cells; the test reads gid 2 at tile (2,1) and 0 at (1,1).
					w.Write(2); w.Write(0); w.Write(1u); w.Write(6); w.Write(2u);
					w.Write("Objects"); w.Write("objectgroup"); w.Write(4); w.Write(3); w.Write(0); w.Write(0); w.Write(1.0); w.Write(false);
					w.Write(1); w.Write(5); w.Write(9u);
					// Three tile sets follow; only the first carries an offset and tile
					// properties.
					w.Write(3);
					w.Write(1); w.Write("maps/floor.png"); w.Write(256); w.Write(128); w.Write(0); w.Write("floor"); w.Write(0); w.Write(64); w.Write(32);
					w.Write(1); w.Write(3); w.Write(-5);
					w.Write(1); w.Write("1"); w.Write(1); w.Write("region"); w.Write("kitchen");
					// Sets two and three start at 1 + 16 × i, that is 17 and 33, 16 gids after the
					// one before.
					for (int i = 1; i < 3; i++) { w.Write(1 + 16 * i); w.Write("maps/wall.png"); w.Write(256); w.Write(128); w.Write(0); w.Write("wall"); w.Write(0); w.Write(64); w.Write(32); w.Write(0); w.Write(0); }
				}
				WriteFile(path, memory.ToArray());
			}
		}

		// The map file: header, tile layers (other layers are read past), tile sets with offset and tile properties; a gid
		// inside a tile set finds that set.
		[Fact]
		public void TileMapFileLoadsItsLayersAndTileSets()
		{
			string resources = ResourcesWithEnglish();
			// Placed under Resources where SC_MAP_NAME is looked up, with no cached or saved copy
			// in the way.
			WriteTileMap(Path.Combine(resources, "assets", "maps", "restaurant_map.bytes"));

			CTileMap map = CTileMapManager.Instance().LoadTileMapFromFile(SCDefaults.SC_MAP_NAME);

			Assert.Equal(4, map.GetMapWidth());
			Assert.Equal(3, map.GetMapHeight());
			// Only tile layers are kept; the object group is read past and cannot be found by
			// name.
			Assert.Null(map.GetMapLayerByName("Objects"));
			CTileMapLayer layer = map.GetMapLayerByName("TileSpec");
			Assert.Equal(2u, layer.GetGIDAtTileCoord(CGeometry.CPointMake(2f, 1f)));
			// A cell that was not written reads 0.
			Assert.Equal(0u, layer.GetGIDAtTileCoord(CGeometry.CPointMake(1f, 1f)));
			CTileSet tiles = map.GetTileSetForGID(1);
			Assert.Equal(16, tiles.GetTileCount());
			// Gids 1 and 2 both fall in the first set, which has 16 tiles.
			Assert.Same(tiles, map.GetTileSetForGID(2));
			// Gid 35 lies in the set that starts at 33.
			Assert.Equal(33, map.GetTileSetForGID(35).GetFirstGrid());
			// The offset and properties written for the first set come back here.
			Assert.Equal(-5f, tiles.GetTileOffset().y);
			Assert.Equal("kitchen", tiles.GetTileProperties(1)["region"]);
			Assert.Equal(16, map.GetTileObjectHeight());
		}

		// Files are looked up in the caches, then the documents, then Resources; what none has reads as empty.
		[Fact]
		public void FilesAreReadFromCachesThenDocumentsThenResources()
		{
			string resources = ResourcesWithEnglish();
			string name = "r01/lookup.json";
			string cached = CPathUtilities.GetFullPathForPathFromLibraryCachesDirectory(name);
			string saved = CPathUtilities.GetFullPathForPathFromDocumentDirectory(name);
			WriteFile(Path.Combine(resources, "r01", "lookup.json"), Encoding.UTF8.GetBytes("bundle"));
			// Clears copies left by earlier runs so the first lookup can only find the bundle's
			// file.
			if (File.Exists(cached)) File.Delete(cached);
			if (File.Exists(saved)) File.Delete(saved);

			Assert.Equal("bundle", CFileManager.GetFileContent(CPathUtilities.GetEffectivePathForPath(name)));
			WriteFile(saved, Encoding.UTF8.GetBytes("saved"));
			// A copy in documents takes the place of the bundle's.
			Assert.Equal("saved", CFileManager.GetFileContent(CPathUtilities.GetEffectivePathForPath(name)));
			WriteFile(cached, Encoding.UTF8.GetBytes("cached"));
			// A copy in caches takes the place of both.
			Assert.Equal("cached", CFileManager.GetFileContent(CPathUtilities.GetEffectivePathForPath(name)));
			Assert.True(CPathUtilities.IsResourceExistsAtPath(CPathUtilities.GetPathForBundleResource(name)));
			Assert.False(CPathUtilities.IsResourceExistsAtPath(CPathUtilities.GetPathForBundleResource("r01/none.json")));
			// A file found nowhere reads as an empty string, while as bytes it is null.
			Assert.Equal(string.Empty, CFileManager.GetFileContent(CPathUtilities.GetEffectivePathForPath("r01/none.json")));
			Assert.Null(CFileManager.GetFileContentAsByteArray(CPathUtilities.GetEffectivePathForPath("r01/none.json")));
			File.Delete(cached);
			File.Delete(saved);
		}

		static void DeleteSegTarFiles()
		{
			// Every SegTar file the tests below read or write, so each test starts from an empty
			// disk.
			foreach (string file in new[] { "batchedEvents.dat", "batchedIAPEvents.dat", "eventlist.dat", "settings.dat", "sessionuserdata.dat", "abtestdata.dat", STMLConstants.kSessionInfoDetails, STMLConstants.kGameActivityInfoDetails })
			{
				STEUtilities.DeleteFile(file);
			}
		}

		// SegTar events made while offline are batched, kept on disk when the game goes to the background
		// and read back at the next launch.
		[Fact]
		public void OfflineSegTarEventsAreKeptForTheNextLaunch()
		{
			// Offline, events are batched instead of sent.
			Application.internetReachability = NetworkReachability.NotReachable;
			PlayerLoop.Reset();
			DeleteSegTarFiles();
			// A blocked-event list on disk is read at start-up and names spam.
			STEUtilities.SaveDictionaryToFile(new Dictionary<string, object> { { "blocked", new List<object> { "spam" } } }, "eventlist.dat");
			STEAutoSingletonManager<SegTarEventsManager>.InitInstance(true);
			SegTarEventsManager segTar = STEAutoSingletonManager<SegTarEventsManager>.Instance;

			Assert.Equal(STEResult.Success, segTar.SendEvent(new STEvent { eventName = "level_up", numericValue = 5 }));
			// spam is refused because it is in the blocked list.
			Assert.Equal(STEResult.InvalidEvent, segTar.SendEvent(new STEvent { eventName = "spam" }));
			// An event with no name is refused.
			Assert.Equal(STEResult.InvalidParameters, segTar.SendEvent(new STEvent()));
			// User events need the SDK to be initialized, which does not happen offline.
			Assert.Equal(STEResult.SDKNotInitialized, segTar.SendUserEvent(new STEUserEvent { fbID = "f" }));
			// Going to the background writes the batch to disk.
			PlayerLoop.Pause(true);

			PlayerLoop.Reset();
			// A second start reads the kept batch back before adding coins.
			STEAutoSingletonManager<SegTarEventsManager>.InitInstance(true);
			STEAutoSingletonManager<SegTarEventsManager>.Instance.SendEvent(new STEvent { eventName = "coins" });
			Application.Quit();

			List<object> kept = STEUtilities.ReadObjectListFromFile("batchedEvents.dat");
			// Two events are kept: level_up from the first start and coins from the second; the
			// refused ones were never batched.
			Assert.Equal(2, kept.Count);
			Assert.Equal("level_up", (kept[0] as Dictionary<string, object>)["name"]);
			// The session count kept on disk is 1.
			Assert.Equal(1, Convert.ToInt32(STEUtilities.ReadDictionaryFromFile("sessionuserdata.dat")["session"]));
			DeleteSegTarFiles();
		}

		static JsonObject SegTarDevice(string inRoot)
		{
			// The events server's record for this device, found by the game_id the game saved in
			// player preferences.
			return new GameServer.SegTarMessages(Path.Combine(inRoot, "server", "segtar")).Device(PlayerPrefs.GetString("game_id"));
		}

		static List<JsonNode> SentOfType(JsonObject inDevice, int inType)
		{
			// Picks the data of each message the device sent with the given type number.
			return ((JsonArray)inDevice["sent"]).Where(m => (int)m["type"] == inType).Select(m => m["data"]).ToList();
		}

		// From the start SegTar reaches the events server the Player points it at: the server gives the device its
		// token, the player's details (level, currencies) reach it, and so does the session report when the game goes to
		// the background; the server's answer starts the session count again.
		[Fact]
		public void SegTarReachesItsServerFromTheStart()
		{
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					// Thirty frames let SegTar start, get its token and send the player's details.
					PlayerLoop.Run(30);
					SegTarEventsManager segTar = STEAutoSingletonManager<SegTarEventsManager>.Instance;
					Assert.True(segTar.IsInitialized());
					// The token the client holds is the one the server gave this device.
					Assert.Equal((int)SegTarDevice(folder)["token"], segTar.GetDeviceToken());
					// Exactly one message of type 107 arrived, with the level and coin count the
					// test reads.
					JsonNode details = SentOfType(SegTarDevice(folder), 107).Single()["details"];
					Assert.Equal(1, (int)details["l"]);
					Assert.Equal(SCUserDetailsManager.Instance.GetCoinsCount(), (int)details["Coin"]);

					PlayerLoop.Pause(true);
					// Ten frames in the background let the session report reach the server.
					PlayerLoop.Run(10);
					Assert.Equal(1, (int)SentOfType(SegTarDevice(folder), 140).Single()["session"]);
					// Once the server has answered, the local session count goes back to 0.
					Assert.Equal(0, Convert.ToInt32(STEUtilities.ReadDictionaryFromFile("sessionuserdata.dat")["session"]));
				}
			}, NewFolder());
		}

		// A session report that finds the server stopped is kept, and the next session's report, to the server back,
		// counts both sessions.
		[Fact]
		public void SessionReportThatFailedIsSentAgain()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (IDisposable server = Boot(folder))
				{
					PlayerLoop.Run(30);
					// Stops the server before the game goes to the background, so the report
					// cannot be delivered.
					server.Dispose();
					PlayerLoop.Pause(true);
					PlayerLoop.Run(10);
					// No report of type 140 reached the server.
					Assert.Empty(SentOfType(SegTarDevice(folder), 140));
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					PlayerLoop.Run(30);
					PlayerLoop.Pause(true);
					PlayerLoop.Run(10);
					// A single report counts 2 sessions: the failed one was kept and merged into
					// the next, not sent as a second message.
					Assert.Equal(2, (int)SentOfType(SegTarDevice(folder), 140).Single()["session"]);
				}
			}, root);
		}

		static Dictionary<string, object> SavedActivity()
		{
			// Reads the activity file the learning manager writes in persistentDataPath.
			using (FileStream stream = File.OpenRead(Application.persistentDataPath + "/" + STMLConstants.kGameActivityInfoDetails))
			{
				return (Dictionary<string, object>)new BinaryFormatter().Deserialize(stream);
			}
		}

		// The learning data (activity counts, session hours) is saved with BinaryFormatter and loaded back.
		[Fact]
		public void LearningDataIsSavedAndLoadedBack()
		{
			Application.internetReachability = NetworkReachability.NotReachable;
			PlayerLoop.Reset();
			DeleteSegTarFiles();
			// Cleared so each run starts without this key.
			PlayerPrefs.DeleteKey("lastprocessedDate");
			List<SessionDayData> days = new List<SessionDayData>();
			// Fifteen past days, oldest first, each with 600 at hour 20; hour 8 gets 2000 on
			// Sundays and 60 on other days.
			for (int i = 15; i >= 1; i--)
			{
				SessionDayData day = new SessionDayData();
				day.mDate = DateTime.UtcNow.Date.AddDays(-i);
				day.mHrSlotSessionLengths[20] = 600;
				day.mHrSlotSessionLengths[8] = (day.mDate.DayOfWeek == DayOfWeek.Sunday) ? 2000 : 60;
				days.Add(day);
			}
			using (FileStream stream = File.Create(Application.persistentDataPath + "/" + STMLConstants.kSessionInfoDetails))
			{
				new BinaryFormatter().Serialize(stream, days);
			}
			// A start reads the session days this test wrote.
			STEAutoSingletonManager<GameLearningDataManager>.InitInstance(true);
			GameLearningDataManager learning = STEAutoSingletonManager<GameLearningDataManager>.Instance;
			learning.TrackGameActivity(eGameActivityType.eCoreLoop);
			learning.TrackCurrencyActivity(2, eGameCurrencyActivityType.eCurrencySource);
			// Going to the background saves the activity counts.
			PlayerLoop.Pause(true);
			Assert.Equal(1, Convert.ToInt32(SavedActivity()["eCoreLoop"]));

			PlayerLoop.Reset();
			// A second start loads the saved counts and adds one more core loop.
			STEAutoSingletonManager<GameLearningDataManager>.InitInstance(true);
			learning = STEAutoSingletonManager<GameLearningDataManager>.Instance;
			learning.TrackGameActivity(eGameActivityType.eCoreLoop);
			Dictionary<string, object> details = learning.GetMLdetails();
			PlayerLoop.Pause(true);

			Dictionary<string, object> saved = SavedActivity();
			// 1 saved + 1 tracked now = 2, and the currency source counted in the first start was
			// also kept.
			Assert.Equal(2, Convert.ToInt32(saved["eCoreLoop"]));
			Assert.Equal(1u, ((saved["currencyactivity"] as Dictionary<string, object>)["2"] as CurrencyActivityData).mSourceCount);
			// Hour 20 holds 15 × 600 = 9000 and hour 8 at most 3 × 2000 + 12 × 60 = 6720; each
			// Sunday holds 2600 against 660 on any other day.
			Assert.Equal(20, details["m_a_h"]);
			Assert.Equal(8, details["l_a_h"]);
			Assert.Equal((int)DayOfWeek.Sunday, details["m_a_d"]);
			DeleteSegTarFiles();
		}
	}
}
