/*
 * Drives the menu scenes and their helpers through the player: buying with and without a reachable
 * proxy, saving the marker, fading between scenes, the splash and loading screens, objects that
 * persist across loads, the scroll list and distance-based item effects. Each test builds or loads
 * a scene, calls a handler or moves objects, steps frames, then asserts on alphas, level names,
 * preferences, files or transforms.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests : PlayerTest
	{
		[Fact]
		public void Buy_offline_fades_in_the_error_panel()
		{
			Player.Build(Scenes.MainMenu);
			Player.Step();
			Find<MainMenu>("MainMenu").OnBuy();
			UISprite error = Find<UISprite>("ErrorContainer");
			// The base constructor points the HTTP proxy at a closed port, so the online check
			// fails. StepUntil gives up after 1000 frames, and the next assert catches that case.
			StepUntil(() => error.alpha == 1);
			Assert.Equal(1, error.alpha);
			Assert.Null(Application.openedURL);
		}

		[Fact]
		public void Buy_online_opens_the_site()
		{
			// Port 0 lets the system choose a free port. The task accepts one connection, reads up
			// to 4096 bytes of the request and answers with an empty 200.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Task.Run(async () =>
			{
				using (TcpClient client = await listener.AcceptTcpClientAsync())
				{
					NetworkStream stream = client.GetStream();
					await stream.ReadAsync(new byte[4096]);
					await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
				}
			});
			// This replaces the closed-port proxy from the base constructor, so the menu's request
			// reaches the listener above.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			PlayerPrefs.SetString("websiteaddress", "http://stored.example");
			Player.Build(Scenes.MainMenu);
			Player.Step();
			Find<MainMenu>("MainMenu").OnBuy();
			StepUntil(() => Application.openedURL != null);
			listener.Stop();
			Assert.Equal("http://stored.example", Application.openedURL);
			Assert.Equal(0, Find<UISprite>("ErrorContainer").alpha);
		}

		[Fact]
		public void Try_saves_the_marker_to_external_storage_and_the_gallery()
		{
			// A device whose two storage roots differ: /sdcard is no link to /mnt/sdcard.
			if (new DirectoryInfo("/sdcard").LinkTarget != null)
				File.Delete("/sdcard");
			// Removing the folder makes the byte comparison below check a file written by this
			// run, not one left from an earlier run.
			if (Directory.Exists("/sdcard/fennelor"))
				Directory.Delete("/sdcard/fennelor", true);
			Player.Build(Scenes.MainMenu);
			Player.Step();
			Find<MainMenu>("MainMenu").OnTry();
			// Two frames in, the save box is fading in. Sixty frames later it is gone and the
			// saved notice is fully shown.
			Player.Step(2);
			UISprite loader = Find<UISprite>("LoaderBoxSave");
			Assert.True(loader.alpha > 0);
			Player.Step(60);
			Assert.Equal(0, loader.alpha);
			Assert.Equal(1, Find<UISprite>("MarkersSaved").alpha);
			Assert.Equal(File.ReadAllBytes(Path.Combine(Application.dataPath, "StreamingAssets", "marker.png")), File.ReadAllBytes("/sdcard/fennelor/marker.png"));
			string[] gallery = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Gallery"));
			// The name is "marker_", then three dash-separated two-digit fields, then three
			// dot-separated fields, the last of which has one or two digits.
			Assert.Matches(@"^marker_\d\d-\d\d-\d\d_\d\d\.\d\d\.\d\d?\.png$", Path.GetFileName(Assert.Single(gallery)));
		}

		[Fact]
		public void Fading_out_loads_the_scene_and_home_adds_Android()
		{
			Scenes.Register();
			Player.Scene("Shark", () =>
			{
				Scenes.Fade("Fader", "fader");
				new GameObject("General").AddComponent<GeneralController>();
			});
			Player.Load("MainMenu_Android");
			TweenAlpha fader = Find<TweenAlpha>("Fader");
			fader.enabled = true;
			Player.Step(40);
			Find<MainMenu>("MainMenu").OnAR("Shark");
			Player.Step(15);
			// Fifteen frames after OnAR the fader is mid-fade and the menu is still loaded. The
			// new scene arrives only within the next 20 frames.
			Assert.InRange(fader.GetComponent<UISprite>().alpha, 0.1f, 0.9f);
			Assert.Equal("MainMenu_Android", Application.loadedLevelName);
			Player.Step(20);
			Assert.Equal("Shark", Application.loadedLevelName);
			// OnHome receives "MainMenu", yet "MainMenu_Android" is expected, so the suffix is
			// added on the way.
			Find<GeneralController>("General").OnHome("MainMenu");
			Player.Step(2);
			Assert.Equal("MainMenu_Android", Application.loadedLevelName);
		}

		[Fact]
		public void The_splash_fills_the_circle_then_fades_and_loads_the_next_scene()
		{
			logoController logo = null;
			Player.Build(() =>
			{
				logo = new GameObject("Logo").AddComponent<logoController>();
				logo.circle = new GameObject("Circle").AddComponent<UISprite>();
				logo.circle.fillAmount = 0;
				logo.speed = 5;
				logo.D = Scenes.Fade("D", "Untagged");
				logo.m = Scenes.Fade("m", "Untagged");
				logo.telriNo = Scenes.Fade("telriNo", "Untagged");
				logo.telriNoScale = new GameObject("telriNoScale").AddComponent<TweenScale>();
				logo.telriNoScale.enabled = false;
				logo.fader = Scenes.Fade("Fader", "fader");
				// The fader is set to call OnLoad on the logo when it finishes, and the test
				// expects that call to lead to nextScene.
				logo.fader.eventReceiver = logo.gameObject;
				logo.fader.callWhenFinished = "OnLoad";
				logo.nextScene = "Loader";
			});
			Player.Step(60);
			// The fill is expected to equal Time.time * speed / 10. With speed 5, one second gives
			// 0.5, so the circle is full at two seconds.
			Assert.Equal(Time.time * 5 / 10, logo.circle.fillAmount);
			Assert.False(logo.fader.enabled);
			Player.Step(62);
			// By frame 122 the fill is done, and the fader, D and the scale tween have all been
			// switched on.
			Assert.True(logo.fader.enabled && logo.D.enabled && logo.telriNoScale.enabled);
			Player.Step(40);
			Assert.Equal(1, logo.D.GetComponent<UISprite>().alpha);
			Assert.Equal("Loader", Application.loadedLevelName);
		}

		[Fact]
		public void The_loading_screen_fades_in_loads_and_the_next_scene_fades_it_out()
		{
			Player.Build(() =>
			{
				var loader = new GameObject("Loader");
				loader.AddComponent<dontDestroyLoader>();
				Scenes.Fade("LoaderBox", "LoaderBox").transform.parent = loader.transform;
				Scenes.Fade("LoaderWheel", "LoaderWheel").transform.parent = loader.transform;
				new GameObject("SceneLoader").AddComponent<sceneLoader>().nextScene = "Next";
			});
			UISprite box = Find<UISprite>("LoaderBox"), wheel = Find<UISprite>("LoaderWheel");
			Player.Step(40);
			Assert.Equal("Next", Application.loadedLevelName);
			Assert.Equal(1, box.alpha);
			Assert.Equal(1, wheel.alpha);
			// The box and wheel hang under the dontDestroyLoader object, so they outlive the load
			// of "Next". The scene built here holds hideActivity, which is expected to fade them
			// out.
			Player.Build(() => new GameObject("Hide").AddComponent<hideActivity>());
			Player.Step(40);
			Assert.Equal(0, box.alpha);
			Assert.Equal(0, wheel.alpha);
		}

		[Fact]
		public void The_camera_and_the_first_loader_survive_a_load()
		{
			Player.Scene("Second", () =>
			{
				new GameObject("Loader2").AddComponent<dontDestroyLoader>();
				new GameObject("ARCamera2").AddComponent<DontDestroyCam>();
			});
			Player.Build(() =>
			{
				new GameObject("ARCamera").AddComponent<DontDestroyCam>();
				new GameObject("Loader").AddComponent<dontDestroyLoader>();
				new GameObject("Other");
			});
			// The loaded scene brings its own loader and camera. Only the first copies remain, and
			// Other, which has neither component, is destroyed.
			Application.LoadLevel("Second");
			Player.Step(2);
			Assert.NotNull(GameObject.Find("ARCamera"));
			Assert.NotNull(GameObject.Find("Loader"));
			Assert.Null(GameObject.Find("Loader2"));
			Assert.Null(GameObject.Find("ARCamera2"));
			Assert.Null(GameObject.Find("Other"));
		}

		[Fact]
		public void Syvora_holds_the_loaded_scene_name()
		{
			Player.Scene("Shark_Android", () => new GameObject("Selection").AddComponent<syvoraSelection>());
			Application.LoadLevel("Shark_Android");
			Player.Step(2);
			Assert.Equal("Shark_Android", PlayerPrefs.GetString("Syvora"));
		}

		[Fact]
		public void The_scroll_moves_and_recentres_on_the_nearest_item()
		{
			scrollController scroll = null;
			Player.Build(() =>
			{
				var view = new GameObject("View").AddComponent<UIScrollView>();
				var grid = new GameObject("Grid");
				grid.transform.parent = view.transform;
				grid.AddComponent<UICenterOnChild>();
				// The items sit at x 0, 1 and 2 under the grid that UICenterOnChild recentres.
				for (int i = 0; i < 3; i++)
					new GameObject("Item" + i).transform.parent = grid.transform;
				for (int i = 0; i < 3; i++)
					grid.transform.GetChild(i).localPosition = new Vector3(i, 0, 0);
				scroll = new GameObject("Scroll").AddComponent<scrollController>();
				scroll.menu = view;
				scroll.rightMovement = new Vector3(-0.6f, 0, 0);
			});
			scroll.OnRight();
			// Moving by -0.6 puts the items at -0.6, 0.4 and 1.4. Item 1 is nearest the centre, so
			// the view snaps to -1. After OnLeft, zero means item 0 is centred again.
			AssertNear(new Vector3(-1, 0, 0), scroll.menu.transform.localPosition);
			scroll.OnLeft();
			AssertNear(Vector3.zero, scroll.menu.transform.localPosition);
		}

		[Fact]
		public void Items_scale_fade_ping_and_enable_by_their_distance_to_the_camera()
		{
			GameObject item = null;
			Player.Build(() =>
			{
				new GameObject("Camera");
				item = new GameObject("Item");
				item.AddComponent<UISprite>();
				item.AddComponent<UIButtonColor>().state = UIButtonColor.State.Pressed;
				item.AddComponent<Collider>();
				item.AddComponent<magicScaler>();
				item.transform.position = new Vector3(1, 0, 0);
			});
			Player.Step();
			// The camera object stays at the origin, so the distance is 1. At that distance the
			// expected scale is 0.6 and alpha is 1 - 1/1.8 (about 0.444, checked to 5 places), and
			// the pressed button resets to Normal.
			AssertNear(Vector3.one * 0.6f, item.transform.localScale);
			Assert.Equal(1 - 1 / 1.8f, item.GetComponent<UISprite>().alpha, 5);
			Assert.Equal(UIButtonColor.State.Normal, item.GetComponent<UIButtonColor>().state);
			item.transform.position = new Vector3(0.15f, 0, 0);
			Player.Step();
			// At 0.15 the collider is off. At 0.05 it is on again, the ping plays once and the
			// scale is 0.9, larger than at distance 1.
			Assert.False(item.GetComponent<Collider>().enabled);
			item.transform.position = new Vector3(0.05f, 0, 0);
			Player.Step();
			Assert.True(item.GetComponent<Collider>().enabled);
			Assert.Equal(1, item.GetComponent<AudioSource>().plays);
			AssertNear(Vector3.one * 0.9f, item.transform.localScale);
		}
	}
}
