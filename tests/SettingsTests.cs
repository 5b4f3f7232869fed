/*
 * Checks the settings and general controllers of the AR scenes: reset, going home, taking and
 * loading a snapshot, email, saving to the gallery, hiding the progress dialog, blur and AR camera
 * set-up. SettingsScene builds the shared scene: faders, the loader box and wheel, a UI camera
 * tagged NGUICamera, a disabled share-window tween, a snapshot loader aimed at that window, and
 * both controllers. Screenshot is the path shared by the snapshot, email and disk tests.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Vuforia;
using Xunit;

namespace Tests
{
	public class SettingsTests : PlayerTest
	{
		static string Screenshot
		{
			get { return Application.persistentDataPath + "/Screenshot.png"; }
		}

		// A scene with the settings buttons, as the AR scenes hold them.
		static void SettingsScene()
		{
			Scenes.Fade("Fader", "fader");
			Scenes.Fade("LoaderBox", "LoaderBox");
			Scenes.Fade("LoaderWheel", "LoaderWheel");
			new GameObject("UICamera") { tag = "NGUICamera" }.AddComponent<Camera>();
			var window = new GameObject("ShareWindow").AddComponent<TweenPosition>();
			window.to = new Vector3(0, 100, 0);
			window.enabled = false;
			var snapshot = new GameObject("Snapshot") { tag = "snapshot" };
			snapshot.AddComponent<UITexture>();
			snapshot.AddComponent<snapShotLoader>().backShareTween = window.gameObject;
			new GameObject("Settings").AddComponent<settingsController>();
			new GameObject("General").AddComponent<GeneralController>();
		}

		[Fact]
		public void Reset_reloads_the_current_scene()
		{
			// This counts scene builds: the first load, the settings reset and the general reset
			// each rebuild the scene, giving 3.
			int builds = 0;
			Player.Scene("Dive_Android", () =>
			{
				builds++;
				SettingsScene();
			});
			Player.Load("Dive_Android");
			Player.Step();
			Find<settingsController>("Settings").OnReset();
			Player.Step();
			Find<GeneralController>("General").OnReset();
			Player.Step();
			Assert.Equal(3, builds);
			Assert.Equal("Dive_Android", Application.loadedLevelName);
		}

		[Theory]
		[InlineData(false, 1)]
		[InlineData(true, 0)]
		public void Home_fades_then_loads_the_main_menu(bool reverse, float alpha)
		{
			Player.Build(SettingsScene);
			var settings = Find<settingsController>("Settings");
			settings.isFadeReverse = reverse;
			UISprite fader = Find<UISprite>("Fader");
			// Starting at 0.5 shows which way the fade runs: the normal direction ends at 1, the
			// reversed one at 0.
			fader.alpha = 0.5f;
			Player.Step();
			settings.OnHome();
			Player.Step(40);
			Assert.Equal(alpha, fader.alpha);
			Assert.Equal("MainMenu_Android", Application.loadedLevelName);
		}

		[Fact]
		public void The_snapshot_is_captured_without_the_interface_and_shown()
		{
			Player.Build(SettingsScene);
			Player.Step();
			var camera = Find<Camera>("UICamera");
			Find<settingsController>("Settings").OnSnapShotSender();
			// The UI camera is off right after the call, so the capture leaves out the interface.
			// It is back on within 60 steps.
			Assert.False(camera.enabled);
			Player.Step(60);
			Assert.True(camera.enabled);
			Player.Step(60);
			byte[] png = File.ReadAllBytes(Screenshot);
			// In a PNG, the width sits at byte 16 and the height at byte 20, both big-endian,
			// after the 8-byte signature and the IHDR chunk's length and type.
			Assert.Equal(Screen.width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
			Assert.Equal(Screen.height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
			Assert.Equal(Screen.width, Find<UITexture>("Snapshot").mainTexture.width);
			// The share window has tweened to its target, and the loader box has faded out.
			AssertNear(new Vector3(0, 100, 0), GameObject.Find("ShareWindow").transform.localPosition);
			Assert.Equal(0, Find<UISprite>("LoaderBox").alpha);
		}

		[Fact]
		public void The_snapshot_loader_retries_until_the_file_loads()
		{
			Player.Build(SettingsScene);
			Player.Step();
			// With no file yet, the loader keeps trying, so a file copied in later is expected to
			// load.
			GameObject.Find("Snapshot").SendMessage("OnScreenShot");
			Player.Step(120);
			Assert.Null(Find<UITexture>("Snapshot").mainTexture);
			File.Copy(Path.Combine(Application.dataPath, "StreamingAssets", "marker.png"), Screenshot);
			Player.Step(60);
			Assert.NotNull(Find<UITexture>("Snapshot").mainTexture);
		}

		[Fact]
		public void Email_attaches_the_screenshot()
		{
			PlayerPrefs.SetString("email", "Look at this");
			Player.Build(SettingsScene);
			Player.Step();
			Find<settingsController>("Settings").OnEmail();
			Player.Step(10);
			// The expected arguments include the "email" preference text and the screenshot path.
			Assert.Equal(new[] { "", "iOceanAR", "Look at this", Screenshot }, EtceteraAndroid.lastEmail);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Disk_saves_the_screenshot_to_the_gallery_or_alerts(bool shot)
		{
			// Known texts make the contents of the progress dialog and the alert recognisable.
			foreach (string word in new[] { "activity", "wait", "attention", "error", "dismiss" })
				PlayerPrefs.SetString(word, word + " text");
			if (shot)
				File.WriteAllBytes(Screenshot, new byte[] { 1, 2, 3 });
			Player.Build(SettingsScene);
			Player.Step();
			Find<settingsController>("Settings").OnDisk();
			Player.Step(70);
			// Seventy steps in, the dialog and loader box are showing. A hundred steps later both
			// are gone, and the outcome is either a gallery file or the alert.
			Assert.Equal(new[] { "activity text", "wait text" }, EtceteraAndroid.progressDialog);
			Assert.True(Find<UISprite>("LoaderBox").alpha > 0);
			Player.Step(100);
			Assert.Equal(0, Find<UISprite>("LoaderBox").alpha);
			Assert.Null(EtceteraAndroid.progressDialog);
			string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
			if (shot)
				Assert.Matches(@"^iOceanAR_\d\d-\d\d-\d\d_\d\d\.\d\d\.\d\d?\.png$", Path.GetFileName(Assert.Single(Directory.GetFiles(gallery))));
			else
				Assert.Equal(new[] { "attention text", "error text", "dismiss text" }, EtceteraAndroid.lastAlert);
		}

		[Theory]
		[InlineData(typeof(GeneralController))]
		[InlineData(typeof(lifeSizeController))]
		[InlineData(typeof(lifeSizeController_Magazine))]
		public void Start_hides_the_progress_dialog(Type type)
		{
			// The dialog is shown before building, so that Start of either controller has a dialog
			// to hide.
			EtceteraAndroid.showProgressDialog("Saving", "Please wait...");
			if (type == typeof(GeneralController))
				Player.Build(SettingsScene);
			else
				MotionTests.LifeSize(type);
			Player.Step();
			Assert.Null(EtceteraAndroid.progressDialog);
		}

		[Fact]
		public void Blur_switches_the_four_effects_together()
		{
			FxPro effect = null;
			blurController blur = null;
			Player.Build(() =>
			{
				effect = new GameObject("Camera").AddComponent<FxPro>();
				blur = effect.gameObject.AddComponent<blurController>();
				blur.blur = effect;
			});
			blur.OnBlur();
			// Applied holds one flag per effect: all four are on after OnBlur and all four are off
			// after OnDeBlur.
			Assert.Equal(new[] { true, true, true, true }, effect.applied);
			blur.OnDeBlur();
			Assert.Equal(new bool[4], effect.applied);
		}

		[Fact]
		public void The_AR_camera_sets_the_factory_and_binds_the_scene_targets()
		{
			Player.Scene("ARCameraScene", () =>
			{
				Scenes.ARCamera();
				new GameObject("Cylinder").AddComponent<CylinderTargetBehaviour>();
			});
			Player.Load("ARCameraScene");
			// The factory is expected to be set as soon as the scene loads, before any step. After
			// one step the state manager holds the cylinder plus one image target, which only
			// Scenes.ARCamera can add here.
			Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
			Player.Step();
			TrackableBehaviour[] targets = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours().ToArray();
			Assert.Equal(2, targets.Length);
			Assert.Contains(targets, t => t is ImageTargetBehaviour);
			Assert.Contains(targets, t => t is CylinderTargetBehaviour);
		}
	}
}
