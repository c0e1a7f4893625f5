/*
 * Sets the engine and plug-ins back to a first start before each test and offers the helpers the
 * tests build on. Make creates one script on a new object and fills its unset public references
 * with blank objects. Menu and Gui build the two main screens, and Level picks a scene and level.
 * Run and Press step time in 0.1 s frames, and Printed captures console output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new run of the game for each test: its own prefs file, no objects, fresh plug-ins.
public abstract class World
{
	/// <summary>
	/// Each test gets a new prefs file, the menu scene loaded, a new AdsManager and no Play Games
	/// instance. The run-once flags are set back, so the first fetchAds, playservices or InAppMenu
	/// does its setup again. The purchase events are cleared, so handlers added by earlier tests'
	/// stores do not fire.
	/// </summary>
	protected World()
	{
		Host.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
		Application.LoadLevel("menu");
		AdsManager.Instance = new AdsManager();
		PlayGamesPlatform.Instance = null;
		PlayGamesPlatform.SignInRefused = false;
		fetchAds.initializeOnce = true;
		SetStatic(typeof(playservices), "once", true);
		SetStatic(typeof(InAppMenu), "initializeOnce", true);
		SetStatic(typeof(OpenIABEventManager), "purchaseSucceededEvent", null);
		SetStatic(typeof(OpenIABEventManager), "purchaseFailedEvent", null);
	}

	/// <summary>
	/// Reaches private statics too. If the field name is not found, GetField returns null, and the
	/// test fails at construction.
	/// </summary>
	static void SetStatic(Type type, string field, object value) =>
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);

	// An object with the script; its unset fields get blank placeholders, as a scene's would be set.
	protected static T Make<T>(string name = null) where T : Component, new()
	{
		// The object takes the given name, or else the type's name. Tests pass a name where the
		// script's behaviour depends on it, as with the level locks.
		T script = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
		// Only public instance fields are filled. Value types are never null, so they keep their
		// values.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType.IsArray)
			{
				// A null array becomes an empty array of the element type. A set array keeps its
				// length, and only its null slots get blanks named by field and index, such as
				// anim0.
				Array items = (Array)f.GetValue(script) ?? Array.CreateInstance(f.FieldType.GetElementType(), 0);
				for (int i = 0; i < items.Length; i++) items.SetValue(items.GetValue(i) ?? Blank(f.FieldType.GetElementType(), f.Name + i), i);
				f.SetValue(script, items);
			}
			else if (f.GetValue(script) == null) f.SetValue(script, Blank(f.FieldType, f.Name));
		}
		return script;
	}

	/// <summary>
	/// Types are checked in order: GameObject and Transform get a new object. Other components are
	/// added to a new object named after the field. Other engine objects are built with their
	/// parameterless constructor and named. Anything else, strings included, stays null.
	/// </summary>
	static object Blank(Type type, string name)
	{
		if (type == typeof(GameObject)) return new GameObject(name);
		if (type == typeof(Transform)) return new GameObject(name).transform;
		if (typeof(MonoBehaviour).IsAssignableFrom(type)) return null; // scripts are wired by the test
		if (typeof(Component).IsAssignableFrom(type))
			return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject(name), null);
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}
		return null;
	}

	protected static MainMenuScript Menu()
	{
		MainMenuScript menu = Make<MainMenuScript>();
		menu.gameObject.AddComponent<AudioSource>();
		// The menu starts with these four panels closed, so Escape and the buttons start from the
		// menu panel.
		foreach (GameObject panel in new[] { menu.quitPanel, menu.loadingBarPanel, menu.morePanel, menu.settingPanel }) panel.SetActive(false);
		Run(0.1f);
		return menu;
	}

	protected static GUIManager Gui(string scene, int level)
	{
		Level(scene, level);
		GUIManager gui = Make<GUIManager>();
		// The background music object gets an AudioSource before the GUI starts.
		gui.bgMusic.gameObject.AddComponent<AudioSource>();
		Run(0.1f);
		return gui;
	}

	protected static void Run(float seconds)
	{
		// The frame count is seconds / 0.1 rounded to the nearest whole number: Run(2.1f) steps 21
		// frames, and Run(0.04f) steps none.
		for (int i = 0; i < Math.Round(seconds / 0.1f); i++) Host.Frame(0.1f);
	}

	protected static void Press(KeyCode key)
	{
		// One frame after the key lets the scripts' Update see it.
		Host.Press(key);
		Run(0.1f);
	}

	// What the game and the stand-ins print while the action runs.
	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		// The console is restored even when the action throws.
		try { action(); } finally { Console.SetOut(console); }
		return text.ToString();
	}

	protected static void Level(string scene, int level)
	{
		Application.LoadLevel(scene);
		// levels is set after the scene loads and before any script is made, so scripts read this
		// level when they start.
		PlayerPrefs.SetInt("levels", level);
	}
}
