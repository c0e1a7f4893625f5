// The start: plays Unity's part for the first scene, the main menu. It builds the menu's objects with the real
// scripts, wired as the scene would, runs frames, and plays the taps given as arguments in order: a public
// method of the menu's scripts (a string for it after a colon, e.g. InappFtn:coins_5), or Escape for the key.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Each call makes a new object that holds just its Transform and one T, so every field set below
// gets an object of its own.
T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
GameObject Panel(string name, bool active)
{
	GameObject panel = new GameObject(name);
	panel.SetActive(active);
	return panel;
}

// This load comes before any object is made, because LoadLevel drops every object that is not
// kept; it also sets loadedLevelName, which Ended watches.
Application.LoadLevel("mainMenu");
GameObject menuObject = new GameObject("menu");
menuObject.AddComponent<AudioSource>();
MainMenuScript menu = menuObject.AddComponent<MainMenuScript>();
menu.menuPanel = Panel("menu panel", true);
menu.quitPanel = Panel("quit panel", false);
menu.loadingBarPanel = Panel("loading panel", false);
menu.morePanel = Panel("more panel", false);
menu.settingPanel = Panel("settings panel", false);
menu.soundBG = Add<Image>("sound button");
menu.musicBG = Add<Image>("music button");
menu.LoadingBar = Add<Image>("loading bar");
menu.parachuteImage = Add<Image>("parachute");
menu.soundOn = new Sprite { name = "sound on" };
menu.soundOff = new Sprite { name = "sound off" };
menu.musicOn = new Sprite { name = "music on" };
menu.musicOff = new Sprite { name = "music off" };
menu.BgMusic = Add<AudioSource>("music");
menu.clickSound = new AudioClip { name = "click" };
menu.soldier1 = Add<AudioSource>("soldier1");
menu.soldier2 = Add<AudioSource>("soldier2");
menu.soldier3 = Add<AudioSource>("soldier3");
menu.soldier4 = Add<AudioSource>("soldier4");
menu.parachuteSound = Add<AudioSource>("parachute sound");

// fetchAds, playservices and InAppMenu share one object, so a message sent to it reaches every one
// of them that has a method of that name.
GameObject services = new GameObject("services");
services.AddComponent<fetchAds>();
playservices playGames = services.AddComponent<playservices>();
playGames.signInBtn = Panel("sign-in button", true);
playGames.signOutBtn = Panel("sign-out button", false);
playGames.userLoggedImg = Add<RawImage>("player picture");
playGames.defaultImg = new Sprite { name = "default picture" };
InAppMenu store = services.AddComponent<InAppMenu>();
// The order matters: a tap goes to the first script here whose type has a public method of the
// tap's name.
MonoBehaviour[] scripts = { menu, playGames, store };
// Show lists only these objects, in this order, and only those active in the hierarchy.
GameObject[] shown = { menu.menuPanel, menu.quitPanel, menu.loadingBarPanel, menu.morePanel, menu.settingPanel, playGames.signInBtn, playGames.signOutBtn };

// The run stops when the game quits or when the level selection scene has been loaded.
bool Ended() => Host.quit || Application.loadedLevelName == "levelSelection";
void Run(float seconds)
{
	// Runs ten frames of 0.1 s for each second asked, so Run(3) runs up to 30 frames, and it stops
	// early once Ended is true.
	for (int frame = 0; frame < seconds * 10 && !Ended(); frame++) Host.Frame(0.1f);
}
void Show(string after)
{
	// Prefs that were never set print as 0 or as an empty string.
	Console.WriteLine($"-- after {after}: SoundOff={PlayerPrefs.GetInt("SoundOff")} MusicOff={PlayerPrefs.GetInt("MusicOff")} levels={PlayerPrefs.GetInt("levels")} cash={PlayerPrefs.GetInt("cash")} bundlePurchase={PlayerPrefs.GetString("bundlePurchase")}");
	Console.WriteLine($"   showing: {string.Join(", ", shown.Where(g => g.activeInHierarchy).Select(g => g.name))}; music {(menu.BgMusic.isPlaying ? "playing" : "off")}, sound sprite {menu.soundBG.sprite}, music sprite {menu.musicBG.sprite}, banner {(AdsManager.Instance.bannerShown ? "shown" : "hidden")}, picture {playGames.userLoggedImg.texture}");
}

// One second lets Awake, Start, the first Updates and any Invokes due within it run before the
// first report.
Run(1);
Show("start");
// Taps still left once the run has ended are skipped.
foreach (string tap in args.TakeWhile(_ => !Ended()))
{
	// This splits at the first colon only: "InappFtn:coins_5" gives the method InappFtn and the
	// argument coins_5, and a tap with no colon gives one part and a null argument.
	string[] call = tap.Split(':', 2);
	MonoBehaviour script = scripts.FirstOrDefault(s => s.GetType().GetMethod(call[0]) != null);
	// Escape becomes a key press even if a script has a method of that name; any other tap is sent
	// as a message to the whole object of the matched script.
	if (tap == "Escape") Host.Press(KeyCode.Escape);
	else if (script == null) Console.WriteLine("no button calls " + tap);
	else script.gameObject.SendMessage(call[0], call.Length > 1 ? call[1] : null);
	// Three seconds after each tap let its Invokes, coroutines and level loads move on before the
	// report.
	Run(3);
	Show(tap);
}
// Ten more seconds let pending timers and loads finish, unless the run has already ended.
Run(10);
