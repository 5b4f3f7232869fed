// The first scenes, as their scene files would hold them: the objects, tags and fields that the
// scripts read.
using System.Linq;
using UnityEngine;
using Vuforia;

public static class Scenes
{
	// The words that the scenes read from PlayerPrefs.
	public static readonly string[] Words = { "websiteaddress", "dismiss", "error", "interneterror", "pagesaved", "samplepage", "savingmarker", "activity", "attention", "wait", "email" };
	/// <summary>
	/// Each name becomes, in MainMenu, an atlas sprite named with "_English" appended and a button
	/// object of that name, both in this order.
	/// </summary>
	public static readonly string[] Buttons = { "Buy", "Try", "AR" };

	/// <summary>
	/// This only registers builders. Each one runs when Player.Load gets its name, and registering
	/// a name again replaces its builder.
	/// </summary>
	public static void Register()
	{
		Player.Scene("Loader", Loader);
		Player.Scene("ARCameraScene", ARCamera);
		Player.Scene("MainMenu_Android", MainMenu);
	}

	public static void Loader()
	{
		var manager = new GameObject("LanguageManager").AddComponent<LanguageManager>();
		manager.MyList.AddRange(Words.Select(w => new LanguageManager.ClassList { word = w }));
	}

	public static void ARCamera()
	{
		var camera = new GameObject("ARCamera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<DontDestroyCam>();
		camera.AddComponent<ComponentFactoryStarterBehaviour>();
		camera.AddComponent<VuforiaTarget>();
		new GameObject("ImageTarget").AddComponent<ImageTargetBehaviour>();
		Fade("LoaderBox", "LoaderBox");
		Fade("LoaderWheel", "LoaderWheel");
		// Fields set after AddComponent still reach Awake, because Player.Build runs the builder
		// and holds every Awake until the builder returns.
		new GameObject("SceneLoader").AddComponent<sceneLoader>().nextScene = "MainMenu_Android";
	}

	public static void MainMenu()
	{
		Fade("Fader", "fader");
		foreach (string tag in new[] { "LoaderBoxSave", "LoaderWheelSave", "ErrorContainer", "MarkersSaved" })
			Fade(tag, tag);
		var atlas = new GameObject("MainAtlas").AddComponent<UIAtlas>();
		// GetSprite("Buy_English") finds a sprite here, while the same name with any other suffix
		// gives null.
		atlas.spriteList.AddRange(Buttons.Select(b => new UISpriteData { name = b + "_English" }));
		var menu = new GameObject("MainMenu").AddComponent<global::MainMenu>();
		menu.mainAtlas = atlas;
		menu.buttonGraphics = Buttons.Select(b => new GameObject(b).AddComponent<UISprite>()).ToArray();
	}

	// A panel whose alpha tween, from 0 to 1, waits to be played.
	public static TweenAlpha Fade(string name, string tag)
	{
		var panel = new GameObject(name) { tag = tag };
		panel.AddComponent<UISprite>().alpha = 0;
		var fade = panel.AddComponent<TweenAlpha>();
		fade.from = 0;
		fade.to = 1;
		fade.duration = 0.5f;
		// The tween stays off so that Update leaves the alpha at 0 until it is played. Once it
		// plays, each 1/60 s frame adds (1/60) / 0.5 = 1/30, so the panel is opaque after 30
		// frames.
		fade.enabled = false;
		return fade;
	}
}
