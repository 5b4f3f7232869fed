// The start: does Unity's part for the first scenes, presses Buy and Try as a user would, and prints
// what came of it.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

// Resets the engine, loads the first scene, then calls the main menu's Buy and Try and prints what
// each left behind: stored prefs, the opened address or the error panel's alpha, and the gallery's
// files.
Player.Reset();
Scenes.Register();
Player.Load("Loader");
// Three frames let the scene's scripts run Awake, Start and Update, and let any level they queue
// load at a frame's end.
Player.Step(3);
foreach (string word in Scenes.Words)
	Console.WriteLine("Stored " + word + ": " + PlayerPrefs.GetString(word));
Console.WriteLine("Scene loaded: " + Application.loadedLevelName + "; the AR camera stayed: " + (GameObject.Find("ARCamera") != null));

var menu = (MainMenu)UnityEngine.Object.FindObjectOfType(typeof(MainMenu));
var error = GameObject.FindGameObjectWithTag("ErrorContainer").GetComponent<UISprite>();
menu.OnBuy();
// Sleeping lets a WWW fetch finish in real time, since Step only advances game time; the loop
// stops after 600 frames, at an opened address or at a fully shown error panel.
for (int i = 0; i < 600 && Application.openedURL == null && error.alpha < 1; i++)
{
	Thread.Sleep(10);
	Player.Step();
}
Console.WriteLine(Application.openedURL != null ? "Buy opened " + Application.openedURL : "Buy found no connection: the error panel shows at alpha " + error.alpha);

menu.OnTry();
// 180 frames at the default 1/60 s are three seconds of game time for Try's waits.
Player.Step(180);
Console.WriteLine("Try saved the marker to the gallery: " + string.Join(", ", Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Gallery"))));
Console.WriteLine("Marker saved notice at alpha " + GameObject.FindGameObjectWithTag("MarkersSaved").GetComponent<UISprite>().alpha);
